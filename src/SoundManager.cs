/*
 * Holds two audio sources with their clip arrays. PlayMusic starts the first background clip, and
 * PlaySFXSounds stops the effect source before playing one clip by index.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour 
{
    public AudioClip[] backgroundMusicClipsArray;
    public AudioSource backgroundMusicSource;

    public AudioClip[] SFXSounds;
    public AudioSource SFXAudioSource;
	
	public void PlayMusic()
	{
        backgroundMusicSource.clip = backgroundMusicClipsArray[0];
        backgroundMusicSource.Play();
    }

	public void PlaySFXSounds(int NumberSound)
	{
        SFXAudioSource.Stop();
        SFXAudioSource.PlayOneShot(SFXSounds[NumberSound]);
    }
}
