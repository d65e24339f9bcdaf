// Test helper: boots the scene that host/ builds on a fresh data folder and drives it with the
// start's own commands.
using UnityEngine;

public class Game
{
	public readonly string data = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));

	public Game boot(RuntimePlatform platform = RuntimePlatform.Android, SystemLanguage language = SystemLanguage.English, int seed = 1, Action<Game> before = null)
	{
		Player.output = null;
		MainScene.load(data, platform, language, seed);
		// A fresh launch: the one static the scripts never reset starts at its default.
		GameService.changeLayoutState(GameService.LAYOUT_STATE.NONE);
		if (before != null) before(this);
		Player.wait(1f);
		return this;
	}

	/// <summary>Quits (saving PlayerPrefs) and boots again on the same data folder.</summary>
	public Game restart(RuntimePlatform platform = RuntimePlatform.Android, int seed = 2)
	{
		Player.quit();
		return boot(platform, SystemLanguage.English, seed);
	}

	public Game run(params string[] commands)
	{
		foreach (var c in commands) Commands.run(c);
		return this;
	}

	public static string text(string path)
	{
		return GameObject.Find(path).GetComponent<UnityEngine.UI.Text>().text;
	}

	public static bool printed(string part)
	{
		return Player.printed.Any(l => l.Contains(part));
	}

	public static T find<T>() where T : UnityEngine.Object
	{
		return UnityEngine.Object.FindObjectOfType<T>();
	}
}
