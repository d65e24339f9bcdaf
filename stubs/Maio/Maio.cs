// Stand-in for the maio SDK: once started every spot can show; Show prints the movie and reports
// it finished, not skipped, to the OnFinishedAd listeners.
using System;
using UnityEngine;

public static class Maio
{
	public static event Action<string, int, bool, string> OnFinishedAd;
	static bool _started;
	static bool _testMode;

	static Maio()
	{
		Player.onReset += () => {
			OnFinishedAd = null;
			_started = false;
			_testMode = false;
		};
	}

	public static void SetAdTestMode(bool testMode)
	{
		_testMode = testMode;
	}

	public static void Start(string mediaId)
	{
		_started = true;
	}

	public static bool CanShow(string spotId)
	{
		return _started;
	}

	public static void Show(string spotId)
	{
		if (!_started) return;
		Player.print("[maio] movie played: " + spotId + (_testMode ? " (test)" : ""));
		if (OnFinishedAd != null) OnFinishedAd(spotId, 30, false, "");
	}
}
