/*
 * Runs a timed typing minigame in which two reusable ninja slots drop in, walk toward the player
 * and are defeated by typing the word shown above each one. Update dispatches on currentGameState,
 * and each state handler does its one-time setup when subState is 0; ChangeState resets subState
 * so the next handler starts fresh. While playing, ProcessKeyboardInput advances the word a ninja
 * has locked on, UpdateNinjas runs each slot's state machine, and UpdatePlayer dashes to and
 * strikes a finished ninja. nextFreeNinja, currentNinjaGuessing and attackTarget are shared
 * between these methods to coordinate spawning, typing and attacking. OnHit sets attackHit to
 * release the player's strike, and the round ends in Win when the timer runs out or Lose when
 * health reaches zero.
 */
using UnityEngine;
using UnityEngine.UI;

using System;
using System.Collections.Generic;

public class NinjasScriptDEPRECATED : GenericGameMode {

	/// <summary>
	/// Per-slot state for one ninja; the two instances are created once and reset in place on every
	/// spawn.
	/// </summary>
	private class Ninja {
		public CharacterScript actor;
		public FightManager.Characters eChar;
		
		public NinjaState currState;
		public string word;
		public Text wordLabel;
		/// <summary>
		/// Length of the prefix of word typed so far; it also drives the green/white split of the
		/// label text.
		/// </summary>
		public int guessedLetters;
		public Vector3 moveVelocity;

		/// <summary>
		/// While delaying is true, a Moving ninja stands still until delayLeft drops below zero,
		/// then decides whether to attack or keep sneaking.
		/// </summary>
		public float delayLeft;
		public Boolean delaying;
		/// <summary>
		/// Reset to false on each spawn and read when the player's dash starts, to count a flawless
		/// finish.
		/// </summary>
		public Boolean mistake;
	}

	private enum NinjaState {
		None,
		Spawning,
		Moving,
		Attacking,
		Defending,
		Leaving,
		Flying,
	}

	private enum PlayerState {
		Idle,
		Moving,
		Attacking
	}

	public const float MAX_GAME_TIME = 45f;

	/// <summary>
	/// newSpawnTimer gives MIN + SLIDING * (time left fraction) + RAND * random; with all 45 s left
	/// that is 4 to 6 s, and near the end it is 1 to 3 s.
	/// </summary>
	public const float MIN_SPAWN_TIME = 1f;
	public const float SLIDING_SPAWN_TIME = 3f;
	public const float RAND_SPAWN_RANGE = 2f;
	
	/// <summary>
	/// A landing ninja walks at MIN_MOVE_SPEED plus the elapsed fraction of the round, so its speed
	/// rises from 1.5 at the start to 2.5 at the end.
	/// </summary>
	public const float MIN_MOVE_SPEED = 1.5f;
	public const float MAX_MOVE_SPEED = 2.5f;
	public const float NINJA_ESCAPE_SPEED = 15f;
	public const float PLAYER_ATTACK_SPEED = 15f;
	public const float ATTACK_DIST = 1.8f;
	/// <summary>
	/// Squared so distances can be compared against sqrMagnitude without a square root.
	/// </summary>
	public const float ATTACK_DIST_SQR = ATTACK_DIST * ATTACK_DIST;

	private enum eGameState {
		None,
		Intro,
		Playing,
		Win,
		Lose,
		Exit
	}

	/// <summary>
	/// The playerHealth setter indexes hearts up to max_hp, so hearts needs at least max_hp
	/// entries.
	/// </summary>
	public int max_hp = 3;

	/// <summary>
	/// Every spawned word is added here and passed back to GetNinjaWord; the list is recreated in
	/// InitMode.
	/// </summary>
	private List<string> usedWords;
	
	//  Gamemode specific
	private Ninja[] ninjas;
	/// <summary>
	/// -1 means both slots are occupied, 0 or 1 names the slot that spawns next, and 2 means choose
	/// a slot from the player's position when the spawn fires.
	/// </summary>
	private int nextFreeNinja;
	private eGameState currentGameState;
	/// <summary>
	/// 0 on the first frame of a state, which runs that state's setup once and then increments it.
	/// </summary>
	private int subState;
	private float spawnTimer;
	private float gameTimer;

	private int comboStreak, longestStreak, ninjasDefeated, ninjasFinished, ninjasFlawless;

	private int lettersTyped, lettersCorrect;
	
	private WordManager wordManager;
	
