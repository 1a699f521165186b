using UnityEngine;

public class SoundManager : Singleton<SoundManager>
{
    AudioSource Play;
    public SoundManager() { }
	protected override void Awake()
	{
		base.Awake ();
		Play = gameObject.GetComponent<AudioSource> ();
		// The object survives scene loads, so the sound setting persists across levels.
		DontDestroyOnLoad (this);
	}

	public void SoundOn()
	{
		// AudioSource volume is clamped to 0 to 1, so 100 plays at full volume.
		Play.volume = 100;
		Play.Play ();
			return;
	}
	/// <summary>
	/// Only mutes; the clip is not stopped.
	/// </summary>
	public void SoundOff()
	{
		Play.volume = 0;
	}



}
