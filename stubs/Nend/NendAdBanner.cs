// Stand-in for nend's banner (NendAdBanner) on the nend banner prefab: it shows as it wakes and
// prints it, Hide prints that it is hidden.
namespace NendUnityPlugin.AD
{
	public class NendAdBanner : UnityEngine.MonoBehaviour
	{
		void Awake()
		{
			UnityEngine.Player.print("[nend] banner shown");
		}

		public void Hide()
		{
			UnityEngine.Player.print("[nend] banner hidden");
		}
	}
}
