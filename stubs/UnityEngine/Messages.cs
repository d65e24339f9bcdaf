// Part of the stand-in engine: finds Unity messages (Awake, Start, Update, OnMouseDown, handlers
// reached by SendMessage) by name on the most-derived class, public or private, like Unity.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	internal static class Messages
	{
		private static Dictionary<(Type, string), MethodInfo> _cache = new Dictionary<(Type, string), MethodInfo>();

		internal static MethodInfo find(Type type, string name)
		{
			if (_cache.TryGetValue((type, name), out var found)) return found;
			MethodInfo m = null;
			for (var t = type; t != null && t != typeof(MonoBehaviour) && m == null; t = t.BaseType) {
				foreach (var candidate in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					if (candidate.Name == name && candidate.GetParameters().Length <= 1) {
						m = candidate;
						break;
					}
				}
			}
			_cache[(type, name)] = m;
			return m;
		}

		/// <summary>
		/// Calls the message with the argument, or with none when the method takes none; returns
		/// whether there was one. A coroutine message (IEnumerator) is started as a coroutine.
		/// </summary>
		internal static bool send(MonoBehaviour mb, string name, object arg, bool pass_arg)
		{
			var m = find(mb.GetType(), name);
			if (m == null) return false;
			object result;
			try {
				result = m.GetParameters().Length == 1 ? m.Invoke(mb, new[] { arg }) : m.Invoke(mb, null);
			} catch (TargetInvocationException e) {
				System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
				throw;
			}
			if (result is IEnumerator routine) mb.StartCoroutine(routine);
			return true;
		}
	}
}
