using UnityEngine;

/// <summary>
/// The game-over menu: hidden until GameData.isGameOver, then shown with its tip.
/// </summary>
public class GameOverMenu : MonoBehaviour {

	public GameObject menu;
	public tk2dTextMesh tipText;
	private static GameOverMenu instance;

	public static GameOverMenu GetInstance(){
		return instance;
	}

	void Awake(){
		instance = this;
	}

	void Update(){
		menu.SetActive(GameData.isGameOver);
	}

	public void SetGameOverTip(string tip){
		tipText.text = tip;
		tipText.Commit();
	}
}
