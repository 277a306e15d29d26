/*
 * Relays messages sent to the car object to its two StretcherControl walkers. StartDropOff
 * unfreezes the car, points GameData.target at the drop-off zone and enables that zone.
 */
using UnityEngine;

public class MyCar : MonoBehaviour {

	public StretcherControl stretcher;
	public StretcherControl hospital;
	public GameObject dropOff;
	
	void Start () {
		dropOff.SetActive(false);
	}

	public void StartStretcher(){
		stretcher.SetWalkState();
	}

	public void StartHospital(){
		hospital.SetWalkState();
	}

	public void StartDropOff(){
		this.rigidbody.isKinematic = false;
		GameData.target = dropOff.transform;
		dropOff.SetActive(true);
	}
}
