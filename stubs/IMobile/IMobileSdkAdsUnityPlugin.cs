// Stand-in for the i-mobile SDK's Unity plugin: spots are registered and started, show prints the
// ad of a registered, started spot.
using System.Collections.Generic;
using UnityEngine;

public static class IMobileSdkAdsUnityPlugin
{
	public enum AdType { INLINE }
	public enum AdAlignPosition { CENTER }
	public enum AdValignPosition { TOP }

	static bool _testMode;
	static Dictionary<string, string> _registered = new Dictionary<string, string>();
	static HashSet<string> _started = new HashSet<string>();

	static IMobileSdkAdsUnityPlugin()
	{
		Player.onReset += () => {
			_testMode = false;
			_registered.Clear();
			_started.Clear();
		};
	}

	public static void setTestMode(bool testMode)
	{
		_testMode = testMode;
	}

	/// <summary>
	/// Partner and media ids are ignored and only the spot id is kept, while the i-mobile SDK uses
	/// all three to request the spot's ads.
	/// </summary>
	public static void registerInline(string partnerId, string mediaId, string spotId)
	{
		_registered[spotId] = "inline ad";
	}

	public static void registerFullScreen(string partnerId, string mediaId, string spotId)
	{
		_registered[spotId] = "full screen ad";
	}

	public static void start(string spotId)
	{
		_started.Add(spotId);
	}

	public static void show(string spotId)
	{
		if (!_registered.ContainsKey(spotId) || !_started.Contains(spotId)) return;
		Player.print("[i-mobile] " + _registered[spotId] + " shown: " + spotId + (_testMode ? " (test)" : ""));
	}

	public static void show(string spotId, AdType type, AdAlignPosition align, AdValignPosition valign, bool sizeAdjust)
	{
		if (!_registered.ContainsKey(spotId) || !_started.Contains(spotId)) return;
		Player.print("[i-mobile] " + _registered[spotId] + " shown: " + spotId + " at " + valign + " " + align + (_testMode ? " (test)" : ""));
	}
}
