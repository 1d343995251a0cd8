/*
 * Runs a timed typing fight in which two ninja enemies, one left and one right, drop in with words
 * the player must type to set off a dash attack on them. InitializeFightGameMode builds the two
 * NinjaEnemy objects and enters Intro. Update then drives a state machine (Intro, Playing, then
 * Win or Lose, then Exit), and the setup for entering each state lives in ChangeState. Each
 * Playing frame counts down the round, spawns words, reads typed characters, advances the ninjas
 * and moves the player. Callbacks such as HandleNinjaAttack, HandleNinjaHit and GotPickupable feed
 * hits and coins into shared counters, which are copied into Stats and the end screen when the
 * round ends.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using UnityEngine.UI;

/****************************
 * Controls ninjas banzai on screen and tracks gameplay.
 * *************************/
public class FightGameMode : MonoBehaviour
{
    // static vars
    public const float MAX_GAME_TIME = 45.0f;

    /// <summary>
    /// Number of hearts. It also bounds the heart loops, so hearts and emptyHearts need at least
    /// this many entries, and SwapFullHeartForEmpty only handles health values 2, 1 and 0.
    /// </summary>
    public static int MAX_HP = 3;
    /// <summary>
    /// The spawn delay is MIN_SPAWN_TIME, plus SLIDING_SPAWN_TIME scaled by the time left, plus up
    /// to RAND_SPAWN_RANGE of randomness; see resetSpawnTimer.
    /// </summary>
    public const float MIN_SPAWN_TIME = 1.0f;
    public const float SLIDING_SPAWN_TIME = 3.0f;
    public const float RAND_SPAWN_RANGE = 2.0f;
    public const float MIN_MOVE_SPEED = 1.5f;
    public const float MAX_MOVE_SPEED = 2.5f;
    public const float NINJA_ESCAPE_SPEED = 15.0f;
    public const float PLAYER_ATTACK_SPEED = 15.0f;
    public const float ATTACK_DIST = 1.8f;
    /// <summary>
    /// Square of ATTACK_DIST (1.8 × 1.8 = 3.24), so UpdatePlayer can test range against
    /// sqrMagnitude without a square root. Keep the two in step.
    /// </summary>
    public const float ATTACK_DIST_SQR = 3.24f;
    public const float MAGIC_BS_NINJA_FLYAWAY_FLOAT = 7.5f;
    public const float MAGIC_BS_NINJA_ANTI_GRAVITY = -12.0f;

    // state vars
    private List<String> usedWords;

    public enum eGameState
    {
        None,
        Intro,
        Playing,
        Win,
        Lose,
        Exit
    }

    /// <summary>
    /// Always two entries once initialised: index 0 is the left ninja and index 1 the right one,
    /// matching NINJA_0 and NINJA_1.
    /// </summary>
    NinjaEnemy[] ninjas;

    private eGameState currentGameState; 

    public enum ePlayerState
    {
        Idle,
        Moving,
        Attacking
    }
    private ePlayerState playerState;

    /// <summary>
    /// Index of the ninja the spawner will try next. It is flipped before each spawn, so starting
    /// at NINJA_0 means the first spawn uses ninja 1.
    /// </summary>
    private int nextFreeNinja = NINJA_0;
    /// <summary>
    /// Set true after a spawn so that the next spawn flips nextFreeNinja. It stays false while the
    /// chosen ninja is busy, so the spawner keeps retrying that same ninja instead of switching.
    /// </summary>
    private bool refreshNextNinja = true;

    /// <summary>
    /// The ninja the player is dashing at or striking, or -1 when the player is free to take a new
    /// target.
    /// </summary>
    private int attackTargetIndex = -1;
    private float spawnTimer;
    private float gameTimer;

    private int comboStreak;
    private int longestStreak;
    private int ninjasDefeated;
    private int ninjasFinished;
    private int ninjasFlawless;

    /// <summary>
    /// Every non-space, non-newline key adds to both counters, and each mistake takes one from
    /// lettersCorrect. Their ratio is the accuracy shown on the end screen.
    /// </summary>
    private int lettersTyped;
    private int lettersCorrect;

    private int playerHealth = MAX_HP;
    private static int NINJA_0 = 0;
    private static int NINJA_1 = 1;

    private WordManager wordManager;
    private CharacterScript player;

