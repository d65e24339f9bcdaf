// Stand-in for Unity's MonoBehaviour: scripts, their messages (found by name) and their coroutines.
using System.Collections;

namespace UnityEngine
{
	public class MonoBehaviour : Behaviour
	{
		internal bool _started;

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			var co = new Coroutine(this, routine);
			Player._coroutines.Add(co);
			co._step();
			return co;
		}

		public void StopCoroutine(Coroutine co)
		{
			if (co != null) co._done = true;
		}

		public void StopAllCoroutines()
		{
			Player._stopCoroutines(c => c._owner == this);
		}

		public static void print(object message)
		{
			Debug.Log(message);
		}
	}
}
