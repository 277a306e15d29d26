/*
 * Checks the small scene helpers one at a time on hand-built objects: a pulsing, spinning marker,
 * a road line stretched between two ends, a wheel mesh following its collider, and renderers
 * hidden by distance from the main camera.
 */
using UnityEngine;
using Xunit;

public class HelperTests : World
{
	[Fact]
	public void MarkerPulsesAndSpins()
	{
		var flash = new GameObject("Marker").AddComponent<FlashControlScale>();
		flash.rotateSpeed = 2f;
		float min = 1f, max = 1f;
		// Over 60 steps the x scale swings just past 0.9 and 1.1, and with rotateSpeed 2 the spin
		// ends at 240 degrees about z.
		for (int i = 0; i < 60; i++)
		{
			Host.Step();
			min = System.Math.Min(min, flash.transform.localScale.x);
			max = System.Math.Max(max, flash.transform.localScale.x);
		}
		Assert.Equal(0.9f, min, 1);
		Assert.Equal(1.1f, max, 1);
		Assert.True(min < 0.9f && max > 1.1f);
		Assert.Equal(240f, flash.transform.localRotation.eulerAngles.z, 1);
	}

	[Fact]
	public void RoadLineStretchesBetweenItsEnds()
	{
		YellowLineControl line = null;
		Host.Build(() =>
		{
			line = new GameObject("Line").AddComponent<YellowLineControl>();
			line.gameObject.AddComponent<Renderer>();
			line.transform.position = new Vector3(0, 1, 0);
			line.bothEnds = new[] { new GameObject("A").transform, new GameObject("B").transform };
			line.bothEnds[1].position = new Vector3(0, 0, 10);
		});
		// No step follows Build, so the line is already placed when it returns: ends at z 0 and 10
		// give midpoint z 5 with the line's own y of 1, x scale 20, texture scale 4 and yaw 90.
		Assert.Equal(new Vector3(0, 1, 5).ToString(), line.transform.position.ToString());
		Assert.Equal(20f, line.transform.localScale.x);
		Assert.Equal(4f, line.renderer.materials[0].mainTextureScale.x);
		Assert.Equal(90f, line.transform.rotation.eulerAngles.y, 2);
	}

	[Fact]
	public void WheelMeshSitsOnTheGroundAndSpins()
	{
		var collider = new GameObject("Wheel").AddComponent<WheelCollider>();
		var mesh = new GameObject("Mesh").AddComponent<wheelbang>();
		mesh.CorrespondingCollider = collider;
		collider.transform.position = new Vector3(0, 0.6f, 0);
		collider.rpm = 100f;
		Host.Run(0.1f);
		// A collider at y 0.6 puts the mesh at 0.5 and one at 2 puts it at 1.7, and rpm 100 over
		// 0.1 s turns it 48 degrees about x.
		Assert.Equal(0.5f, mesh.transform.position.y, 3);
		Assert.Equal(48f, mesh.transform.rotation.eulerAngles.x, 1);
		collider.transform.position = new Vector3(0, 2f, 0);
		Host.Step();
		Assert.Equal(1.7f, mesh.transform.position.y, 3);
	}

	[Fact]
	public void FarObjectsAreHidden()
	{
		new GameObject("MainCamera").tag = "MainCamera";
		GameObject.Find("MainCamera").AddComponent<Camera>();
		var far = new GameObject("Far");
		var rend = far.AddComponent<Renderer>();
		far.AddComponent<QT_DistanceDropout>();
		// At 60 units from the camera the renderer turns off, and at 40 it turns back on.
		far.transform.position = new Vector3(0, 0, 60);
		Host.Step();
		Assert.False(rend.enabled);
		far.transform.position = new Vector3(0, 0, 40);
		Host.Step();
		Assert.True(rend.enabled);
	}
}
