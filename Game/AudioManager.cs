/*
 * Plays one-shot sound effects and controls a looping clip through the AudioSource on this object,
 * which other code reaches through a static instance. The fire, level-fail and level-clear sounds
 * each return early when the stored "Sound" preference is 0. A missing preference reads as 1, so
 * sound is on by default. The fire sound is handed on to AudioManager_Pitch.
 */
using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class AudioManager : MonoBehaviour
{
    public static AudioManager instance;
    AudioSource audioSource;

    public AudioClip FireSound;
    public AudioClip LevelFailSound;
    public AudioClip LevelClearSound;

    // Use this for initialization
    void Awake()
    {
        // Only the first AudioManager to wake becomes the shared instance; later ones still work
        // but are never reached through it.
        if (instance == null)
        {
            instance = this;
        }

        audioSource = GetComponent<AudioSource>();
    }

    public void SetClip(AudioClip clip)
    {
        audioSource.clip = clip;
    }

    public void PlaySingleSound(AudioClip sound)
    {
        audioSource.PlayOneShot(sound);
    }

    public void PlaySingleSound(AudioClip sound, float _volume)
    {
        audioSource.PlayOneShot(sound, _volume);
    }

    public void PlayMusic()
    {
        audioSource.Play();
    }

    public void StopMusic()
    {
        audioSource.Stop();
    }

    public void PauseMusic()
    {
        audioSource.Pause();
    }

    public void SetVolume(float volume)
    {
        // Clamp01 keeps the volume in 0..1, e.g. 1.4 becomes 1 and -0.2 becomes 0.
        volume = Mathf.Clamp01(volume);

        audioSource.volume = volume;
    }

    public void PlayFireSound(int _perfectCounter)
    {

        if (PlayerPrefs.GetInt("Sound", 1) == 0)
        {
            return;
        }

        AudioManager_Pitch.instance.PlayPerfectSound(_perfectCounter);
    }

    public void PlayLevelFailSound()
    {
        if (PlayerPrefs.GetInt("Sound", 1) == 0)
        {
            return;
        }

        PlaySingleSound(LevelFailSound, 0.7f);
    }

    public void PlayLevelClearSound()
    {
        if (PlayerPrefs.GetInt("Sound", 1) == 0)
        {
            return;
        }

        PlaySingleSound(LevelClearSound, 1f);
    }
}
