/*
 * Win screen loaded additively over the city scene. It plays the success sound and shows the
 * success object after half a second. ShowButtons then displays as many stars as Level.stars,
 * along with the buttons, and starts the music. Each scene handler shows the City's loading
 * overlay first, and NextLevel increments the level before reloading the city.
 */
using UnityEngine;
using System.Collections;

public class MenuWin : MonoBehaviour {

	public GameObject success;
	public GameObject buttons;
	public AudioSource music;
	public AudioSource sfx_success;

	public GameObject star1;
	public GameObject star2;
	public GameObject star3;

	public GameObject butNext;
	
	void Start () {
		buttons.SetActive(false);
		StartCoroutine(PlayScene());
	}

	public IEnumerator PlayScene(){
		sfx_success.Play();
		yield return new WaitForSeconds(0.5f);
		success.SetActive(true);
	}

	public void SetStars(){
		if(Level.stars == 3){
			star1.SetActive(true);
			star2.SetActive(true);
			star3.SetActive(true);
		}
		if(Level.stars == 2){
			star1.SetActive(true);
			star2.SetActive(true);
		}
		if(Level.stars == 1){
			star1.SetActive(true);
		}
	}

	public void ShowButtons(){
		SetStars();
		buttons.SetActive(true);
		music.Play();

		// The button is hidden from level 14 on, so this screen's NextLevel never raises
		// currentLevel above 14.
		if(GameData.currentLevel >= 14){
			butNext.SetActive(false);
		}
	}

	public void NextLevel(){
		GameObject.Find("City").GetComponent<City>().menuLoading.SetActive(true);
		GameData.currentLevel++;
		Application.LoadLevel("Scene_City");
	}

	public void RetryLevel(){
		GameObject.Find("City").GetComponent<City>().menuLoading.SetActive(true);
		Application.LoadLevel("Scene_City");
	}

	public void BackToMenu(){
		GameObject.Find("City").GetComponent<City>().menuLoading.SetActive(true);
		Application.LoadLevel("Scene_Title");
	}

	public void GoToPlayStore(){
		Application.OpenURL("https://play.google.com/store/apps/developer?id=ExampleStudio");
	}
}
