// Stand-in for Unity's Transform: parent and children, local and world position, rotation and
// scale (rotation does not turn children), FindChild by name or path.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Transform : Component, IEnumerable
	{
		internal Transform _parent;
		internal List<Transform> _children = new List<Transform>();
		public Vector3 localPosition { get; set; }
		public Quaternion localRotation { get; set; } = Quaternion.identity;
		public Vector3 localScale { get; set; } = Vector3.one;

		public Transform parent { get { return _parent; } set { SetParent(value, true); } }
		public Transform root { get { var t = this; while (t._parent != null) t = t._parent; return t; } }
		public int childCount { get { return _children.Count; } }
		public Transform GetChild(int i) { return _children[i]; }
		public IEnumerator GetEnumerator() { return _children.ToList().GetEnumerator(); }

		public Vector3 lossyScale {
			get { return _parent == null ? localScale : Vector3.Scale(_parent.lossyScale, localScale); }
		}

		public Vector3 position {
			get { return _parent == null ? localPosition : _parent.position + Vector3.Scale(_parent.lossyScale, localPosition); }
			set { localPosition = _parent == null ? value : _divide(value - _parent.position, _parent.lossyScale); }
		}

		public Quaternion rotation {
			get { return _parent == null ? localRotation : _parent.rotation * localRotation; }
			set { localRotation = _parent == null ? value : Quaternion.Inverse(_parent.rotation) * value; }
		}

		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }

		public void SetParent(Transform p)
		{
			SetParent(p, true);
		}

		public void SetParent(Transform p, bool worldPositionStays)
		{
			var world_position = position;
			var world_scale = lossyScale;
			if (_parent != null) _parent._children.Remove(this);
			_parent = p;
			if (p != null) p._children.Add(this);
			// Only position and scale are kept in world space; localRotation stays as it was,
			// while Unity's worldPositionStays also keeps the world rotation.
			if (worldPositionStays) {
				position = world_position;
				localScale = p == null ? world_scale : _divide(world_scale, p.lossyScale);
			}
			if (p != null && p.gameObject.activeInHierarchy) Player._wakeHierarchy(gameObject);
		}

		public Transform FindChild(string path)
		{
			Transform t = this;
			foreach (var part in path.Split('/')) {
				t = t._children.FirstOrDefault(c => c.name == part);
				if (t == null) return null;
			}
			return t;
		}

		public Transform Find(string path)
		{
			return FindChild(path);
		}

		public bool IsChildOf(Transform p)
		{
			for (var t = this; t != null; t = t._parent) if (t == p) return true;
			return false;
		}

		internal IEnumerable<Transform> _selfAndDescendants()
		{
			yield return this;
			foreach (var c in _children.ToList()) {
				foreach (var d in c._selfAndDescendants()) yield return d;
			}
		}

		private static Vector3 _divide(Vector3 a, Vector3 b)
		{
			return new Vector3(b.x == 0 ? 0 : a.x / b.x, b.y == 0 ? 0 : a.y / b.y, b.z == 0 ? 0 : a.z / b.z);
		}
	}
}
