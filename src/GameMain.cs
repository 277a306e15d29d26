using UnityEngine;

/// <summary>
/// Joins the pause toggle to the pause menu: the toggle is on while playing, and turning it off shows
/// the menu.
/// </summary>
public class GameMain : MonoBehaviour {

	public tk2dUIToggleButton stopButton;
	public StopMenu stopMenu;
	public GameObject tip;
	private static GameMain instance;

	public static GameMain GetInstance(){
		return instance;
	}

	void Awake(){
		instance = this;
	}

	void OnEnable(){
		stopButton.OnToggle += OnStopToggle;
	}

	void OnDisable(){
		stopButton.OnToggle -= OnStopToggle;
	}

	void OnStopToggle(tk2dUIToggleButton toggle){
		if(toggle.IsOn){
			stopMenu.Hide();
		}else{
			stopMenu.Show();
		}
	}

	public void SetButtonsEnable(bool isEnable){
		stopButton.enabled = isEnable;
	}

	public void HideTip(){
		tip.SetActive(false);
	}

	public void ShowTip(){
		tip.SetActive(true);
	}
}
