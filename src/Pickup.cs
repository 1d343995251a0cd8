using UnityEngine;
using UnityEngine.UI;

public class Pickup : MonoBehaviour
{
    private PickupsManager pickupsManager;
    private UpgradesManager upgradeManager;
    private XpManager xpManager;
    private AudioManager audioManager;
    private AudioItem pickupAudioItem;
    private MissionsManager missionsManager;
    private CoinsManager coinsManager;
    private GameLoop gameloop;

    [SerializeField] private PickupsManager.PickupType currType;
    private PickupsManager.PickUpState currPickupState;
    private int coins;

    // created to to add in a wait time on the default lifespan of the pickup
    private float waitTime = 3f;
    private float _waitTime = 5f;
    private float speed = 1f;
    private float despawnTime = 1f;
    private bool pickedUp;

    // What is the type of pickup: xp or coin
    public PickupsManager.PickupType PickupType { get => currType; }

    // What is the state of the pickup: waiting, picked up, dying
    public PickupsManager.PickUpState State { get => currPickupState; set => currPickupState = value; }

    // This is only used for coins
    // For XP pickups, this will always be 0
    public int CoinCost { get => coins; set => coins = value; }

    // Start is called before the first frame update
    void Start()
    {
        // find the different Managers
        var upgradesGO = GameObject.Find("DojoManagers");
        // Managers are found by object name. If an object is renamed, a reference stays null and
        // Update throws.
        upgradeManager = upgradesGO.GetComponent<UpgradesManager>();
        var pickupsCoinsManagers = GameObject.Find("PickupAndCoinManagers");
        xpManager = pickupsCoinsManagers.GetComponent<XpManager>();
        coinsManager = pickupsCoinsManagers.GetComponent<CoinsManager>();
        pickupsManager = pickupsCoinsManagers.GetComponent<PickupsManager>();
        var audioManagerTemp = GameObject.Find("AudioManager");
        audioManager = audioManagerTemp.GetComponent<AudioManager>();
        var progressionManagers = GameObject.Find("ProgressionManagers");
        missionsManager = progressionManagers.GetComponent<MissionsManager>();
        GameObject gameSceneManager = GameObject.Find("GameManager");
        gameloop = gameSceneManager.GetComponent<GameLoop>();

        if(currType == PickupsManager.PickupType.Coin)
        {
            // Coin pickups must carry CoinParticles.
            gameObject.GetComponent<CoinParticles>().PlaySpawnPS();
        }
    }

    /// <summary>
    /// Lets a dead XP pickup be reused. The next unpaused Update grants its XP again.
    /// </summary>
    public void ResetXP()
    {
        pickedUp = false;
        currPickupState = PickupsManager.PickUpState.Waiting;
    }

    // Update is called once per frame
    void Update()
    {
        // if the game is not paused
        if (gameloop.Pause == false)
        {
            // if the pickup has spawned and it's waiting to be picked up
            if (currPickupState == PickupsManager.PickUpState.Waiting)
            {
                // if the pickup is XP it automatically collected
                if (currType == PickupsManager.PickupType.XP)
                {
                    // if the pickup hasn't been picked up yet
                    if (pickedUp == false)
                    {
                        // XP is granted once per Waiting period: 5, or 10 while PowerUp4 is
                        // active.
                        pickedUp = true;

                        if (upgradeManager.ActiveUpgrade != UpgradesManager.Upgrade.PowerUp4)
                        {
                            xpManager.AddPickupXp(5);
                        }
                        // The pick up XP doubler is active
                        else
                        {
                            xpManager.AddPickupXp(10);
                        }
                        // Zero lets the check below mark the XP pickup Dead in this same frame.
                        waitTime = 0;
                    }
                }
                else if (currType == PickupsManager.PickupType.Coin)
                {
                    // The countdown only runs while unpaused, so time spent paused doesn't count.
                    waitTime -= Time.deltaTime;
                }

                if (waitTime <= 0)
                {
                    // if the pickup is not XP, collect it automatically
                    if (currType != PickupsManager.PickupType.XP)
                    {
                        // Expiry goes through the tap path, so an untapped coin is still credited.
                        OnMouseDown();
                    }
                    else
                    {
                        // XP pickups are not destroyed; they stay Dead until ResetXP.
                        currPickupState = PickupsManager.PickUpState.Dead;
                        waitTime = _waitTime;
                    }
                }
            }

            if (currPickupState == PickupsManager.PickUpState.Dead)
            {
                if (currType != PickupsManager.PickupType.XP)
                {
                    // Coins are removed despawnTime (1 s) after dying.
                    Destroy(gameObject, despawnTime);
                }
            }
        }
    }

    // mouse down function
    // call this to pickup a coin
    void OnMouseDown()
    {
        // Taps are ignored while paused, once Dead, in state None, for XP pickups, and after
        // pickup.
        if (gameloop.Pause == false)
        {
            if (currPickupState != PickupsManager.PickUpState.Dead)
            {
                if (currPickupState != PickupsManager.PickUpState.None)
                {
                    if (currType == PickupsManager.PickupType.Coin)
                    {
                        if (pickedUp == false)
                        {
                            PickupCoin();
                            // Marking Dead right after crediting stops a later tap or timer expiry
                            // from crediting twice.
                            currPickupState = PickupsManager.PickUpState.Dead;
                        }
                    }
                }
            }
        }
    }

    private void PickupCoin()
    {
        pickupsManager.PlayCoinPickupSound();
        pickedUp = true;
        Vector3 position = new Vector3(transform.position.x, transform.position.y, transform.position.z);
        gameObject.GetComponent<CoinParticles>().PlayCollectPS();
        // Credits CoinCost, which is 0 unless something set it.
        coinsManager.AddPickupCoins(coins);
        gameloop.UpdateCoinsEarnedInRound(coins);

    }

    /// <summary>
    /// Called from an animation event; the object needs a ParticleEnabler.
    /// </summary>
    public void XpAnimEvent_Start()
    {
        gameObject.GetComponent<ParticleEnabler>().PlayPs();
    }

    // Called from animation event
    public void XpAnimEvent_Stop()
    {
    }
}
