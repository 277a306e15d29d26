using UnityEngine;

/// <summary>
/// A car that drives along a spline and stands while it waits for a red light.
/// </summary>
public class ObstacleCarControl : MonoBehaviour {

	public Spline pathSpline;
	public float moveSpeed = 0.02f;
	public float offSet;
	public float passedTime;
	/// <summary>
	/// Set by TrafficLightTriggerControl as the car passes its triggers.
	/// </summary>
	public int trafficLightState;
	public float waitForRedLightTime;

	void Update(){
		if(GameData.isStop || GameData.isGameOver){
			return;
		}
		if(waitForRedLightTime > 0f){
			waitForRedLightTime -= Time.deltaTime;
			return;
		}
		passedTime += moveSpeed * Time.deltaTime;
		float param = Mathf.Repeat(passedTime + offSet, 1f);
		transform.position = pathSpline.GetPositionOnSpline(param);
		transform.rotation = pathSpline.GetOrientationOnSpline(param);
	}
}
