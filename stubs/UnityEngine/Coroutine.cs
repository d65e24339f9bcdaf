// Stand-in for Unity's Coroutine: an IEnumerator stepped once a frame after Update, waiting on
// null, WaitForSeconds or another Coroutine.
using System.Collections;

namespace UnityEngine
{
	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour _owner;
		internal IEnumerator _routine;
		internal bool _done;
		private object _waitOn;
		private int _lastFrame = -1;

		internal Coroutine(MonoBehaviour owner, IEnumerator routine)
		{
			_owner = owner;
			_routine = routine;
		}

		internal bool _ready()
		{
			if (_waitOn is WaitForSeconds w) return Time.time >= w._until;
			if (_waitOn is Coroutine c) return c._done;
			// Any other yielded value waits one frame here; Unity runs a yielded IEnumerator to
			// its end first.
			return true;
		}

		internal void _step()
		{
			if (_done) return;
			if (_owner == null || !_owner.gameObject.activeInHierarchy) {
				_done = true;
				return;
			}
			if (!_ready() || _lastFrame == Time.frameCount) return;
			_lastFrame = Time.frameCount;
			if (!_routine.MoveNext()) {
				_done = true;
				return;
			}
			_waitOn = _routine.Current;
			if (_waitOn is WaitForSeconds w) w._until = Time.time + w._seconds;
		}
	}
}
