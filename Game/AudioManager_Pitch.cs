/*
 * Plays a per-level clip whose pitch rises with each consecutive hit, through its own AudioSource
 * and a static instance. Awake picks the clip index from the stored level number. perfectClips
 * must therefore be assigned and non-empty before Awake runs, since the modulo needs a non-zero
 * length.
 */
using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class AudioManager_Pitch : MonoBehaviour
{
    public static AudioManager_Pitch instance;
    AudioSource audioSource;

    public AudioClip[] perfectClips;

    int counter;

    // Use this for initialization
    void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }

        audioSource = GetComponent<AudioSource>();

        SetClipCounter();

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
        volume = Mathf.Clamp01(volume);

        audioSource.volume = volume;
    }

    public void PlayPerfectSound(int _perfectCounter)
    {
        if (PlayerPrefs.GetInt("Sound", 1) == 0)
        {
            return;
        }

        // Each step of the counter raises the pitch by 0.1: a counter of 1 plays at 1, 3 plays at
        // 1.2, and 0 plays at 0.9.
        audioSource.pitch = 1 + (_perfectCounter - 1) * 0.1f;
        PlaySingleSound(perfectClips[counter], 0.08f);
    }

    public void SetClipCounter()
    {
        // Levels cycle through the clips: with 4 clips, level 1 picks index 0, level 5 picks index
        // 0 again, and level 6 picks index 1.
        counter = (PlayerPrefs.GetInt("CurrentLevel", 1) - 1) % perfectClips.Length;
    }
}
