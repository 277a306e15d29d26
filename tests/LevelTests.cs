/*
 * Plays levels through their menus and triggers: rescuing patients, scoring stars from the time
 * left, the win menu, the title menu and the loading overlay. StopIn puts the car in a zone at
 * rest and sends the trigger its collider, after which Host.Run advances through the timed
 * stretcher and drop-off steps.
 */
using UnityEngine;
using Xunit;

public class LevelTests : World
{
	// The ambulance comes to rest in a trigger, and the physics engine reports the stay.
	static void StopIn(GameObject zone)
	{
		var car = GameObject.Find("Car");
		car.transform.position = zone.transform.position;
		car.rigidbody.velocity = Vector3.zero;
		// Velocity is zeroed before the message so the trigger finds the car at rest.
		zone.SendMessage("OnTriggerStay", Scenes.carCollider);
	}

	[Fact]
	public void RescuingEveryPatientWinsTheLevel()
	{
		City(1, 3.5f);
		var level = Find<Level>("Level");
		var dropOff = Find<MyCar>("Car").dropOff;
		Assert.Same(level.pickups[0].transform, GameData.target);
		Host.Step();
		var arrow = GameObject.Find("Arrow").transform;
		// After one step the arrow points within 0.1 degrees of the current target.
		Assert.True(Vector3.Angle(arrow.forward, GameData.target.position - arrow.position) < 0.1f);
		// Each round freezes the car at the pickup, starts the stretcher 0.3 s later and, after
		// 2.1 s more, targets the drop-off; stopping there sets the label to n/2 and starts the
		// hospital stretcher, and after the first round the second pickup is active.
		for (int i = 0; i < 2; i++)
		{
			StopIn(level.pickups[i].gameObject);
			Assert.True(GameObject.Find("Car").rigidbody.isKinematic);
			Host.Run(0.3f);
			Assert.True(StretcherControl.GetInstance().inWalking);
			Host.Run(2.1f);
			Assert.True(dropOff.activeSelf);
			Assert.Same(dropOff.transform, GameData.target);
			StopIn(dropOff);
			Assert.Equal((i + 1) + "/2", Find<UILabel>("Rescue").text);
			Assert.True(Find<StretcherControl>("HospitalStretcher").inWalking);
			Host.Run(2.1f);
			if (i == 0)
				Assert.True(level.pickups[1].gameObject.activeSelf);
		}
		Assert.True(GameData.win);
		Assert.Equal(Level.stars, PlayerPrefs.GetInt("Level1"));
		Assert.NotNull(GameObject.Find("MenuWin"));
	}

	[Theory]
	[InlineData(18, 3)]
	[InlineData(12, 2)]
	[InlineData(11, 1)]
	public void StarsComeFromTheTimeLeft(int timeLeft, int stars)
	{
		City();
		var level = Find<Level>("Level");
		// With num equal to the pickup count, NextPickup ends the level and scores from HUD.timer:
		// 18 gives 3 stars, 12 gives 2, 11 gives 1.
		level.num = level.pickups.Length;
		HUD.timer = timeLeft;
		level.NextPickup();
		Assert.Equal(stars, PlayerPrefs.GetInt("Level1"));
	}

	[Fact]
	public void WinMenuShowsStarsAndButtons()
	{
		// Level 14 is used so that NextLevel moves to 15; butNext stays hidden with two stars, yet
		// NextLevel still loads.
		City(14);
		Level.stars = 2;
		Application.LoadLevelAdditive("Scene_Win");
		Host.Run(0.1f);
		var win = Find<MenuWin>("MenuWin");
		Assert.True(win.sfx_success.isPlaying);
		Assert.False(win.success.activeSelf);
		Host.Run(0.5f);
		Assert.True(win.success.activeSelf);
		win.ShowButtons();
		Assert.True(win.star2.activeSelf && win.buttons.activeSelf && win.music.isPlaying);
		Assert.False(win.star3.activeSelf);
		Assert.False(win.butNext.activeSelf);
		win.NextLevel();
		Assert.True(GameObject.Find("MenuLoading").activeSelf);
		Host.Step();
		Assert.Equal(15, GameData.currentLevel);
		Assert.Equal("Scene_City", Application.loadedLevelName);
		Assert.Null(GameObject.Find("MenuWin"));
	}

	[Fact]
	public void TitleChoosesALevel()
	{
		Load("Scene_Title");
		var title = Find<MenuTitle>("MenuTitle");
		title.PlayGame();
		var levels = Find<MenuLevels>("MenuLevels");
		levels.SelectLevel(3);
		Assert.False(levels.gameObject.activeSelf);
		Assert.True(title.loading.activeSelf);
		Host.Step();
		Assert.Equal("Scene_City", Application.loadedLevelName);
		Assert.Equal(3, GameData.currentLevel);
		Load("Scene_Title");
		Find<MenuTitle>("MenuTitle").GoToPlayStore();
		Assert.Contains("play.google.com", Host.openedURL);
		// Holding Escape on the title sets Host.quit after one step.
		Host.Hold("Escape", true);
		Host.Step();
		Assert.True(Host.quit);
	}

	[Fact]
	public void CityLoadsItsLevelUnderTheOverlay()
	{
		// Both flags start true to show that loading the city clears them.
		GameData.win = GameData.failed = true;
		City(2, 0.06f);
		Assert.False(GameData.win || GameData.failed);
		Assert.True(GameObject.Find("MenuLoading").activeSelf);
		Assert.Equal("YOUR_ADMOB_AD_UNIT_ID", AdmobAd.Instance().adUnitId);
		Assert.NotNull(GameObject.Find("Level"));
		Assert.Equal("Scene_City", Application.loadedLevelName);
		// The overlay is still showing 0.06 s in and is gone after one more second.
		Host.Run(1f);
		Assert.Null(GameObject.Find("MenuLoading"));
	}
}
