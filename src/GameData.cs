using UnityEngine;

/// <summary>
/// Game state shared by the scenes: the play flags, the sound settings, the chosen level and what the
/// arrow points at.
/// </summary>
public static class GameData {

	public static bool isGameOver;
	public static bool isStop;
	public static bool win;
	public static bool failed;
	public static bool hasPatient;
	public static bool droppingOff;

	public static bool isOnSound = true;
	public static float soundValue = 1f;
	public static int currentLevel = 1;
	public static Transform target;
	public static GameObject loadingPlayerPrefs;

	public static string[] gameOverMsg = {
		"You hit a pedestrian!"
	};

	public static void Reset(){
		isGameOver = false;
		isStop = false;
		win = false;
		failed = false;
		hasPatient = false;
		droppingOff = false;
	}

	public static void LoadStartSurface(){
		LoadThroughLoading("StartSurface");
	}

	public static void LoadChooseLevel(){
		LoadThroughLoading("ChooseLevel");
	}

	/// <summary>
	/// The "Loading" scene's changeScene loads the scene named here and shows its progress.
	/// </summary>
	static void LoadThroughLoading(string sceneName){
		Reset();
		changeScene.changeSceneName = sceneName;
		Application.LoadLevel("Loading");
	}
}
