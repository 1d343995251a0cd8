/*
 * Drives one ninja of the fight mode as a plain object whose UpdateState must be called each
 * frame; it moves the Actor's transform itself and reports hits to the FightGameMode given by
 * setFightGameModeParent. It falls in (Spawning) to STANDING_HEIGHT, walks at the player with
 * pauses (Moving), attacks, then smoke-bombs (Leaving) back to Wait at its start position.
 * Defending is entered only through moveToState from outside, and moveToState(Wait) on a defending
 * ninja turns into Flying. Actor, WordLabel and the player reference must be set before a state
 * that uses them runs.
 */
using UnityEngine;
using UnityEngine.UI;

/****************************
 * One of FightGameMode's two ninjas: drops in, sneaks up on the player and attacks,
 * or defends once its word is typed until the player knocks it away.
 * *************************/
public class NinjaEnemy
{
    public enum eNinjaState
    {
        Wait,
        Spawning,
        Moving,
        Attacking,
        Defending,
        Leaving,
        Flying
    }

    // How long a ninja's attack takes to land on the player
    const float ATTACK_TIME = 0.5f;
    // How long the player's attack takes to land once it is on a defending ninja
    const float HIT_TIME = 0.25f;
    // How long a ninja's smoke bomb takes to make it vanish
    const float SMOKE_BOMB_TIME = 0.5f;

    /// <summary>
    /// UpdateState does nothing in Wait, so a ninja leaves it only when moveToState is called from
    /// outside.
    /// </summary>
    private eNinjaState currentState = eNinjaState.Wait;
    /// <summary>
    /// Seconds in the current state; moveToState zeroes it, and Attacking, Defending and Leaving
    /// time against it.
    /// </summary>
    private float stateTime;
    private float delayLeft;

    private FightGameMode fightGameMode;
    private CharacterScript player;

    public CharacterScript Actor { get; set; }
    public FightManager.Characters EChar { get; set; }
    public string NinjaName { get; set; }
    public int NinjaIndex { get; set; }

    public string Word { get; set; }
    public Text WordLabel { get; set; }
    public int GuessedLetters { get; set; }
    public bool Mistake { get; set; }

    public Vector3 MoveVelocity { get; set; }
    public bool DelayAttack { get; set; }

    public void setFightGameModeParent(FightGameMode p_FightGameMode)
    {
        fightGameMode = p_FightGameMode;
    }

    public void setPlayerReference(CharacterScript p_Player)
    {
        player = p_Player;
    }

    public eNinjaState currentNinjaState()
    {
        return currentState;
    }

    public void moveToState(eNinjaState p_eState)
    {
        //  A defending ninja told to wait has been beaten: it flies off first
        if (p_eState == eNinjaState.Wait && currentState == eNinjaState.Defending)
        {
            p_eState = eNinjaState.Flying;
        }

        currentState = p_eState;
        // Resetting here means re-entering the same state also restarts its timer.
        stateTime = 0f;
    }

    public bool canLeave()
    {
        // False while it waits, falls in or is already smoke-bombing; true for Moving, Attacking,
        // Defending and Flying.
        return currentState != eNinjaState.Wait && currentState != eNinjaState.Leaving && currentState != eNinjaState.Spawning;
    }

    public void makeNinjaLeave()
    {
        Actor.ForceAnim("SmokeBomb");
        moveToState(eNinjaState.Leaving);
        WordLabel.enabled = false;
        // Clears the velocity so no motion carries over; UpdateLeaving itself does not move the
        // actor.
        MoveVelocity = Vector3.zero;
    }

    private Vector3 StartPosition
    {
        // Index 0 uses NINJA0_START, any other index NINJA1_START.
        get { return NinjaIndex == 0 ? FightManager.NINJA0_START : FightManager.NINJA1_START; }
    }

    /// <summary>
    /// One frame of the ninja
    /// </summary>
    public void UpdateState()
    {
        switch (currentState)
        {
            case eNinjaState.Spawning:
                UpdateSpawning();
                break;
            case eNinjaState.Moving:
                UpdateMoving();
                break;
            case eNinjaState.Attacking:
                UpdateAttacking();
                break;
            case eNinjaState.Defending:
                UpdateDefending();
                break;
            case eNinjaState.Leaving:
                UpdateLeaving();
                break;
            case eNinjaState.Flying:
                UpdateFlying();
                break;
        }
    }

    private void UpdateSpawning()
    {
        MoveVelocity += Time.deltaTime * FightManager.GRAVITY;
        Vector3 newPos = Actor.transform.localPosition + MoveVelocity * Time.deltaTime;
        if (newPos.y <= FightManager.STANDING_HEIGHT)
        {
            newPos.y = FightManager.STANDING_HEIGHT;

            //  Walk at the player, faster as the round goes on
            Vector3 newVel = player.transform.localPosition - newPos;
            newVel.Normalize();
            // Speed runs from MIN_MOVE_SPEED when GameTimer equals MAX_GAME_TIME to MAX_MOVE_SPEED
            // when it is 0; at half of MAX_GAME_TIME it is their mean.
            newVel *= FightGameMode.MIN_MOVE_SPEED + (FightGameMode.MAX_MOVE_SPEED - FightGameMode.MIN_MOVE_SPEED) * (1f - fightGameMode.GameTimer / FightGameMode.MAX_GAME_TIME);
            MoveVelocity = newVel;

            Actor.StopAnim("Fall");

            if (!fightGameMode.gameStillGoing())
            {
                //  Flee because the game is over!
                makeNinjaLeave();
            }
            else
            {
                // After landing it stands 1 s before it checks range or walks.
                DelayAttack = true;
                delayLeft = 1f;

                WordLabel.enabled = true;
                moveToState(eNinjaState.Moving);
            }
        }

        Actor.transform.localPosition = newPos;
    }

