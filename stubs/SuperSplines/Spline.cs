// Stand-in for SuperSplines' Spline: a piecewise linear path through its node transforms, with the
// parameter 0 to 1 spread evenly over its length. Not the package.
using UnityEngine;

public class Spline : MonoBehaviour
{
	public Transform[] nodes = new Transform[0];

	public Vector3 GetPositionOnSpline(float param)
	{
		int i = Segment(param, out float along);
		return nodes.Length < 2 ? nodes[0].position : nodes[i].position + (nodes[i + 1].position - nodes[i].position) * along;
	}

	public Quaternion GetOrientationOnSpline(float param)
	{
		int i = Segment(param, out float along);
		return nodes.Length < 2 ? Quaternion.identity : Quaternion.LookRotation(nodes[i + 1].position - nodes[i].position);
	}

	int Segment(float param, out float along)
	{
		float total = 0;
		for (int i = 0; i + 1 < nodes.Length; i++)
			total += Vector3.Distance(nodes[i].position, nodes[i + 1].position);
		float left = Mathf.Clamp(param, 0f, 1f) * total;
		for (int i = 0; i + 1 < nodes.Length; i++)
		{
			float length = Vector3.Distance(nodes[i].position, nodes[i + 1].position);
			if (left <= length || i + 2 == nodes.Length)
			{
				along = length > 0 ? Mathf.Clamp(left / length, 0f, 1f) : 0f;
				return i;
			}
			left -= length;
		}
		along = 0;
		return 0;
	}
}
