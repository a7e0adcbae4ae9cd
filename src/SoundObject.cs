using UnityEngine;

/// <summary>
/// One sound effect or music track, played on its object's AudioSource. Effects play only while the
/// sound option is on and music only while the music option is on (Options). The music started last
/// is lastBGM, which Options stops when music is turned off and starts again when it is turned on.
/// </summary>
public class SoundObject : MonoBehaviour
{
	public static SoundObject lastBGM;

	/// <summary>
	/// The shortest time between two plays of one effect asked with PlaySound(true); Main sets it
	/// per run from the performance option.
	/// </summary>
	public static float limitPlayedTimeDelay = .01f;

	public AudioSource audioSource;

	private float _lastPlayedTime = -1000f;

	private bool _isPaused;

	void Awake()
	{
		InitAudioSource();
	}

	private void InitAudioSource()
	{
		if (audioSource == null)
		{
			audioSource = GetComponent<AudioSource>();
		}
		if (audioSource == null)
		{
			audioSource = gameObject.AddComponent<AudioSource>();
		}
	}

	public void PlaySound()
	{
		PlaySound(false);
	}

	/// <summary>
	/// With isUseDelay_p true, a play within limitPlayedTimeDelay of this effect's last play is
	/// dropped (coins and stomps come many a frame).
	/// </summary>
	public void PlaySound(bool isUseDelay_p)
	{
		if (Options.GetInstance() != null && Options.GetInstance().GetSoundVol() <= 0f)
		{
			return;
		}
		if (isUseDelay_p && Time.time - _lastPlayedTime < limitPlayedTimeDelay)
		{
			return;
		}
		_lastPlayedTime = Time.time;
		Play();
	}

	/// <summary>
	/// Stops the music playing before and loops this one. With music off it is only remembered, so
	/// that turning music on starts it.
	/// </summary>
	public void PlayBGM()
	{
		if (lastBGM != null && lastBGM != this)
		{
			lastBGM.Stop();
		}
		lastBGM = this;

		if (Options.GetInstance() != null && Options.GetInstance().GetBGMVol() <= 0f)
		{
			return;
		}
		InitAudioSource();
		audioSource.loop = true;
		Play();
	}

	public void Stop()
	{
		InitAudioSource();
		audioSource.Stop();
		_isPaused = false;
	}

	/// <summary>
	/// Only what is playing pauses, so Resume never starts music that was off or stopped.
	/// </summary>
	public void Pause()
	{
		InitAudioSource();
		if (audioSource.isPlaying)
		{
			audioSource.Pause();
			_isPaused = true;
		}
	}

	/// <summary>
	/// Play on a paused AudioSource goes on from where it paused.
	/// </summary>
	public void Resume()
	{
		if (_isPaused)
		{
			_isPaused = false;
			audioSource.Play();
		}
	}

	private void Play()
	{
		InitAudioSource();
		audioSource.Play();
		_isPaused = false;
	}
}
