// Stand-in for Unity's Input: the pointer (button 0) and held keys, set by the Player each frame.
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Input
	{
		internal static bool _pressed, _held, _released;
		internal static HashSet<KeyCode> _keys = new HashSet<KeyCode>();

		public static Vector3 mousePosition { get; internal set; }

		public static bool GetMouseButtonDown(int button) { return button == 0 && _pressed; }
		public static bool GetMouseButton(int button) { return button == 0 && (_pressed || _held); }
		public static bool GetMouseButtonUp(int button) { return button == 0 && _released; }
		public static bool GetKey(KeyCode key) { return _keys.Contains(key); }
		public static bool GetKeyDown(KeyCode key) { return _keys.Contains(key); }
	}
}
