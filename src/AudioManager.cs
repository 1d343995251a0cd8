/*
 * Holds every sound clip the game uses, set in the Inspector and grouped under headers, together
 * with an on/off flag for sound effects. toggleSfx flips that flag and shows or hides a cross
 * overlay on the UI to match. It then asks the save manager to store the game state, so the choice
 * is kept. The AudioSource is looked up on the same GameObject when Start runs.
 */
using UnityEngine;


public class AudioManager : MonoBehaviour
{
    /// <summary>
    /// Audio categories. None is listed first, so it is the value (0) that an unset field of this
    /// type holds.
    /// </summary>
    public enum AudioOptions
    {
        None,
        Character,
        Misc,
        Effects,
        InGame,
        Music
    }

    /// <summary>
    /// Supplies sfxCrossToggle, the overlay shown while sound effects are off. It must be assigned,
    /// because the toggle methods read it without a null check.
    /// </summary>
    [SerializeField] NinjasUI ninjasUI;
    [SerializeField] MusicManager musicManager;
    [SerializeField] Character character;
    /// <summary>
    /// Called at the end of every toggleSfx, so the flag's new value is included in the saved
    /// state.
    /// </summary>
    [SerializeField] SaveGameManager saveGameManager;

    /// <summary>
    /// Starts true, so effects are on until toggled or set through SFXEnabled.
    /// </summary>
    bool sfxEnabled = true;

    /// <summary>
    /// Assigned in Start and null until then, or null if the GameObject has no AudioSource
    /// component.
    /// </summary>
    AudioSource audioSource;

    [Header("End Game Sound Clips")]
    public AudioClip defeatSoundClip;
    public AudioClip victorySoundClip;

    [Header("Ninja Words Sound Clips")]
    public AudioClip RightLetterTypedSoundClip;
    public AudioClip WrongLetterTypedSoundClip;
    public AudioClip wordMatchSoundClip;

    [Header("In game Sound Clips")]
    public AudioClip OutOfTimeSoundClip;
    public AudioClip levelUpSoundClip;
    public AudioClip heartLoss1SoundClip;
    public AudioClip heartLoss2SoundClip;

    [Header("Pickups Sound Clips")]
    public AudioClip CoinPickup1SoundClip;
    public AudioClip CoinPickup2SoundClip;
    public AudioClip CoinPickup3SoundClip;
    public AudioClip CoinPickup4SoundClip;
    public AudioClip CoinSpawn1SoundClip;
    public AudioClip CoinSpawn2SoundClip;

    [Header("Traps Sound Clips")]
    public AudioClip RakeSoundClip;
    public AudioClip FlowerPotSoundClip;

    [Header("Misc Sound Clips")]
    public AudioClip buttonClickSoundClip;
    public AudioClip panelOpenSoundClip;
    public AudioClip panelCloseSoundClip;
    public AudioClip achievementSoundClip;

    [Header("Character Sound Clips")]
    public AudioClip dashing;

    /// <summary>
    /// The leading spaces in these header strings indent the per-character groups in the Inspector.
    /// Each group has five idle clips (0–4) plus a punch clip and a flinch clip.
    /// </summary>
    [Header("  Alien")]
    public AudioClip alienIdle0;
    public AudioClip alienIdle1;
    public AudioClip alienIdle2;
    public AudioClip alienIdle3;
    public AudioClip alienIdle4;
    public AudioClip alienPunch;
    public AudioClip alienFlinch;

    [Header("  Female")]
    public AudioClip femaleIdle0;
    public AudioClip femaleIdle1;
    public AudioClip femaleIdle2;
    public AudioClip femaleIdle3;
    public AudioClip femaleIdle4;
    public AudioClip femalePunch;
    public AudioClip femaleFlinch;

    [Header("  MaleOld")]
    public AudioClip maleOldIdle0;
    public AudioClip maleOldIdle1;
    public AudioClip maleOldIdle2;
    public AudioClip maleOldIdle3;
    public AudioClip maleOldIdle4;
    public AudioClip maleOldPunch;
    public AudioClip maleOldFlinch;


