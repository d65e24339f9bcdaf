// Part of the stand-in engine: Instantiate's copy of a hierarchy. Fresh component instances get
// the original's public and [SerializeField] fields, with references inside the hierarchy pointed
// at the clones; the clone wakes before Instantiate returns.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.Events;

namespace UnityEngine
{
	internal static class Cloner
	{
		internal static Object instantiate(Object original, Vector3? position, Quaternion? rotation)
		{
			var source = original is Component oc ? oc.gameObject : original as GameObject;
			// Any other Object comes back as the same instance here; Unity's Instantiate returns a
			// copy of it.
			if (source == null) return original;
			var map = new Dictionary<Object, Object>();
			var clone = _cloneObject(source, map);
			clone.name = source.name + "(Clone)";
			if (position.HasValue) clone.transform.position = position.Value;
			if (rotation.HasValue) clone.transform.rotation = rotation.Value;
			foreach (var pair in map.ToList()) {
				if (pair.Key is Component from && !(from is Transform)) _copyFields(from, (Component)pair.Value, map);
			}
			Player._wakeHierarchy(clone);
			return original is Component ? map[original] : clone;
		}

		private static GameObject _cloneObject(GameObject source, Dictionary<Object, Object> map)
		{
			var is_ui = source.transform is RectTransform;
			var go = new GameObject(source.name, is_ui ? new[] { typeof(RectTransform) } : new Type[0]);
			go.tag = source.tag;
			go.layer = source.layer;
			go.SetActive(source.activeSelf);
			var t = go.transform;
			t.localPosition = source.transform.localPosition;
			t.localRotation = source.transform.localRotation;
			t.localScale = source.transform.localScale;
			map[source] = go;
			map[source.transform] = t;
			foreach (var c in source._components.Skip(1).Where(c => !c._destroyed)) {
				map[c] = go._addComponent(c.GetType(), false);
			}
			foreach (var child in source.transform._children.ToList()) {
				var child_clone = _cloneObject(child.gameObject, map);
				child_clone.transform._parent = t;
				t._children.Add(child_clone.transform);
			}
			return go;
		}

		private static readonly object _keep = new object();

		private static void _copyFields(object from, object to, Dictionary<Object, Object> map)
		{
			for (var type = from.GetType(); type != null && type != typeof(Object) && type != typeof(object); type = type.BaseType) {
				if (type == typeof(Component) || type == typeof(MonoBehaviour)) continue;
				foreach (var f in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					if (!_serialized(f)) continue;
					var value = _copyValue(f.GetValue(from), map);
					if (value != _keep) f.SetValue(to, value);
				}
			}
		}

		// Engine stand-ins copy their whole state; scripts copy what Unity serializes.
		private static bool _serialized(FieldInfo f)
		{
			if (f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute))) return false;
			if (f.DeclaringType.Assembly == typeof(Object).Assembly) return true;
			return f.IsPublic || f.IsDefined(typeof(SerializeField));
		}

		private static object _copyValue(object value, Dictionary<Object, Object> map)
		{
			switch (value) {
			case null:
				return null;
			case Object o:
				return map.TryGetValue(o, out var mapped) ? mapped : o;
			case UnityEventBase e:
				return e._cloneWith(x => (Object)_copyValue(x, map));
			case string _:
				return value;
			case Delegate _:
				return _keep;
			case Array a:
				var copy = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++) copy.SetValue(_copyValue(a.GetValue(i), map), i);
				return copy;
			}
			var type = value.GetType();
			if (type.IsValueType) return value;
			if (value is IList list && type.IsGenericType) {
				var new_list = (IList)Activator.CreateInstance(type);
				foreach (var item in list) new_list.Add(_copyValue(item, map));
				return new_list;
			}
			if (!type.IsDefined(typeof(SerializableAttribute))) return _keep;
			var clone = Activator.CreateInstance(type, true);
			_copyFields(value, clone, map);
			return clone;
		}
	}
}