    /// <summary>
    /// The ninja whose word the player is currently typing. It is only read while
    /// needToGetNewNinjaEnemyIndex is false.
    /// </summary>
    private int currentNinjaEnemyIndex = -1;
    /// <summary>
    /// When true, the next typed letter picks a target by matching the first letter of a moving
    /// ninja's word.
    /// </summary>
    private bool needToGetNewNinjaEnemyIndex = true;
    /// <summary>
    /// Counts every coin created in the round, including coins dropped when the player is hit.
    /// </summary>
    private int coinsSpawned;
    private int coinsCollected;

    public eGameState CurrentGameState
    {
        get { return currentGameState; }
    }

    public float GameTimer
    {
        get { return gameTimer; }
    }

    public int PlayerHealth
    {
        get { return playerHealth; }
    }

    /// <summary>
    /// Writing through this property also refreshes coinsLabel. Writing the field directly leaves
    /// the label unchanged.
    /// </summary>
    private int CoinsCollected
    {
        get
        {
            return coinsCollected;
        }
        set
        {
            coinsCollected = value;
            coinsLabel.text = coinsCollected.ToString();
        }
    }

    // inspector components
    public GameObject inGameGui;
    public Text word0;
    public Text word1;

    public GameObject heartContainer;
    public Image[] hearts;
    public Image[] emptyHearts;

    public Text timeLabel;
    public Text coinsLabel;

    public GameObject endGameGui;
    public GameObject winGroup;
    public GameObject loseGroup;

    public Text bestStreakLabel;
    public Text coinsEarnedLabel;
    public Text ninjasDefeatedLabel;
    public Text accuracyLabel;
    public Button leaveButton;

    /// <summary>
    /// Set by HandleNinjaHit, or by the target starting to leave. UpdatePlayer waits on it in the
    /// Attacking state before knocking the ninja away.
    /// </summary>
    bool attackHit;

    public AnimationPlayer startAnimation;

    // Use this for initialization
    void Start()
    {
    }

    FightManager fightManager;
    /// <summary>
    /// Must run before Update can do anything useful, since it fetches fightManager and creates the
    /// ninjas that ChangeState(Intro) then configures. Calling it again rebuilds both ninjas and
    /// restarts the intro.
    /// </summary>
    public void InitializeFightGameMode()
    {
        fightManager = ManagerBase<FightManager>.GetInstance();
        for (int i = 0; i < MAX_HP; i++)
        {
            hearts[i].enabled = true;
            emptyHearts[i].enabled = false;
        }
        heartContainer.SetActive(true);
        // The first call records the container's original position, and later calls put it back
        // there.
        if (startContainerPosition == Vector3.zero)
        {
            startContainerPosition = heartContainer.transform.localPosition;
        }
        heartContainer.transform.localPosition = startContainerPosition;

        // Actor 0 is the player. The ninja actors are found later by casting their Characters
        // value to an index into the same array.
        player = fightManager.actors[0];

        wordManager = ManagerBase<WordManager>.GetInstance();

        ninjas = new NinjaEnemy[2];

        ninjas[0] = new NinjaEnemy();
        ninjas[0].setFightGameModeParent(this);
        ninjas[0].setPlayerReference(player);
        ninjas[0].NinjaName = "Ninja_0_Left";
        ninjas[0].NinjaIndex = NINJA_0;

        ninjas[1] = new NinjaEnemy();
        ninjas[1].setFightGameModeParent(this);
        ninjas[1].setPlayerReference(player);
        ninjas[1].NinjaName = "Ninja_1_Right";
        ninjas[1].NinjaIndex = NINJA_1;

        ChangeState(eGameState.Intro);

        inGameGui.SetActive(false);
        endGameGui.SetActive(false);

        usedWords = new List<String>();
        Stats.TotalNinjaAttacks++;

    }

    // Update is called once per frame
    void Update()
    {
        // Runs the per-frame work of the current state. None does nothing until
        // InitializeFightGameMode switches to Intro.
        switch (currentGameState)
        {
            case eGameState.None:
                break;
            case eGameState.Intro:
                UpdateIntro();
                break;
            case eGameState.Playing:
                UpdatePlaying();
                break;
            case eGameState.Win:
                UpdateWin();
                break;
            case eGameState.Lose:
                UpdateLose();
                break;
            case eGameState.Exit:
                UpdateExit();
                break;
        }
    }

