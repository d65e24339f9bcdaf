using UnityEngine;
using SimpleJSON;

/// <summary>
/// Texts from the string table (Resources/Strings/strings) in the current language, with {0},
/// {1}… filled from the args. An unknown key comes back as the key itself.
/// </summary>
public class StringManager
{
	private static StringManager instance;

	public static StringManager Instance {
		get {
			if (instance == null) {
				instance = new StringManager ();
			}
			return instance;
		}
	}

	private JSONNode table;

	private StringManager ()
	{
		var text_asset = Resources.Load ("Strings/strings") as TextAsset;
		table = JSON.Parse (text_asset.text);
	}

	public string get (string key, params string[] args)
	{
		// The language is read on every call, so a change takes effect at once.
		JSONNode text = table [key] [GameUtil.getLang ()];
		if (text == null) {
			return key;
		}
		string str = text.Value;
		if (args != null) {
			for (int i = 0; i < args.Length; i++) {
				str = str.Replace ("{" + i + "}", args [i]);
			}
		}
		return str;
	}
}
