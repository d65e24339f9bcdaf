/*
 * Keeps one in-memory log list per name and writes it, newest first, into a UI Text.
 */
using System.Linq;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Tack
{
	public class SimpleLogger
	{
		private List<string> logs = new List<string> ();

		private static Dictionary<string, SimpleLogger> instances = new Dictionary<string, SimpleLogger>();

		public static SimpleLogger getInstance (string name = "default")
		{
			if (instances.ContainsKey(name)) {
				var log = instances[name];
				if (log == null) {
					instances.Remove (name);
				} else {
					return log;
				}
			}

			var newInstance = new SimpleLogger ();
			instances.Add (name, newInstance);
			return newInstance;
		}

		public SimpleLogger ()
		{
		}

		public void info (string body)
		{
			string log = "[INFO] " + body + "\n";
			logs.Add (log);
		}

		public void error (string body)
		{
			string log = "[ERR] " + body + "\n";
			logs.Add (log);
		}

		/// <summary>
		/// Returns the stored list itself, so any change a caller makes also changes this logger.
		/// </summary>
		public List<string> getLogs ()
		{
			return logs;
		}

		public void RenderLog (Text debugLabel)
		{
			if (debugLabel == null) {
				return;
			}
			string temp = string.Empty;
			// Reversing a copy keeps the stored order intact. Each entry ends in "\n", so the
			// label shows one entry per line.
			List<string> tempLogs = new List<string> (logs);
			tempLogs.Reverse ();
			for (int i = 0; i < tempLogs.Count; i++) {
				temp += tempLogs [i];
			}

			debugLabel.text = temp;
		}
	}
}
