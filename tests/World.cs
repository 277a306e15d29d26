using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts from a fresh world with the example's scenes registered.
public abstract class World
{
	protected World() { Scenes.Reset(); }

	protected static T Find<T>(string name) where T : Component => GameObject.Find(name).GetComponent<T>();

	// Loads a scene as the game does and lets its first frames run.
	protected static void Load(string scene, float seconds = 0.1f)
	{
		Application.LoadLevel(scene);
		Host.Run(seconds);
	}

	protected static void City(int level = 1, float seconds = 0.1f)
	{
		GameData.currentLevel = level;
		Load("Scene_City", seconds);
	}
}
