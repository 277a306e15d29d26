/*
 * Shown once the fail scene loads additively. It freezes the car, hides the HUD, the mobile
 * controls and the arrow, and keeps its buttons hidden while the success object appears after half
 * a second. Each button handler shows the City's loading overlay before loading a scene, and
 * NextLevel also increments the current level.
 */
using UnityEngine;
using System.Collections;

public class MenuFail : MonoBehaviour {

	public GameObject success;
	public GameObject buttons;
	public AudioSource music;
	public AudioSource sfx_success;

	public GameObject star1;
	public GameObject star2;
	public GameObject star3;

	
	void Start () {
		GameObject.Find("Car").rigidbody.isKinematic = true;
		GameObject.Find("HUD").SetActive(false);
		GameObject.Find("MobileGUI").SetActive(false);
		// GameObject.Find returns only active objects, so these three must still be active when
		// this scene starts.
		GameObject.Find("Arrow").SetActive(false);
		buttons.SetActive(false);
		StartCoroutine(PlayScene());
	}

	public IEnumerator PlayScene(){
		yield return new WaitForSeconds(0.5f);
		success.SetActive(true);
	}

	public void SetStars(){
		// The three checks are independent, so a stars value outside 1–3 shows no star.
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
		buttons.SetActive(true);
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
