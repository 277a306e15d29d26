/*
 * Presents a level's pickups one at a time. Start hides them all, reports their count to the HUD
 * and shows the first one. After the last pickup, NextPickup freezes the car, rates the remaining
 * time as one to three stars, saves the rating in PlayerPrefs and loads the win scene.
 */
using UnityEngine;

public class Level : MonoBehaviour {

	public Pickup[] pickups;
	public int num = 0;

	public static int stars;

	void Start () {
		for(int i = 0; i < pickups.Length; i++){
			pickups[i].gameObject.SetActive(false);
		}
		HUD.rescueTotal = pickups.Length;
		GameObject.Find("HUD").SendMessage("SetRescueNum");
		NextPickup();
		stars = 0;
	}

	public void NextPickup(){
		if(num > pickups.Length-1){
			GameData.win = true;

			Instantiate(Resources.Load("housead"));
			GameObject.Find("Car").rigidbody.isKinematic = true;
			float bonus = (float)HUD.timer / HUD.totalTimer;
			print("HMM:"+bonus);
			// The cast avoids integer division. Example: 20 of 60 seconds left gives 0.33, which
			// is three stars.
			if(bonus >= 0.3f){
				stars = 3;
			}else if(bonus >= 0.2f){
				stars = 2;
			}else{
				stars = 1;
			}
			PlayerPrefs.SetInt("Level" + GameData.currentLevel, stars);
			Application.LoadLevelAdditive("Scene_Win");
		}else{
			GameObject.Find("Car").rigidbody.isKinematic = false;
			pickups[num].gameObject.SetActive(true);
			GameData.target = pickups[num].transform;
			num++;
		}
	}

}
