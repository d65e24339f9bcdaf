// Stand-in for the AppLovin SDK: once initialised a preloaded interstitial stays available and a
// loaded reward is ready until shown. Like the SDK, it reports events as strings a frame later, by
// SendMessage("onAppLovinEventReceived") to the listener object named in SetUnityAdListener.
using System.Collections.Generic;
using UnityEngine;

public static class AppLovin
{
	static bool _initialised, _interstitial, _reward;
	static string _listener;
	static List<string> _events = new List<string>();

	static AppLovin()
	{
		Player.onReset += () => {
			_initialised = _interstitial = _reward = false;
			_listener = null;
			_events.Clear();
		};
	}

	public static void SetSdkKey(string key)
	{
	}

	public static void InitializeSdk()
	{
		_initialised = true;
	}

	public static void SetUnityAdListener(string objectName)
	{
		_listener = objectName;
	}

	public static void PreloadInterstitial()
	{
		_interstitial = _initialised;
	}

	public static bool HasPreloadedInterstitial()
	{
		return _interstitial;
	}

	public static void ShowInterstitial()
	{
		if (_interstitial) Player.print("[AppLovin] interstitial shown");
	}

	public static void LoadRewardedInterstitial()
	{
		_reward = _initialised;
		_report(_reward ? "LOADEDREWARDED" : "LOADREWARDEDFAILED");
	}

	public static bool IsIncentInterstitialReady()
	{
		return _reward;
	}

	public static void ShowRewardedInterstitial()
	{
		if (!_reward) return;
		_reward = false;
		Player.print("[AppLovin] reward movie played");
		_report("REWARDAPPROVEDINFO");
		_report("HIDDENREWARDED");
	}

	static void _report(string ev)
	{
		if (_events.Count == 0) Player.addTicker(_deliver);
		_events.Add(ev);
	}

	static bool _deliver()
	{
		var events = new List<string>(_events);
		_events.Clear();
		foreach (var ev in events) {
			var target = _listener != null ? GameObject.Find(_listener) : null;
			if (target != null) target.SendMessage("onAppLovinEventReceived", ev, SendMessageOptions.DontRequireReceiver);
		}
		return false;
	}
}
