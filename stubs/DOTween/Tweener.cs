// Stand-in for DOTween's Tweener: a tween that runs on the player's frames, interpolating (linearly,
// whatever the ease) from the value at its creation to its end value, looping, and dying silently
// when it is killed or its target is destroyed.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
	public enum Ease { Linear, InBack }

	public enum LoopType { Restart, Yoyo }

	public class Tweener
	{
		private static readonly List<Tweener> _alive = new List<Tweener>();
		private readonly UnityEngine.Object _target;
		private readonly Action<float> _apply;
		private readonly float _duration;
		private float _elapsed;
		private int _loops = 1;
		private LoopType _loopType;
		private Action _onComplete;
		private bool _killed;

		static Tweener()
		{
			Player.onReset += () => _alive.Clear();
		}

		/// <summary>apply(t) sets the target's value for t from 0 (start) to 1 (end).</summary>
		internal Tweener(UnityEngine.Object target, float duration, Action<float> apply)
		{
			_target = target;
			_duration = duration;
			_apply = apply;
			// A zero duration sets the end value at once; the tween completes on the next tick, so an
			// OnComplete attached after creation still runs.
			if (duration <= 0) apply(1f);
			_alive.Add(this);
			Player.addTicker(_tick);
		}

		public Tweener SetEase(Ease ease)
		{
			return this;
		}

		/// <summary>-1 loops forever; Yoyo plays every other loop backwards.</summary>
		public Tweener SetLoops(int loops, LoopType loopType)
		{
			_loops = loops;
			_loopType = loopType;
			return this;
		}

		public Tweener OnComplete(Action action)
		{
			_onComplete = action;
			return this;
		}

		internal static int _kill(UnityEngine.Object target)
		{
			var killed = _alive.FindAll(t => ReferenceEquals(t._target, target));
			foreach (var t in killed) {
				t._killed = true;
				_alive.Remove(t);
			}
			return killed.Count;
		}

		private bool _tick()
		{
			if (_target == null) {
				_alive.Remove(this);
				return false;
			}
			if (_killed) return false;
			_elapsed += Time.deltaTime;
			if (_duration <= 0) return _complete();
			int loops = _loops == 0 ? 1 : _loops;
			float progress = _elapsed / _duration;
			bool done = loops > 0 && progress >= loops;
			int cycle = done ? loops - 1 : (int)progress;
			float t = done ? 1f : progress - cycle;
			_apply(_loopType == LoopType.Yoyo && cycle % 2 == 1 ? 1f - t : t);
			return done ? _complete() : true;
		}

		private bool _complete()
		{
			_alive.Remove(this);
			if (_onComplete != null) _onComplete();
			return false;
		}
	}
}
