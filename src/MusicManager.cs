/*
 * Plays background music on this GameObject's AudioSource and moves its volume through coroutine
 * fades. StartMusicLoop must run first, because it is what fetches the AudioSource. playMusic and
 * stopMusic ramp the volume between 0 and maxVol over 0.25 s. UpdateMusic switches tracks by
 * fading out over musicChangeTimer, swapping the clip, then fading in. quietMusic lowers the
 * volume to minVol for a given time. Before play, stop or a track change starts its fade,
 * CheckCoroutinesRunning stops all stored coroutines, so the new fade does not fight an earlier
 * one.
 */
using UnityEngine;
using System.Collections;


public class MusicManager : MonoBehaviour
{
    [Header("Music Sound Clips")]
    public AudioClip MainMusicLoop;
    public AudioClip GameMusicLoop;

    [SerializeField] NinjasUI ninjasUI;
    [SerializeField] SaveGameManager saveGameManager;
    AudioSource audioSource;

    float currVol;
    /// <summary>
    /// maxVol (0.2) is the level every fade-in reaches and QuietAudio restores; minVol is the
    /// lowered level.
    /// </summary>
    float maxVol = .2f;
    float minVol = 0.055f;

    bool mfxEnabled = true;
    AudioClip currentMusic;

    /// <summary>
    /// Seconds for each half of a track change, about 1 s in total.
    /// </summary>
    float musicChangeTimer = 0.5f;

    bool fadingOld;
    bool fadingNew;
    bool fade;

    bool audioFadeIn;
    bool audioFadeOut;

    /// <summary>
    /// Handles are kept so CheckCoroutinesRunning and quietMusic can stop these coroutines later.
    /// </summary>
    Coroutine coFadingIn;
    Coroutine coFadingOut;
    Coroutine coQuiet;

    Coroutine coAudioFadeIn;
    Coroutine coAudioFadeOut;

    public bool MFXEnabled
    {
        get { return mfxEnabled; }
        set { mfxEnabled = value; }
    }

    public AudioClip CurrentMusic { get { return currentMusic; } }

    /// <summary>
    /// audioSource is assigned only here, so toggleMusic and playMusic need this to have run first.
    /// If MainMusicLoop is null, a message is logged and the source keeps whatever clip it already
    /// had.
    /// </summary>
    public void StartMusicLoop()
    {
        audioSource = GetComponent<AudioSource>();
        if (MainMusicLoop != null)
        {
            AudioClip newAudioClip = MainMusicLoop;
            audioSource.clip = newAudioClip;
            currentMusic = newAudioClip;
        }
        else
        {
            Debug.Log("MusicManager :: Background music is coming up as null!");
        }
        if (MFXEnabled == true)
        {
            playMusic();
        }
    }

    /// <summary>
    /// Clears all fade flags and stops all five stored coroutines.
    /// </summary>
    void CheckCoroutinesRunning()
    {
        fadingOld = false;
        fadingNew = false;
        fade = false;

        audioFadeIn = false;
        audioFadeOut = false;

        if (coFadingOut != null) StopCoroutine(coFadingOut);
        if (coFadingIn != null) StopCoroutine(coFadingIn);
        if (coQuiet != null) StopCoroutine(coQuiet);

        if (coAudioFadeIn != null) StopCoroutine(coAudioFadeIn);
        if (coAudioFadeOut != null) StopCoroutine(coAudioFadeOut);
    }

    public void playMusic()
    {
        CheckCoroutinesRunning();
        MusicCrossToggleOff();
        coAudioFadeIn = StartCoroutine(FadeInAudio(0.25f));
    }

    public void stopMusic()
    {
        CheckCoroutinesRunning();
        MusicCrossToggleOn();
        coAudioFadeOut = StartCoroutine(FadeOutAudio(0.25f));
    }

    /// <summary>
    /// Ignored while music is disabled. A quiet period already running is restarted, so the lowered
    /// volume lasts lengthClip seconds from the latest call.
    /// </summary>
    public void quietMusic(float lengthClip)
    {
        if (MFXEnabled == true)
        {
            if (coQuiet != null) StopCoroutine(coQuiet);
            coQuiet = StartCoroutine(QuietAudio(lengthClip));
        }
    }

    void MusicCrossToggleOn()
    {
        if (ninjasUI.musicCrossToggle != null)
        {
            ninjasUI.musicCrossToggle.SetActive(true);
        }
    }

    void MusicCrossToggleOff()
    {
        if (ninjasUI.musicCrossToggle != null)
        {
            ninjasUI.musicCrossToggle.SetActive(false);
        }
    }

