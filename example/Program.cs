// The start: loads the title, chooses level 1 and plays it to the win menu, as a player would.
using System.Linq;
using UnityEngine;

public static class Program
{
	public static int Main()
	{
		Scenes.Reset();
		// ToList copies the keys first, since assigning into the dictionary while enumerating its
		// Keys would throw.
		foreach (var name in Host.scenes.Keys.ToList())
		{
			var build = Host.scenes[name];
			Host.scenes[name] = () => { System.Console.WriteLine("scene loaded: " + name); build(); };
		}
		Application.LoadLevel("Scene_Title");
		Host.Step();
		GameObject.Find("MenuTitle").GetComponent<MenuTitle>().PlayGame();
		Host.Step();
		GameObject.Find("MenuLevels").GetComponent<MenuLevels>().SelectLevel(1);
		// At the default 0.02 s a frame, 50 frames are one second of game time, so the loop gives
		// up after 180 seconds.
		for (int frame = 1; frame < 50 * 180 && !GameObject.Find("MenuWin"); frame++)
		{
			Scenes.Frame();
			var hud = GameObject.Find("HUD");
			if (frame % 50 == 0 && hud)
				System.Console.WriteLine("time " + hud.GetComponent<HUD>().txt_timer.text + ", rescued " + hud.GetComponent<HUD>().txt_rescue.text);
			if (GameData.failed || GameData.isGameOver)
				break;
		}
		var win = GameObject.Find("MenuWin");
		if (!win)
		{
			System.Console.WriteLine("level not won");
			return 1;
		}
		Host.Run(0.5f);
		win.GetComponent<MenuWin>().ShowButtons();
		int stars = new[] { "Star1", "Star2", "Star3" }.Count(s => GameObject.Find(s));
		System.Console.WriteLine("level 1 won: " + stars + " stars shown, PlayerPrefs Level1 = " + PlayerPrefs.GetInt("Level1"));
		return 0;
	}
}
