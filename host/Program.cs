// The start: loads the main scene and plays the player's part, turning the commands of standard
// input into touches, clicks, keys and waits.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
	public static int Main(string[] args)
	{
		string data = "data";
		var platform = RuntimePlatform.Android;
		var language = SystemLanguage.English;
		for (int i = 0; i + 1 < args.Length; i += 2) {
			switch (args[i]) {
			case "--data": data = args[i + 1]; break;
			case "--platform": platform = Enum.Parse<RuntimePlatform>(args[i + 1]); break;
			case "--language": language = Enum.Parse<SystemLanguage>(args[i + 1]); break;
			default: Console.Error.WriteLine("unknown option " + args[i]); return 2;
			}
		}
		MainScene.load(data, platform, language, 0);
		Player.wait(1f);
		string line;
		while (!Player.quitRequested && (line = Console.ReadLine()) != null) {
			if (line.Trim().Length == 0 || line.StartsWith("#")) continue;
			Console.WriteLine("> " + line);
			try {
				Commands.run(line);
			} catch (Exception e) when (e is ArgumentException || e is FormatException || e is IndexOutOfRangeException) {
				Console.WriteLine("? " + e.Message);
			}
		}
		Player.quit();
		return 0;
	}
}