    /// <summary>
    /// Chooses by whether the source is playing, not by MFXEnabled. For example, if music is
    /// playing, MFXEnabled becomes false, the music fades out, the cross is shown and the state is
    /// saved.
    /// </summary>
    public void toggleMusic()
    {
        if (audioSource.isPlaying == true)
        {
            if (MFXEnabled == true)
            {
                MFXEnabled = false;
            }
            stopMusic();
        }
        else
        {
            if (MFXEnabled == false)
            {
                MFXEnabled = true;
            }
            playMusic();
        }
        saveGameManager.SaveGameState();
    }

    /// <summary>
    /// Does nothing when music is disabled or when the same clip instance is already current.
    /// </summary>
    public void UpdateMusic(AudioClip newAudioClip)
    {
        if (MFXEnabled == true && currentMusic != newAudioClip)
        {
            CheckCoroutinesRunning();
            coFadingOut = StartCoroutine(FadeOutOldMusic(newAudioClip));
        }
    }

    /// <summary>
    /// Holds the volume at minVol on every frame for about timer seconds, then jumps straight back
    /// to maxVol with no fade. Example: timer 2 gives a step of 0.5 per second, so i passes 1 after
    /// roughly 2 s.
    /// </summary>
    IEnumerator QuietAudio(float timer)
    {
        fade = true;
        float end = minVol;
        float i = 0.0f;
        float step = 1.0f / timer;
        while (i <= 1)
        {
            i += step * Time.deltaTime;
            audioSource.volume = end;
            yield return null;
        }
        audioSource.volume = maxVol;
        fade = false;
    }

    /// <summary>
    /// The fade starts from maxVol, not from the current volume. If the music was lowered when this
    /// begins, the volume first jumps up to maxVol.
    /// </summary>
    IEnumerator FadeOutOldMusic(AudioClip newAudioClip)
    {
        fadingOld = true;
        float start = maxVol;
        float end = 0.0f;
        float i = 0.0f;
        float step = 1.0f / musicChangeTimer;
        while (i <= 1)
        {
            i += step * Time.deltaTime;
            // Mathf.Lerp clamps i to 0..1, so overshooting on the last frame still gives end. With
            // a timer of 0.5 the step is 2 per second, about 31 frames at 60 fps.
            audioSource.volume = Mathf.Lerp(start, end, i);
            yield return null;
        }
        audioSource.Stop();

        // A null clip keeps the old clip and the old currentMusic, so the fade-in that follows
        // replays the old track.
        if (newAudioClip != null)
        {
            AudioClip newMusicClip = newAudioClip;
            audioSource.clip = newMusicClip;
            currentMusic = newMusicClip;
        }
        else
        {
            Debug.Log("MusicManager :: Background music is coming up as null!");
        }

        fadingOld = false;
        // The handle is stored so a later CheckCoroutinesRunning can stop this fade-in as well.
        coFadingIn = StartCoroutine(FadeInNewMusic(newAudioClip));
    }

    IEnumerator FadeInNewMusic(AudioClip newAudioClip)
    {
        fadingNew = true;
        // Play starts while the volume is still 0 from the fade-out, so the track comes back in
        // silence.
        audioSource.Play();
        float start = 0.0f;
        float end = maxVol;
        float i = 0.0f;
        float step = 1.0f / musicChangeTimer;
        while (i <= 1)
        {
            i += step * Time.deltaTime;
            audioSource.volume = Mathf.Lerp(start, end, i);
            yield return null;
        }
        fadingNew = false;
    }

    IEnumerator FadeInAudio(float timer)
    {
        audioFadeIn = true;
        // Play restarts the clip from its beginning before the ramp up from 0.
        audioSource.Play();
        float start = 0.0f;
        float end = maxVol;
        float i = 0.0f;
        float step = 1.0f / timer;
        while (i <= 1)
        {
            i += step * Time.deltaTime;
            audioSource.volume = Mathf.Lerp(start, end, i);
            yield return null;
        }
        audioFadeIn = false;
    }

    IEnumerator FadeOutAudio(float timer)
    {
        audioFadeOut = false;
        float start = maxVol;
        float end = 0.0f;
        float i = 0.0f;
        float step = 1.0f / timer;
        while (i <= 1)
        {
            i += step * Time.deltaTime;
            audioSource.volume = Mathf.Lerp(start, end, i);
            yield return null;
        }
        // Stop runs after the ramp, so isPlaying becomes false, and toggleMusic reads that to
        // decide its next branch.
        audioSource.Stop();
        audioFadeOut = true;
    }
}
