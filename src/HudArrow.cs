using UnityEngine;

public class HudArrow : MonoBehaviour {

	public Transform target;
	Transform tf;

	void Awake(){
		tf = transform;
	}

	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Follows GameData.target, which Level.NextPickup and MyCar.StartDropOff reassign.
		tf.LookAt(GameData.target);
	}
}