	//  Player specific
	private CharacterScript player;
	private int _playerHealth;
	/// <summary>
	/// Setting health also shows the first value hearts and hides the rest, for example 2 of 3
	/// after one hit.
	/// </summary>
	private int playerHealth
	{
		get 
		{
			return _playerHealth;
		}

		set
		{
			_playerHealth = value;
			for (int i=0; i<max_hp; ++i)
			{
				hearts[i].enabled = i < _playerHealth;
			}
		}
	}

	int coinsSpawned;
	int _coinsCollected;
	/// <summary>
	/// Setting the count also refreshes coinsLabel.
	/// </summary>
	int coinsCollected
	{
		get 
		{
			return _coinsCollected;
		}

		set
		{
			_coinsCollected = value;
			coinsLabel.text = _coinsCollected.ToString();
		}
	}

	private PlayerState playerState;
	/// <summary>
	/// Index of the ninja the player is dashing at or striking, or -1; only one target is held at a
	/// time.
	/// </summary>
	private int attackTarget = -1;
	/// <summary>
	/// Index of the ninja whose word the current keystrokes are matched against, or -1 when the
	/// next key picks a ninja by its first letter.
	/// </summary>
	private int currentNinjaGuessing = -1;

	//  Gui variables
	public GameObject inGameGui;
	public Text word0;
	public Text word1;
	/// <summary>
	/// Vector3.zero marks that the heart container's position has not been captured yet; after the
	/// first InitMode it is restored to that position on every init.
	/// </summary>
	private Vector3 startContainerPosition = Vector3.zero;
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

	//  For hammer crits
	bool attackHit = false;

	public AnimationPlayer startAnimation;

	// Use this for initialization
	void Start () {
		Debug.LogError("Using deprecated class 'NinjasScript'. Use FightGameMode instead.");
		Init();
	}

	/// <summary>
	/// Builds the two ninja slots, resets the used-word list and GUI, and enters Intro.
	/// </summary>
	override public void InitMode ()
	{
		base.InitMode();

		// Captures the position only once, so later inits restore the container to where it began.
		if (startContainerPosition == Vector3.zero) startContainerPosition = heartContainer.transform.localPosition;
		heartContainer.transform.localPosition = startContainerPosition;


		player = fightManager.actors[0];
		wordManager = WordManager.GetInstance();
		ninjas = new Ninja[2];
		ninjas[0] = new Ninja();
		ninjas[1] = new Ninja();
		
		ChangeState(eGameState.Intro);
		inGameGui.SetActive(false);
		endGameGui.SetActive(false);

		usedWords = new List<string>();

		++Stats.TotalNinjaAttacks;
	}

	override public void ExitMode ()
	{
		base.ExitMode();
	}

	// Update is called once per frame
	void Update () {	
		// The None state has no handler, so nothing runs until a state is set.
		switch (currentGameState)
		{
			case eGameState.Intro:
				UpdateIntro();
				return;
			case eGameState.Playing:
				UpdatePlaying();
				return;
			case eGameState.Win:
				UpdateWin();
				return;
			case eGameState.Lose:
				UpdateLose();
				return;
			case eGameState.Exit:
				UpdateExit();
				return;
		}	
	}

	/// <summary>
	/// First frame: moves the camera and player into place, resets both slots and all round
	/// counters, and starts the intro animation; Playing starts once the player, camera animation
	/// and start animation have all stopped.
	/// </summary>
	void UpdateIntro()
	{
		if (subState == 0) 
		{
			subState++;
			fightManager.ShouldShowOpponent(false);

			fightManager.PlayCameraAnimation("ToNinjas", 1f);

			fightManager.MovePlayerTo(FightManager.PLAYER_NINJAS, 0.25f);
			fightManager.LoadNinjas();

			fightManager.player.SetAnimMode("NinjaIdle", true);

			ninjas[0].currState = NinjaState.None;
			ninjas[0].word = string.Empty;
			ninjas[0].guessedLetters = 0;
			ninjas[0].eChar = FightManager.Characters.C_Ninja0;
			ninjas[0].actor = fightManager.actors[(int)ninjas[0].eChar];
			ninjas[0].wordLabel = word0;
			ninjas[0].wordLabel.enabled = false;
			ninjas[0].mistake = false;

			ninjas[1].currState = NinjaState.None;
			ninjas[1].word = string.Empty;
			ninjas[1].guessedLetters = 0;
			ninjas[1].eChar = FightManager.Characters.C_Ninja1;
			ninjas[1].actor = fightManager.actors[(int)ninjas[1].eChar];
			ninjas[1].wordLabel = word1;
			ninjas[1].wordLabel.enabled = false;
			ninjas[1].mistake = false;

			// Goes through the setter, so all hearts are shown again.
			playerHealth = max_hp;
			coinsCollected = 0;

			coinsSpawned = 0;
			ninjasDefeated = 0;
			longestStreak = 0;
			comboStreak = 0;
			ninjasFinished = 0;
			ninjasFlawless = 0;

			playerState = PlayerState.Idle;
			attackTarget = -1;

			float ninjaHeight = ninjas[0].actor.body.transform.lossyScale.y + ninjas[0].actor.head.transform.lossyScale.y;

			startAnimation.Play();
		}

		if (fightManager.GetPlayer() == null)
		{
			Debug.Log("NinjasScript:: fightManager.GetPlayer() returns null");
		}

		if (!fightManager.GetPlayer().isMoving &&
		    !Camera.main.GetComponent<Animation>().isPlaying &&
			!startAnimation.isPlaying())
		{
			ChangeState(eGameState.Playing);
		}
	}

