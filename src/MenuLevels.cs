using UnityEngine;

/// <summary>
/// The level chooser on the title screen. Its level buttons call SelectLevel with their number.
/// </summary>
public class MenuLevels : MonoBehaviour {

	public MenuTitle menuTitle;

	public void ShowMenu(){
		gameObject.SetActive(true);
	}

	public void HideMenu(){
		gameObject.SetActive(false);
	}

	public void SelectLevel(int level){
		GameData.currentLevel = level;
		menuTitle.ShowLoad();
		Application.LoadLevel("Scene_City");
	}
}
