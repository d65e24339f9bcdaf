/*
 * Collects platform checks, a language code and a random-string helper as statics, plus logging, a
 * delayed callback and a network check on the singleton instance.
 */
using UnityEngine;
using System.Collections;

public class GameUtil : Tack.SingletonMonoBehaviour<GameUtil>
{
	public void info(object message)
	{
		Debug.Log (message);
	}

	public void error(object message)
	{
		Debug.LogError (message);
	}

	public void wait(float time, System.Action callback)
	{
		// The coroutine runs on this object, so the callback is lost if the object is deactivated
		// or destroyed before the delay ends.
		StartCoroutine (_wait(time, callback));
	}

	private IEnumerator _wait(float time, System.Action callback)
	{
		yield return new WaitForSeconds (time);
		callback ();
	}

	public static bool isIOS()
	{
		// iOS
		return (Application.platform == RuntimePlatform.IPhonePlayer);
	}

	public static bool isAndroid()
	{
		return Application.platform == RuntimePlatform.Android;
	}

	public static bool isEditor()
	{
		// Only the Windows and macOS editors count; every other platform returns false.
		switch (Application.platform) {
		case RuntimePlatform.WindowsEditor:
		case RuntimePlatform.OSXEditor:
			return true;
		}
		return false;
	}

	public static string getLang()
	{
		string lang = "en";
		switch (Application.systemLanguage) {
		case SystemLanguage.Japanese:
			lang = "ja";
			break;
		default:
			lang = "en";
			break;
		}
		return lang;
	}

	public static string getRandString(int length = 12)
	{
		// 注意：Guidはハイフンやカンマとかもはいってくるので、任意の文字数だけ切り出し
		var stri = System.Guid.NewGuid().ToString("N").Substring(0,length);
		return stri;
	}

	public bool isNetworkOnline()
	{
		var network = Application.internetReachability;
		// Any reachability other than NotReachable, whether cellular or local network, counts as
		// online.
		if (network == NetworkReachability.NotReachable) {
			return false;
		}
		return true;
	}
}