    [Header("  MaleYoung")]
    public AudioClip maleYoungIdle0;
    public AudioClip maleYoungIdle1;
    public AudioClip maleYoungIdle2;
    public AudioClip maleYoungIdle3;
    public AudioClip maleYoungIdle4;
    public AudioClip maleYoungPunch;
    public AudioClip maleYoungFlinch;

    [Header("  Robot")]
    public AudioClip robotIdle0;
    public AudioClip robotIdle1;
    public AudioClip robotIdle2;
    public AudioClip robotIdle3;
    public AudioClip robotIdle4;
    public AudioClip robotPunch;
    public AudioClip robotFlinch;

    [Header("  Skeleton")]
    public AudioClip skeletonIdle0;
    public AudioClip skeletonIdle1;
    public AudioClip skeletonIdle2;
    public AudioClip skeletonIdle3;
    public AudioClip skeletonIdle4;
    public AudioClip skeletonPunch;
    public AudioClip skeletonFlinch;

    [Header("  Troll")]
    public AudioClip trollIdle0;
    public AudioClip trollIdle1;
    public AudioClip trollIdle2;
    public AudioClip trollIdle3;
    public AudioClip trollIdle4;
    public AudioClip trollPunch;
    public AudioClip trollFlinch;

    /// <summary>
    /// This group has eight idle clips (0–7) instead of five.
    /// </summary>
    [Header("  Wrestler")]
    public AudioClip wrestlerIdle0;
    public AudioClip wrestlerIdle1;
    public AudioClip wrestlerIdle2;
    public AudioClip wrestlerIdle3;
    public AudioClip wrestlerIdle4;
    public AudioClip wrestlerIdle5;
    public AudioClip wrestlerIdle6;
    public AudioClip wrestlerIdle7;
    public AudioClip wrestlerPunch;
    public AudioClip wrestlerFlinch;

    /// <summary>
    /// Two stacked headers, so the Inspector shows the Ninja section title and then the indented
    /// Male subgroup.
    /// </summary>
    [Header("Ninja Sound Clips")]
    [Header("  Male")]
    public AudioClip ninjaMaleFlinch;
    public AudioClip ninjaMaleThrow;
    public AudioClip ninjaMaleAttack0;
    public AudioClip ninjaMaleAttack1;
    public AudioClip ninjaMaleAttack2;
    public AudioClip ninjaMaleAttack3;

    [Header("  Female")]
    public AudioClip ninjaFemaleFlinch;
    public AudioClip ninjaFemaleThrow;
    public AudioClip ninjaFemaleAttack0;
    public AudioClip ninjaFemaleAttack1;
    public AudioClip ninjaFemaleAttack2;
    public AudioClip ninjaFemaleAttack3;

    void Start()
    {
        audioSource = GetComponent<AudioSource>();
    }

    /// <summary>
    /// Setting this directly changes only the flag and leaves the cross overlay as it was;
    /// toggleSfx is the path that updates both.
    /// </summary>
    public bool SFXEnabled
    {
        get { return sfxEnabled; }
        set { sfxEnabled = value; }
    }

    /// <summary>
    /// A visible cross means effects are off. If the overlay object is absent the call is skipped,
    /// but ninjasUI itself must exist.
    /// </summary>
    public void SfxCrossToggleOn()
    {
        if (ninjasUI.sfxCrossToggle != null)
        {
            ninjasUI.sfxCrossToggle.SetActive(true);
        }
    }

    public void SfxCrossToggleOff()
    {
        if (ninjasUI.sfxCrossToggle != null)
        {
            ninjasUI.sfxCrossToggle.SetActive(false);
        }
    }

    /// <summary>
    /// Example: with effects on, the flag becomes false, the cross appears, and then the state is
    /// saved. A second call restores true and hides the cross.
    /// </summary>
    public void toggleSfx()
    {
        if (SFXEnabled == true)
        {
            SFXEnabled = false;
            SfxCrossToggleOn();
        }
        else
        {
            SFXEnabled = true;
            SfxCrossToggleOff();
        }
        // Runs after the flag has changed, so the saved state records the new setting.
        saveGameManager.SaveGameState();
    }
}
