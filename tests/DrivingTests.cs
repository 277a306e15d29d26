/*
 * Drives the ambulance, the CarControllerV1_3 on the object named "Car", through Host input in the
 * city scene and asserts the wheel torque, steering, gears, friction, audio and camera that
 * result. Each test starts from City(), sets axes, held keys, touches, GUI presses or wheel state,
 * then advances with Host.Step or Host.Run and reads the values back. Wheel rpm and rigidbody
 * velocity are written directly before a step, so every assert rests on known inputs.
 */
using UnityEngine;
using Xunit;

public class DrivingTests : World
{
	/// <summary>
	/// Looks the controller up by object name each time, so a test calls it again after reloading
	/// the scene rather than keeping the old reference.
	/// </summary>
	static CarControllerV1_3 Ambulance() => Find<CarControllerV1_3>("Car");

	[Fact]
	public void KeyboardAxesGiveTorqueSteeringAndGears()
	{
		City();
		var c = Ambulance();
		Host.SetAxis("Vertical", 1f);
		Host.SetAxis("Horizontal", -1f);
		// With full throttle and full left in gear 0, one step gives front motor torque 150 and
		// steer angle -15.
		Host.Step();
		Assert.Equal(150f, c.Wheel_FL.motorTorque);
		Assert.Equal(-15f, c.Wheel_FR.steerAngle);
		// At 400 rpm on both front wheels the next step shifts up to gear 1, where the same
		// throttle gives torque 200 and engine pitch 2.
		c.Wheel_FL.rpm = c.Wheel_FR.rpm = 400f;
		Host.Step();
		Assert.Equal(1, c.CurrentGear);
		Assert.Equal(200f, c.Wheel_FL.motorTorque);
		Assert.Equal(2f, c.audio.pitch);
		Assert.Equal(0.5f, c.FrontLeftWheelT.position.y, 3);
	}

	[Fact]
	public void RulesOfShiftingSpeedBrakesAndHandbrake()
	{
		City();
		var c = Ambulance();
		// Gear rises to 1 at 400 rpm and holds at 250, while from gear 3 a drop to 300 rpm goes
		// straight back to 0.
		c.Wheel_FL.rpm = c.Wheel_FR.rpm = 400f;
		Host.Step();
		Assert.Equal(1, c.CurrentGear);
		c.Wheel_FL.rpm = c.Wheel_FR.rpm = 250f;
		Host.Step();
		Assert.Equal(1, c.CurrentGear);
		c.CurrentGear = 3;
		c.Wheel_FL.rpm = c.Wheel_FR.rpm = 300f;
		Host.Step();
		Assert.Equal(0, c.CurrentGear);

		Host.SetAxis("Vertical", 1f);
		// At speed 50 along z, full throttle still gives zero motor torque.
		c.rigidbody.velocity = new Vector3(0, 0, 50f);
		Host.Step();
		Assert.Equal(0f, c.Wheel_FL.motorTorque);

		Host.SetAxis("Vertical", -1f);
		// Reverse input leaves the rear brakes off at speed 15 but applies brake torque 100 at
		// speed 25.
		c.rigidbody.velocity = new Vector3(0, 0, 15f);
		Host.Step();
		Assert.Equal(0f, c.Wheel_RL.brakeTorque);
		c.rigidbody.velocity = new Vector3(0, 0, 25f);
		Host.Step();
		Assert.Equal(100f, c.Wheel_RR.brakeTorque);

		Host.SetAxis("Vertical", 0f);
		// A held handbrake puts rear brakes at 100 and fronts at 50, with rear sideways stiffness
		// 0.1 and front 0.2; releasing it returns rear brakes to 0 and rear stiffness to 1.
		Host.Hold("Jump", true);
		Host.Step();
		Assert.Equal(100f, c.Wheel_RL.brakeTorque);
		Assert.Equal(50f, c.Wheel_FL.brakeTorque);
		Assert.Equal(0.1f, c.Wheel_RR.sidewaysFriction.stiffness);
		Assert.Equal(0.2f, c.Wheel_FR.sidewaysFriction.stiffness);
		Host.Hold("Jump", false);
		Host.Step();
		Assert.Equal(0f, c.Wheel_RL.brakeTorque);
		Assert.Equal(1f, c.Wheel_RL.sidewaysFriction.stiffness);

		// Front wheels keep their own sideways grip when the handbrake is off.
		Scenes.Reset();
		Application.LoadLevel("Scene_City");
		Host.Step();
		c = Ambulance();
		// Front grip is set to 2 on a freshly loaded scene so the step shows the fronts keep 2
		// while the rears return to 1.
		c.Wheel_FL.sidewaysFriction = c.Wheel_FR.sidewaysFriction = new WheelFrictionCurve { stiffness = 2f };
		Host.Step();
		Assert.Equal(2f, c.Wheel_FR.sidewaysFriction.stiffness);
		Assert.Equal(1f, c.Wheel_RR.sidewaysFriction.stiffness);
	}