    private void UpdateMoving()
    {
        if (!fightGameMode.gameStillGoing())
        {
            makeNinjaLeave();
            return;
        }

        Vector3 newPos = Actor.transform.localPosition;

        if (DelayAttack)
        {
            delayLeft -= Time.deltaTime;

            // Once the pause is over and the fall animations are done, it attacks if still in
            // range, otherwise plays Sneaking and, with DelayAttack cleared, walks on from the
            // next frame.
            if (delayLeft < 0 && !Actor.IsState("Fall") && !Actor.IsState("Falling"))
            {
                DelayAttack = false;
                Vector3 delayDistVec = newPos - player.transform.localPosition;
                if (delayDistVec.sqrMagnitude <= FightGameMode.ATTACK_DIST_SQR)
                {
                    moveToState(eNinjaState.Attacking);
                    Debug.Log("NinjaEnemy :: " + NinjaName + " is now attacking");
                    Actor.Attack(FightManager.Characters.C_Player, true);

                    //  Clear the ninja from the Ninja UI if it was attempted
                    if (GuessedLetters > 0)
                    {
                        // Keeps the typed prefix green and the rest red, e.g. Word "shadow" with
                        // GuessedLetters 2 shows "sh" green and "adow" red.
                        WordLabel.text = "<color=#00ff00ff>" + Word.Substring(0, GuessedLetters) + "</color>" +
                                         "<color=#ff0000ff>" + Word.Substring(GuessedLetters) + "</color>";
                        fightGameMode.releaseNinja(NinjaIndex);
                    }
                }
                else
                {
                    Actor.ForceAnim("Sneaking");
                }
            }

            return;
        }

        newPos += MoveVelocity * Time.deltaTime;

        Vector3 distVec = newPos - player.transform.localPosition;
        if (distVec.sqrMagnitude <= FightGameMode.ATTACK_DIST_SQR)
        {
            //  Delay being in sneaking mode
            distVec.Normalize();
            // Puts it just inside ATTACK_DIST from the player along the same line instead of past
            // it, and starts a 0.5 s pause before the attack check.
            distVec *= FightGameMode.ATTACK_DIST - .01f;
            newPos = player.transform.localPosition + distVec;

            DelayAttack = true;
            delayLeft = .5f;
            Actor.StopAnim("Sneaking");
        }
        Actor.transform.localPosition = newPos;
    }

    private void UpdateAttacking()
    {
        stateTime += Time.deltaTime;
        if (stateTime >= ATTACK_TIME)
        {
            // Once ATTACK_TIME (0.5 s) has passed the label is hidden, then the mode's
            // HandleNinjaHit and HandleNinjaAttack run in that order.
            WordLabel.enabled = false;
            fightGameMode.HandleNinjaHit(FightManager.Characters.C_Player);
            fightGameMode.HandleNinjaAttack();

            //  A lost game has already sent both ninjas away
            if (fightGameMode.playerAlive())
            {
                makeNinjaLeave();
            }
        }
    }

    private void UpdateDefending()
    {
        //  Hold still: once the player is on us, its attack lands after a moment
        Vector3 distVec = Actor.transform.localPosition - player.transform.localPosition;
        // The + .01 tolerance accepts distances up to just past ATTACK_DIST. stateTime advances
        // only while the player is in range and below HIT_TIME, and the hit fires on the frame it
        // reaches HIT_TIME, so HandleNinjaHit(EChar) runs once per entry into Defending.
        if (distVec.magnitude <= FightGameMode.ATTACK_DIST + .01f && stateTime < HIT_TIME)
        {
            stateTime += Time.deltaTime;
            if (stateTime >= HIT_TIME)
            {
                fightGameMode.HandleNinjaHit(EChar);
            }
        }
    }

    private void UpdateLeaving()
    {
        stateTime += Time.deltaTime;
        if (stateTime >= SMOKE_BOMB_TIME)
        {
            moveToState(eNinjaState.Wait);
            // After SMOKE_BOMB_TIME (0.5 s) it is back at its start position in Wait.
            Actor.transform.localPosition = StartPosition;
            Actor.StopAnim("SmokeBomb");
        }
    }

    private void UpdateFlying()
    {
        //  Launch the bastard!
        MoveVelocity += Time.deltaTime * new Vector3(0f, FightGameMode.MAGIC_BS_NINJA_ANTI_GRAVITY, 0f);
        Vector3 newPos = Actor.transform.localPosition + MoveVelocity * Time.deltaTime;
        if (newPos.y < FightManager.STANDING_HEIGHT)
        {
            newPos.y = FightManager.STANDING_HEIGHT;
        }

        // Once |x| passes MAGIC_BS_NINJA_FLYAWAY_FLOAT on either side, it returns to its start
        // position in Wait.
        if (Mathf.Abs(newPos.x) > FightGameMode.MAGIC_BS_NINJA_FLYAWAY_FLOAT)
        {
            //  Kill
            Actor.ForceAnim("BreakHit");
            moveToState(eNinjaState.Wait);
            newPos = StartPosition;
        }

        Actor.transform.localPosition = newPos;
    }
}
