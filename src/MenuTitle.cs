/*
 * Title-screen controller: Escape quits, PlayGame opens the level menu, and ShowLoad hides that
 * menu and shows the loading overlay.
 */
using UnityEngine;

public class MenuTitle : MonoBehaviour {

	public MenuLevels menuLevels;
	public GameObject loading;
	
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if(Input.GetKeyDown(KeyCode.Escape)){
			Application.Quit();
		}
	}

	public void PlayGame(){
		print ("PLAY GAME");
		menuLevels.ShowMenu();
	}

	public void GoToPlayStore(){
		Application.OpenURL("https://play.google.com/store/apps/developer?id=ExampleStudio");
	}

	public void ShowLoad(){
		menuLevels.HideMenu();
		loading.SetActive(true);
	}
}