	/// <summary>
	/// Counts down the round, spawns ninjas into free slots, then runs input, ninjas, player and
	/// words in that order each frame.
	/// </summary>
	void UpdatePlaying()
	{
		if (subState == 0)
		{
			gameTimer = MAX_GAME_TIME;
			newSpawnTimer();
			// The first ninja arrives after a quarter of the usual delay, 1 to 1.5 s with the full
			// timer.
			spawnTimer /= 4f;
			nextFreeNinja = 2;	//  2 is defined to be 'random'
			Debug.Log("Ninjas now playing");

			++subState;
			inGameGui.SetActive(true);
		}

		float newGameTimer = gameTimer - Time.deltaTime;
		// True only on the frame the timer crosses 5 s, so the warning sound plays once.
		if (gameTimer > 5f && newGameTimer <= 5f)
		{
			fightManager.PlayAudio("Ninjas/sfx_penalty_runningOutOfTime", FightManager.PLAYER_NINJAS, 1f);
		}

		// The rest of this frame still runs. LeaveNinja skips ninjas that are still Spawning, and
		// UpdateNinjas sends those away once they land because the state is no longer Playing.
		if (newGameTimer <= 0f)
		{
			ChangeState(eGameState.Win);
			LeaveNinja(0);
			LeaveNinja(1);
		}

		gameTimer = newGameTimer;
		
		// Truncation shows 44 for 44.9 s left.
		timeLabel.text = ((int)gameTimer).ToString();

		spawnTimer -= Time.deltaTime;

		if (nextFreeNinja != -1 && spawnTimer <= 0f)
		{
			if (nextFreeNinja == 2)
			{
				// The player's position against a tenth of each start x picks one slot; between
				// the two thresholds the slot is picked at random.
				if (player.transform.localPosition.x > FightManager.NINJA0_START.x * .1f)
				{
					nextFreeNinja = 1;
				}
				else if (player.transform.localPosition.x < FightManager.NINJA1_START.x * .1f)
				{
					nextFreeNinja = 0;
				}
				else
				{

					// Random.value can reach 1, so rand runs from 0 to 100, and rand % 2 picks the
					// slot.
					int rand = (int)(UnityEngine.Random.value*100);
					Debug.Log("Random value for spawn is " + rand);
					nextFreeNinja = rand % 2;
				}
			}

			int otherNinja = 1 - nextFreeNinja;

			ninjas[nextFreeNinja].currState = NinjaState.Spawning;
			ninjas[nextFreeNinja].guessedLetters = 0;
			ninjas[nextFreeNinja].mistake = false;
			
			ninjas[nextFreeNinja].actor.ForceAnim("Fall");

			// Difficulty is the elapsed fraction: 0 at the start, 0.5 with 22.5 s left.
			string newWord = wordManager.GetNinjaWord(1f - gameTimer / MAX_GAME_TIME, usedWords);
			ninjas[nextFreeNinja].word = newWord;
			
			ninjas[nextFreeNinja].moveVelocity = Vector3.zero;
			ninjas[nextFreeNinja].delaying = false;
			ninjas[nextFreeNinja].wordLabel.enabled = false;

			ninjas[nextFreeNinja].wordLabel.text = ninjas[nextFreeNinja].word;
			ninjas[nextFreeNinja].actor.transform.localPosition = nextFreeNinja == 0 ? FightManager.NINJA0_START : FightManager.NINJA1_START;

			// With the other slot active, the new word is redrawn until its first letter differs
			// from the other word's first letter, because typing picks a ninja by its first letter
			// alone. Both slots are then taken, so spawning stops (-1); otherwise the other slot
			// is queued next.
			if (ninjas[otherNinja].currState != NinjaState.None)
			{
				while (ninjas[nextFreeNinja].word[0] == ninjas[otherNinja].word[0])
				{
					newWord = wordManager.GetNinjaWord(1f - gameTimer / MAX_GAME_TIME, usedWords);
					ninjas[nextFreeNinja].word = newWord;

				}

				ninjas[nextFreeNinja].wordLabel.text = ninjas[nextFreeNinja].word;

				nextFreeNinja = -1;
			}
			else
			{
				nextFreeNinja = otherNinja;
			}

			// Only the word that was finally kept is recorded; redrawn candidates are not.
			usedWords.Add(newWord);

			newSpawnTimer();
		}

		ProcessKeyboardInput();
		UpdateNinjas();
		UpdatePlayer();
		UpdateWords();

	}

