// Stand-in for the standard assets' SmoothFollow camera script: keeps its camera distance behind and
// height above the target, looking at it, without the damping. Not the package.
using UnityEngine;

public class SmoothFollow : MonoBehaviour
{
	public Transform target;
	public float distance = 10f;
	public float height = 5f;

	void LateUpdate()
	{
		if (!target)
			return;
		transform.position = target.position - Quaternion.Euler(0, target.rotation.eulerAngles.y, 0) * Vector3.forward * distance + Vector3.up * height;
		transform.LookAt(target);
	}
}
