using UnityEngine;

public class CarChange : MonoBehaviour {
	public GameObject bus;
	public GameObject car;
	public GameObject polCar;

	private GameObject cam;
	
	private SmoothFollow cameraScript;

	private CarControllerV1_3 carScript;
	private CarControllerV1_3 busScript;
	private CarControllerV1_3 polScript;// building scripts for use of the three cars
	
	void Start () { //placing paramaters upon start to make sure car is in right position
		// Needs an object tagged MainCamera carrying SmoothFollow, or Start throws and no button
		// works.
		cam = GameObject.FindGameObjectWithTag("MainCamera");
		cameraScript = cam.GetComponent<SmoothFollow>();
		
		cameraScript.distance = 5; //working out ideal starting position for camera

		// Only the car starts enabled, so exactly one vehicle responds to input.
		carScript = car.GetComponent<CarControllerV1_3>();
		
		carScript.enabled = true;

		busScript = bus.GetComponent<CarControllerV1_3>();
		
	    busScript.enabled = false;

		polScript = polCar.GetComponent<CarControllerV1_3>();
		
		polScript.enabled = false;
		
	}
	
	void Update () {
		
	}
	
	void OnGUI(){
		// Buttons are stacked 50 px apart and 40 px tall, so they never overlap.
		if (GUI.Button(new Rect(Screen.width - 250, 50, 200, 40), "Car")){ //if car button pressed
				
				// Each branch enables one controller and disables the other two, keeping a single
				// driven vehicle.
				polScript.enabled = false;
				carScript.enabled = true;
				busScript.enabled = false;
				cameraScript.target = car.transform;
				cameraScript.distance = 7;
				cameraScript.height = 1;
			}
		if (GUI.Button(new Rect(Screen.width - 250, 100, 200, 40), "Bus")){ //if bus button pressed
				
				polScript.enabled = false;
				carScript.enabled = false;
				busScript.enabled = true;
				// The bus is bigger, so the camera sits farther back and higher.
				cameraScript.target = bus.transform;
				cameraScript.distance = 12;
				cameraScript.height = 3.5f;
			}
		if (GUI.Button(new Rect(Screen.width - 250, 150, 200, 40), "Police Car")){ //if police button pressed
				
				polScript.enabled = true;
				carScript.enabled = false;
				busScript.enabled = false;
				cameraScript.target = polCar.transform;
				cameraScript.distance = 7;
				cameraScript.height = 1;
			}
		}
}
