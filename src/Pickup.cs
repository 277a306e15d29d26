/*
 * Trigger zone for collecting a patient. When a layer-12 collider stays inside while its parent's
 * local forward speed is within ±0.5, it freezes the car. After a quarter second it moves the car
 * to the pickup's x/z position and rotation, starts the stretcher and hides itself.
 */
using UnityEngine;
using System.Collections;

public class Pickup : MonoBehaviour {

	private bool pickedUp = false;
	private float pickUpSpeed = 0.5f;

	private void OnTriggerStay(Collider _col){
		if(!pickedUp){
			// LAYER 12 is CAR COLLISION / CHARACTER WHEEL COLLIDER
			if (_col.gameObject.layer == 12) {
				// See if the car is no longer moving either forward or backward
				if(_col.transform.parent.InverseTransformDirection(_col.transform.parent.rigidbody.velocity).z <= pickUpSpeed){
					if(_col.transform.parent.InverseTransformDirection(_col.transform.parent.rigidbody.velocity).z >= -pickUpSpeed){
						// Set before the coroutine starts, so later trigger frames during the wait
						// cannot start it again.
						pickedUp = true;
						StartCoroutine(PickUp());
					}
				}
			}		
		}
	}

	private IEnumerator PickUp(){
		pickedUp = true;
		GameData.hasPatient = true;
		GameObject.Find("Car").rigidbody.isKinematic = true;
		yield return new WaitForSeconds(0.25f);
		GameObject.Find("Car").transform.position = new Vector3(transform.position.x, GameObject.Find("Car").transform.position.y, transform.position.z);
		GameObject.Find("Car").transform.localRotation = transform.localRotation;
		GameObject.Find("Car").SendMessage("StartStretcher");
		this.gameObject.SetActive(false);
	}
}
