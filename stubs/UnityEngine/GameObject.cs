// Stand-in for Unity's GameObject: components, active state, tags, Find and SendMessage.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal List<Component> _components = new List<Component>();
		internal bool _isPrefab;
		private bool _active = true;

		public string tag { get; set; } = "Untagged";
		public int layer { get; set; }

		public GameObject() : this("New Game Object")
		{
		}

		public GameObject(string name) : this(name, new Type[0])
		{
		}

		public GameObject(string name, params Type[] components)
		{
			this.name = name;
			_addComponent(components.Contains(typeof(RectTransform)) ? typeof(RectTransform) : typeof(Transform), false);
			Player._objects.Add(this);
			foreach (var t in components.Where(t => t != typeof(RectTransform) && t != typeof(Transform))) AddComponent(t);
		}

		public GameObject gameObject { get { return this; } }
		public Transform transform { get { return (Transform)_components[0]; } }
		public bool activeSelf { get { return _active; } }

		public bool activeInHierarchy {
			get {
				for (var t = transform; t != null; t = t.parent) {
					if (!t.gameObject._active) return false;
				}
				return true;
			}
		}

		internal bool _inScene { get { return !_destroyed && !transform.root.gameObject._isPrefab; } }

		public void SetActive(bool value)
		{
			if (_active == value) return;
			_active = value;
			if (value) {
				Player._wakeHierarchy(this);
			} else {
				Player._stopCoroutinesIn(this);
			}
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		public Component AddComponent(Type type)
		{
			return _addComponent(type, true);
		}

		internal Component _addComponent(Type type, bool wake)
		{
			var c = (Component)Activator.CreateInstance(type, true);
			c._gameObject = this;
			_components.Add(c);
			Player._components.Add(c);
			if (wake) Player._awakeIfReady(c);
			return c;
		}

		public T GetComponent<T>()
		{
			return (T)(object)GetComponent(typeof(T));
		}

		public Component GetComponent(Type type)
		{
			return _components.FirstOrDefault(c => !c._destroyed && type.IsInstanceOfType(c));
		}

		public T[] GetComponents<T>()
		{
			return _components.Where(c => !c._destroyed && c is T).Cast<T>().ToArray();
		}

		public T GetComponentInChildren<T>()
		{
			foreach (var go in transform._selfAndDescendants().Select(t => t.gameObject)) {
				if (!go.activeInHierarchy) continue;
				var c = go.GetComponent(typeof(T));
				if (c != null) return (T)(object)c;
			}
			return default(T);
		}

		public bool CompareTag(string t)
		{
			return tag == t;
		}

		public void SendMessage(string methodName)
		{
			SendMessage(methodName, null, SendMessageOptions.RequireReceiver);
		}

		public void SendMessage(string methodName, object value)
		{
			SendMessage(methodName, value, SendMessageOptions.RequireReceiver);
		}

		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			if (!_inScene || !activeInHierarchy) return;
			bool received = false;
			foreach (var mb in _components.OfType<MonoBehaviour>().ToList()) {
				if (mb._destroyed) continue;
				received |= Messages.send(mb, methodName, value, true);
			}
			if (!received && options == SendMessageOptions.RequireReceiver) {
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
			}
		}

		public static GameObject Find(string path)
		{
			var parts = path.Trim('/').Split('/');
			foreach (var go in Player._sceneObjects().Where(o => o.name == parts[0])) {
				var t = go.transform;
				for (int i = 1; i < parts.Length && t != null; i++) {
					t = t._children.FirstOrDefault(c => c.name == parts[i] && c.gameObject.activeSelf);
				}
				if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
			}
			return null;
		}

		public static GameObject FindWithTag(string tag)
		{
			return FindGameObjectsWithTag(tag).FirstOrDefault();
		}

		public static GameObject FindGameObjectWithTag(string tag)
		{
			return FindWithTag(tag);
		}

		/// <summary>
		/// An undefined tag just matches nothing here; Unity throws for a tag missing from the
		/// project's tag list.
		/// </summary>
		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			return Player._sceneObjects().Where(o => o.tag == tag && o.activeInHierarchy).ToArray();
		}
	}
}