    private void UpdateIntro()
    {
        if (fightManager.GetPlayer() == null)
        {
            Debug.Log("NinjasScript:: fightManager.GetPlayer() returns null");
        }
        // Play starts only once the player has stopped moving, the camera animation has ended and
        // the start animation is done; ChangeState(Intro) set all three going.
        if (
                    fightManager.GetPlayer().isMoving == false &&
            Camera.main.GetComponent<Animation>().isPlaying == false
            && startAnimation.isPlaying() == false
            )
        {
            ChangeState(eGameState.Playing);
        }
    }

    /// <summary>
    /// Actions for the playing state
    /// </summary>
    private void UpdatePlaying()
    {
        // Example: with gameTimer at 5.01 and a 0.02 s frame, nowSecond is 4.99, so the warning
        // sound plays once, on the frame the timer crosses 5 seconds.
        float nowSecond = gameTimer - Time.deltaTime;
        if (gameTimer > 5.0f && nowSecond <= 5.0f)
        {
            fightManager.PlayAudio("Ninjas/sfx_penalty_runningOutOfTime", FightManager.PLAYER_NINJAS, 1.0f);
        }
        // Switching to Win here sets up the end screen at once, but the rest of this frame's
        // Playing work below still runs. Update reaches UpdateWin from the next frame.
        if (nowSecond <= 0)
        {
            ChangeState(eGameState.Win);
            LeaveNinja(NINJA_0);
            LeaveNinja(NINJA_1);
        }

        gameTimer = nowSecond;
        timeLabel.text = ((int)gameTimer).ToString();

        spawnTimer -= Time.deltaTime;
        if (spawnTimer <= 0)
        {
            // The flip happens only once per spawn. If the chosen ninja is still busy, later
            // frames wait on that same ninja rather than trying the other.
            if (refreshNextNinja == true)
            {
                if (nextFreeNinja == NINJA_0)
                {
                    nextFreeNinja = NINJA_1;
                }
                else
                {
                    nextFreeNinja = NINJA_0;
                }
                refreshNextNinja = false;
            }
            if (ninjas[nextFreeNinja].currentNinjaState() == NinjaEnemy.eNinjaState.Wait)
            {
                ninjas[nextFreeNinja].moveToState(NinjaEnemy.eNinjaState.Spawning);
                ninjas[nextFreeNinja].GuessedLetters = 0;
                ninjas[nextFreeNinja].Mistake = false;

                ninjas[nextFreeNinja].Actor.ForceAnim ("Fall");

                // Difficulty rises from 0 at the start of the round to 1 at the end; with 15 of 45
                // seconds left it is 1 - 15/45 ≈ 0.67. The chosen word is added to usedWords
                // below.
                string theWord = wordManager.GetNinjaWord(1.0f - (gameTimer / MAX_GAME_TIME), usedWords);

                ninjas[nextFreeNinja].Word = theWord;
                ninjas[nextFreeNinja].MoveVelocity = Vector3.zero;
                ninjas[nextFreeNinja].DelayAttack = false;
                // The label gets the word text now but stays hidden, and this class does not
                // enable it again.
                ninjas[nextFreeNinja].WordLabel.enabled = false;

                ninjas[nextFreeNinja].WordLabel.text = ninjas[nextFreeNinja].Word;
                // Each ninja restarts from a fixed position in FightManager: the left one for
                // ninja 0, the right one for ninja 1.
                ninjas[nextFreeNinja].Actor.transform.localPosition = nextFreeNinja == NINJA_0 ? FightManager.NINJA0_START : FightManager.NINJA1_START;
                usedWords.Add(theWord);
                resetSpawnTimer();
                refreshNextNinja = true;
            }
        }
        // Order matters. Input may put a ninja in Defending and set attackTargetIndex before the
        // ninjas update and the player starts the dash, all in the same frame.
        ProcessKeyboardInput();
        UpdateNinjas();

        UpdatePlayer();

    }

    /// <summary>
    /// After a win, the ninjas keep updating until both are back in Wait. Only then, and only when
    /// no pickups remain, is the leave button shown.
    /// </summary>
    private void UpdateWin()
    {

        if (ninjas[0].currentNinjaState() != NinjaEnemy.eNinjaState.Wait ||
            ninjas[1].currentNinjaState() != NinjaEnemy.eNinjaState.Wait)
        {
            UpdateNinjas();
        }
        else if (ManagerBase<PickupManager>.GetInstance().CurrentNumberOfPickables() == 0)
        {
            leaveButton.gameObject.SetActive(true);
        }
        // Refreshed every frame so that coins picked up after the win still appear on the end
        // screen.
        coinsEarnedLabel.text = coinsCollected.ToString();
    }

