/*
 * Runs the player's fighter: its hearts for the round, a dash to a beaten ninja followed by a
 * timed attack, and the run back to where it started. moveToNinjaAtPosition and
 * MovePlayerBackToStart only set a target x and a state; Update moves the player there a step per
 * frame and switches state on arrival. The attack ends by calling pickupsManager.OnHit and
 * starting the return. initialize must run first, since LoseHeart uses the GUIWrangler and the
 * return uses the saved start position. Pausing stops Update and the animators without touching
 * the state, so continuing picks up where it left off.
 */
using UnityEngine;

public class Player : MonoBehaviour
{
	public const int MAX_HEARTS = 3;
	public const int MAX_HEARTS_POWERUP3 = 5; // PowerUp3 gives two more hearts

	[SerializeField] private GameObject playerHolder;
	[SerializeField] private Character character;
	[SerializeField] private UpgradesManager upgradeManager;
	[SerializeField] private PickupsManager pickupsManager;
	[SerializeField] private ParticleSystem levelUpPS;

	private enum ePlayerState
	{
		Idle,
		Dashing,
		Attacking,
		Returning
	}

	private ePlayerState currentState = ePlayerState.Idle;
	private GUIWrangler theGUIWrangler;
	private int hearts;
	private bool pause;

	// Dash and attack, as the old ninjas mode had them
	private float dashSpeed = 15f;
	/// <summary>
	/// Gap kept between player and ninja at the end of a dash, on the player's side of the ninja.
	/// </summary>
	private float attackDistance = 1.8f;
	/// <summary>
	/// Seconds between arriving at the ninja and the hit landing.
	/// </summary>
	private float attackTime = 0.3f;
	private float attackTimer;
	private Vector3 startPosition;
	/// <summary>
	/// X the current dash or return is heading for; y and z are never changed by the movement.
	/// </summary>
	private float targetX;

	// Set by Character: the animators of the loaded body and head, and the mouth it switched to
	public Animator PlayerBodyAnim { get; set; }
	public Animator PlayerHeadAnim { get; set; }
	public bool MouthSwitched { get; set; }
	public float SwitchMouthTime { get; set; }

	// GameLoop flips this to face the opponent
	public GameObject PlayerHolder { get { return playerHolder; } }

	public void initialize(GUIWrangler guiWrangler)
	{
		theGUIWrangler = guiWrangler;
		startPosition = transform.position;
	}

	void Update()
	{
		if (pause)
		{
			return;
		}

		if (MouthSwitched)
		{
			// Counts down the time Character gave the switched mouth; at zero the mouth goes back
			// to Idle.
			SwitchMouthTime -= Time.deltaTime;
			if (SwitchMouthTime <= 0f)
			{
				character.SwitchMouthState(CharacterManager.MouthAnims.Idle);
			}
		}

		if (currentState == ePlayerState.Dashing || currentState == ePlayerState.Returning)
		{
			Vector3 position = transform.position;
			float distance = targetX - position.x;
			float step = dashSpeed * Time.deltaTime;
			// Example: dashSpeed 15 at a deltaTime of 0.02 gives a step of 0.3, so a distance of
			// 1.0 moves 0.3 this frame; once the distance is no more than a step, the player snaps
			// onto targetX so it never overshoots.
			if (Mathf.Abs(distance) > step)
			{
				position.x += distance > 0 ? step : -step;
				transform.position = position;
				return;
			}

			position.x = targetX;
			transform.position = position;
			SetBodyBool(CharacterManager.BodyAnims.Dashing, false);

			// Only a dash leads on to an attack; arriving back at the start ends in Idle.
			if (currentState == ePlayerState.Dashing)
			{
				currentState = ePlayerState.Attacking;
				attackTimer = attackTime;
				SetBodyTrigger(CharacterManager.BodyAnims.DashEndAttack);
				SetHeadTrigger(CharacterManager.HeadAnims.Attack);
				character.SwitchMouthState(CharacterManager.MouthAnims.Attack);
			}
			else
			{
				currentState = ePlayerState.Idle;
			}
		}
		else if (currentState == ePlayerState.Attacking)
		{
			attackTimer -= Time.deltaTime;
			if (attackTimer <= 0f)
			{
				Debug.Log("Player :: attack landed");
				pickupsManager.OnHit();
				MovePlayerBackToStart();
			}
		}
	}

