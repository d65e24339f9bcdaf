// Stand-in for Unity's Application: platform, language and reachability are set by the host or a
// test; OpenURL prints, Quit prints and ends the run; CaptureScreenshot writes a blank PNG into the
// data folder at the end of the frame.
using System.IO;

namespace UnityEngine
{
	public static class Application
	{
		public static RuntimePlatform platform { get; set; } = RuntimePlatform.Android;
		public static SystemLanguage systemLanguage { get; set; } = SystemLanguage.English;
		public static NetworkReachability internetReachability { get; set; } = NetworkReachability.ReachableViaLocalAreaNetwork;
		public static string persistentDataPath { get; internal set; } = ".";
		public static int targetFrameRate { get; set; }
		public static bool isPlaying { get { return true; } }

		public static void OpenURL(string url)
		{
			Player.print("[OpenURL] " + url);
		}

		public static void Quit()
		{
			Player.print("[Quit]");
			Player.quit();
		}

		public static void CaptureScreenshot(string filename)
		{
			var path = Path.Combine(persistentDataPath, filename);
			Player._endOfFrame.Add(() => File.WriteAllBytes(path, Texture2D._blankPng));
		}
	}
}
