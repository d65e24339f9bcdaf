// The start's commands: click, tap, drag, key, type, wait, pause, resume, screen, quit.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Turns one text command into calls on Player or into a text dump of the scene. Lookups walk the
/// live hierarchy, so names refer to objects as MainScene and its prefabs build them.
/// </summary>
public static class Commands
{
	public static void run(string line)
	{
		var words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
		// Everything after the command word, so names and text may hold spaces: for "type
		// NameField hi there" rest is "NameField hi there".
		string rest = line.Trim().Substring(words[0].Length).Trim();
		switch (words[0]) {
		case "click":
			Player.click(findButton(rest));
			break;
		case "tap":
			// Coordinates are world units, turned into screen pixels through the main camera.
			Player.press(_screen(words[1], words[2]));
			Player.release();
			break;
		case "drag":
			Vector2 from = _screen(words[1], words[2]), to = _screen(words[3], words[4]);
			Player.press(from);
			// Ten steps of a tenth each, the last landing exactly on the end point: from (0,0) to
			// (2,0) it moves to (0.2,0), (0.4,0) … (2,0).
			for (int i = 1; i <= 10; i++) Player.move(from + (to - from) * (i / 10f));
			Player.release();
			break;
		case "key":
			// Enum.Parse wants the exact KeyCode name and throws ArgumentException otherwise,
			// which Program reports.
			Player.holdKey(Enum.Parse<KeyCode>(words[1]));
			Player.step();
			break;
		case "type":
			// Matches the field's own name or any suffix of its path; the last match in scene
			// order wins.
			var field = _active<InputField>().LastOrDefault(f => f.name == words[1] || _path(f.transform).EndsWith(words[1]));
			if (field == null) throw new ArgumentException("no input field " + words[1]);
			// Drops the field name from rest, and a written backslash-n becomes a real line break,
			// so one command line can set several lines.
			field.text = rest.Substring(words[1].Length).Trim().Replace("\\n", "\n");
			Player.step();
			break;
		case "wait":
			// Invariant culture keeps "0.5" meaning a half in any locale.
			Player.wait(float.Parse(words[1], CultureInfo.InvariantCulture));
			break;
		case "pause":
			Player.pause(true);
			Player.step();
			break;
		case "resume":
			Player.pause(false);
			Player.step();
			break;
		case "screen":
			Console.Write(screen());
			break;
		case "quit":
			Player.quit();
			break;
		default:
			// Program catches this, prints it after "? " and reads the next line.
			throw new ArgumentException("unknown command " + words[0]);
		}
	}

	/// <summary>The active Button whose name, path or label is NAME, or whose row's NameText and name are ROW/NAME; the newest when several are.</summary>
	public static Button findButton(string name)
	{
		// The slash put before both sides makes the path test match whole names only: "OkButton"
		// matches ".../Container/OkButton" but not ".../NotOkButton".
		var button = _active<Button>().LastOrDefault(b => b.name == name || ("/" + _path(b.transform)).EndsWith("/" + name) || _label(b) == name || _row(b) + "/" + b.name == name);
		if (button == null) throw new ArgumentException("no button " + name);
		return button;
	}

	/// <summary>Active texts, buttons and sprites, with their positions.</summary>
	public static string screen()
	{
		var lines = new List<string>();
		// A button's own child named Text is left out because it shows up as that button's label
		// below.
		foreach (var t in _active<Text>().Where(t => !(t.name == "Text" && _buttonOf(t) != null) && t.text != "")) {
			lines.Add("text   " + _path(t.transform) + ": " + t.text);
		}
		foreach (var b in _active<Button>()) {
			lines.Add("button " + _path(b.transform) + (_label(b) != "" ? " [" + _label(b) + "]" : "") + (b.interactable ? "" : " (disabled)"));
		}
		foreach (var s in _active<SpriteRenderer>()) {
			var p = s.transform.position;
			lines.Add(string.Format(CultureInfo.InvariantCulture, "sprite {0} {1} at ({2:F2}, {3:F2}) order {4}", _path(s.transform), s.sprite != null ? s.sprite.name : "-", p.x, p.y, s.sortingOrder));
		}
		// The trailing newline ends the last line, since run writes this with Console.Write.
		return string.Join("\n", lines) + "\n";
	}

	private static Button _buttonOf(Text t)
	{
		return t.transform.parent != null ? t.transform.parent.GetComponent<Button>() : null;
	}

	private static IEnumerable<T> _active<T>() where T : Component
	{
		// A component counts when its object is active in the hierarchy and no uTweener on it or
		// an ancestor hides it.
		return _inOrder().SelectMany(t => t.GetComponents<T>()).Where(c => c.gameObject.activeInHierarchy && _shown(c.transform));
	}

	// Depth first over the scene's roots, so later objects (a dialog on top) come last.
	private static IEnumerable<Transform> _inOrder()
	{
		foreach (var root in GameObject.FindObjectsOfType<Transform>().Where(t => t.parent == null)) {
			foreach (var t in _descendants(root)) yield return t;
		}
	}

	private static IEnumerable<Transform> _descendants(Transform t)
	{
		// Parent before children, so an overlay child comes after the panel it covers.
		yield return t;
		foreach (Transform child in t) {
			foreach (var d in _descendants(child)) yield return d;
		}
	}

	// A panel that its uTweener has not played forward is off the screen.
	private static bool _shown(Transform t)
	{
		for (; t != null; t = t.parent) {
			var tweener = t.GetComponent<uTools.uTweener>();
			if (tweener != null && !tweener.forward) return false;
		}
		return true;
	}

	private static string _label(Button b)
	{
		// Text is tried before NameText; an empty or missing child falls through, ending in "".
		foreach (var child in new[] { "Text", "NameText" }) {
			var t = b.transform.FindChild(child);
			if (t != null && t.GetComponent<Text>().text != "") return t.GetComponent<Text>().text;
		}
		return "";
	}

	// A list row's button is named by the row's NameText beside it.
	private static string _row(Button b)
	{
		var name_text = b.transform.parent != null ? b.transform.parent.FindChild("NameText") : null;
		return name_text != null ? name_text.GetComponent<Text>().text : "";
	}

	private static string _path(Transform t)
	{
		return t.parent == null ? t.name : _path(t.parent) + "/" + t.name;
	}

	private static Vector2 _screen(string x, string y)
	{
		var world = new Vector3(float.Parse(x, CultureInfo.InvariantCulture), float.Parse(y, CultureInfo.InvariantCulture), 0);
		// The conversion to Vector2 drops the screen point's z.
		return Camera.main.WorldToScreenPoint(world);
	}
}
