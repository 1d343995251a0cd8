/*
 * Each hit turns the round's word streak into a reward: a coin prefab is spawned under a holder
 * object, the single XP pickup object is reset and its animation retriggered, and the missions
 * manager then rechecks coin missions. Spawned coins are given a cost and the Waiting state, and
 * are recorded in activePickups. Whenever the game loop is in any state other than GameLoop,
 * Update marks every recorded pickup Dead. Coin sounds play through one shared AudioItem using
 * clips held by the AudioManager.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PickupsManager : MonoBehaviour
{
    [Header("Managers")]
    [SerializeField] GameLoop gameloop;
    [SerializeField] MissionsManager missionsManager;
    [SerializeField] AudioManager audioManager;
    [SerializeField] AudioItem coinAudioItem;

    [SerializeField] GameObject xpPickup;

    [Header("Coin Prefabs")]
    [SerializeField] GameObject CoinPrefab1;
    [SerializeField] GameObject CoinPrefab2;
    [SerializeField] GameObject CoinPrefab3;
    [SerializeField] GameObject CoinPrefab4;
    [SerializeField] GameObject CoinPrefab5;

    [Header("Holders")]
    [SerializeField] GameObject coinHolder;
    GameObject currCoinPickup;

    int XpLevel = 10;

    [SerializeField] Transform coinTransform;
    [SerializeField] Transform xpTransform;

    [SerializeField] List<GameObject> activePickups = new List<GameObject>();
    public enum PickupType { None, XP, Coin }
    public enum PickUpState { None, Waiting, Dead}

    float despawnTime_coin = 1f;
    float despawnTime_xp = 0.5f;

    //Get or Set the XP level for PickupsManager
    public int Xp
    {
        get
        {
            return XpLevel;
        }
        set
        {
            XpLevel = value;
        }
    }
    public Transform CoinTransformLocation { get { return coinTransform;} }
    
    public void OnHit()
    {
        int streak = gameloop.GetWordStreakInRound();

        // Streaks above 5 are capped at 5 because there are five coin prefabs; a negative streak
        // becomes 1, while 0 passes through unchanged. Example: a streak of 7 becomes 5.
        if (streak > 5)
        {
            streak = 5;
        }
        else if (streak < 0)
        {
            streak = 1;
        }

        Spawn(PickupType.Coin, streak);
        // The XP amount scales with the capped streak, for example XpLevel 10 and streak 3 give
        // 30.
        Spawn(PickupType.XP, XpLevel * streak);
        // The mission check runs after the coin has been spawned and recorded.
        missionsManager.CheckMissionCompletion(MissionsManager.CheckType.Coins);
    }
    void Spawn(PickupType type, int NumSpawn)
    {
        if(type == PickupType.Coin)
        {
            SpawnCoinPrefab(NumSpawn);
        }
        else if(type == PickupType.XP)
        {
            Vector3 XpSpawnPosition = new Vector3(xpTransform.transform.position.x, xpTransform.transform.position.y,xpTransform.transform.position.z);
            
            // The XP pickup is one existing object that is reset and retriggered, not
            // instantiated, so each hit replays the same object.
            xpPickup.GetComponent<Pickup>().ResetXP();
            xpPickup.GetComponent<Animator>().SetTrigger("XP");
            Debug.Log("PickupsManager :: XP animation is playing");
        }  
    }

    

    void SpawnCoinPrefab(int NumSpawn)
    {
        // Only the anchor's x is used; y is fixed at 0 and z at -1.
        Vector3 CoinSpawnPosition = new Vector3(coinTransform.transform.position.x, 0f, -1f);
        
        // A count of 1 or less uses CoinPrefab1, counts 2 to 4 use the matching prefab, and 5 or
        // more use CoinPrefab5.
        if(NumSpawn <= 1)
        {
            currCoinPickup = Instantiate(CoinPrefab1, CoinSpawnPosition, Quaternion.identity);
        }
        else if(NumSpawn == 2)
        {
            currCoinPickup = Instantiate(CoinPrefab2, CoinSpawnPosition, Quaternion.identity);
        }   
        else if(NumSpawn == 3)
        {
            currCoinPickup = Instantiate(CoinPrefab3, CoinSpawnPosition, Quaternion.identity);
        }
        else if(NumSpawn == 4)
        {
            currCoinPickup = Instantiate(CoinPrefab4, CoinSpawnPosition, Quaternion.identity);
        }
        else
        {
            currCoinPickup = Instantiate(CoinPrefab5, CoinSpawnPosition, Quaternion.identity);
        }
            

        currCoinPickup.transform.SetParent(coinHolder.transform);
        PlayCoinSpawnSound();

        Pickup coin = currCoinPickup.GetComponent<Pickup>();
        // Each counted coin is worth 5, so a count of 3 gives a CoinCost of 15.
        coin.CoinCost = NumSpawn * 5;
        coin.State = PickUpState.Waiting;
        // Recording the coin here lets ClearPickups mark it Dead later.
        activePickups.Add(currCoinPickup);
        Debug.Log("PickupsManager :: " + NumSpawn + " Coins are loaded into Pickup to be collected");
    }
    
    public void PlayCoinSpawnSound()
    {
        coinAudioItem.PlaySound(audioManager.CoinSpawn2SoundClip);
    }
    public void PlayCoinPickupSound()
    {
        coinAudioItem.PlaySound(audioManager.CoinPickup4SoundClip);
    }
    
    public void PlayXpSpawnSound()
    {
    }
    

    void Update()
    {
        // This check runs every frame, so pickups are marked Dead again on each frame spent
        // outside the GameLoop state.
        if(gameloop.getCurrGameState != GameLoop.eGameState.GameLoop)
        {
            ClearPickups();
        }
    }
    public void ClearPickups()
    {
        if(activePickups.Count != 0)
        {
            // The loop walks backwards and skips null entries, which by Unity's comparison include
            // destroyed objects; entries are never removed from the list.
            for(int i = activePickups.Count-1;i>=0;i--)
            {
                if(activePickups[i] != null)
                {
                    Pickup pickup = activePickups[i].GetComponent<Pickup>();
                    if(pickup.State != PickUpState.Dead)
                    {
                        pickup.State = PickUpState.Dead;
                    }
                }
            }
        }
    }
}
