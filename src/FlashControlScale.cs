/*
 * Pulses the object's uniform scale up and down around 1 each frame while turning it about its Z
 * axis.
 */
using UnityEngine;

public class FlashControlScale : MonoBehaviour
{
	#region Public Variables
	public int flashSpeed = 10;
	public float scaleSpeed = 0.01f;
	public Vector3 localScale;
	public float deltaTime = 0.5f;
	public float currentScale;
	

	public float rotateSpeed = 0f;
	public float currentRotateAxis = 0f;

	public int upOrDown = 0;

	#endregion


	#region MonoBehaviour Functions
	void Start()
	{
		//get current scale from asset;
		currentScale = gameObject.transform.localScale.x;
		// Uses only the x component, so the asset's y and z scale are replaced and the object
		// scales uniformly.
		gameObject.transform.localScale = Vector3.one * currentScale;

		Debug.Log ("FlashControlScale :  " + gameObject.name + " Root : " + transform.root.gameObject.name);
        upOrDown = 1;
	}

	void Update()
	{
		// The direction flips only once the scale has passed a bound. With scaleSpeed 0.01 it
		// peaks near 1.11, and a starting scale outside 0.9–1.1 steps back toward that band.
		if (currentScale > (1+0.1f) && upOrDown == 1) {
			upOrDown = -1;		
		}
		
		if (currentScale < (1-0.1f) && upOrDown == -1) {
			upOrDown = 1;		
		}
		currentScale += scaleSpeed * upOrDown;
		gameObject.transform.localScale = Vector3.one * currentScale;

		// The Z angle drops by rotateSpeed degrees every frame, so the spin depends on frame rate.
		currentRotateAxis -= rotateSpeed;
		gameObject.transform.localRotation = Quaternion.Euler (0, 0, currentRotateAxis);
	}

	#endregion

}