	/// <summary>
	/// First frame: shows the win panel, reports accuracy and adds this round's counts to Stats;
	/// afterwards keeps the ninjas running until they are gone and enables Leave once every pickup
	/// is collected.
	/// </summary>
	void UpdateWin()
	{
		if (subState == 0)
		{
			++subState;
			endGameGui.SetActive(true);
			leaveButton.gameObject.SetActive(false);
			inGameGui.SetActive(false);
			winGroup.SetActive(true);
			loseGroup.SetActive(false);

			bestStreakLabel.text = longestStreak.ToString();
			ninjasDefeatedLabel.text = ninjasDefeated.ToString();

			//  Get the accuracy
			float fAccuracy = lettersCorrect/(float)lettersTyped * 100;
			if (Single.IsNaN(fAccuracy)) fAccuracy = 0;


			Stats.NinjasFlawless += ninjasFlawless;
			Stats.NinjasFinished += ninjasFinished;
			Stats.NinjasLettersTyped += lettersTyped;
			Stats.NinjasLettersCorrect += lettersCorrect;
			accuracyLabel.text = fAccuracy.ToString("n1") + "%";

			MainGameScreen.thePickupManager.ClearPickupables();

			fightManager.PlayAudio("Ninjas/sfx_ninjas_player_success", FightManager.PLAYER_NINJAS, 1f);
			
			// The letter counters are reset only here and in UpdateLose, so the next round starts
			// counting from zero.
			lettersTyped = 0;
			lettersCorrect = 0;
			++Stats.NinjaAttacksSurvived;
		}

		//	If there are ninjas, update them
		if (ninjas[0].currState != NinjaState.None ||
		    ninjas[1].currState != NinjaState.None)
		{
			UpdateNinjas ();
		}
		//	If not, and the player is done collecting coins
		else if (MainGameScreen.thePickupManager.CurrentNumberOfPickables () == 0)
		{
			//	Allow the player to leave the minigame
			leaveButton.gameObject.SetActive(true);
		}

		// Refreshed every frame because coins can still be picked up after the win.
		coinsEarnedLabel.text = coinsCollected.ToString();
	}

	/// <summary>
	/// Shows the lose panel with zero coins earned and clears the pickups; Leave is enabled as soon
	/// as both ninjas are gone.
	/// </summary>
	void UpdateLose()
	{
		if (subState == 0)
		{
			//	Show the lose screen
			endGameGui.SetActive(true);
			inGameGui.SetActive(false);
			leaveButton.gameObject.SetActive(false);
			winGroup.SetActive(false);
			loseGroup.SetActive(true);

			coinsEarnedLabel.text = "0";
			bestStreakLabel.text = longestStreak.ToString();
			ninjasDefeatedLabel.text = ninjasDefeated.ToString();

			MainGameScreen.thePickupManager.ClearPickupables();

			//  Get the accuracy
			float fAccuracy = lettersCorrect/(float)lettersTyped * 100;
			if (Single.IsNaN(fAccuracy)) fAccuracy = 0;
			
			accuracyLabel.text = fAccuracy.ToString("n1") + "%";

			Stats.NinjasFlawless += ninjasFlawless;
			Stats.NinjasFinished += ninjasFinished;
			Stats.NinjasLettersTyped += lettersTyped;
			Stats.NinjasLettersCorrect += lettersCorrect;

			fightManager.PlayAudio("Ninjas/sfx_ninjas_player_defeated", FightManager.PLAYER_NINJAS, 1f);
			++subState;

			lettersTyped = 0;
			lettersCorrect = 0;
		}

		//	While the ninjas are still around, update them
		if (ninjas[0].currState != NinjaState.None ||
		    ninjas[1].currState != NinjaState.None)
		{
			UpdateNinjas ();
		}
		//	Let the player leave the minigame
		else
		{
			leaveButton.gameObject.SetActive(true);
		}
	}

