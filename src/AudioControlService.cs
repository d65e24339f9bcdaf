using UnityEngine;

/// <summary>
/// Plays sound effects and the looping BGM with clips from Resources/Sounds; muting SE skips
/// them, muting BGM silences it until it is unmuted.
/// </summary>
public class AudioControlService : Tack.SingletonMonoBehaviour<AudioControlService>
{
	private AudioSource bgmSource;
	private AudioSource seSource;
	private bool is_mute_se;

	protected override void Awake()
	{
		base.Awake();
		bgmSource = gameObject.AddComponent<AudioSource>();
		bgmSource.loop = true;
		seSource = gameObject.AddComponent<AudioSource>();
	}

	public void playSe(string name, float volume = 1f)
	{
		if (is_mute_se) {
			return;
		}
		seSource.PlayOneShot(_load(name), volume);
	}

	/// <summary>
	/// Swaps to the named BGM; the same BGM already playing is left running.
	/// </summary>
	public void PlayBgmCrossFade(string name)
	{
		if (bgmSource.isPlaying && bgmSource.clip != null && bgmSource.clip.name == _path(name)) {
			return;
		}
		bgmSource.Stop();
		bgmSource.clip = _load(name);
		bgmSource.Play();
	}

	public void stopBgm()
	{
		bgmSource.Stop();
	}

	public void setIsMuteBgm(bool is_mute)
	{
		bgmSource.mute = is_mute;
	}

	public void setIsMuteSe(bool is_mute)
	{
		is_mute_se = is_mute;
	}

	private AudioClip _load(string name)
	{
		return Resources.Load<AudioClip>(_path(name));
	}

	private string _path(string name)
	{
		return "Sounds/" + name;
	}
}
