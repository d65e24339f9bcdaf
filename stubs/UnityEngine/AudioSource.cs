// Stand-in for Unity's AudioSource: keeps its clip and state and prints what it plays.
namespace UnityEngine
{
	public class AudioSource : Behaviour
	{
		public AudioClip clip { get; set; }
		public float volume { get; set; } = 1f;
		public bool loop { get; set; }
		private bool _mute;

		public bool mute {
			get { return _mute; }
			set {
				if (_mute != value && isPlaying) Player.print("[Audio] " + (value ? "mute " : "unmute ") + clip.name);
				_mute = value;
			}
		}
		public bool isPlaying { get; private set; }

		public void Play()
		{
			isPlaying = true;
			Player.print("[Audio] play " + (clip != null ? clip.name : "") + (mute ? " (muted)" : ""));
		}

		public void Stop()
		{
			if (isPlaying) Player.print("[Audio] stop " + (clip != null ? clip.name : ""));
			isPlaying = false;
		}

		/// <summary>
		/// volume_scale is ignored in this stub; Unity scales the one-shot's loudness by it.
		/// </summary>
		public void PlayOneShot(AudioClip one_shot, float volume_scale = 1f)
		{
			Player.print("[Audio] se " + (one_shot != null ? one_shot.name : ""));
		}
	}
}