	/// <summary>
	/// Reverses the intro: the same camera animation with -1 instead of 1, the player moves back
	/// and the ninjas unload; the game mode switches once movement and the camera animation finish.
	/// </summary>
	void UpdateExit()
	{
		if (subState == 0)
		{
			++subState;
			fightManager.ShouldShowOpponent(true);
			
			fightManager.PlayCameraAnimation("ToNinjas", -1f);
			
			fightManager.MovePlayerTo(FightManager.PLAYER_CHATFU_POSITION, 0.25f);
			fightManager.UnloadNinjas();
			
			// The actors are released after UnloadNinjas, and Update keeps calling this handler
			// until the mode changes.
			player.flipped = true;
			ninjas[0].actor = null;
			ninjas[1].actor = null;
			fightManager.player.SetAnimMode("NinjaIdle", false);
		}

		if (!fightManager.GetPlayer().isMoving && 
		    !Camera.main.GetComponent<Animation>().isPlaying)
		{
			MainGameScreen.ChangeGameMode(MainGameScreen.GameMode.GM_ChatFu);
		}
	}

	/// <summary>
	/// Three phases per target: Idle starts the dash and counts the finish, Moving closes the gap
	/// at 15 units/s, and Attacking waits for OnHit before launching the ninja.
	/// </summary>
	void UpdatePlayer()
	{
		if (attackTarget != -1)
		{
			switch (playerState)
			{
				case PlayerState.Idle:
				{
					playerState = PlayerState.Moving;
					player.DashAttack(ninjas[attackTarget].eChar);
					++ninjasFinished;
					if (!ninjas[attackTarget].mistake)
					{
						++ninjasFlawless;
					}
					// Faces the player toward slot 1 when it is the target.
					player.flipped = attackTarget == 1;
					//  Animate player attacking to the ninja
					break;
				}

				case PlayerState.Moving:
				{
					Vector3 ninjaPos = ninjas[attackTarget].actor.transform.localPosition;
					Vector3 direction = ninjaPos - player.transform.localPosition;
					float dist = direction.sqrMagnitude;
					direction.Normalize();
					if (dist <= ATTACK_DIST_SQR)
					{
						// Snaps to exactly ATTACK_DIST from the ninja so a large step cannot
						// overshoot.
						player.transform.localPosition = ninjaPos - direction*ATTACK_DIST;
						playerState = PlayerState.Attacking;
						player.StopAnim("Dashing");
						attackHit = false;
					}
					else
					{
						player.transform.localPosition += direction*PLAYER_ATTACK_SPEED*Time.deltaTime;
					}

					break;
				}

				case PlayerState.Attacking:
				{
					if (attackHit)
					{
						player.StopAnim("Attack");

						ninjas[attackTarget].currState = NinjaState.Flying;
						ninjas[attackTarget].wordLabel.enabled = false;
						// The launch runs away from the player at NINJA_ESCAPE_SPEED plus 8
						// upward. Freeing attackTarget lets a second Defending ninja claim it on
						// the next UpdateNinjas.
						Vector3 newVel = ninjas[attackTarget].actor.transform.localPosition - player.transform.localPosition;
						newVel.Normalize();
						newVel *= NINJA_ESCAPE_SPEED;
						newVel.y += 8f;

						ninjas[attackTarget].moveVelocity = newVel;
						attackTarget = -1;
						playerState = PlayerState.Idle;
					}

					break;
				}
			}
		}
	}

