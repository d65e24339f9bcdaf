// Stand-in for EJaw's UnityTimers Timer: counts down on the player's frames, raising Elapsed with the
// time left every step seconds and Finished once at the end.
using System;
using UnityEngine;

namespace EJaw.UnityTimers
{
	public class Timer
	{
		public event Action<float> Elapsed;
		public event Action Finished;
		private int _run;

		/// <summary>Starts (or restarts) the countdown; handlers may be attached after this call.</summary>
		public void Start(float duration, float step)
		{
			int run = ++_run;
			float elapsed = 0f;
			float next_step = step;
			Player.addTicker(() => {
				if (run != _run) return false;
				elapsed += Time.deltaTime;
				while (run == _run && step > 0 && next_step < duration && elapsed >= next_step) {
					Elapsed?.Invoke(duration - next_step);
					next_step += step;
				}
				if (run != _run || elapsed < duration) return run == _run;
				Finished?.Invoke();
				// A Finished handler that restarts the timer has added a new ticker for the new run.
				return false;
			});
		}
	}
}
