// Stand-in for nend's interstitial plugin (NendAdInterstitial): the object that the "nend
// interstitial plugin" prefab carries. Load and Show print what the ad network would do.
namespace NendUnityPlugin.AD
{
	public class NendAdInterstitial : UnityEngine.MonoBehaviour
	{
		bool _loaded;

		/// <summary>The one in the scene; one is made when the scene has none.</summary>
		public static NendAdInterstitial Instance {
			get {
				var found = FindObjectOfType<NendAdInterstitial>();
				if (found != null) return found;
				return new UnityEngine.GameObject("NendAdInterstitial").AddComponent<NendAdInterstitial>();
			}
		}

		public void Load(string apiKey, string spotId)
		{
			_loaded = true;
			UnityEngine.Player.print("[nend] interstitial loaded: " + spotId);
		}

		/// <summary>Shows nothing until an ad was loaded.</summary>
		public void Show()
		{
			if (_loaded) UnityEngine.Player.print("[nend] interstitial shown");
		}
	}
}