	/// <summary>
	/// Runs each slot's state machine; it is also called after Win or Lose so leaving and flying
	/// ninjas finish their motion.
	/// </summary>
	void UpdateNinjas()
	{
		for (int i=0; i<2; ++i)
		{
			Ninja ninja = ninjas[i];
			switch (ninja.currState)
			{
				case NinjaState.Spawning:
				{	
					// Falls under gravity until it reaches standing height, then aims at the
					// player with a speed that grows over the round, for example 1.5 + 2/3 ≈ 2.17
					// with 15 s left.
					ninja.moveVelocity += Time.deltaTime*FightManager.GRAVITY;        
					Vector3 newPos = ninja.actor.transform.localPosition;
					newPos += ninja.moveVelocity*Time.deltaTime;
					if (newPos.y <= FightManager.STANDING_HEIGHT)
					{
						newPos.y = FightManager.STANDING_HEIGHT;

						Vector3 newVel = player.transform.localPosition - newPos;
						newVel.Normalize();
						newVel *= MIN_MOVE_SPEED + 1f*(1f - gameTimer/MAX_GAME_TIME);
						ninja.moveVelocity = newVel;

						ninja.actor.StopAnim("Fall");

						if (currentGameState != eGameState.Playing || gameTimer <= 0f)
						{
							//  Flee because the game is over!

							ninja.currState = NinjaState.Moving;
							LeaveNinja(i);
						}
						else
						{
							// A landed ninja pauses 1 s with its word visible before it acts.
							ninja.delaying = true;
							ninja.delayLeft = 1f;

							ninja.wordLabel.enabled = true;
							ninja.currState = NinjaState.Moving;
						}
					}

					ninja.actor.transform.localPosition = newPos;
					break;
				}

				case NinjaState.Moving:
				{
					Vector3 newPos = ninja.actor.transform.localPosition;

					if (currentGameState != eGameState.Playing || gameTimer <= 0f)
					{
						LeaveNinja(i);
						break;
					}

					if (ninja.delaying)
					{
						ninja.delayLeft -= Time.deltaTime;

						// The pause also waits for the fall animations, so a ninja never attacks
						// mid-fall.
						if (ninja.delayLeft < 0 && 
						    !ninja.actor.IsState("Fall") &&
						    !ninja.actor.IsState("Falling"))
						{
							ninja.delaying = false;
							Vector3 delayDistVec = newPos - player.transform.localPosition;
							if (delayDistVec.sqrMagnitude <= ATTACK_DIST_SQR)
							{
								ninja.currState = NinjaState.Attacking;
								Debug.Log("Ninjas " + i + " is now attacking");
								ninja.actor.Attack(FightManager.Characters.C_Player, true);

								//  Clear the ninja from the Ninja UI if it was attempted
								if (currentNinjaGuessing == i)
								{
									// A word that was partly typed stays visible as green typed
									// letters and red untyped letters, and the lock is dropped so
									// keys can pick the other ninja.
									ninja.wordLabel.text = "<color=#00ff00ff>" +
											ninja.word.Substring(0, ninja.guessedLetters) +
											"</color>" + 
											"<color=#ff0000ff>" +
											ninja.word.Substring(ninja.guessedLetters) +
											"</color>";

									currentNinjaGuessing = -1;
								}
							}
							else
							{
								ninja.actor.ForceAnim("Sneaking");
							}
						}

						break;
					}

					newPos += ninja.moveVelocity*Time.deltaTime;

					Vector3 distVec = newPos - player.transform.localPosition;
					// On reaching the player, the ninja is placed just inside ATTACK_DIST so the
					// distance check after its 0.5 s pause passes and it attacks.
					if (distVec.sqrMagnitude <= ATTACK_DIST_SQR)
					{
						//  Delay being in sneaking mode
						distVec.Normalize();

						distVec *= ATTACK_DIST-.01f;

						newPos = player.transform.localPosition + distVec;

						ninja.delaying = true;
						ninja.delayLeft = .5f;
						ninja.actor.StopAnim("Sneaking");
						
					}
					ninja.actor.transform.localPosition = newPos;

					break;
				}

				case NinjaState.Attacking:
				{
					// Health is lost only when the attack animation ends. Zero health sends both
					// ninjas away; otherwise only this one leaves.
					if (!ninja.actor.IsAttacking())
					{
						--playerHealth;
						ninja.wordLabel.enabled = false;
						++ninjasFinished;

						if (playerHealth <= 0)
						{
							ChangeState(eGameState.Lose);
							LeaveNinja(0);
							LeaveNinja(1);
						}
						else
						{
							LeaveNinja(i);
						}
					}

					break;
				}

				// A finished ninja is held at least ATTACK_DIST from the player and claims
				// attackTarget when the player is free, which queues two finished ninjas one after
				// the other.
				case NinjaState.Defending:
				{
					Vector3 newPos = ninja.actor.transform.localPosition;
					newPos += ninja.moveVelocity*Time.deltaTime;

					Vector3 newVec = newPos - player.transform.localPosition;
					if (newVec.sqrMagnitude < ATTACK_DIST_SQR)
					{
						newVec.Normalize();

						newVec *= ATTACK_DIST;
						newPos = player.transform.localPosition + newVec;
						
						ninja.actor.transform.localPosition = newPos;
					}

					if (attackTarget == -1)
					{
						attackTarget = i;
						playerState = PlayerState.Idle;
					}

					break;
				}

				// After the smoke bomb, the slot is freed. If the other slot was already queued
				// (nextFreeNinja not -1), both are free and the next spawn chooses (2); otherwise
				// this slot is next.
				case NinjaState.Leaving:
				{
					if (!ninja.actor.IsSmokeBombing())
					{
						ninja.currState = NinjaState.None;
						ninja.actor.transform.localPosition = i == 0 ? FightManager.NINJA0_START : FightManager.NINJA1_START;
						ninja.actor.StopAnim("SmokeBomb");

						if (nextFreeNinja == -1)
						{
							nextFreeNinja = i;
						}
						else
						{
							nextFreeNinja = 2;
						}
					}
					break;
				}

				case NinjaState.Flying:
				{
					//  Launch the bastard!
					Vector3 newPos = ninja.actor.transform.localPosition;
					// Flies under gravity with the ground as a floor. Beyond 7.5 units on x the
					// ninja counts as gone, and its slot is freed with the same rule as Leaving.
					ninja.moveVelocity += Time.deltaTime*FightManager.GRAVITY;
					newPos += ninja.moveVelocity*Time.deltaTime;
					if (newPos.y < FightManager.STANDING_HEIGHT)
					{
						newPos.y = FightManager.STANDING_HEIGHT;
					}

					if (Mathf.Abs(newPos.x) > 7.5f)
					{
						//  Kill
						ninja.actor.ForceAnim("BreakHit");
						ninja.currState = NinjaState.None;
						ninja.actor.transform.localPosition = i == 0 ? FightManager.NINJA0_START : FightManager.NINJA1_START;

						//  Make sure no other ninja is already walking this way
						if (nextFreeNinja == -1)
						{
							nextFreeNinja = i;
						}
						else
						{
							nextFreeNinja = 2;
						}
					}

					ninja.actor.transform.localPosition = newPos;
					break;
				}
			}
		}
	}

