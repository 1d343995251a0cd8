/*
 * Runs a two-slot typing battle. Update dispatches on currentGameState. In MainMenu it scrolls
 * menu panes. During GameLoop it counts down the round timer, feeds typed characters to an
 * InputChecker, spawns ninjas alternately in the left and right slots, and moves the player's
 * target between them. changeGameState sets the state and, for the two game-over states, raises a
 * one-shot flag that the next Update consumes to settle stats, missions, rewards and the save.
 * Per-round counters are cleared by prepareNewGameRound and read at round end by the accuracy,
 * panel and leaderboard methods.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using Random = UnityEngine.Random;

public class GameLoop : MonoBehaviour
{
	[SerializeField] private NinjasUI ninjasUI;
	[SerializeField] private ArenaSettingManager arenaSettingManager;

	// Audio Stuff
	[Header("Audio")]
	[SerializeField] private AudioItem GameAudioItem;
	[SerializeField] private AudioManager audioManager;
	[SerializeField] private AudioItem wordAudioItem;
	[SerializeField] private MusicManager musicManager;

	[SerializeField] private CharacterManager characterManager;
	[SerializeField] private CoinsManager coinsManager;
	[SerializeField] private UpgradesManager upgradeManager;
	[SerializeField] private NinjaStarManager ninjaStarManager;
	[SerializeField] private MissionsManager missionsManager;
	[SerializeField] private WordListsManager wordListsManager;

	[SerializeField] private GameOverPanel gameOverPanel;
	[SerializeField] private TimeUpPanel timeUpPanel;

	[SerializeField] private GameObject GUIInGame;

	[SerializeField] private LevelManager levelManager;
	[SerializeField] private NinjasGooglePlayManager googlePlayManager;

	[SerializeField] private SaveGameManager saveGameManager;

	[SerializeField] private NinjasUnityAnalyticsManager analyticsManager;
	[SerializeField] private SelectedLanguage selectedLanguage;

	[SerializeField] private OnScreenKeyboard onScreenKeyboard;

    public enum eGameState
	{
		MainMenu,
		GameLoop,
		GameOverWin,
		GameOverLose
	}

	[Header("Game Configuration")]
	[Tooltip("The duration of each game round (in seconds)")]
	[SerializeField] private float roundLength = 60f;
	public static float FLOOR_HEIGHT;

	bool gameoverwin = false;
	bool gameoverlose = false;
	/// <summary>
	/// The values double as indexes into ninjas, ninjaWordLabels and ninjaSpawns, which Awake
	/// expects to hold two entries each in left-then-right order; NINJA_NULL marks that no ninja is
	/// the current target.
	/// </summary>
	enum eNinjas
	{
		NINJA_NULL = -1,
		NINJA_LEFT = 0,
		NINJA_RIGHT = 1,
	};

	private eGameState currentGameState = eGameState.MainMenu;
	public eGameState getCurrGameState { get { return currentGameState; } }

	[Header("All Ninjas stuff is in [Left, Right] index order.")]
	[SerializeField] private Ninja[] ninjas;
	[SerializeField] private Text[] ninjaWordLabels;
	[SerializeField] private Transform[] ninjaSpawns;

	[SerializeField] private Player thePlayer;
	[SerializeField] private GUIWrangler theGUIWrangler;
	
	private float switchMediumListTime;
	private float switchLargeListTime;

	/// <summary>
	/// Slot whose word the InputChecker is matching; set when the first ninja spawns onto an empty
	/// board, and moved by getNewOpponent and SwitchOpponentButton.
	/// </summary>
	private eNinjas currentOpponent = eNinjas.NINJA_NULL;

	/// <summary>
	/// Alternates left, right, left after each spawn and is reset to left at the start of each
	/// round.
	/// </summary>
	private eNinjas ninjaSlotToSpawn = eNinjas.NINJA_LEFT;
	private float firstSpawnInterval = 0.8f;
	private float spawnInterval = 2f;
	private float spawnCounter = 0;
	/// <summary>
	/// Starts true so the first spawn can happen as soon as a slot is ready; afterwards only the
	/// spawnCounter countdown sets it back to true.
	/// </summary>
	private bool canSpawnNinja = true;
	SimpleWordManager wordManager;
	InputChecker inputChecker;

	// Ninja despawning
	private float despawnTime = 1f;
	private float _despawnTime = 1f;

	//Particle System timer
	private float PSTransform_y = 2.5f;
	private float psDespawnTime = 0.5f;

	private float gameTimer = 0.0f;

	private SimpleWordManager.wordListSizes currentSize;
    private SimpleWordManager.wordListSizes GetCurrentSize { get { return currentSize; } }

	private bool pause;
	public bool Pause { get { return pause; } }

	/// <summary>
	/// Buffer of on-screen keyboard characters appended by KeyboardInput and drained once per frame
	/// by Update; ContinueGame clears it so keys pressed while paused are dropped.
	/// </summary>
	private string keyboardInput = "";

	private int bestWordStreak;
	private float overallAccuracy;

	private int roundNumberStreak;
	private float roundAccuracy;

	public int roundNumber { get; set; }

	private int wordStreak = 0;
	private int errors;
	private int ninjaStarsUsed = 0;
	
	private int coinsEarned = 0;
	private int ninjaAttacks = 0;

	private int ninjasDefeated;

	/// <summary>
	/// Logs missing Inspector wiring and still carries on to initializeGame, which reads slots 0
	/// and 1 of each ninja array.
	/// </summary>
	void Awake()
	{
		if (thePlayer == null
			|| ninjas.Length != 2
			|| ninjaWordLabels.Length != 2
			|| ninjaSpawns.Length != 2
			|| theGUIWrangler == null)
		{
			Debug.LogError("GameLoop:: Key objects missing from Inspector assignments!");
		}

		initializeGame();
	}

	/// <summary>
	/// Sets the remaining-time thresholds that CheckWordSize reads; with roundLength 60 the medium
	/// threshold is 0.67*60+5 = 45.2 s and the large one is 60-45.2+5 = 19.8 s.
	/// </summary>
	void Start()
    {
		switchMediumListTime = (0.67f * roundLength) + 5f;
	    switchLargeListTime = roundLength - switchMediumListTime + 5f;

    }
	void Update()
	{
		// Forwards held scroll flags from the menu UI to the selected pane each frame. Character,
		// accessory and arena panes step by 0.05 and mission panes by 0.03, with the sign for left
		// and right reversed between the two groups.
		if (currentGameState == eGameState.MainMenu)
		{
			if (ninjasUI.turnPlayerLeft) ninjasUI.LeftRotation();
			if (ninjasUI.turnPlayerRight) ninjasUI.RightRotation();
			if (ninjasUI.MoveContentLeft && ninjasUI.CharContentSelected) ninjasUI.CharacterContentPane(0.05f);
			if (ninjasUI.MoveContentRight && ninjasUI.CharContentSelected) ninjasUI.CharacterContentPane(-0.05f);

			if (ninjasUI.MoveContentLeft && ninjasUI.AccContentSelected) ninjasUI.AccessoryContentPane(0.05f);
			if (ninjasUI.MoveContentRight && ninjasUI.AccContentSelected) ninjasUI.AccessoryContentPane(-0.05f);

			if (ninjasUI.MoveContentLeft && ninjasUI.ArenaContentSelected) ninjasUI.ArenaContentPane(0.05f);
			if (ninjasUI.MoveContentRight && ninjasUI.ArenaContentSelected) ninjasUI.ArenaContentPane(-0.05f);

			if (ninjasUI.MoveContentRight && ninjasUI.MissionBattleContentSelected) ninjasUI.MissionBattleContentPane(0.03f);
			if (ninjasUI.MoveContentLeft && ninjasUI.MissionBattleContentSelected) ninjasUI.MissionBattleContentPane(-0.03f);

			if (ninjasUI.MoveContentRight && ninjasUI.MissionDojoContentSelected) ninjasUI.MissionDojoContentPane(0.03f);
			if (ninjasUI.MoveContentLeft && ninjasUI.MissionDojoContentSelected) ninjasUI.MissionDojoContentPane(-0.03f);

			if (ninjasUI.MoveContentRight && ninjasUI.MissionOtherContentSelected) ninjasUI.MissionOtherContentPane(0.03f);
			if (ninjasUI.MoveContentLeft && ninjasUI.MissionOtherContentSelected) ninjasUI.MissionOtherContentPane(-0.03f);

			if (ninjasUI.MoveContentRight && ninjasUI.MissionCompContentSelected) ninjasUI.MissionCompContentPane(0.03f);
			if (ninjasUI.MoveContentLeft && ninjasUI.MissionCompContentSelected) ninjasUI.MissionCompContentPane(-0.03f);
		}
		else if (currentGameState == eGameState.GameOverWin)
		{
			// gameoverwin is raised by changeGameState and cleared at the end of this block, so
			// the settlement runs once per win even though the state persists across frames.
			if (gameoverwin == true)
			{
				onScreenKeyboard.OnGameEnd();
				thePlayer.MovePlayerBackToStart();

				ninjas[0].leaveGameNow();
				ninjas[1].leaveGameNow();

				// Accuracy is computed first because UpdateGameOverPanel and the rewards screen
				// read roundAccuracy; roundNumber is raised before CheckStats so the round streak
				// compares against the round just won.
				roundAccuracy = GetRoundAccuracy(errors, gameTimer, ninjasDefeated);
				roundNumber++;

				missionsManager.WinRound++;
				CheckStats();

				UpdateGameOverPanel();
				if (GUIInGame.activeInHierarchy)
				{
					GUIInGame.SetActive(false);
				}
				ninjasUI.OpenRewardsScreen(roundAccuracy, ninjasDefeated);

				// Saved last so the stored state includes the mission counters and streak updated
				// above.
				saveGameManager.SaveGameState();
				gameoverwin = false;
			}
		}
		else if (currentGameState == eGameState.GameOverLose)
		{
			if (gameoverlose == true)
			{
				thePlayer.MovePlayerBackToStart();
				onScreenKeyboard.OnGameEnd();

				ninjas[0].leaveGameNow();
				ninjas[1].leaveGameNow();

				// A loss sets the round count back to 1, ending the run of consecutive wins that
				// CheckStats records in roundNumberStreak.
				roundNumber = 1;

				// A given-up round is counted separately and skips the loss count and the PowerUp2
				// refund; with PowerUp2 active a lost round returns one ninja star, or two when
				// the doubler is on.
				if (ninjasUI.RoundGivenUp == true)
				{
					missionsManager.GivenUpRounds += 1;
					ninjasUI.RoundGivenUp = false;
				}
				else
				{
					missionsManager.LoseRound++;

					if (upgradeManager.ActiveUpgrade == UpgradesManager.Upgrade.PowerUp2)
					{
						int numNinjaStarsToAdd = 1;
						if (ninjaStarManager.NinjaStarDoubler == true)
						{
							numNinjaStarsToAdd++;
						}
						ninjaStarManager.AddPurchasedNinjaStars(numNinjaStarsToAdd);
					}
				}

				roundAccuracy = GetRoundAccuracy(errors, gameTimer, ninjasDefeated);
				CheckStats();
				UpdateGameOverPanel();

				ninjasUI.EndScreen();
				if (GUIInGame.activeInHierarchy)
				{
					GUIInGame.SetActive(false);
				}

				missionsManager.CheckMissionCompletion(MissionsManager.CheckType.RoundEnd);

				GameAudioItem.PlayMusicClip(audioManager.defeatSoundClip);
				saveGameManager.SaveGameState();
				gameoverlose = false;
			}
		}
		else if (currentGameState == eGameState.GameLoop && Pause != true)
		{
			// A dead player only switches the state here; the rest of this frame's round logic
			// still runs, and the lose settlement happens on the next Update.
			if (thePlayer.isDead())
			{
				changeGameState(eGameState.GameOverLose);
			}
			
			// The timer counts down only while positive. The frame it reaches zero triggers the
			// win settlement, and from 1.5 s down the time-up panel is triggered every frame.
			if (gameTimer > 0f)
			{
				gameTimer -= Time.deltaTime;
				theGUIWrangler.setRoundTimerValue(gameTimer);
				if (gameTimer <= 0)
				{
					Debug.Log("Round time expired.");
					changeGameState(eGameState.GameOverWin);
				}

				if (gameTimer <= 1.5f)
				{
					timeUpPanel.TriggerPanel();
				}
			}

			// A trap (flag set by TrapNinja) and a fully typed word both end the current
			// opponent's turn. A trap spends a ninja star and leaves defeats and the streak
			// unchanged; a typed word moves the player to the ninja, counts a defeat and extends
			// the streak.
			if (inputChecker.wordsMatch() || inputChecker.WordMatched_Trap == true)
			{
				ninjas[(int)currentOpponent].GetCorrectWordPS().PlayPs();

				if (inputChecker.WordMatched_Trap == true)
				{
					inputChecker.WordMatched_Trap = false;
					ninjas[(int)currentOpponent].trapNinja();
					ninjaStarsUsed++;
				}
				else
				{
					thePlayer.moveToNinjaAtPosition(ninjas[(int)currentOpponent].transform.position.x);
					ninjas[(int)currentOpponent].defeatNinja();
					ninjasDefeated++;

					wordStreak++;
					if(wordStreak > bestWordStreak)
					{
						bestWordStreak = wordStreak;
					}

					Debug.Log("GameLoop :: Player word streak is now " + wordStreak.ToString());
				}
				// Hands the target to the other slot if it can be assigned; otherwise no opponent
				// remains until the next spawn.
				getNewOpponent();

				wordAudioItem.PlaySound(audioManager.wordMatchSoundClip);

				despawnTime = 0f;
			}
			else
			{
				// On-screen keys arrive through KeyboardInput between frames and are drained here;
				// otherwise Unity's Input.inputString supplies the characters typed this frame.
				if (onScreenKeyboard.IsKeyboardActive())
				{
					inputChecker.ProcessInput(keyboardInput);
					keyboardInput = "";
				}
				else
				{
					inputChecker.ProcessInput(Input.inputString);
				}

                // LetterChange is checked first, so an error is counted, the streak reset and the
                // wrong-letter effects played only when this frame's input did not advance the
                // match.
                if (inputChecker.LetterChange())
                {
                    wordAudioItem.PlaySound(audioManager.RightLetterTypedSoundClip);
                }

				else if (inputChecker.LetterIncorrect())
				{
					Debug.Log("GameLoop: Letter was typed incorrectly, NinjaWordLabel showing for set amount of time.");
					errors++;
					Debug.Log("GameLoop :: Player errors are " + errors.ToString());

					ResetInGameWordStreak();

					ninjas[(int)currentOpponent].GetIncorrectWordPS().PlayPs();
					wordAudioItem.PlaySound(audioManager.WrongLetterTypedSoundClip);
					ninjas[(int)currentOpponent].IncorrectLetter = true;
                }

				// Colours the matched prefix of the opponent's word; with word "ninja" and match
				// index 2 the label becomes a coloured "ni" followed by a plain "nja".
				if (currentOpponent != eNinjas.NINJA_NULL)
				{
					string word = ninjas[(int)currentOpponent].NinjaWord;
					int matchIndex = inputChecker.indexOfMatchSoFar();

					ninjaWordLabels[(int)currentOpponent].text = "<color=#18A4E2FF>" + word.Substring(0, matchIndex) + "</color>" + word.Substring(matchIndex, word.Length - matchIndex);
				}

				// When the interval runs out, spawning is re-enabled only if more than 5 s remain,
				// so no new ninja appears in the last 5 seconds of a round.
				if (spawnCounter > 0)
				{
					spawnCounter -= Time.deltaTime;
					if (spawnCounter <= 0)
					{
						if (gameTimer > 5f){
                            canSpawnNinja = true;
                        }
					}
				}

				// A spawn also needs that slot's ninja to report ready; if it is not ready,
				// canSpawnNinja stays true and the check repeats each frame.
				if (canSpawnNinja && ninjas[(int)ninjaSlotToSpawn].isReadyToSpawn())
				{
					Debug.Log("GameLoop:: Spawning Ninja");
					
					canSpawnNinja = false;
					ninjas[(int)ninjaSlotToSpawn].spawn();
					
					// The word size is chosen from the remaining time just before the word is
					// drawn.
					CheckWordSize();
					var newWord = wordManager.getNextWord(GetCurrentSize);
					Debug.Log("GameLoop :: round time is " + gameTimer.ToString() + " check size is " + GetCurrentSize.ToString());
					ninjas[(int)ninjaSlotToSpawn].assignWord(newWord);

					// The first ninja on an empty board becomes the opponent at once; later spawns
					// wait until getNewOpponent or the switch button selects them.
					if (currentOpponent == eNinjas.NINJA_NULL)
					{
						currentOpponent = ninjaSlotToSpawn;

						facePlayerToNinja(ninjaSlotToSpawn);

						inputChecker.assignNewWord(newWord);

						UpdateNinjaSelectedLabel();
					}

					if (ninjaSlotToSpawn == eNinjas.NINJA_LEFT)
					{
						ninjaSlotToSpawn = eNinjas.NINJA_RIGHT;
					}
					else
					{
						ninjaSlotToSpawn = eNinjas.NINJA_LEFT;
					}
					// Restarts the 2 s gap before the other slot can spawn.
					spawnCounter = spawnInterval;
				}
			}

			// A ninja that has attacked the player loses the target, which passes to the other
			// slot.
			if (currentOpponent != eNinjas.NINJA_NULL && ninjas[(int)currentOpponent].hasAttackedPlayer())
			{
				getNewOpponent();
			}
		}
	}

	/// <summary>
	/// Reports whether a trap can be thrown now: time must remain, an opponent must be selected,
	/// and that ninja must allow trapping.
	/// </summary>
	public bool NinjaCanBeTrapped()
	{
		if (gameTimer > 0f && currentOpponent != eNinjas.NINJA_NULL) {
			if (ninjas[(int)currentOpponent] != null)
			{
				if (ninjas[(int)currentOpponent].CanTrapNinja())
					return true;
			}
			else
			{
				return false;
			}
		}
		return false;
	}

	/// <summary>
	/// Keeps the running overall accuracy as a pairwise mean, treating 0 as no history. 0 then 75
	/// gives 75, and 80 then 75 gives 77.5, so each new round weighs half the total.
	/// </summary>
	public float GetPlayerOverallAccuracy(float prevAccuracy, float newAccuracy)
	{
		return prevAccuracy == 0 ? newAccuracy : (prevAccuracy + newAccuracy) / 2;
	}

	/// <summary>
	/// Turns errors per defeated ninja into a percentage and folds any non-zero result into
	/// OverallAccuracy; the time argument is only logged. Zero words, or errors at or above the
	/// word count, return 0 without touching OverallAccuracy. Zero errors gives 100, and 2 errors
	/// over 8 words gives (1-0.25)*100 = 75, rounded to two decimals.
	/// </summary>
	private float GetRoundAccuracy(int errors, float time, int wordsTyped)
	{
		Debug.Log("GameLoop :: Player errors is " + errors.ToString() + " with " + wordsTyped.ToString() + " words timed in " + time.ToString() + "s.");

		float accuracy;

		if (wordsTyped == 0)
		{
			Debug.Log("GameLoop :: wordsTyped is 0");
			return 0f;
		}

		if (errors == 0)
		{
			Debug.Log("GameLoop :: errors is 0");
			accuracy = 100;

			if (accuracy != 0)
			{
				OverallAccuracy = GetPlayerOverallAccuracy(OverallAccuracy, accuracy);
			}

			return accuracy;
		}
        else if(errors >= wordsTyped)
        {
            Debug.Log("GameLoop :: errors is greater than wordsTyped.");
            return 0f;
        }

		float errorPercent = ((float)errors / wordsTyped);

		float finalAccuracy = (float)Math.Round(((1 - errorPercent) * 100), 2);
		Debug.Log("GameLoop :: accuray is" + finalAccuracy.ToString());

		if (finalAccuracy != 0)
		{
			OverallAccuracy = GetPlayerOverallAccuracy(OverallAccuracy, finalAccuracy);
		}

		return finalAccuracy;
	}

	/// <summary>
	/// Creates the word and input helpers, binds each slot's ninja to its label, the player and its
	/// spawn point, then enters MainMenu; it runs from Awake, so it precedes Start.
	/// </summary>
	private void initializeGame()
	{
		wordManager = new SimpleWordManager();

		inputChecker = new InputChecker();

		currentOpponent = eNinjas.NINJA_NULL;

		ninjas[0].initialize(ninjaWordLabels[0], thePlayer, ninjaSpawns[0].position);
		ninjas[1].initialize(ninjaWordLabels[1], thePlayer, ninjaSpawns[1].position);

		thePlayer.initialize(theGUIWrangler);

		changeGameState(eGameState.MainMenu);

		theGUIWrangler.setRoundNumber(roundNumber);
	}

	/// <summary>
	/// Resets what a new round needs. It reloads word lists for the chosen category and language,
	/// resets the player and spawn order, and sets a first spawn 0.8 s in and the full timer. It
	/// sizes the heart display by whether PowerUp3 is active, and clears the per-round counters.
	/// </summary>
	private void prepareNewGameRound()
	{
		wordManager.InitializeWordLists(wordListsManager.ChosenCategory, selectedLanguage.GameLanguage);

		thePlayer.resetForNextRound();

		ninjaSlotToSpawn = eNinjas.NINJA_LEFT;

		currentOpponent = eNinjas.NINJA_NULL;
		spawnCounter = firstSpawnInterval;

		gameTimer = roundLength;

		theGUIWrangler.setRoundNumber(roundNumber);
		if (upgradeManager.ActiveUpgrade == UpgradesManager.Upgrade.PowerUp3)
		{
			theGUIWrangler.setHeartsValue(Player.MAX_HEARTS_POWERUP3);
		}
		else
		{
			theGUIWrangler.setHeartsValue(Player.MAX_HEARTS);
		}

		ninjasUI.UpdateCoinText();
		ninjasUI.UpdateStarsText();

		ResetStatsforNextRound();
	}

	/// <summary>
	/// Sets the state and applies its entry work; the two game-over states only raise a flag that
	/// Update consumes, so their effects appear on a later frame.
	/// </summary>
	public void changeGameState(eGameState destinationState)
	{

		currentGameState = destinationState;

		if (currentGameState == eGameState.MainMenu)
		{
			onScreenKeyboard.OnGameEnd();
			if (GUIInGame.activeInHierarchy)
			{
				GUIInGame.SetActive(false);
			}
			thePlayer.playerMainMenuIdle();
			thePlayer.ResetPlayerBools();
			if (thePlayer.PlayerHolder != null)
			{
				// Restores the right-facing scale that facePlayerToNinja may have mirrored during
				// play.
				thePlayer.PlayerHolder.transform.localScale = new Vector3(1f, 1f, 1f);
			}
		}
		else if (currentGameState == eGameState.GameLoop)
		{
			onScreenKeyboard.OnGameStart();
			prepareNewGameRound();
			thePlayer.ResetPlayerBools();
			if (!GUIInGame.activeInHierarchy)
			{
				GUIInGame.SetActive(true);
			}
		}
		else if (currentGameState == eGameState.GameOverWin)
		{
			gameoverwin = true;
		}
		else if (currentGameState == eGameState.GameOverLose)
		{
			gameoverlose = true;
		}

	}

	/// <summary>
	/// Copies this round's counters to the game-over panel and submits a leaderboard score;
	/// roundAccuracy must already be set.
	/// </summary>
	void UpdateGameOverPanel()
	{
		gameOverPanel.NinjasDefeated = ninjasDefeated;
		gameOverPanel.WordStreak = bestWordStreak;
		gameOverPanel.Accuracy = roundAccuracy.ToString() + "%";
		gameOverPanel.CoinsEarned = coinsEarned;

		LeaderboardScore(ninjasDefeated, roundAccuracy);
	}

	/// <summary>
	/// Keeps the highest roundNumber seen as the round streak, and adds this round's defeats and
	/// attacks to the mission totals before checking round-end missions.
	/// </summary>
	private void CheckStats()
	{
		if (roundNumber > RoundNumberStreak)
		{
			roundNumberStreak = roundNumber;
		}

		missionsManager.DefeatedNinjas += ninjasDefeated;
		missionsManager.AttacksSurvived += ninjaAttacks;

		missionsManager.CheckMissionCompletion(MissionsManager.CheckType.RoundEnd);
	}

	/// <summary>
	/// Score is defeats times accuracy times 100, so 8 defeats at 75% gives 60000; rounds with no
	/// defeats submit nothing.
	/// </summary>
	public void LeaderboardScore(int ninjasDefeated, float accuracy)
	{
		int score = Mathf.RoundToInt(ninjasDefeated * accuracy * 100);
		if (ninjasDefeated > 0)
		{
			googlePlayManager.AddScore(score);
		}
	}

	/// <summary>
	/// Accumulates coins for the panel; ResetStatsforNextRound zeroes it each round.
	/// </summary>
	public void UpdateCoinsEarnedInRound(int numCoins)
	{
		coinsEarned += numCoins;
	}

	public void UpdateNinjaAttacksInRound()
	{
		ninjaAttacks++;
	}

	public int BestWordStreak
	{
		get { return bestWordStreak; }
		set
		{
			bestWordStreak = value;
		}
	}

	public float OverallAccuracy
	{
		get { return overallAccuracy; }
		set
		{
			overallAccuracy = value;
		}
	}

	public int RoundNumberStreak
	{
		get { return roundNumberStreak; }
		set
		{
			roundNumberStreak = value;
		}
	}

	public int NinjaAttacks
	{
		get { return ninjaAttacks; }
		set
		{
			ninjaAttacks = value;
		}
	}

	public int GetWordStreakInRound()
	{
		return wordStreak;
	}

	public void ResetInGameWordStreak()
	{
		wordStreak = 0;
		Debug.Log("GameLoop :: Player word streak is now " + wordStreak.ToString());
	}

	/// <summary>
	/// Clears every per-round counter, including bestWordStreak, so the panel's streak is the best
	/// of this round only.
	/// </summary>
	private void ResetStatsforNextRound()
	{
		wordStreak = 0;
		bestWordStreak = 0;
		errors = 0;
		ninjaStarsUsed = 0;
		coinsEarned = 0;
		ninjaAttacks = 0;
		ninjasDefeated = 0;

		roundAccuracy = 0;

	}

	/// <summary>
	/// Moves the target to the other slot only when that ninja can be assigned. The old ninja's
	/// label is first redrawn with no highlighted letters (match index 0 gives an empty coloured
	/// span), then the input checker restarts on the new word.
	/// </summary>
	public void SwitchOpponentButton()
	{
		if (currentOpponent != eNinjas.NINJA_NULL)
		{
			if (currentOpponent == eNinjas.NINJA_LEFT)
			{
				if (ninjas[(int)eNinjas.NINJA_RIGHT].canBeAssignedAsOpponent())
				{
					if (ninjas[(int)currentOpponent].canBeAssignedAsOpponent())
					{
						string word = ninjas[(int)currentOpponent].NinjaWord;
						int matchIndex = 0;
						ninjaWordLabels[(int)currentOpponent].text = "<color=#18A4E2FF>" + word.Substring(0, matchIndex) + "</color>" + word.Substring(matchIndex, word.Length - matchIndex);
					}
					currentOpponent = eNinjas.NINJA_RIGHT;
					inputChecker.assignNewWord(ninjas[(int)eNinjas.NINJA_RIGHT].NinjaWord);
					facePlayerToNinja(eNinjas.NINJA_RIGHT);
					UpdateNinjaSelectedLabel();
				}
			}
			else if (currentOpponent == eNinjas.NINJA_RIGHT)
			{
				if (ninjas[(int)eNinjas.NINJA_LEFT].canBeAssignedAsOpponent())
				{
					if (ninjas[(int)currentOpponent].canBeAssignedAsOpponent())
					{
						string word = ninjas[(int)currentOpponent].NinjaWord;
						int matchIndex = 0;
						ninjaWordLabels[(int)currentOpponent].text = "<color=#18A4E2FF>" + word.Substring(0, matchIndex) + "</color>" + word.Substring(matchIndex, word.Length - matchIndex);
					}
					currentOpponent = eNinjas.NINJA_LEFT;
					inputChecker.assignNewWord(ninjas[(int)eNinjas.NINJA_LEFT].NinjaWord);
					facePlayerToNinja(eNinjas.NINJA_LEFT);
					UpdateNinjaSelectedLabel();
				}
			}
		}
	}
	/// <summary>
	/// Reports the finished round to analytics with a win flag taken from the game-over state; in
	/// other states nothing is sent.
	/// </summary>
	public void OnRoundEnd()
	{
		if (currentGameState == eGameState.GameOverLose)
		{
			analyticsManager.OnRoundFinish(false, roundAccuracy, overallAccuracy, ninjasDefeated);
		}
		else if (currentGameState == eGameState.GameOverWin)
		{
			analyticsManager.OnRoundFinish(true, roundAccuracy, overallAccuracy, ninjasDefeated);
		}
	}


	/// <summary>
	/// Hides and deselects the current ninja, then targets the other slot if it can be assigned;
	/// otherwise it clears the input word so ProcessInput ignores typing until a spawn assigns one.
	/// </summary>
	private void getNewOpponent()
	{
		if (currentOpponent == eNinjas.NINJA_LEFT)
		{
			ninjas[(int)currentOpponent].hideWord();
			ninjas[(int)currentOpponent].DeselectNinja();

			if (ninjas[(int)eNinjas.NINJA_RIGHT].canBeAssignedAsOpponent())
			{
				currentOpponent = eNinjas.NINJA_RIGHT;

				inputChecker.assignNewWord(ninjas[(int)eNinjas.NINJA_RIGHT].NinjaWord);
				facePlayerToNinja(eNinjas.NINJA_RIGHT);
			}
			else
			{
				currentOpponent = eNinjas.NINJA_NULL;
				inputChecker.clearWordMatchToWaitForNewOpponent();
			}
		}
		else if (currentOpponent == eNinjas.NINJA_RIGHT)
		{
			ninjas[(int)currentOpponent].hideWord();
			ninjas[(int)currentOpponent].DeselectNinja();

			if (ninjas[(int)eNinjas.NINJA_LEFT].canBeAssignedAsOpponent())
			{
				currentOpponent = eNinjas.NINJA_LEFT;

				inputChecker.assignNewWord(ninjas[(int)eNinjas.NINJA_LEFT].NinjaWord);
				facePlayerToNinja(eNinjas.NINJA_LEFT);
			}
			else
			{
				currentOpponent = eNinjas.NINJA_NULL;
				inputChecker.clearWordMatchToWaitForNewOpponent();
			}
		}
		else
		{
			Debug.LogError("GameLoop:: Got word match, but there was no opponent. This should not be possible.");
		}

		UpdateNinjaSelectedLabel();
	}

	/// <summary>
	/// Appends on-screen keyboard characters for the next Update to process.
	/// </summary>
	public void KeyboardInput(string keyboardCharacter)
	{
		keyboardInput += keyboardCharacter;
	}

	/// <summary>
	/// Asks whether a character matches the letter currently expected, without advancing the match.
	/// </summary>
	public bool CheckKeyboardInput(string keyboardCharacter)
	{
		return inputChecker.CheckInput(keyboardCharacter);
	}

	/// <summary>
	/// Picks the word list size from remaining time. With roundLength 60 it is small above 45.2 s,
	/// medium from 45.2 s down to 19.8 s, and large below 19.8 s; at or past MAX_LEVEL the small
	/// phase becomes medium.
	/// </summary>
	void CheckWordSize()
	{
		if (gameTimer < switchLargeListTime && gameTimer < switchMediumListTime)
		{
			currentSize = SimpleWordManager.wordListSizes.large;
			return;
		}
		if (gameTimer < switchMediumListTime || levelManager.CurrLevel >= LevelManager.MAX_LEVEL)
		{
			currentSize = SimpleWordManager.wordListSizes.medium;
			return;
		}

		currentSize = SimpleWordManager.wordListSizes.small;
	}

	/// <summary>
	/// Only raises the trap flag; Update carries out the trap on its next round frame.
	/// </summary>
	public void TrapNinja()
	{
		inputChecker.WordMatched_Trap = true;
	}

	public string GetCurrentLetter()
	{
		return inputChecker.GetCurrentLetter();
	}

	/// <summary>
	/// Pauses each ninja and the player, and sets the flag that stops the round branch of Update,
	/// freezing the timer and spawning.
	/// </summary>
	public void PauseGame()
	{
		for (int i = 0; i < ninjas.Length; i++)
		{
			if (ninjas != null)
			{
				ninjas[i].OnGamePause();
			}
		}

		thePlayer.OnGamePause();

		pause = true;
	}

	/// <summary>
	/// Drops characters buffered while paused, resumes the ninjas and the player, and clears the
	/// flag.
	/// </summary>
	public void ContinueGame()
	{
		if (onScreenKeyboard.IsKeyboardActive())
		{
			keyboardInput = "";
		}

		for (int i = 0; i < ninjas.Length; i++)
		{
			if (ninjas != null)
			{
				ninjas[i].OnGameContinue();
			}
		}

		thePlayer.OnGameContinue();

		pause = false;
	}

	/// <summary>
	/// Mirrors the player on x: scale -1 faces the left slot, 1 faces the right.
	/// </summary>
	void facePlayerToNinja(eNinjas ninja)
	{
		if (ninja == eNinjas.NINJA_LEFT)
		{
			thePlayer.PlayerHolder.transform.localScale = new Vector3(-1f, 1f, 1f);
		}
		else
		{
			thePlayer.PlayerHolder.transform.localScale = new Vector3(1f, 1f, 1f);
		}
	}

	public Vector3 GetPlayerScale()
	{
		return thePlayer.PlayerHolder.transform.localScale;
	}

	/// <summary>
	/// Selects the ninja whose Position side matches currentOpponent and deselects the other; with
	/// no opponent nothing changes.
	/// </summary>
	void UpdateNinjaSelectedLabel()
	{
		if (currentOpponent != eNinjas.NINJA_NULL)
		{
			for (int i = 0; i < ninjas.Length; i++)
			{
				if (ninjas != null && currentOpponent !=  eNinjas.NINJA_NULL)
				{
					if ((currentOpponent == eNinjas.NINJA_RIGHT && ninjas[i].Position == Ninja.NinjaPosition.Right) || (currentOpponent == eNinjas.NINJA_LEFT && ninjas[i].Position == Ninja.NinjaPosition.Left))
					{
						ninjas[i].SelectNinja();
					}
					else
					{
						ninjas[i].DeselectNinja();
					}
				}
			}
		}
	}
}
