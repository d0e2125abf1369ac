/*
 * Loads the court2 scene, plus the scene named under the LevelLoaded preference additively, and
 * holds activation until a displayed counter reaches 100.
 */
using UnityEngine;
using System.Collections;

public class Loading : MonoBehaviour {

	/// <summary>
	/// Loading animation
	/// </summary>
	public Transform football;
	
	AsyncOperation async;
	private uint _nowprocess;

	IEnumerator Start ()
	{
		string levelName = PlayerPrefs.GetString("LevelLoaded");
		_nowprocess = 0;

		async = Application.LoadLevelAsync("court2");
		Application.LoadLevelAdditiveAsync(levelName);
		async.allowSceneActivation = false;
		yield return async;
	}

	void Update ()
	{
		if (async == null)
		{
			return;
		}
		
		//loading animation
        	football.Rotate(Vector3.forward* -70f * Time.deltaTime);

		uint targetProcess;
		// Unity stops async progress at 0.9 while activation is held, so that value counts as
		// done. The counter then rises by one per frame, which takes at least 100 frames.
		if (async.progress < 0.9f)
		{
			 targetProcess = (uint)(async.progress * 100);
		}
		else
		{
			targetProcess = 100;
		}
		
		if (_nowprocess < targetProcess)
		{
			_nowprocess ++;
		}

		if (_nowprocess == 100)
		{
			async.allowSceneActivation = true;
		}
	}
}