	[Fact]
	public void TouchPedalsAndArrowsDrive()
	{
		City();
		// No pedals exist until mobileController is set and a step runs.
		Assert.Null(GameObject.Find("GasPedal"));
		Scenes.Reset();
		Application.LoadLevel("Scene_City");
		Host.Step();
		var c = Ambulance();
		c.mobileController = true;
		// A stationary touch at (750, 50) gives torque 150, at (650, 50) gives -150, and at (50,
		// 50) steers to -3; ending the touch brings steering back to 0.
		Host.touches = new[] { new Touch { phase = TouchPhase.Stationary, position = new Vector2(750, 50) } };
		Host.Step();
		Assert.NotNull(GameObject.Find("GasPedal"));
		Assert.Equal(150f, c.Wheel_FL.motorTorque);
		Host.touches[0].position = new Vector2(650, 50);
		Host.Step();
		Assert.Equal(-150f, c.Wheel_FL.motorTorque);
		Host.touches[0].position = new Vector2(50, 50);
		Host.Step();
		Assert.Equal(-3f, c.Wheel_FL.steerAngle, 3);
		Host.touches[0].phase = TouchPhase.Ended;
		Host.Step();
		Assert.Equal(0f, c.Wheel_FL.steerAngle);
	}

	[Fact]
	public void DriftAndNormalButtonsSetStiffnessAndTorque()
	{
		City();
		var c = Ambulance();
		Host.PressGUI("Drift");
		// After 0.04 s, Drift has doubled engine torque to 2000 with rear stiffness 0.1, and
		// Normal restores 1000 with 0.2.
		Host.Run(0.04f);
		Assert.Equal(2000f, c.EngineTorque);
		Assert.Equal(0.1f, c.Wheel_RL.sidewaysFriction.stiffness);
		Host.PressGUI("Normal");
		Host.Run(0.04f);
		Assert.Equal(1000f, c.EngineTorque);
		Assert.Equal(0.2f, c.Wheel_RR.sidewaysFriction.stiffness);
	}

	[Fact]
	public void SkidSmokeAndCrash()
	{
		City();
		var c = Ambulance();
		// A sideways slip of 10 on the rear right wheel sets skid volume to 0.5 and moves the
		// smoke to the hit point; positions are compared through ToString at one decimal.
		c.Wheel_RR.hit = new WheelHit { sidewaysSlip = 10f, point = new Vector3(1, 0, 2) };
		Host.Run(0.1f);
		Assert.Equal(0.5f, c.skidAudio.volume);
		Assert.Equal(new Vector3(1, 0, 2).ToString(), GameObject.Find("SlipSmoke").transform.position.ToString());
		var crash = GameObject.Find("CrashAudio").audio;
		var obstacle = GameObject.Find("ObstacleCar");
		// Crash audio stays silent at relative speed 4 and plays at 6.
		c.gameObject.SendMessage("OnCollisionEnter", new Collision { gameObject = obstacle, relativeVelocity = new Vector3(4, 0, 0) });
		Assert.False(crash.isPlaying);
		c.gameObject.SendMessage("OnCollisionEnter", new Collision { gameObject = obstacle, relativeVelocity = new Vector3(6, 0, 0) });
		Assert.True(crash.isPlaying);
	}

	[Fact]
	public void VehicleButtonsSwitchControllerAndCamera()
	{
		City();
		var follow = Find<SmoothFollow>("MainCamera");
		// Each label enables only its own vehicle's controller and points the camera at it; the
		// bus is followed from 12 back and 3.5 up, the cars from 7 and 1.
		foreach (var (label, name, distance, height) in new[] { ("Bus", "Bus", 12f, 3.5f), ("Police Car", "PoliceCar", 7f, 1f), ("Car", "Car", 7f, 1f) })
		{
			Host.PressGUI(label);
			Host.Step();
			foreach (var vehicle in new[] { "Bus", "PoliceCar", "Car" })
				Assert.Equal(vehicle == name, Find<CarControllerV1_3>(vehicle).enabled);
			Assert.Equal(name, follow.target.name);
			Assert.Equal(distance, follow.distance);
			Assert.Equal(height, follow.height);
		}
	}
}
