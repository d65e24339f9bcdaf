// Stand-in for the Google Analytics plugin's tracker: prints each event it would send.
using UnityEngine;

public class GoogleAnalyticsV4 : MonoBehaviour
{
	public void StartSession()
	{
		Player.print("[Analytics] session start");
	}

	public void LogEvent(string eventCategory, string eventAction, string eventLabel, long value)
	{
		Player.print("[Analytics] " + eventCategory + " " + eventAction + " " + eventLabel + " " + value);
	}
}
