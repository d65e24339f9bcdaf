// Stand-in for Unity's UnityEventBase: listeners added by script, and persistent calls (the
// scene's wiring: a target, a method name and an argument) that Instantiate carries over to the
// clones.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine.Events
{
	[Serializable]
	public abstract class UnityEventBase
	{
		private class PersistentCall
		{
			public Object target;
			public string method;
			public object argument;
		}

		private List<PersistentCall> _persistent = new List<PersistentCall>();

		/// <summary>What the editor's wiring would set: target.method(argument) on every Invoke.</summary>
		public void AddPersistentListener(Object target, string method, object argument = null)
		{
			_persistent.Add(new PersistentCall { target = target, method = method, argument = argument });
		}

		protected void _invokePersistent(object dynamic_argument)
		{
			foreach (var call in _persistent.ToList()) {
				if (call.target == null) continue;
				var m = call.target.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public)
					.FirstOrDefault(x => x.Name == call.method && x.GetParameters().Length <= 1);
				if (m == null) throw new MissingMethodException(call.target.GetType().Name, call.method);
				var arg = call.argument ?? dynamic_argument;
				if (call.argument is Object o) arg = o;
				m.Invoke(call.target, m.GetParameters().Length == 1 ? new[] { arg } : null);
			}
		}

		internal UnityEventBase _cloneWith(Func<Object, Object> map)
		{
			var clone = (UnityEventBase)Activator.CreateInstance(GetType(), true);
			foreach (var call in _persistent) {
				clone._persistent.Add(new PersistentCall {
					target = map(call.target),
					method = call.method,
					argument = call.argument is Object o ? map(o) : call.argument
				});
			}
			return clone;
		}
	}
}
