// Stand-in for a native share sheet plugin: prints what would be shared and reports it shared.
using System;
using UnityEngine;

public static class NativeShare
{
	public static void Share(string text, string url, string image_path, Action<bool> on_done)
	{
		Player.print("[Share] " + text + " " + url + " " + image_path);
		on_done(true);
	}
}
