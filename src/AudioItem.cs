/*
 * Plays clips through the AudioSource on its own object. It finds the shared audio and music
 * managers by object name in Start, so both objects must exist by then.
 */
using UnityEngine;

public class AudioItem : MonoBehaviour
{
    private AudioManager audiomanager;
    private MusicManager musicmanager;
    private AudioSource audioSource;

    void Start()
    {
        audioSource = GetComponent<AudioSource>();
        GameObject audiomanagerGameObject = GameObject.Find("AudioManager");
        audiomanager = audiomanagerGameObject.GetComponent<AudioManager>();
        GameObject musicManagerGameObject = GameObject.Find("MusicManager");
        musicmanager = musicManagerGameObject.GetComponent<MusicManager>();
    }

    public void PlaySound(AudioClip SoundClip)
    {
        if (audiomanager.SFXEnabled && SoundClip != null)
        {
            audioSource.clip = SoundClip;
            audioSource.Play();
        }
    }

    /// <summary>
    /// Quiets the music for the clip's length even when sound effects are off.
    /// </summary>
    public void PlayMusicClip(AudioClip SoundClip)
    {
        if (SoundClip != null)
            musicmanager.quietMusic(SoundClip.length);

        if (audiomanager.SFXEnabled && SoundClip != null)
        {
            audioSource.clip = SoundClip;
            audioSource.Play();
        }
    }

}
