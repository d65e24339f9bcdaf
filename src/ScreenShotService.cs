using System;
using System.Collections;
using System.IO;
using UnityEngine;

/// <summary>
/// Takes a screenshot into the data folder and hands back its path once the file is written, or
/// null when it does not come.
/// </summary>
public class ScreenShotService : Tack.SingletonMonoBehaviour<ScreenShotService>
{
	private const string FILE_NAME = "screenshot.png";
	private const float TIMEOUT_SEC = 3f;

	public void Take(Action<string> callback)
	{
		StartCoroutine(_take(callback));
	}

	private IEnumerator _take(Action<string> callback)
	{
		string path = Path.Combine(Application.persistentDataPath, FILE_NAME);
		// The old picture is removed so only the new one counts.
		if (File.Exists(path)) {
			File.Delete(path);
		}
		Application.CaptureScreenshot(FILE_NAME);
		float time = 0f;
		while (!File.Exists(path) && time < TIMEOUT_SEC) {
			time += Time.deltaTime;
			yield return null;
		}
		callback(File.Exists(path) ? path : null);
	}
}
