/*
 * Trigger zone that ends a delivery. When a layer-12 collider stays inside while its parent's
 * local forward speed is within ±0.5, Drop counts a rescue on the HUD and sets win once every
 * pickup has been rescued. It then freezes the car, starts the hospital walk and hides the zone.
 */
using UnityEngine;

public class DropOff : MonoBehaviour {

	private bool droppedOff = false;
	private float dropOffSpeed = 0.5f;
	
	private void OnTriggerStay(Collider _col){
		if(!droppedOff){
			// LAYER 12 is CAR COLLISION / CHARACTER WHEEL COLLIDER
			if (_col.gameObject.layer == 12) {
				// See if the car is no longer moving either forward or backward
				if(_col.transform.parent.InverseTransformDirection(_col.transform.parent.rigidbody.velocity).z <= dropOffSpeed){
					if(_col.transform.parent.InverseTransformDirection(_col.transform.parent.rigidbody.velocity).z >= -dropOffSpeed){
						Drop();
					}
				}
			}
		}
	}

	private void Drop(){
		GameObject.Find("HUD").GetComponent<HUD>().sfx_dropoff.Play();
		GameData.droppingOff = true;
		GameObject.Find("HUD").SendMessage("Rescue");
		if(HUD.rescueNum >= HUD.rescueTotal){
			GameData.win = true;
		}

		droppedOff = true;
		GameObject.Find("Car").rigidbody.isKinematic = true;
		GameObject.Find("Car").SendMessage("StartHospital");
		GameData.droppingOff = false;

		this.gameObject.SetActive(false);
		droppedOff = false;
		GameData.hasPatient = false;
	}
}
