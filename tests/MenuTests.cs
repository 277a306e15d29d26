/*
 * Checks the HUD countdown, the fail menu laid over the city and the HUD buttons, reloading the
 * city between stages with Scenes.Reset and City and advancing time with Host.Run.
 */
using UnityEngine;
using Xunit;

public class MenuTests : World
{
	[Fact]
	public void CountdownRunsByLevelAndFailsAtZero()
	{
		// Levels 3, 7 and 12 start at 60, 120 and 180 s; the level 12 city is kept for the timer
		// checks that follow.
		foreach (var (level, seconds) in new[] { (3, 60), (7, 120), (12, 180) })
		{
			Scenes.Reset();
			City(level);
			Assert.Equal(seconds, HUD.timer);
		}
		var hud = Find<HUD>("HUD");
		// One second takes 180 to 02:59 in white, and from 11 it reads 00:10 in red with a beep.
		Host.Run(1f);
		Assert.Equal("02:59", hud.txt_timer.text);
		Assert.Equal(Color.white, hud.txt_timer.color);
		HUD.timer = 11;
		Host.Run(1f);
		Assert.Equal("00:10", hud.txt_timer.text);
		Assert.Equal(Color.red, hud.txt_timer.color);
		Assert.True(hud.sfx_beep.isPlaying);
		HUD.timer = 0;
		// At 0, a little over a second brings the fail state, the fail menu and the house ad.
		Host.Run(1.1f);
		Assert.True(GameData.failed);
		Assert.NotNull(GameObject.Find("housead"));
		Assert.NotNull(GameObject.Find("MenuFail"));

		Scenes.Reset();
		City();
		GameData.win = true;
		// While win is set, two seconds pass and the timer stays at 60.
		Host.Run(2f);
		Assert.Equal(60, HUD.timer);
	}

	static MenuFail FailOverCity()
	{
		Scenes.Reset();
		City();
		Application.LoadLevelAdditive("Scene_Fail");
		Host.Run(0.06f);
		return Find<MenuFail>("MenuFail");
	}

	[Fact]
	public void FailMenuFreezesTheCityAndOffersItsButtons()
	{
		var fail = FailOverCity();
		Assert.True(Find<Car>("Car").rigidbody.isKinematic);
		// The fail menu removes the HUD, the mobile GUI and the arrow, and makes the car
		// kinematic.
		Assert.Null(GameObject.Find("HUD") ?? GameObject.Find("MobileGUI") ?? GameObject.Find("Arrow"));
		Assert.False(fail.success.activeSelf);
		Host.Run(0.5f);
		Assert.True(fail.success.activeSelf);
		fail.ShowButtons();
		Assert.True(fail.buttons.activeSelf);
		fail.RetryLevel();
		Assert.True(GameObject.Find("MenuLoading").activeSelf);
		Host.Step();
		Assert.Null(GameObject.Find("MenuFail"));
		Assert.Equal("Scene_City", Application.loadedLevelName);

		FailOverCity().BackToMenu();
		Host.Step();
		Assert.Equal("Scene_Title", Application.loadedLevelName);
		// NextLevel from a level 1 fail moves to level 2.
		FailOverCity().NextLevel();
		Assert.Equal(2, GameData.currentLevel);
	}

	[Fact]
	public void HudButtonsLoadAndLink()
	{
		City();
		var hud = Find<HUD>("HUD");
		hud.GoToPlayStore();
		Assert.Contains("play.google.com", Host.openedURL);
		hud.RetryLevel();
		Assert.True(hud.loading.activeSelf);
		Host.Step();
		// RetryLevel reloads the scene, so a new HUD replaces the old one.
		Assert.NotSame(hud, Find<HUD>("HUD"));
		Host.Run(0.1f);
		Find<HUD>("HUD").BackToMenu();
		Host.Step();
		Assert.Equal("Scene_Title", Application.loadedLevelName);
	}
}
