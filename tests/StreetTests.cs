/*
 * Exercises the pedestrian, traffic light and obstacle car in the city scene by sending trigger
 * and collision messages straight to their objects and advancing time with Host. It checks
 * walking, blocking and pausing, the game-over panel after a hit by the car, each path wrap mode,
 * the light cycle with its time cost, and the obstacle car's wait at the light.
 */
using UnityEngine;
using Xunit;

public class StreetTests : World
{
	[Fact]
	public void PedestrianWalksStandsAndEndsTheGameWhenHit()
	{
		City();
		var stranger = Find<StrangerControl>("Stranger");
		// A long state time keeps the pedestrian walking through both one-second runs.
		stranger.stateLeftTime = 100f;
		stranger.SetWalkState();
		float z = stranger.transform.position.z;
		Host.Run(1f);
		Assert.True(stranger.transform.position.z > z);
		var blocker = new GameObject("Blocker").AddComponent<Collider>();
		stranger.gameObject.SendMessage("OnTriggerEnter", blocker);
		z = stranger.transform.position.z;
		Host.Run(1f);
		Assert.Equal(z, stranger.transform.position.z);
		stranger.gameObject.SendMessage("OnTriggerExit", blocker);
		Assert.True(stranger.inWalking);
		// Pausing stops the walk and sets the animator's IsStand flag within one frame.
		GameData.isStop = true;
		Host.Step();
		Assert.False(stranger.inWalking);
		Assert.True(stranger.humanAnimator.GetBool("IsStand"));
		GameData.isStop = false;

		stranger.gameObject.SendMessage("OnCollisionEnter", new Collision { gameObject = GameObject.Find("Car") });
		Host.Step();
		Assert.True(GameData.isGameOver);
		Assert.NotNull(GameObject.Find("GameOverPanel"));
		Assert.Equal(GameData.gameOverMsg[0], Find<tk2dTextMesh>("GameOverTip").text);
		Assert.True(stranger.hitSound.isPlaying && stranger.groanSound.isPlaying);
		// The hit plays both sounds and triggers one vibration; with sound off, a second hit
		// leaves the stopped hit sound silent.
		Assert.Equal(1, Host.vibrations);
		stranger.hitSound.Stop();
		GameData.isOnSound = false;
		stranger.gameObject.SendMessage("OnCollisionEnter", new Collision { gameObject = GameObject.Find("Car") });
		Assert.False(stranger.hitSound.isPlaying);
	}

	[Theory]
	[InlineData(WrapMode.Loop, 15f)]
	[InlineData(WrapMode.PingPong, 25f)]
	[InlineData(WrapMode.ClampForever, 30f)]
	public void PedestrianPathWraps(WrapMode mode, float z)
	{
		// Each row moves the same offset of 1.25 past the end of the path, and each wrap mode puts
		// the pedestrian at a different z.
		City(1, 0.02f);
		var stranger = Find<StrangerControl>("Stranger");
		stranger.wrapMode = mode;
		stranger.offSet = 1.25f;
		Host.Step();
		Assert.Equal(z, stranger.transform.position.z, 1);
	}

	[Fact]
	public void TrafficLightsCycleAndCostTimeOnRed()
	{
		City();
		var light = Find<TrafficLightControl>("TrafficLight");
		var trigger = GameObject.Find("TrafficLightTrigger");
		// The light starts at index 1, where the car passes at no cost; 8.1 s later it is at index
		// 2, and 2 s after that at index 0, where passing costs 3 from the HUD timer.
		Assert.Equal(1, light.currentLightIndex);
		Assert.True(light.lights[1].enabled && !light.lights[0].enabled);
		int timer = HUD.timer;
		trigger.SendMessage("OnTriggerEnter", Scenes.carCollider);
		Assert.Equal(timer, HUD.timer);
		Host.Run(8.1f);
		Assert.Equal(2, light.currentLightIndex);
		Host.Run(2f);
		Assert.Equal(0, light.currentLightIndex);
		Assert.True(light.lights[0].enabled && !light.lights[2].enabled);
		timer = HUD.timer;
		trigger.SendMessage("OnTriggerEnter", Scenes.carCollider);
		Assert.Equal(timer - 3, HUD.timer);

		// A root collider, such as the pedestrian's, passes through without a script error.
		var stderr = System.Console.Error;
		var errors = new System.IO.StringWriter();
		System.Console.SetError(errors);
		trigger.SendMessage("OnTriggerEnter", GameObject.Find("Stranger").GetComponent<Collider>());
		// The error stream is restored before the assertion, so a failure cannot leave it
		// captured.
		System.Console.SetError(stderr);
		Assert.Equal("", errors.ToString());

		var obstacle = Find<ObstacleCarControl>("ObstacleCar");
		// The obstacle car's trigger copies the light's remaining time into its wait, and the car
		// stays put until that time has passed.
		trigger.SendMessage("OnTriggerEnter", GameObject.Find("Trigger").GetComponent<Collider>());
		Assert.Equal(light.lightLeftTime, obstacle.waitForRedLightTime);
		var position = obstacle.transform.position;
		Host.Run(obstacle.waitForRedLightTime - 0.1f);
		Assert.Equal(position.ToString(), obstacle.transform.position.ToString());
		Host.Run(0.5f);
		Assert.NotEqual(position.ToString(), obstacle.transform.position.ToString());
	}
}
