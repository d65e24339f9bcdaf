using System;
using System.Collections;
using UnityEngine;
using SimpleJSON;

/// <summary>
/// Downloads JSON over HTTP; the callback gets the parsed node, or null on an error.
/// </summary>
public class NetworkService : Tack.SingletonMonoBehaviour<NetworkService>
{
	public void downloadJson(string url, Action<JSONNode> callback)
	{
		StartCoroutine(_download(url, callback));
	}

	private IEnumerator _download(string url, Action<JSONNode> callback)
	{
		var www = new WWW(url);
		while (!www.isDone) {
			yield return null;
		}
		if (!string.IsNullOrEmpty(www.error)) {
			Debug.LogError(www.error);
			callback(null);
			yield break;
		}
		JSONNode json = null;
		try {
			json = JSON.Parse(www.text);
		} catch (Exception e) {
			Debug.LogError(e.Message);
		}
		callback(json);
	}
}