	/// <summary>
	/// Starts the smoke-bomb exit for Moving, Attacking, Defending or Flying ninjas and hides the
	/// word; calls on other states do nothing, so repeated calls are harmless.
	/// </summary>
	void LeaveNinja(int p_iIndex)
	{
		if (ninjas[p_iIndex].currState != NinjaState.None && ninjas[p_iIndex].currState != NinjaState.Leaving && ninjas[p_iIndex].currState != NinjaState.Spawning)
		{
			ninjas[p_iIndex].actor.ForceAnim("SmokeBomb");
			ninjas[p_iIndex].currState = NinjaState.Leaving;
			ninjas[p_iIndex].wordLabel.enabled = false;
			ninjas[p_iIndex].moveVelocity = Vector3.zero;
		}
	}

	/// <summary>
	/// Resetting subState makes the new state's handler run its setup on its next Update.
	/// </summary>
	void ChangeState(eGameState p_eState)
	{
		currentGameState = p_eState;
		subState = 0;
	}
	
	public void UpdateWords()
	{
		for (int i=0; i<2; ++i)
		{
			Ninja ninja = ninjas[i];
			if (ninja.wordLabel.enabled)
			{
				switch(ninja.currState)
				{
				}
			}
		}
	}

	/// <summary>
	/// Every key except space and newline counts as typed and as correct, and each mismatch takes
	/// one back from correct. With no lock, a key matching the first letter of a Moving ninja locks
	/// onto it, checking slot 0 before slot 1.
	/// </summary>
	public void ProcessKeyboardInput()
	{
		string inputText = Input.inputString;
		for (int i=0; i<inputText.Length; ++i)
		{
			char x = inputText[i];
			if (x != ' ' && x != '\n')
			{
				++lettersTyped;
				++lettersCorrect;
			}

			char c = Char.ToLowerInvariant(x);
			if (currentNinjaGuessing == -1)
			{                    
				if (ninjas[0].currState == NinjaState.Moving && 
				    c == Char.ToLowerInvariant(ninjas[0].word[0])) 
				{
					ninjas[0].guessedLetters = 1;
					ninjas[0].wordLabel.text = "<color=#00ff00ff>" + ninjas[0].word.Substring(0, ninjas[0].guessedLetters) + "</color>" + ninjas[0].word.Substring(ninjas[0].guessedLetters);
					currentNinjaGuessing = 0;
				}
				else if (ninjas[1].currState == NinjaState.Moving &&
				         c == Char.ToLowerInvariant(ninjas[1].word[0]))
				{
					ninjas[1].guessedLetters = 1;
					ninjas[1].wordLabel.text = "<color=#00ff00ff>" + ninjas[1].word.Substring(0, ninjas[1].guessedLetters) + "</color>" + ninjas[1].word.Substring(ninjas[1].guessedLetters);
					currentNinjaGuessing = 1;
				}
				else
				{
					fightManager.PlayAudio("Ninjas/sfx_ninjas_player_mistake", FightManager.PLAYER_NINJAS, 1f);					
					--lettersCorrect;
				}
			}
			else
			{
				Ninja ninja = ninjas[currentNinjaGuessing];
				if (ninja.currState == NinjaState.Moving)
				{
					char nextChar = Char.ToLowerInvariant(ninja.word[ninja.guessedLetters]);
					if (nextChar == c)
					{
						++ninja.guessedLetters;
					}
					else if (nextChar == ' ' && Char.ToLowerInvariant(ninja.word[ninja.guessedLetters+1]) == c)
					{
						ninja.guessedLetters += 2;
					}
					else
					{
						currentNinjaGuessing = -1;
						ninja.guessedLetters = 0;

						fightManager.PlayAudio("Ninjas/sfx_ninjas_player_mistake", FightManager.PLAYER_NINJAS, 1f);

						--lettersCorrect;
					}

					// Zero after a mismatch restores the plain word; reaching the full length
					// switches the ninja to Defending and targets it if the player is free.
					if (ninja.guessedLetters == 0)
					{
						ninja.wordLabel.text = ninja.word;
					}
					//  Is the ninja finished now? Let's start an attack sequence on it
					else if (ninja.guessedLetters == ninja.word.Length)
					{
						Debug.Log("+++++++++++++++ TODO: Ninjas need to go away when defeated. +++++++++++++++");

						fightManager.PlayAudio("Ninjas/sfx_ninjas_player_correct", FightManager.PLAYER_NINJAS, 1f);

						ninja.currState = NinjaState.Defending;
						if (attackTarget == -1)
						{
							attackTarget = currentNinjaGuessing;
							playerState = PlayerState.Idle;
						}

						currentNinjaGuessing = -1;
						ninja.wordLabel.text = "<color=#00ff00ff>" + ninja.word + "</color>";
					}
					else
					{
						ninja.wordLabel.text = "<color=#00ff00ff>" +
							ninja.word.Substring(0, ninja.guessedLetters) +
							"</color>" +
							ninja.word.Substring(ninja.guessedLetters);
					}
				}
				else
				{
					// The locked ninja is no longer Moving, so the lock is dropped and this key is
					// not matched against anything else.
					currentNinjaGuessing = -1;
				}
			}
		}
	}

