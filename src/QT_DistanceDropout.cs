/*
 * Each frame, hides this object's renderer when it is farther than 50 units from the main camera
 * and shows it otherwise.
 */
using UnityEngine;

public class QT_DistanceDropout : MonoBehaviour
{
public Camera CustomCamera;
private Renderer rend;
private Transform tf;
private Transform cam;
private float DistanceFromCamera = 50.0f;
	
	void Awake() { 
		tf=transform;
		cam=Camera.main.transform;
		rend = renderer;			//Only calling getvariable once 
	}

	void Update() {
		// Exactly 50 units still renders, because the test is less-than-or-equal.
		rend.enabled = Vector3.Distance(tf.position, cam.position) <= DistanceFromCamera;
	}

}
