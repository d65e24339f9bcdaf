// Stand-in for Unity's Debug: every log line is printed by the Player.
using System;

namespace UnityEngine
{
	public static class Debug
	{
		public static void Log(object message) { Player.print(message == null ? "Null" : message.ToString()); }
		public static void LogWarning(object message) { Player.print("Warning: " + message); }
		public static void LogError(object message) { Player.print("Error: " + message); }
		public static void LogException(Exception e) { Player.print("Exception: " + e); }
	}
}
