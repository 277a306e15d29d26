using UnityEngine;

/// <summary>
/// Entry trigger at a traffic light. trafficLightState marks which side of the stop line this
/// trigger is on.
/// </summary>
public class TrafficLightTriggerControl : MonoBehaviour 
{
	public int trafficLightState;
	public TrafficLightControl trafficLight;
	
	// Use this for initialization
	void Start () 
	{
	}
	
	// Update is called once per frame
	void Update () 
	{
	}
	
	void OnTriggerEnter (Collider other)
	{
		if(other.gameObject.transform.root.gameObject.name == "Car")
		{
			// Entering with state 0 while light index 0 is lit, and not coming from a state-1
			// trigger, costs 3 seconds of the countdown.
			if (trafficLightState == 0 && Car.GetInstance().trafficLightState != 1 && trafficLight.currentLightIndex == 0)
			{
			HUD.timer -= 3;
				Debug.Log("TrafficLightTrigger -> OnTriggerEnter : " + other.name);
			}
		        	
		    Car.GetInstance().trafficLightState = trafficLightState;
		}
		
		ObstacleCarControl otherCar = null;
		// An obstacle car's trigger is a child of the car; a root collider has no car above it.
		if (other.gameObject.transform.parent != null)
			otherCar = other.gameObject.transform.parent.GetComponent<ObstacleCarControl>();
		if ( otherCar != null && other.gameObject.name == "Trigger")
		{
				if (trafficLightState == 0 && otherCar.trafficLightState != 1 && trafficLight.currentLightIndex == 0)
				{
					// An obstacle car waits for whatever time the red light has left.
					otherCar.waitForRedLightTime = trafficLight.lightLeftTime;
				}
				otherCar.trafficLightState = trafficLightState;
		}
	}
}
