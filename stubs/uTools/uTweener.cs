// Stand-in for uTools' uTweener: a panel's show/hide tween. It only remembers whether it is played
// forward (shown) and prints the change; it moves nothing.
using UnityEngine;

namespace uTools
{
	public enum PlayDirection { Forward, Reverse }

	public class uTweener : MonoBehaviour
	{
		/// <summary>True once played forward (the panel shown), false after a reverse play.</summary>
		public bool forward;

		public void Play(PlayDirection direction)
		{
			forward = direction == PlayDirection.Forward;
			Player.print("[uTweener] " + (transform.parent != null ? transform.parent.name + "/" : "") + name + " " + (forward ? "forward" : "reverse"));
		}

		public void Toggle()
		{
			Play(forward ? PlayDirection.Reverse : PlayDirection.Forward);
		}
	}
}
