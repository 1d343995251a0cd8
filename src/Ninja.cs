/*
 * Runs one word ninja of the typing mode. After initialize it waits inactive until spawned, then
 * walks along x toward the player. Either the player beats it (defeatNinja, trapNinja) or it
 * reaches the player and attacks once; in both cases it leaves, then waits again. While it walks
 * it can be given a word, selected, and have its word turned red for a wrong letter. Pause halts
 * all of this, including the red-letter timer.
 */
using UnityEngine;
using UnityEngine.UI;

public class Ninja : MonoBehaviour
{
	public enum NinjaPosition
	{
		Left,
		Right
	}

	[SerializeField] private NinjaPosition ninjaPosition;
	[SerializeField] private GameLoop gameloop;
	[SerializeField] private GameObject selectedIndicator;
	[SerializeField] private ParticleEnabler correctWordPS;
	[SerializeField] private ParticleEnabler incorrectWordPS;

	private enum eNinjaState
	{
		Waiting, // off screen, until GameLoop spawns it
		Moving,
		Leaving
	}

	/// <summary>
	/// Each ninja cycles Waiting, Moving, Leaving and back; while Waiting its object is inactive,
	/// so Update does not run.
	/// </summary>
	private eNinjaState currentState = eNinjaState.Waiting;
	private Text wordLabel;
	private Color wordColor;
	private Player thePlayer;
	private Vector3 spawnPosition;
	private string ninjaWord = "";
	private bool attackedPlayer;
	private bool incorrectLetter;
	private bool pause;

	// Walk and attack, as the old ninjas mode had them
	private float moveSpeed = 1.5f;
	private float attackDistance = 1.8f;
	private float leaveTime = 1f;
	private float leaveTimer;
	private float incorrectLetterTime = 0.5f;
	private float incorrectLetterTimer;
	private Color incorrectLetterColor = new Color(1f, 0f, 0f, 1f);

	public NinjaPosition Position { get { return ninjaPosition; } }
	public string NinjaWord { get { return ninjaWord; } }

	// Set by GameLoop when a letter typed for this ninja's word is wrong: the word shows red for a moment
	public bool IncorrectLetter
	{
		// Each set restarts the 0.5 s timer, so a new wrong letter keeps the word red for another
		// half second; it writes to wordLabel, so it works only after initialize.
		set
		{
			incorrectLetter = value;
			incorrectLetterTimer = incorrectLetterTime;
			wordLabel.color = value ? incorrectLetterColor : wordColor;
		}
	}

	public void initialize(Text label, Player player, Vector3 spawnPoint)
	{
		wordLabel = label;
		wordColor = label.color;
		thePlayer = player;
		spawnPosition = spawnPoint;
		// wordLabel and wordColor must be set before this call, because leaveGameNow sets
		// IncorrectLetter to false, which restores wordColor on the label; the ninja starts
		// Waiting, hidden and unselected.
		leaveGameNow();
	}

	void Update()
	{
		if (pause)
		{
			return;
		}

		if (incorrectLetter)
		{
			incorrectLetterTimer -= Time.deltaTime;
			if (incorrectLetterTimer <= 0f)
			{
				IncorrectLetter = false;
			}
		}

		if (currentState == eNinjaState.Moving)
		{
			Vector3 position = transform.position;
			float step = moveSpeed * Time.deltaTime;
			// Only x changes: at 1.5 units per second and 60 frames per second each step is 0.025,
			// toward the player's side.
			position.x += thePlayer.transform.position.x > position.x ? step : -step;
			transform.position = position;

			// Within 1.8 units on x it attacks; AttackPlayer switches to Leaving, so each spawn
			// attacks at most once.
			if (Mathf.Abs(thePlayer.transform.position.x - position.x) <= attackDistance)
			{
				AttackPlayer();
			}
		}
		else if (currentState == eNinjaState.Leaving)
		{
			leaveTimer -= Time.deltaTime;
			if (leaveTimer <= 0f)
			{
				// After leaveTime (1 s) it goes Waiting and inactive, so isReadyToSpawn is true
				// again.
				leaveGameNow();
			}
		}
	}

	public bool isReadyToSpawn()
	{
		return currentState == eNinjaState.Waiting;
	}

	public void spawn()
	{
		transform.position = spawnPosition;
		// attackedPlayer stays true through Leaving and Waiting and is cleared only here.
		attackedPlayer = false;
		currentState = eNinjaState.Moving;
		gameObject.SetActive(true);
	}

	public void assignWord(string word)
	{
		ninjaWord = word;
		wordLabel.text = word;
		wordLabel.enabled = true;
	}

	public void hideWord()
	{
		wordLabel.enabled = false;
	}

	public bool canBeAssignedAsOpponent()
	{
		return currentState == eNinjaState.Moving;
	}

	public bool CanTrapNinja()
	{
		return currentState == eNinjaState.Moving;
	}

	public bool hasAttackedPlayer()
	{
		return attackedPlayer;
	}

	public void SelectNinja()
	{
		selectedIndicator.SetActive(true);
	}

	public void DeselectNinja()
	{
		selectedIndicator.SetActive(false);
	}

	public ParticleEnabler GetCorrectWordPS()
	{
		return correctWordPS;
	}

	public ParticleEnabler GetIncorrectWordPS()
	{
		return incorrectWordPS;
	}

	// The player typed this ninja's word
	public void defeatNinja()
	{
		Debug.Log("Ninja :: " + ninjaPosition.ToString() + " ninja defeated");
		Leave();
	}

	// The player threw a ninja star at it
	public void trapNinja()
	{
		Debug.Log("Ninja :: " + ninjaPosition.ToString() + " ninja trapped");
		Leave();
	}

	// The round is over: off screen at once
	public void leaveGameNow()
	{
		currentState = eNinjaState.Waiting;
		hideWord();
		DeselectNinja();
		IncorrectLetter = false;
		gameObject.SetActive(false);
	}

	public void OnGamePause()
	{
		pause = true;
	}

	public void OnGameContinue()
	{
		pause = false;
	}

	// Reached the player: one attack, then it leaves
	private void AttackPlayer()
	{
		Debug.Log("Ninja :: " + ninjaPosition.ToString() + " ninja attacks the player");
		thePlayer.LoseHeart();
		attackedPlayer = true;
		gameloop.UpdateNinjaAttacksInRound();
		Leave();
	}

	private void Leave()
	{
		currentState = eNinjaState.Leaving;
		leaveTimer = leaveTime;
		hideWord();
		DeselectNinja();
	}
}
