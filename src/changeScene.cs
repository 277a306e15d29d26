using UnityEngine;
using System.Collections;

public class changeScene : MonoBehaviour {
	public static string changeSceneName="sad";
	private AsyncOperation async;
	public tk2dTextMesh text;
	// Use this for initialization
	void Start () {
		StartCoroutine(loadScene());
	}
	
	IEnumerator loadScene()
	{
		// The target scene is taken from the static changeSceneName, which must be set before this
		// scene loads.
		async=Application.LoadLevelAsync(changeSceneName);
		yield return async; 
	}
	
	// Update is called once per frame
	void Update () {
		// Displays the raw progress value from 0 to 1.
		text.text=""+async.progress;
		text.Commit();
	}
}
