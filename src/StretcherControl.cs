using UnityEngine;

/// <summary>
/// A stretcher that walks its spline from start to end once SetWalkState is called, then hands on to
/// whatever comes next.
/// </summary>
public class StretcherControl : MonoBehaviour {

	public Spline pathSpline;
	/// <summary>
	/// Part of the path walked per second.
	/// </summary>
	public float walkSpeed = 0.5f;
	public bool inWalking;
	public float passedTime;
	private bool isDroppingOff;
	/// <summary>
	/// Static handle. The most recent Awake wins.
	/// </summary>
	private static StretcherControl instance;

	public static StretcherControl GetInstance(){
		return instance;
	}

	void Awake(){
		instance = this;
	}

	public void SetWalkState(){
		// Only the hospital walk starts while DropOff hands the patient over.
		isDroppingOff = GameData.droppingOff;
		passedTime = 0f;
		inWalking = true;
		transform.position = pathSpline.GetPositionOnSpline(0f);
	}

	void Update(){
		if(!inWalking){
			return;
		}
		passedTime += walkSpeed * Time.deltaTime;
		transform.position = pathSpline.GetPositionOnSpline(passedTime);
		transform.rotation = pathSpline.GetOrientationOnSpline(passedTime);
		if(passedTime >= 1f){
			inWalking = false;
			EndWalk();
		}
	}

	void EndWalk(){
		if(isDroppingOff){
			GameObject.Find("Level").SendMessage("NextPickup");
		}else if(GameData.hasPatient){
			GameObject.Find("Car").SendMessage("StartDropOff");
		}else{
			Car.GetInstance().EndShowMoving();
		}
	}
}
