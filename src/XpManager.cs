using UnityEngine;

/// <summary>
/// Holds the player's XP counters and passes level checks to LevelManager.
/// </summary>
public class XpManager : MonoBehaviour
{
    [Header("Managers")]
    [SerializeField]
    private NinjasUI ninjasUI;
    [SerializeField]
    private LevelManager levelManager;
    [SerializeField]
    private GameObject characterHolder;


    private int xps;
    private float totalXP;
    private float xpEarned;

    private float despawnTime = 1.5f;

    public int PlayerXPs {
        get { return xps; }
        set { xps = value; }
    }


    // Total amount of XP ever obtained
    public float TotalXP {
        get { return totalXP; }
        set { totalXP = value; }
    }

    // Amount of xp earned from either pickups or games
    public float XPEarned {
        get { return xpEarned; }
        set { xpEarned = value; }
    }

   
	// Use this for initialization
	void Start () {
	
	}



    #region Adding Xp + Levels

    /// <summary>
    /// Invoked via Pickup class when player taps on sprite.
    /// increases XPs for pickups + xpEarned
    /// If not maxed level, check if player leveled up via CheckXpLevel bool
    /// </summary>
    /// <param name="_xpNum"></param>
    public void AddPickupXp(int _xpNum)
    {
        // At MAX_LEVEL pickups add nothing to any counter.
        if (levelManager.CurrLevel < LevelManager.MAX_LEVEL) {
            // PlayerXPs is progress toward the next level and is cut back on level up; TotalXP
            // only ever grows here.
            PlayerXPs += _xpNum;
            XPEarned += _xpNum; // When Xp from games is added, xpEarned is added separately
            TotalXP += _xpNum;
            ninjasUI.UpdateXpText();

            // Check whether adding those xp exceeds level requirement. If it does, update it,
            // This practice is done for all areas where ninjas earn points.
            if(levelManager.CheckXPLevel()) {
                levelManager.UpdateLevel();
            }
        }
        
    } // end AddPickupXp()--

    // In games, we want to return the excess amount of points earned
    public void ResetXPLevel(int xpToNxtLevel)
    {
        // Carries the surplus into the next level: 130 XP against a 100 requirement leaves 30;
        // exactly 100 leaves 0.
        if (PlayerXPs > xpToNxtLevel) {
            PlayerXPs -= xpToNxtLevel;
        } else {
            PlayerXPs = 0;
        }
    }


    public void DebugAddXp(int _xpNum)
    {
        if (levelManager.CurrLevel < LevelManager.MAX_LEVEL) {
            // Changes only PlayerXPs, so XPEarned, TotalXP and the XP text are left as they were.
            PlayerXPs += _xpNum;
            
            // Check whether adding those xp exceeds level requirement. If it does, update it,
            // This practice is done for all areas where ninjas earn points.
            if(levelManager.CheckXPLevel()) {
                levelManager.UpdateLevel();
            }
        }
    }

    public void AddAchievementXp(int _xps)
    {
        if (levelManager.CurrLevel < LevelManager.MAX_LEVEL) {
            // Adds to all three counters, but runs no level check and no text update of its own.
            PlayerXPs += _xps;
            XPEarned += _xps;
            TotalXP += _xps;
            Debug.Log("XpManager :: adding XP to total from achievement unlock via google play");
        }
    }

    #endregion
} // end XpManager class--
