// Stand-in for the ADG (AdGeneration) Unity SDK: set the fields, then initADG prints the banner of
// the current platform's location and reports ADGReceiveAd to the MessageObjName object;
// interstitials print once loaded.
using UnityEngine;

public static class ADGUnitySDK
{
	public static string IOSLocationID, AndroidLocationID, AdType, Horizontal, Vertical, MessageObjName;
	public static string IOSInterLocationID, AndroidInterLocationID;
	public static float X, Y;
	public static int[] Margin;
	public static int BackgroundType, CloseButtonType, Span;
	public static bool IsPercentage, IsPreventAccidentClick;
	static bool _interLoaded;

	static ADGUnitySDK()
	{
		Player.onReset += () => _interLoaded = false;
	}

	static bool _ios { get { return Application.platform == RuntimePlatform.IPhonePlayer; } }

	public static void initADG()
	{
		string id = _ios ? IOSLocationID : AndroidLocationID;
		Player.print("[ADG] banner shown: " + id + " at " + Vertical + " " + Horizontal);
		var target = MessageObjName != null ? GameObject.Find(MessageObjName) : null;
		if (target != null) target.SendMessage("ADGReceiveAd", id, SendMessageOptions.DontRequireReceiver);
	}

	public static void hideADG()
	{
		Player.print("[ADG] banner hidden");
	}

	public static void initInterADG()
	{
	}

	public static void loadInterADG()
	{
		_interLoaded = true;
	}

	public static void showInterADG()
	{
		if (_interLoaded) Player.print("[ADG] interstitial shown: " + (_ios ? IOSInterLocationID : AndroidInterLocationID));
	}
}
