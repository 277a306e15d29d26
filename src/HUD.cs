/*
 * Counts down the level time once a second and shows it as MM:SS, turning red and beeping in the
 * last ten seconds. Once the count passes zero it loads the fail scene additively, a single time,
 * guarded by GameData.failed. SetRescueNum, sent by Level at start, picks the time limit by level
 * band and resets the rescue counter, and Rescue increments that counter. The static fields let
 * Level and DropOff read the time and rescue counts.
 */
using UnityEngine;
using System.Collections;

public class HUD : MonoBehaviour {

	public static int timer = 0;
	public static int totalTimer;
	
	public static int minutes;
	public static int seconds;
	public static string displayTime;

	public UILabel txt_timer;
	public UILabel txt_rescue;
	public static int rescueNum;
	public static int rescueTotal;

	public GameObject loading;

	public AudioSource sfx_beep;
	public AudioSource sfx_dropoff;

	void Start () {
		timer = 190;
		StartCoroutine(UpdateTime());
	}

	public void SetRescueNum(){
		// Levels below 6 get 60 seconds, 6–10 get 120 and 11–15 get 180; any other level keeps the
		// current timer and totalTimer.
		if(GameData.currentLevel < 6){
			timer = 60;
			totalTimer = 60;
		}else if(GameData.currentLevel < 11){
			timer = 120;
			totalTimer = 120;
		}else if(GameData.currentLevel < 16){
			timer = 180;
			totalTimer = 180;
		}
		rescueNum = 0;
		txt_rescue.text = rescueNum + "/" + rescueTotal.ToString();
	}

	public void Rescue(){
		rescueNum ++;
		txt_rescue.text = rescueNum + "/" + rescueTotal.ToString();
	}

	void Update () {
		if(GameData.win){
			StopAllCoroutines();
		}
	}

	IEnumerator UpdateTime(){
		yield return new WaitForSeconds(1);
		timer--;
		if(timer >= 0){
			SetTime();
		}else if(!GameData.failed){
			Instantiate(Resources.Load("housead"));
			Application.LoadLevelAdditive("Scene_Fail");
			GameData.failed = true;
		}
		if(!GameData.win || GameData.failed){
			StartCoroutine("UpdateTime");
		}
	}

	void SetTime(){
		// timer/60 is integer division. Example: timer 125 gives minutes 2 and seconds 5, shown as
		// 02:05.
		minutes = Mathf.FloorToInt(timer/60);
		seconds = Mathf.FloorToInt(timer - minutes * 60);
		displayTime = string.Format("{0:D2}:{1:D2}", minutes, seconds);
		if(timer <= 10){
			txt_timer.color = Color.red;
			sfx_beep.Play();
		}else{
			txt_timer.color = Color.white;
		}
		txt_timer.text = displayTime;
	}

	public void RetryLevel(){
		loading.SetActive(true);
		Application.LoadLevel("Scene_City");
	}

	public void BackToMenu(){
		loading.SetActive(true);
		Application.LoadLevel("Scene_Title");
	}

	public void GoToPlayStore(){
		Application.OpenURL("https://play.google.com/store/apps/developer?id=ExampleStudio");
	}

}
