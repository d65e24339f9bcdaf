using System;

/// <summary>
/// Opens the device's share sheet with a text, a link and a picture.
/// </summary>
public static class ShareWrapper
{
	public static void share(string text, string url, string image_path, Action<bool> callback)
	{
		NativeShare.Share(text, url, image_path, (bool has_shared) => {
			if (callback != null) {
				callback(has_shared);
			}
		});
	}
}
