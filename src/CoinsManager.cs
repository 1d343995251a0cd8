using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CoinsManager : MonoBehaviour
{
	//Access to other managers
	[Header("Managers")]
	[SerializeField]
	private DialogueUI dialogueUI; //access to dialogue texts
	[SerializeField]
	private NinjasUI ninjasUI; //Access to UI functions
	[SerializeField]
	private MissionsManager missionsManager; //Access to mission manager
	[SerializeField]
	private SaveGameManager saveGameManager; //Access to save game manager

	//For placeholder of Try to Parse Conversion
	private float floatCost;
	private int numCoin;

	private const float spacing = 90f;
	private const float rectSpacing = 50f;

	private bool isSuccess;








	public static string[] coinIDs = new string[] {
		"coin_doubler",
		"coin_pack_1",
		"coin_pack_2",
		"coin_pack_3",
		"coin_pack_4",
		"coin_pack_5"
	};

	public enum CoinButtonUIState
	{
		purchased,
		unpurchased}

	;

	private void Start ()
	{

	}

	#region For Adding In-Game Player Coins
	//When player picks up coins
	public void AddPickupCoins (int _coins)
	{
		int coinsToAdd = 0;

		// The doubler applies only to pickups, and the doubled amount goes into all three
		// counters. For example, 5 picked up adds 10 to each.
		if (coinDoubler) {
			coinsToAdd = _coins * 2;
			Debug.Log ("CoinsManager :: coinDouble is set to " + coinDoubler.ToString () + " , doubling in game coins");
		} else {
			coinsToAdd = _coins;
			Debug.Log ("CoinsManager :: coinDouble is set to " + coinDoubler.ToString () + " , not doubling in game coins");
		}

		PlayerCoins += coinsToAdd;
		coinsEarned += coinsToAdd;
		TotalCoins += coinsToAdd;
		ninjasUI.UpdateCoinText ();

		missionsManager.CheckMissionCompletion (MissionsManager.CheckType.Coins);
	}
	#endregion

	#region For Paying for Character & Accessories in the Dojo
	//Update the player coin count and refresh the UI when purchased from in-game coins
	public void UpdatePlayerCoins (int cost)
	{
		// The caller gets no signal when the balance is short. The mission check runs either way.
		if (PlayerCoins >= cost) {
			PlayerCoins -= cost;
			coinsUsedDojo += cost;
		} //else NOT ENOUGH DUE TO VALIDATING FIRST

		missionsManager.CheckMissionCompletion (MissionsManager.CheckType.Coins);
	}
	#endregion

	#region For Adding Coins From In_App Purchase Coins
	//Update the player coin count and refresh the UI when purchased from in-app purchase coins
	public void AddPlayerCoins (int cost)
	{
		// Purchased coins raise TotalCoins but not CoinsEarned, which only AddPickupCoins raises.
		// No save happens here.
		PlayerCoins += cost;
		TotalCoins += cost;

		//NinjasUI refreshes the text counter in its Update() function, so no need to do it here

		//Extra: update missions progress
		missionsManager.CheckMissionCompletion (MissionsManager.CheckType.Coins);
	}
	#endregion

	#region For Debugging

	public void DebugAddPlayerCoins (int num)
	{
		PlayerCoins += num;
		TotalCoins += num;
		ninjasUI.UpdateCoinText ();

		missionsManager.CheckMissionCompletion (MissionsManager.CheckType.Coins);

		// Unlike AddPlayerCoins, this saves immediately.
		saveGameManager.SaveGameState ();
	}

	#endregion

	#region For Loading In-Game Coins Lists
	public void LoadAllCoinLists ()
	{

	}

	#endregion

	#region For calling General save stuff in case of purchase

	public void AddToPurchaseCoinList (string toAdd)
	{
		// There is no duplicate check. The state is saved right after each addition.
		CoinPurchaseIDs.Add (toAdd);
		Debug.Log ("CoinsManager:: add to purchase coins list " + toAdd);
		saveGameManager.SaveGameState ();
	}

	#endregion

	private bool coinDoubler; //Flag for whether coin doubler IAP is purchased
	private int coins; //Number of coins player has

	public int PlayerCoins {
		get {
			return coins;
		}
		set {
			coins = value;
		}
	}

	public bool CoinDoubler {
		get {
			return coinDoubler;
		}
		set {
			coinDoubler = value;
		}
	}

	private int totalCoins;

	public int TotalCoins {
		get {
			return totalCoins;
		}
		set {
			totalCoins = value;
		}
	}

	private int coinsUsedDojo;

	public int CoinsUsedDojo {
		get {
			return coinsUsedDojo;
		}
		set {
			coinsUsedDojo = value;
		}
	}

	private int coinsEarned;

	public int CoinsEarned {
		get {
			return coinsEarned;
		}
		set {
			coinsEarned = value;
		}
	}

	private List<string> coinPurchaseIDs = new List<string> ();

	public List<string> CoinPurchaseIDs {
		get {
			return coinPurchaseIDs;
		}
		// Assigning replaces the list reference, so anyone still holding the old list stops seeing
		// additions.
		set {
			coinPurchaseIDs = value;
		}
	}
}
