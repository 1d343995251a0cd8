using UnityEngine;

/// <summary>
/// Something the player picks up in the ninja game, e.g. a coin that a hit ninja drops.
/// It is collected when tapped, or by itself after a wait, and reports to the mode that is playing.
/// </summary>
public class Pickupable : MonoBehaviour
{
    public enum PickupType
    {
        Coin
    }

    [SerializeField] PickupType pickupType;

    // how long it waits to be tapped before it is collected anyway
    float waitTime = 3.0f;

    // spilled by a hit: it goes without being counted
    public bool Lost { get; set; }

    void Update()
    {
        if (waitTime > 0.0f)
        {
            waitTime -= Time.deltaTime;
            if (waitTime <= 0.0f)
            {
                Collect();
            }
        }
    }

    void OnMouseDown()
    {
        if (waitTime > 0.0f)
        {
            waitTime = 0.0f;
            Collect();
        }
    }

    // Reported to the mode that is playing: MainGameScreen's, else the FightGameMode round
    void Collect()
    {
        Destroy(gameObject);
        if (Lost)
        {
            return;
        }

        GameObject mainGame = GameObject.Find("MainGame");
        if (mainGame != null)
        {
            MainGameScreen mainGameScreen = mainGame.GetComponent<MainGameScreen>();
            if (mainGameScreen != null && mainGameScreen.GetGameMode() != MainGameScreen.GameMode.GM_None)
            {
                mainGameScreen.GotPickupable(pickupType);
                return;
            }
        }

        GameObject fightGame = GameObject.Find("FightGameMode");
        if (fightGame != null)
        {
            fightGame.GetComponent<FightGameMode>().GotPickupable(pickupType);
        }
    }
}