	public void resetForNextRound()
	{
		// PowerUp3 gives 5 hearts, any other upgrade 3.
		hearts = upgradeManager.ActiveUpgrade == UpgradesManager.Upgrade.PowerUp3 ? MAX_HEARTS_POWERUP3 : MAX_HEARTS;
		SetBodyBool(CharacterManager.BodyAnims.GameStarted, true);
	}

	// A ninja's attack reached the player
	public void LoseHeart()
	{
		// Keeps hearts from going below zero and stops the defeat animations from playing again.
		if (isDead())
		{
			return;
		}

		hearts--;
		theGUIWrangler.setHeartsValue(hearts);
		Debug.Log("Player :: hit by a ninja, hearts left " + hearts);

		if (isDead())
		{
			// These bools stay set until ResetPlayerBools clears them.
			SetBodyBool(CharacterManager.BodyAnims.Defeated, true);
			SetHeadBool(CharacterManager.HeadAnims.Defeat, true);
			character.SwitchMouthState(CharacterManager.MouthAnims.Defeat);
		}
		else
		{
			SetBodyTrigger(CharacterManager.BodyAnims.Flinch);
			SetHeadTrigger(CharacterManager.HeadAnims.Hit);
			character.SwitchMouthState(CharacterManager.MouthAnims.Hit);
		}
	}

	public bool isDead()
	{
		return hearts <= 0;
	}

	// Dashes to the defeated ninja, stopping at striking distance, then attacks
	public void moveToNinjaAtPosition(float ninjaX)
	{
		// an attack still in progress lands before the next dash
		if (currentState == ePlayerState.Dashing || currentState == ePlayerState.Attacking)
		{
			// The interrupted dash or attack never reaches its own timer, so its hit is counted
			// here instead.
			pickupsManager.OnHit();
		}
		// Stops short on the near side: with the player at x 0, a ninja at 5 gives a target of
		// 3.2, and a ninja at -5 gives -3.2.
		targetX = ninjaX > transform.position.x ? ninjaX - attackDistance : ninjaX + attackDistance;
		currentState = ePlayerState.Dashing;
		SetBodyBool(CharacterManager.BodyAnims.Dashing, true);
		character.SwitchMouthState(CharacterManager.MouthAnims.Dash);
	}

	public void MovePlayerBackToStart()
	{
		targetX = startPosition.x;
		currentState = ePlayerState.Returning;
		// The Dashing bool also plays the run back; Update clears it on arrival.
		SetBodyBool(CharacterManager.BodyAnims.Dashing, true);
	}

	public void playerMainMenuIdle()
	{
		SetBodyBool(CharacterManager.BodyAnims.GameStarted, false);
	}

	public void ResetPlayerBools()
	{
		SetBodyBool(CharacterManager.BodyAnims.Dashing, false);
		SetBodyBool(CharacterManager.BodyAnims.Defeated, false);
		SetHeadBool(CharacterManager.HeadAnims.Defeat, false);
	}

	public void PlayLevelUpPS()
	{
		levelUpPS.Play();
	}

	public void OnGamePause()
	{
		pause = true;
		// Freezes the body and head animations along with the movement and timers.
		SetAnimatorsEnabled(false);
	}

	public void OnGameContinue()
	{
		pause = false;
		SetAnimatorsEnabled(true);
	}

	// The body and head are loaded by Character, so the animators are not there until it has
	private void SetBodyBool(CharacterManager.BodyAnims anim, bool value)
	{
		// anim.ToString() is the enum member's name, so each animator parameter must have exactly
		// that name.
		if (PlayerBodyAnim) PlayerBodyAnim.SetBool(anim.ToString(), value);
	}

	private void SetBodyTrigger(CharacterManager.BodyAnims anim)
	{
		if (PlayerBodyAnim) PlayerBodyAnim.SetTrigger(anim.ToString());
	}

	private void SetHeadBool(CharacterManager.HeadAnims anim, bool value)
	{
		if (PlayerHeadAnim) PlayerHeadAnim.SetBool(anim.ToString(), value);
	}

	private void SetHeadTrigger(CharacterManager.HeadAnims anim)
	{
		if (PlayerHeadAnim) PlayerHeadAnim.SetTrigger(anim.ToString());
	}

	private void SetAnimatorsEnabled(bool on)
	{
		if (PlayerBodyAnim) PlayerBodyAnim.enabled = on;
		if (PlayerHeadAnim) PlayerHeadAnim.enabled = on;
	}
}
