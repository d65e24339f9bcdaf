// Stand-in for Unity's UnityEngine.Object: a destroyed object compares equal to null, Destroy takes
// effect at the end of the frame, Instantiate clones a whole hierarchy.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		public virtual string name { get; set; }
		internal bool _destroyed;

		public static bool operator ==(Object a, Object b)
		{
			bool a_null = ReferenceEquals(a, null) || a._destroyed;
			bool b_null = ReferenceEquals(b, null) || b._destroyed;
			if (a_null || b_null) return a_null && b_null;
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b)
		{
			return !(a == b);
		}

		public static implicit operator bool(Object o)
		{
			return o != null;
		}

		public override bool Equals(object o)
		{
			return ReferenceEquals(this, o) || (o == null && _destroyed);
		}

		public override int GetHashCode()
		{
			return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this);
		}

		public override string ToString()
		{
			return name + " (" + GetType().Name + ")";
		}

		/// <summary>
		/// The delay t is ignored: the object always goes at the end of the current step, while
		/// Unity's Destroy waits t seconds.
		/// </summary>
		public static void Destroy(Object o, float t = 0f)
		{
			if (o != null) Player._destroyQueue.Add(o);
		}

		public static void DestroyImmediate(Object o)
		{
			Player._destroyNow(o);
		}

		/// <summary>
		/// Does nothing in this stub; in Unity the object would survive the loading of another
		/// scene.
		/// </summary>
		public static void DontDestroyOnLoad(Object o)
		{
		}

		public static Object Instantiate(Object original)
		{
			return Cloner.instantiate(original, null, null);
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			return Cloner.instantiate(original, position, rotation);
		}

		public static T Instantiate<T>(T original) where T : Object
		{
			return (T)Cloner.instantiate(original, null, null);
		}

		public static Object FindObjectOfType(Type type)
		{
			return Player._sceneComponents().FirstOrDefault(c => type.IsInstanceOfType(c) && c.gameObject.activeInHierarchy);
		}

		public static T FindObjectOfType<T>() where T : Object
		{
			return (T)FindObjectOfType(typeof(T));
		}

		public static T[] FindObjectsOfType<T>() where T : Object
		{
			return Player._sceneComponents().Where(c => c is T && c.gameObject.activeInHierarchy).Cast<T>().ToArray();
		}
	}
}
