/*
 * Singleton around this object's AudioSource, kept across scene loads: SoundOn sets the volume and
 * plays, SoundOff only zeroes the volume without stopping playback.
 */
using UnityEngine;

public class SoundManager : Singleton<SoundManager>
{
    AudioSource audioSource;
    public SoundManager() { }
	protected override void Awake()
	{
		base.Awake ();
		audioSource = gameObject.GetComponent<AudioSource> ();
		DontDestroyOnLoad (this);
	}

	public void SoundOn()
	{
		audioSource.volume = 100;
		audioSource.Play ();
	}
	public void SoundOff()
	{
		audioSource.volume = 0;
	}



}
