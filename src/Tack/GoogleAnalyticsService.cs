using UnityEngine;

namespace Tack
{
	/// <summary>
	/// Sends the game's events to Google Analytics under one category.
	/// </summary>
	public class GoogleAnalyticsService : SingletonMonoBehaviour<GoogleAnalyticsService>
	{
		private const string CATEGORY = "Game";
		private GoogleAnalyticsV4 tracker;

		public void init()
		{
			tracker = gameObject.AddComponent<GoogleAnalyticsV4>();
			tracker.StartSession();
		}

		public void SendEvent(string action, int value, string label = "label")
		{
			// Events sent before init are dropped.
			if (tracker == null) {
				return;
			}
			tracker.LogEvent(CATEGORY, action, label, value);
		}
	}
}