	public void ExitNinjaGame()
	{
		ChangeState(eGameState.Exit);
	}

	//Called when pressing play again, or leave buttons from the end game gui
	public void FinishNinjaGame()
	{

		// A win caps the coins kept at 65. For example, 80 collected of 100 spawned gives
		// coinsSpawned = 65 - 20 = 45 and coinsCollected = 65.
		if (currentGameState == eGameState.Win)
		{
			if (coinsCollected > 65)
			{
				coinsSpawned = 65 - (coinsSpawned - coinsCollected);
				coinsCollected = 65;
			}
		}

		endGameGui.SetActive(false);
		ChangeState(eGameState.Exit);
	}

	private void newSpawnTimer()
	{
		// Uses the time left, so spawns come faster as the round goes on.
		spawnTimer = (MIN_SPAWN_TIME + SLIDING_SPAWN_TIME* (gameTimer / MAX_GAME_TIME) + RAND_SPAWN_RANGE * UnityEngine.Random.value);
	}

	public override void GotPickupable( Pickupable.PickupType p_eType )
	{

		if (p_eType == Pickupable.PickupType.Coin)
		{
			++coinsCollected;
			++Stats.TotalCoinsCollectedInNinjas;
		}
	}

	/// <summary>
	/// Hits on the player spill one coin per coin held at the hit position and halve the count with
	/// integer division (5 becomes 2). A hit on a ninja extends the streak, releases the player's
	/// strike and spawns 1 to 6 coins, since Random.Range with ints excludes max.
	/// </summary>
	public override void OnHit( FightManager.Characters p_eCharacter, Vector3 p_vPos, bool p_bFinish)
	{
		if (p_eCharacter == FightManager.Characters.C_Player)
		{
			for (int i=0; i<coinsCollected; ++i)
			{
				++coinsSpawned;
				PickupManager.GetInstance().Spawn(Pickupable.PickupType.Coin, p_vPos, "LostInNinjas");
			}

			coinsCollected /= 2;

			comboStreak = 0;
			++ninjasFinished;
		}
		else
		{
			++comboStreak;
			++ninjasDefeated;
			++Stats.TotalNinjasDefeated;
			longestStreak = comboStreak > longestStreak ? comboStreak : longestStreak;
			
			attackHit = true;
			const int max = 7;
			const int min = 1;
			int coinsPerHit = UnityEngine.Random.Range(min,max);
			for (int i=0; i<coinsPerHit; ++i)
			{
				++coinsSpawned;
				PickupManager.GetInstance().Spawn(Pickupable.PickupType.Coin, p_vPos, "CreatedInNinja");
			}
		}
	}

}
