// Stand-in for Unity Ads' Advertisement: once initialised a movie is ready; Show prints it and
// reports Finished (Failed before Initialize).
namespace UnityEngine.Advertisements
{
	public static class Advertisement
	{
		static bool _initialised;

		static Advertisement()
		{
			Player.onReset += () => _initialised = false;
		}

		public static bool isSupported { get { return true; } }

		public static void Initialize(string gameId)
		{
			_initialised = true;
		}

		public static bool IsReady()
		{
			return _initialised;
		}

		public static void Show(string placementId, ShowOptions options)
		{
			if (_initialised) Player.print("[Unity Ads] movie played: " + (placementId ?? "default placement"));
			if (options != null && options.resultCallback != null) options.resultCallback(_initialised ? ShowResult.Finished : ShowResult.Failed);
		}
	}
}
