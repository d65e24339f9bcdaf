// The stand-in engine's player loop: what Unity's player does for a built game. The console host
// and the tests drive the scripts through it: load a scene, step frames, press, move and release
// the pointer, hold keys, click UI Buttons, pause, and reset everything between runs.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace UnityEngine
{
	public static class Player
	{
		/// <summary>
		/// Each step advances Time by exactly this much, unlike Unity, where a frame's deltaTime is
		/// however long that frame took.
		/// </summary>
		public const float FRAME_TIME = 1f / 60f;

		/// <summary>Everything logged or shown by the game and the stand-ins, in order.</summary>
		public static List<string> printed = new List<string>();
		public static TextWriter output = Console.Out;
		public static bool quitRequested;
		/// <summary>Stand-ins clear their own state here.</summary>
		public static event Action onReset;

		internal static List<GameObject> _objects = new List<GameObject>();
		internal static List<Component> _components = new List<Component>();
		internal static List<Coroutine> _coroutines = new List<Coroutine>();
		internal static List<Object> _destroyQueue = new List<Object>();
		internal static List<Func<bool>> _tickers = new List<Func<bool>>();
		internal static List<Action> _endOfFrame = new List<Action>();
		private static int _building;
		private static HashSet<(Collider2D, Collider2D)> _touching = new HashSet<(Collider2D, Collider2D)>();
		private static GameObject _mouseTarget;
		private static Vector3? _pointer;
		private static bool _pressedNow, _releasedNow;
		private static Button _clicked;

		/// <summary>Clears the scene and every engine state, and points PlayerPrefs at a data folder.</summary>
		public static void reset(string data_path, RuntimePlatform platform = RuntimePlatform.Android, SystemLanguage language = SystemLanguage.English, int seed = 0)
		{
			foreach (var go in _objects) go._destroyed = true;
			foreach (var c in _components) c._destroyed = true;
			_objects.Clear();
			_components.Clear();
			_coroutines.Clear();
			_destroyQueue.Clear();
			_tickers.Clear();
			_endOfFrame.Clear();
			_touching.Clear();
			_building = 0;
			_mouseTarget = null;
			_pointer = null;
			_pressedNow = _releasedNow = false;
			_clicked = null;
			printed.Clear();
			quitRequested = false;
			Time._reset();
			Input._keys.Clear();
			Resources._registered.Clear();
			EventSystem.current = null;
			Directory.CreateDirectory(data_path);
			Application.persistentDataPath = data_path;
			Application.platform = platform;
			Application.systemLanguage = language;
			Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
			Random.InitState(seed);
			PlayerPrefs._load();
			if (onReset != null) onReset();
		}

		public static void print(string line)
		{
			printed.Add(line);
			if (output != null) output.WriteLine(line);
		}

		/// <summary>Builds the scene's objects, then wakes them all in creation order.</summary>
		public static void loadScene(Action build)
		{
			_building++;
			int first = _components.Count;
			try {
				build();
			} finally {
				_building--;
			}
			foreach (var c in _components.Skip(first).ToList()) _awakeIfReady(c);
		}

		/// <summary>Builds a prefab: an object outside the scene that only Instantiate copies.</summary>
		public static GameObject prefab(Func<GameObject> build)
		{
			_building++;
			try {
				var go = build();
				go._isPrefab = true;
				return go;
			} finally {
				_building--;
			}
		}

		public static void register(string path, Object asset)
		{
			Resources._registered[path] = asset;
		}

		public static void wait(float seconds)
		{
			int frames = Mathf.CeilToInt(seconds / FRAME_TIME - 0.001f);
			for (int i = 0; i < frames && !quitRequested; i++) step();
		}

		public static void press(Vector2 screen)
		{
			_pointer = screen;
			_pressedNow = true;
			step();
		}

		public static void move(Vector2 screen)
		{
			_pointer = screen;
			step();
		}

		public static void release()
		{
			_releasedNow = true;
			step();
			_pointer = null;
		}

		public static void holdKey(KeyCode key)
		{
			Input._keys.Add(key);
			step();
			Input._keys.Remove(key);
		}

		/// <summary>A touch on a UI Button: pressed over UI in one frame, released the next.</summary>
		public static void click(Button button)
		{
			_clicked = button;
			_pointer = Camera.main != null ? Camera.main.WorldToScreenPoint(button.transform.position) : Vector3.zero;
			_pressedNow = true;
			step();
			_clicked = null;
			release();
		}

		public static void pause(bool paused)
		{
			foreach (var mb in _activeBehaviours()) _safe(() => Messages.send(mb, "OnApplicationPause", paused, true));
		}

		/// <summary>Ends the run the way quitting the app does: PlayerPrefs are written.</summary>
		public static void quit()
		{
			// No OnApplicationQuit message goes to the scripts here, unlike Unity, which sends it
			// before the app quits.
			PlayerPrefs.Save();
			quitRequested = true;
		}

		public static void addTicker(Func<bool> tick)
		{
			_tickers.Add(tick);
		}

		public static void step()
		{
			Time._advance(FRAME_TIME);
			Input._pressed = _pressedNow;
			Input._released = _releasedNow;
			Input._held = _pointer.HasValue && !_releasedNow;
			if (_pointer.HasValue) Input.mousePosition = _pointer.Value;
			EventSystem._uiHit = _clicked;
			_pressedNow = _releasedNow = false;

			_mouseEvents();
			_startPhase();
			// Only Update is sent to scripts each frame; unlike Unity, FixedUpdate and LateUpdate
			// are never called.
			foreach (var mb in _activeBehaviours().Where(b => b._started)) _safe(() => Messages.send(mb, "Update", null, false));
			foreach (var co in _coroutines.ToList()) _safe(co._step);
			_coroutines.RemoveAll(c => c._done);
			foreach (var tick in _tickers.ToList()) {
				bool alive = false;
				_safe(() => alive = tick());
				if (!alive) _tickers.Remove(tick);
			}
			// Trigger messages come after Update and the coroutines in this stub, while Unity runs
			// its physics callbacks before Update.
			_triggers();
			foreach (var a in _endOfFrame.ToList()) _safe(a);
			_endOfFrame.Clear();
			while (_destroyQueue.Count > 0) {
				var queue = _destroyQueue.ToList();
				_destroyQueue.Clear();
				foreach (var o in queue) _destroyNow(o);
			}
			Input._pressed = Input._released = false;
		}

		private static void _mouseEvents()
		{
			if (Input._pressed && _clicked == null) {
				var hit = Physics2D.OverlapPoint(Camera.main.ScreenToWorldPoint(Input.mousePosition));
				_mouseTarget = hit != null ? hit.gameObject : null;
				_sendMouse("OnMouseDown");
			}
			// The Button's onClick and click handlers run in the press frame here; Unity's Button
			// fires them when the pointer is released over it.
			if (Input._pressed && _clicked != null && _clicked.isActiveAndEnabled && _clicked.interactable) {
				var button = _clicked;
				_safe(() => button.onClick.Invoke());
				foreach (var handler in button.GetComponents<IPointerClickHandler>()) {
					_safe(() => handler.OnPointerClick(new PointerEventData(EventSystem.current) { position = Input.mousePosition }));
				}
			}
			if (Input._held && !Input._pressed) _sendMouse("OnMouseDrag");
			if (Input._released) {
				_sendMouse("OnMouseUp");
				_mouseTarget = null;
			}
		}

		private static void _sendMouse(string message)
		{
			if (_mouseTarget == null || !_mouseTarget.activeInHierarchy) return;
			foreach (var mb in _mouseTarget._components.OfType<MonoBehaviour>().Where(b => b.enabled).ToList()) {
				_safe(() => Messages.send(mb, message, null, false));
			}
		}

		private static void _startPhase()
		{
			for (int round = 0; round < 10; round++) {
				var waiting = _activeBehaviours().Where(b => !b._started).ToList();
				if (waiting.Count == 0) return;
				foreach (var mb in waiting) {
					if (mb._destroyed || mb._started) continue;
					mb._started = true;
					_safe(() => Messages.send(mb, "Start", null, false));
				}
			}
		}

		/// <summary>
		/// Any two overlapping enabled colliders on different objects get OnTriggerEnter2D, without
		/// the Rigidbody2D and isTrigger requirements that Unity has; OnTriggerStay2D and
		/// OnTriggerExit2D are never sent.
		/// </summary>
		private static void _triggers()
		{
			var colliders = _sceneComponents().OfType<Collider2D>().Where(c => c.enabled && c.gameObject.activeInHierarchy).ToList();
			var now = new HashSet<(Collider2D, Collider2D)>();
			for (int i = 0; i < colliders.Count; i++) {
				for (int j = i + 1; j < colliders.Count; j++) {
					var a = colliders[i];
					var b = colliders[j];
					if (a.gameObject == b.gameObject || !a.bounds.Intersects(b.bounds)) continue;
					now.Add((a, b));
					if (_touching.Contains((a, b))) continue;
					_sendTrigger(a, b);
					_sendTrigger(b, a);
				}
			}
			_touching = now;
		}

		private static void _sendTrigger(Collider2D self, Collider2D other)
		{
			if (self._destroyed || !self.gameObject.activeInHierarchy) return;
			foreach (var mb in self.gameObject._components.OfType<MonoBehaviour>().Where(b => b.enabled).ToList()) {
				_safe(() => Messages.send(mb, "OnTriggerEnter2D", other, true));
			}
		}

		private static void _safe(Action a)
		{
			try {
				a();
			} catch (Exception e) {
				Debug.LogException(e);
			}
		}

		internal static IEnumerable<GameObject> _sceneObjects()
		{
			return _objects.Where(o => o._inScene).ToList();
		}

		internal static IEnumerable<Component> _sceneComponents()
		{
			return _components.Where(c => !c._destroyed && c.gameObject._inScene).ToList();
		}

		private static List<MonoBehaviour> _activeBehaviours()
		{
			return _sceneComponents().OfType<MonoBehaviour>().Where(b => b._awoken && b.enabled && b.gameObject.activeInHierarchy).ToList();
		}

		internal static void _awakeIfReady(Component c)
		{
			if (_building > 0 || c._awoken || c._destroyed || !c.gameObject._inScene || !c.gameObject.activeInHierarchy) return;
			c._awoken = true;
			// Only Awake is sent; Unity follows it with OnEnable for an enabled script, which this
			// stub never calls.
			if (c is MonoBehaviour mb) Messages.send(mb, "Awake", null, false);
		}

		internal static void _wakeHierarchy(GameObject go)
		{
			foreach (var t in go.transform._selfAndDescendants()) {
				foreach (var c in t.gameObject._components.ToList()) _awakeIfReady(c);
			}
		}

		internal static void _stopCoroutinesIn(GameObject go)
		{
			_stopCoroutines(c => c._owner == null || c._owner.transform.IsChildOf(go.transform));
		}

		internal static void _stopCoroutines(Func<Coroutine, bool> which)
		{
			foreach (var co in _coroutines.Where(which)) co._done = true;
		}

		/// <summary>
		/// Destroying sends no OnDisable or OnDestroy message, unlike Unity, which calls OnDestroy
		/// on scripts that had been awoken.
		/// </summary>
		internal static void _destroyNow(Object o)
		{
			if (o == null) return;
			if (o is GameObject go) {
				foreach (var t in go.transform._selfAndDescendants().ToList()) {
					foreach (var c in t.gameObject._components) c._destroyed = true;
					t.gameObject._destroyed = true;
					_objects.Remove(t.gameObject);
				}
				if (go.transform._parent != null) go.transform._parent._children.Remove(go.transform);
				_components.RemoveAll(c => c._destroyed);
				_stopCoroutines(c => c._owner == null);
			} else if (o is Component c) {
				c._destroyed = true;
				c.gameObject._components.Remove(c);
				_components.Remove(c);
				_stopCoroutines(co => co._owner == c);
			} else {
				o._destroyed = true;
			}
		}
	}
}
