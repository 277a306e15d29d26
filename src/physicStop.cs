/*
 * Freezes this rigidbody while GameData.isStop is set and restores its saved velocity and angular
 * velocity once the pause ends. hasSave makes each transition run only once per pause.
 */
using UnityEngine;

public class physicStop : MonoBehaviour {
	Vector3 saveVelocity;
	Vector3 saveAngleVelocity;
	
	bool hasSave = false;
	// Use this for initialization
	void Start () {
	
	}
	
	
	// Update is called once per frame
	void Update () {
		if(GameData.isStop && !hasSave )
		{
			hasSave = true;
			saveVelocity = rigidbody.velocity;
			saveAngleVelocity = rigidbody.angularVelocity;
			
			// A kinematic body is not moved by physics, which holds it in place during the pause.
			rigidbody.isKinematic = true;
		}
		
		if(!GameData.isStop && hasSave )
		{
			rigidbody.isKinematic = false;
			hasSave = false;
			rigidbody.velocity = saveVelocity;
			rigidbody.angularVelocity = saveAngleVelocity;
			
		}
	}
	
	void FixUpdate()
	{
		
	}
}
