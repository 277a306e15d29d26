/*
 * Holds a single scene-wide instance of the vehicle and runs its opening sequence. Start opens
 * both doors, then after one second ShowMoving disables the game buttons, enables the moving
 * camera and puts the stretcher into its walk state. EndShowMoving reverses this: it closes the
 * doors, plays the door sound and whistle, disables the moving camera and re-enables the buttons.
 * Door motion uses HOTween, and any running tween on a door is killed before a new one starts so
 * opening and closing never overlap. Update sets game over once the car falls below y = -10.
 */
using UnityEngine;
using System.Collections;
using Holoville.HOTween;

public class Car : MonoBehaviour {

	public WheelCollider wfl;
	public WheelCollider wfr;
	public WheelCollider wbl;
	public WheelCollider wbr;
	public tk2dSprite rightLight;
	public tk2dSprite leftLight;
	public float nowCarBreakToque;
	public AudioSource motoSound;
	public GameObject godPoint;
	public Camera fistCamera;
	public GameObject leftDoor;
	public GameObject rightDoor;
	public GameObject targetPoint;
	public int trafficLightState;
	public Camera movingCamera;
	public AudioSource whistle;
	public AudioSource door;
	public StretcherControl stretcher;
	public float m_time;
	/// <summary>
	/// Set in Awake; GetInstance returns the Car that awoke last, or null before any Awake has run.
	/// </summary>
	private static Car instance;
	public float maxSteer = 30f;
	public float maxMoto = 10f;
	public float carBreakToque = 5f;

	public static Car GetInstance(){
		return instance;
	}

	void Awake(){
		instance = this;
		// The fixed name lets GameObject.Find("Car") in the other scripts locate this object.
		gameObject.name = "Car";
		fistCamera.gameObject.SetActive(false);
	}

	void Start () {
		nowCarBreakToque = carBreakToque;
		stretcher = StretcherControl.GetInstance();
		OpenDoor();
		StartCoroutine(ShowMoving(1f));
	}

	void Update () {
		if(transform.position.y < -10f){
			GameData.isGameOver = true;
		}
	}

	public IEnumerator ShowMoving(float timeValue){
		GameMain.GetInstance().SetButtonsEnable(false);
		yield return new WaitForSeconds(timeValue);
		movingCamera.enabled = true;
		stretcher.SetWalkState();
	}

	public void EndShowMoving(){
		CloseDoor();
		door.loop = false;
		door.mute = !GameData.isOnSound;
		door.volume = GameData.soundValue;
		door.Play();
		movingCamera.enabled = false;
		GameMain.GetInstance().SetButtonsEnable(true);
	}

	public void PlayDoorEffect(){
		door.Stop();
		door.Play();
	}

	public void OpenDoor(){
		PlayDoorEffect();
		HOTween.Kill(leftDoor.transform);
		HOTween.Kill(rightDoor.transform);
		// m_time is the tween duration in seconds; the two doors swing 135 degrees about local Y
		// in opposite directions.
		HOTween.To(leftDoor.transform, m_time, new TweenParms().Prop("localRotation", new Vector3(0f, 135f, 0f)));
		HOTween.To(rightDoor.transform, m_time, new TweenParms().Prop("localRotation", new Vector3(0f, -135f, 0f)));
	}

	public void CloseDoor(){
		HOTween.Kill(leftDoor.transform);
		HOTween.Kill(rightDoor.transform);
		HOTween.To(leftDoor.transform, m_time, new TweenParms().Prop("localRotation", new Vector3(0f, 0f, 0f)));
		HOTween.To(rightDoor.transform, m_time, new TweenParms().Prop("localRotation", new Vector3(0f, 0f, 0f)));
		PlayWhistle();
	}

	public void PlayWhistle(){
		// The whistle loops until StopWhistle is called. When sound is off it is never started,
		// while the door sound in EndShowMoving still plays, only muted.
		if(GameData.isOnSound){
			whistle.loop = true;
			whistle.mute = false;
			whistle.volume = GameData.soundValue;
			whistle.Play();
		}
	}

	public void StopWhistle(){
		whistle.Stop();
	}
}