    /// <summary>
    /// Same wait as UpdateWin, except the leave button does not wait for pickups.
    /// </summary>
    private void UpdateLose()
    {
        if (ninjas[0].currentNinjaState() != NinjaEnemy.eNinjaState.Wait ||
            ninjas[1].currentNinjaState() != NinjaEnemy.eNinjaState.Wait)
        {
            UpdateNinjas();
        }
        else
        {
            leaveButton.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Only logs once the player and camera have stopped; the mode stays in Exit.
    /// </summary>
    private void UpdateExit()
    {
        if (
            fightManager.GetPlayer().isMoving == false &&
            Camera.main.GetComponent<Animation>().isPlaying == false
            )
        {
            Debug.Log("++++++++++++++++++++FightGameMode:: Need to Exit this game mode cleanly++++++++++++++++++");
        }
    }

    /// <summary>
    /// Update the state of the player
    /// </summary>
    private void UpdatePlayer()
    {
        // A three-step dash. Idle starts the dash toward attackTargetIndex, Moving closes the
        // distance, and Attacking waits for the hit, then sends the ninja flying and frees the
        // player.
        if (attackTargetIndex != -1)
        {
            if (playerState == ePlayerState.Idle)
            {
                playerState = ePlayerState.Moving;

                player.DashAttack(ninjas[attackTargetIndex].EChar);
                // A finished ninja counts as flawless only if no mistake was flagged on its word.
                ninjasFinished++;
                if (ninjas[attackTargetIndex].Mistake == false)
                {
                    ninjasFlawless++;
                }
                // flipped is false for the left ninja (index 0) and true for the right one.
                if (attackTargetIndex == 0)
                {
                    player.flipped = false;
                }
                else
                {
                    player.flipped = true;
                }
            }
            else if (playerState == ePlayerState.Moving)
            {
                Vector3 target = ninjas[attackTargetIndex].Actor.transform.localPosition;
                Vector3 direction = target - player.transform.localPosition;

                float sqrDistance = direction.sqrMagnitude;
                direction.Normalize();

                if (sqrDistance <= ATTACK_DIST_SQR)
                {
                    // Snaps the player to exactly ATTACK_DIST from the target, so the strike
                    // always happens at the same range. At 15 units/s and 60 fps each step is
                    // 0.25, well under 1.8.
                    player.transform.localPosition = target - direction * ATTACK_DIST;
                    playerState = ePlayerState.Attacking;
                    player.StopAnim("Dashing");
                    attackHit = false;
                }
                else
                {
                    player.transform.localPosition += direction * PLAYER_ATTACK_SPEED * Time.deltaTime;
                }
            }
            else if (playerState == ePlayerState.Attacking)
            {
                if (attackHit)
                {
                    player.StopAnim("Attack");

                    // Example knock-back: for a target straight to the right the velocity is (15,
                    // 8, 0), which is the direction scaled by NINJA_ESCAPE_SPEED plus 8 upward.
                    ninjas[attackTargetIndex].moveToState(NinjaEnemy.eNinjaState.Wait);
                    ninjas[attackTargetIndex].WordLabel.enabled = false; //make word-label go away immediately

                    Vector3 deathDir = ninjas[attackTargetIndex].Actor.transform.localPosition -
                                       player.transform.localPosition;
                    deathDir.Normalize();
                    deathDir *= NINJA_ESCAPE_SPEED;
                    deathDir.y += 8.0f;
                    ninjas[attackTargetIndex].MoveVelocity = deathDir;
                    attackTargetIndex = -1;
                    playerState = ePlayerState.Idle;
                    attackHit = false;
                }
                else
                {
                    // A target that starts leaving before the hit lands is treated as hit, so the
                    // player does not stay in Attacking.
                    if (ninjas[attackTargetIndex].currentNinjaState() == NinjaEnemy.eNinjaState.Leaving)
                    {
                        attackHit = true;
                    }

                }
            }
        }
    }

    /// <summary>
    /// Iterates the ninjas and updates their frame
    /// </summary>
    private void UpdateNinjas()
    {
        // Advances both ninjas on each call. It runs during Playing, and after Win or Lose while
        // waiting for the ninjas to settle.
        for (int i = 0; i < 2; i++)
        {
            ninjas[i].UpdateState();
        }
    }

    /// <summary>
    /// Handles the ninja attack logic
    /// </summary>
    public void HandleNinjaAttack()
    {
        // Each ninja attack costs one heart and also counts as a finished ninja.
        playerHealth--;
        SwapFullHeartForEmpty();

        ninjasFinished++;

        if (playerHealth <= 0)
        {
            ChangeState(eGameState.Lose);
            LeaveNinja(NINJA_0);
            LeaveNinja(NINJA_1);
        }
    }

    public void SwapFullHeartForEmpty()
    {
        fightManager.PlayAudio("OhNoNinjas/Music/heartLossTentative2_OhNoNinjas", FightManager.PLAYER_NINJAS, 1.0f);
        Debug.Log("music");



        // Hearts empty from index 0 upward as health falls from 3: health 2 empties heart 0, 1
        // empties heart 1, and 0 empties heart 2. Any other value changes no heart.
        if (playerHealth == 2)
        {
            hearts[0].enabled = false;
            emptyHearts[0].enabled = true;
        }

        if (playerHealth == 1)
        {
            hearts[1].enabled = false;
            emptyHearts[1].enabled = true;
        }

        if (playerHealth == 0)
        {
            hearts[2].enabled = false;
            emptyHearts[2].enabled = true;
        }
    }
    /// <summary>
    /// Only ninjas whose canLeave reports true are told to leave, so this can be called for both at
    /// the end of a round.
    /// </summary>
    private void LeaveNinja(int p_iIndex)
    {
        if (ninjas[p_iIndex].canLeave())
        {
            ninjas[p_iIndex].makeNinjaLeave();
        }
    }

    /// <summary>
    /// Changes the state.
    /// </summary>
    /// <param name="newState">New state.</param>
    private void ChangeState(eGameState newState)
    {
        // Each case does the entry work for its state. currentGameState is set only after the
        // switch, so inside a case it still holds the previous state.
        switch (newState)
        {
            case eGameState.None:
                {
                    break;
                }
            case eGameState.Intro:
                {

                    fightManager.ShouldShowOpponent(false); 
                    fightManager.PlayCameraAnimation("ToNinjas", 1.0f);

                    fightManager.MovePlayerTo(FightManager.PLAYER_NINJAS, 0.25f);
                    fightManager.LoadNinjas();
                    fightManager.player.SetAnimMode("NinjaIdle", true);

                    // Both ninjas go back to Wait with an empty word and are bound to their actors
                    // and labels. The spawner only picks ninjas that are in Wait.
                    ninjas[0].moveToState(NinjaEnemy.eNinjaState.Wait);
                    ninjas[0].Word = "";
                    ninjas[0].GuessedLetters = 0;

                    ninjas[0].EChar = FightManager.Characters.C_Ninja0;
                    ninjas[0].Actor = fightManager.actors[(int)ninjas[0].EChar];

                    ninjas[0].WordLabel = word0;
                    ninjas[0].WordLabel.enabled = false;
                    ninjas[0].Mistake = false;

                    ninjas[1].moveToState(NinjaEnemy.eNinjaState.Wait);
                    ninjas[1].Word = "";
                    ninjas[1].GuessedLetters = 0;

                    ninjas[1].EChar = FightManager.Characters.C_Ninja1;
                    ninjas[1].Actor = fightManager.actors[(int)ninjas[1].EChar];

                    ninjas[1].WordLabel = word1;
                    ninjas[1].WordLabel.enabled = false;

                    ninjas[1].Mistake = false;

                    // Resets the per-round counters. lettersTyped and lettersCorrect are not reset
                    // here; they are zeroed when Win or Lose is entered.
                    playerHealth = FightGameMode.MAX_HP;
                    refreshHeartsUI();

                    CoinsCollected = 0;
                    coinsSpawned = 0;
                    ninjasDefeated = 0;
                    longestStreak = 0;
                    comboStreak = 0;
                    ninjasFinished = 0;
                    ninjasFlawless = 0;
                    playerState = ePlayerState.Idle;
                    attackTargetIndex = -1;

                    startAnimation.Play();

                    break;
                }
            case eGameState.Playing:
                {
                    // gameTimer must be set before resetSpawnTimer, which scales by it. At the
                    // full 45 s the delay is 4 to 6 s, and quartering it brings the first ninja
                    // after 1 to 1.5 s.
                    gameTimer = MAX_GAME_TIME;
                    resetSpawnTimer();
                    spawnTimer /= 4;

                    inGameGui.SetActive(true);
                    break;
                }
            case eGameState.Win:
                {
                    endGameGui.SetActive(true);
                    leaveButton.gameObject.SetActive(false);
                    inGameGui.SetActive(false);

                    winGroup.SetActive(true);
                    loseGroup.SetActive(false);

                    bestStreakLabel.text = longestStreak.ToString();
                    ninjasDefeatedLabel.text = ninjasDefeated.ToString();

                    // With no letters typed this is 0/0, which is NaN for floats, so 0 is shown
                    // instead. For example, 45 correct out of 50 typed shows 90.0%.
                    float accuracy = ((float)lettersCorrect / (float)lettersTyped) * 100;
                    if (Single.IsNaN(accuracy) == true)
                    {
                        accuracy = 0;
                    }
                    // Round totals are added to Stats before the counters are cleared below.
                    Stats.NinjasFlawless += ninjasFlawless;
                    Stats.NinjasFinished += ninjasFinished;
                    Stats.NinjasLettersTyped += lettersTyped;
                    Stats.NinjasLettersCorrect += lettersCorrect;
                    accuracyLabel.text = accuracy.ToString("n1") + "%";

                    ManagerBase<PickupManager>.GetInstance().ClearPickupables();

                    fightManager.PlayAudio("Ninjas/sfx_ninjas_player_success", FightManager.PLAYER_NINJAS, 1.0f);

                    lettersTyped = 0;
                    lettersCorrect = 0;
                    Stats.NinjaAttacksSurvived++;
                    break;
                }
            case eGameState.Lose:
                {
                    endGameGui.SetActive(true);
                    inGameGui.SetActive(false);
                    leaveButton.gameObject.SetActive(false);

                    winGroup.SetActive(false);
                    loseGroup.SetActive(true);

                    // A lost round shows zero coins earned, whatever was collected.
                    coinsEarnedLabel.text = "0";
                    bestStreakLabel.text = longestStreak.ToString();
                    ninjasDefeatedLabel.text = ninjasDefeated.ToString();

                    ManagerBase<PickupManager>.GetInstance().ClearPickupables();

                    float accuracy = ((float)lettersCorrect / (float)lettersTyped) * 100;
                    if (Single.IsNaN(accuracy) == true)
                    {
                        accuracy = 0;
                    }
                    accuracyLabel.text = accuracy.ToString("n1") + "%";

                    Stats.NinjasFlawless += ninjasFlawless;
                    Stats.NinjasFinished += ninjasFinished;
                    Stats.NinjasLettersTyped += lettersTyped;
                    Stats.NinjasLettersCorrect += lettersCorrect;

                    fightManager.PlayAudio("Ninjas/sfx_ninjas_player_defeated", FightManager.PLAYER_NINJAS, 1.0f);

                    lettersTyped = 0;
                    lettersCorrect = 0;
                    break;
                }
            case eGameState.Exit:
                {
                    // Reverses the intro: shows the opponent again, plays the same camera clip
                    // backward, moves the player back, unloads the ninjas and clears their actor
                    // references.
                    fightManager.ShouldShowOpponent (true); 
                    fightManager.PlayCameraAnimation("ToNinjas", -1.0f);

                    fightManager.MovePlayerTo(FightManager.PLAYER_CHATFU_POSITION, 0.25f);
                    fightManager.UnloadNinjas();
                    player.flipped = true;
                    ninjas[0].Actor = null;
                    ninjas[1].Actor = null;
                    fightManager.player.SetAnimMode("NinjaIdle", false);
                    break;
                }
            default:
                {
                    Debug.LogError("FightGameMode.ChangeState() given bad state '" + newState.ToString() + "'!");
                    break;
                }
        }

        currentGameState = newState;
    }

    // Keyboard key Input
    public void ProcessKeyboardInput()
    {
        // Input.inputString holds the characters typed since the last frame, so several keys
        // pressed in one frame are handled in order.
        string inputString = Input.inputString;
        for (int i = 0; i < inputString.Length; i++)
        {
            char typedCharacter = inputString[i];
            // Spaces and newlines are not counted as typed letters, but they are still matched
            // below.
            if (typedCharacter != ' ' && typedCharacter != '\n')
            {
                lettersTyped++;
                lettersCorrect++;
            }
            char c = Char.ToLowerInvariant(typedCharacter);
            // With no locked target, the letter must be the first letter of a ninja in Moving.
            // Ninja 0 is checked first, so if both words start with that letter the left ninja is
            // chosen.
            if (needToGetNewNinjaEnemyIndex)
            {
                if (ninjas[0].currentNinjaState() == NinjaEnemy.eNinjaState.Moving && c == Char.ToLowerInvariant(ninjas[0].Word[0]))
                {
                    ninjas[0].GuessedLetters = 1;
                    ninjas[0].WordLabel.text = "<color=#00ff00ff>" + ninjas[0].Word.Substring(0, ninjas[0].GuessedLetters) + "</color>" + ninjas[0].Word.Substring(ninjas[0].GuessedLetters);
                    currentNinjaEnemyIndex = NINJA_0;
                    needToGetNewNinjaEnemyIndex = false;
                }
                else if (ninjas[1].currentNinjaState() == NinjaEnemy.eNinjaState.Moving && c == Char.ToLowerInvariant(ninjas[1].Word[0]))
                {
                    ninjas[1].GuessedLetters = 1;
                    ninjas[1].WordLabel.text = "<color=#00ff00ff>" + ninjas[1].Word.Substring(0, ninjas[1].GuessedLetters) + "</color>" + ninjas[1].Word.Substring(ninjas[1].GuessedLetters);
                    currentNinjaEnemyIndex = NINJA_1;
                    needToGetNewNinjaEnemyIndex = false;
                }
                else
                {
                    // A letter that starts neither word counts as a mistake.
                    fightManager.PlayAudio("Ninjas/sfx_ninjas_player_mistake", FightManager.PLAYER_NINJAS, 1.0f);
                    lettersCorrect--;
                    Debug.Log("FightGameMode.ProcessKeyboardInput():: Need to handle breaking combo!");
                }
            }
            else
            {
                NinjaEnemy ninja = ninjas[currentNinjaEnemyIndex];

                if (ninja.currentNinjaState() == NinjaEnemy.eNinjaState.Moving)
                {
                    char nc = Char.ToLowerInvariant(ninja.Word[ninja.GuessedLetters]);
                    // Matching ignores case. When the next expected character is a space the
                    // player may skip it: for "red fox" with 3 letters guessed, typing 'f' moves
                    // GuessedLetters to 5.
                    if (nc == c)
                    {
                        ninja.GuessedLetters++;
                    }
                    else if (nc == ' ' && Char.ToLowerInvariant(ninja.Word[ninja.GuessedLetters + 1]) == c)
                    {
                        ninja.GuessedLetters += 2;
                    }
                    else
                    {
                        // A wrong letter drops the target and its progress, so the player must
                        // start this word, or another, from its first letter.
                        needToGetNewNinjaEnemyIndex = true;
                        ninja.GuessedLetters = 0;
                        fightManager.PlayAudio("Ninjas/sfx_ninjas_player_mistake", FightManager.PLAYER_NINJAS, 1.0f);
                        lettersCorrect--;
                    }

                    // The label shows the typed part in green using Unity rich-text colour tags,
                    // the whole word in green once complete, or the plain word after a reset.
                    if (ninja.GuessedLetters == 0)
                    {
                        ninja.WordLabel.text = ninja.Word;
                    }
                    else if (ninja.GuessedLetters == ninja.Word.Length)
                    {
                        fightManager.PlayAudio("Ninjas/sfx_ninjas_player_correct", FightManager.PLAYER_NINJAS, 1.0f);

                        // A finished word puts the ninja in Defending. It becomes the attack
                        // target only if the player is not already busy with another ninja.
                        ninja.moveToState(NinjaEnemy.eNinjaState.Defending);
                        if (attackTargetIndex == -1)
                        {
                            attackTargetIndex = currentNinjaEnemyIndex;
                            playerState = ePlayerState.Idle;
                        }
                        needToGetNewNinjaEnemyIndex = true;
                        ninja.WordLabel.text = "<color=#00ff00ff>" + ninja.Word + "</color>";
                    }
                    else
                    {
                        ninja.WordLabel.text = "<color=#00ff00ff>" + ninja.Word.Substring(0, ninja.GuessedLetters)
                            + "</color>" + ninja.Word.Substring(ninja.GuessedLetters);
                    }
                }
                else
                {
                    // The locked ninja is no longer Moving, so the lock is dropped. This character
                    // is used up without being matched against the other ninja.
                    needToGetNewNinjaEnemyIndex = true;
                }
            }
        }
    }

    /// <summary>
    /// Public way into the Exit state; FinishNinjaGame does the same after closing the end screen.
    /// </summary>
    public void ExitNinjaGame()
    {
        ChangeState(eGameState.Exit);
    }

    /// <summary>
    /// Caps a won round's coins at 65 and reduces coinsSpawned by the same amount: 100 spawned and
    /// 80 collected becomes 45 spawned and 65 collected, keeping the 20 missed coins. The field is
    /// written directly, so coinsLabel is not refreshed.
    /// </summary>
    public void FinishNinjaGame()
    {
        if (currentGameState == eGameState.Win &&
            coinsCollected > 65)
        {
            coinsSpawned = 65 - (coinsSpawned - coinsCollected);
            coinsCollected = 65;
        }
        endGameGui.SetActive(false);
        ChangeState(eGameState.Exit);
    }

    /// <summary>
    /// Resets the spawn timer based on our current progress through the round
    /// </summary>
    private void resetSpawnTimer()
    {
        // The delay shrinks as the round runs: 1 + 3 + (0 to 2) = 4 to 6 s with 45 s left, 2.5 to
        // 4.5 s at 22.5 s, and 1 to 3 s near the end.
        spawnTimer = MIN_SPAWN_TIME + (SLIDING_SPAWN_TIME * (gameTimer / MAX_GAME_TIME)) + (RAND_SPAWN_RANGE * UnityEngine.Random.value);
    }

    /// <summary>
    /// Only coins are counted; other pickup types are ignored.
    /// </summary>
    public void GotPickupable( Pickupable.PickupType p_eType)
    {
        if (p_eType == Pickupable.PickupType.Coin)
        {
            CoinsCollected++;
            Stats.TotalCoinsCollectedInNinjas++;
        }
    }
    /// <summary>
    /// When our enemy gets hit
    /// </summary>
    public void HandleNinjaHit( FightManager.Characters p_eCharacter = FightManager.Characters.C_Player, bool p_bFinish = false)
    {
        Debug.Log("++++++++++++++++++++++++FightGameMode.OnHit()");
        // C_Player means the player was hit. One coin is dropped for each coin held, then the
        // total halves by integer division (5 becomes 2) and the combo ends.
        if (p_eCharacter == FightManager.Characters.C_Player)
        {
            for (int i = 0; i < coinsCollected; i++)
            {
                coinsSpawned++;
                ManagerBase<PickupManager>.GetInstance().Spawn (Pickupable.PickupType.Coin, player.transform.position, "LostInNinjas" ); 
            }
            CoinsCollected /= 2;
            comboStreak = 0;
            ninjasFinished++;
        }
        else
        {
            // Any other character means a ninja was hit. The combo grows, attackHit lets
            // UpdatePlayer finish the strike, and Random.Range with int bounds spawns 1 to 6
            // coins.
            comboStreak++;
            ninjasDefeated++;
            Stats.TotalNinjasDefeated++;
            if (comboStreak > longestStreak)
            {

                longestStreak = comboStreak;
            }
            attackHit = true;

            int coins = UnityEngine.Random.Range(1, 7);
            for (int i = 0; i < coins; i++)
            {
                coinsSpawned++;
                ManagerBase<PickupManager>.GetInstance().Spawn (Pickupable.PickupType.Coin, player.transform.position, "CreatedInNinja" ); 
            }
        }
    }

    public bool playerAlive()
    {
        return playerHealth > 0;
    }

    /// <summary>
    /// Only the full hearts are set; the empty-heart images keep whatever state they had.
    /// </summary>
    private void refreshHeartsUI()
    {
        for (int i = 0; i < FightGameMode.MAX_HP; i++)
        {
            hearts[i].enabled = i < playerHealth;
        }
    }

    /// <summary>
    /// Clears the typing lock only when it is on the given ninja; other indices are ignored.
    /// </summary>
    public void releaseNinja(int ninjaIndex)
    {
        if (currentNinjaEnemyIndex == ninjaIndex)
        {
            currentNinjaEnemyIndex = -1;
            needToGetNewNinjaEnemyIndex = true;
        }
    }

    /// <summary>
    /// True only while Playing with time left. On the final frame gameTimer can drop below zero.
    /// </summary>
    public bool gameStillGoing()
    {
        return (currentGameState == eGameState.Playing && gameTimer > 0);
    }

    /// <summary>
    /// Vector3.zero means the position has not been captured yet; see InitializeFightGameMode.
    /// </summary>
    Vector3 startContainerPosition = Vector3.zero;
}
