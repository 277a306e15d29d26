/*
 * Stretches and turns this line so it spans two end markers, then tiles its texture to match. It
 * detaches the line and both ends from their parents first, so the world positions and scales it
 * sets are not affected by a parent transform.
 */
using UnityEngine;

public class YellowLineControl : MonoBehaviour 
{
	public Transform[] bothEnds;

	void Awake () 
	{
		transform.parent = null;
		if (bothEnds.Length == 2)
		{
			bothEnds[0].parent = null;
			bothEnds[0].localScale = Vector3.one * 5.0f;
			bothEnds[1].parent = null;
			bothEnds[1].localScale = Vector3.one * 5.0f;
					
			Vector3 posTemp = (bothEnds[0].position + bothEnds[1].position) / 2.0f;
			posTemp.y = transform.position.y;
			transform.position = posTemp;
			
			posTemp = transform.localScale;
			// The x scale is twice the distance between the ends: ends 10 units apart give 20, and
			// the texture then repeats 20 / 5 = 4 times.
			posTemp.x = (bothEnds[0].position - bothEnds[1].position).magnitude * 2.0f;
			transform.localScale = posTemp;
			posTemp = bothEnds[0].position - bothEnds[1].position;
			posTemp.y = 0.0f;
			// Vector3.Angle is unsigned (0 to 180 degrees), so the sign of z picks the reference
			// axis to tell the two directions apart. The existing x and z tilt are kept.
			if (posTemp.z < 0.0f)
			{
				posTemp.y = Vector3.Angle(posTemp, Vector3.right);
			}
			else
			{
				posTemp.y = Vector3.Angle(posTemp, Vector3.left);
			}
			posTemp.x = transform.rotation.eulerAngles.x;
			posTemp.z = transform.rotation.eulerAngles.z;
			transform.rotation = Quaternion.Euler(posTemp);
		}
		
		gameObject.name = "YellowLine";
		gameObject.renderer.materials[0].mainTextureScale = new Vector2 (transform.localScale.x / 5.0f, 1);
	}
}
