/*
 * Drives the city scene's intro, pause menu and physics pause through Host's clock, asserting on
 * GameMain, Car, StopMenu and the GameData flags. Host.Run advances by seconds and Host.Step by
 * one frame, so each assertion depends on the scene time passed since City loaded the level.
 */
using UnityEngine;
using Xunit;

public class PauseTests : World
{
	[Fact]
	public void IntroOpensTheDoorsWalksTheStretcherAndClosesThem()
	{
		City(1, 0.6f);
		var car = Find<Car>("Car");
		var stopButton = GameMain.GetInstance().stopButton;
		Assert.Equal(135f, car.leftDoor.transform.localRotation.eulerAngles.y, 1);
		Assert.False(stopButton.enabled);
		Assert.False(car.movingCamera.enabled);
		Host.Run(0.5f);
		Assert.True(car.movingCamera.enabled);
		Assert.True(car.stretcher.inWalking);
		// Added to the 0.6 s load and 0.5 s run, this reaches about 3.7 s, when the intro is over:
		// the door is shut at 0, the sounds play, the camera is released and pausing is allowed.
		Host.Run(2.6f);
		Assert.Equal(0f, car.rightDoor.transform.localRotation.eulerAngles.y, 1);
		Assert.True(car.door.isPlaying);
		Assert.True(car.whistle.isPlaying && car.whistle.loop);
		Assert.False(car.movingCamera.enabled);
		Assert.True(stopButton.enabled);

		car.transform.position = new Vector3(0, -11, 0);
		Host.Step();
		Assert.True(GameData.isGameOver);

		// Sound is turned off after the reset and before the reload, so the second city starts
		// silent past the point where the whistle played above.
		Scenes.Reset();
		GameData.isOnSound = false;
		City(1, 3.5f);
		Assert.False(Find<Car>("Car").whistle.isPlaying);
	}

	[Fact]
	public void PauseMenuShowsHidesAndLeaves()
	{
		City(1, 3.5f);
		var main = GameMain.GetInstance();
		var stop = main.stopMenu;
		main.stopButton.Press();
		Host.Run(0.1f);
		Assert.True(GameData.isStop);
		Assert.False(main.tip.activeSelf);
		Assert.False(stop.continueButton.enabled);
		main.stopButton.Press();
		Assert.False(main.stopButton.IsOn);
		Host.Run(1.5f);
		Assert.Equal(0f, stop.continueButton.transform.localPosition.x);
		Assert.True(stop.continueButton.enabled && main.stopButton.enabled);
		stop.continueButton.Press();
		Host.Run(1.3f);
		Assert.False(GameData.isStop);
		Assert.True(main.tip.activeSelf);
		Assert.Equal(12f, stop.backButton.transform.localPosition.x);

		// Retry clears isGameOver at once, but the reload shows only after the next frame.
		GameData.isGameOver = true;
		stop.retryButton.Press();
		Assert.False(GameData.isGameOver);
		Host.Step();
		Assert.NotSame(stop, Find<StopMenu>("StopMenu"));
		Assert.Equal("Scene_City", Application.loadedLevelName);
		Host.Run(0.1f);
		Find<StopMenu>("StopMenu").chooseButton.Press();
		Host.Run(0.1f);
		Assert.Equal("ChooseLevel", Application.loadedLevelName);
	}

	[Fact]
	public void BodiesFreezeWhilePaused()
	{
		City();
		var body = GameObject.Find("ObstacleCar").rigidbody;
		body.velocity = new Vector3(1, 0, 0);
		body.angularVelocity = new Vector3(0, 2, 0);
		GameData.isStop = true;
		Host.Step();
		Assert.True(body.isKinematic);
		// Zeroing these while paused checks that resuming puts back the 1 and 2 that were held
		// when the pause began.
		body.velocity = body.angularVelocity = Vector3.zero;
		GameData.isStop = false;
		Host.Step();
		Assert.False(body.isKinematic);
		Assert.Equal(1f, body.velocity.x);
		Assert.Equal(2f, body.angularVelocity.y);
	}
}
