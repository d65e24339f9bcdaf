// Stand-in for Unity's UnityEvent and UnityAction.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Events
{
	public delegate void UnityAction();

	public delegate void UnityAction<T0>(T0 arg0);

	public class UnityEvent : UnityEventBase
	{
		private List<UnityAction> _listeners = new List<UnityAction>();

		public void AddListener(UnityAction call) { _listeners.Add(call); }
		public void RemoveAllListeners() { _listeners.Clear(); }

		public void Invoke()
		{
			_invokePersistent(null);
			foreach (var l in _listeners.ToList()) l();
		}
	}

	public class UnityEvent<T0> : UnityEventBase
	{
		private List<UnityAction<T0>> _listeners = new List<UnityAction<T0>>();

		public void AddListener(UnityAction<T0> call) { _listeners.Add(call); }
		public void RemoveAllListeners() { _listeners.Clear(); }

		public void Invoke(T0 arg0)
		{
			_invokePersistent(arg0);
			foreach (var l in _listeners.ToList()) l(arg0);
		}
	}
}
