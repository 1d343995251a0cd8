using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds the character and accessory shop lists from CSV text. It keeps each button's state in
/// step with equipped items, player level and purchases.
/// </summary>
public class CharacterManager : MonoBehaviour
{
	[Header("Managers")]
	[SerializeField]
	private DialogueUI dialogueUI; //access to dialogue texts
	[SerializeField]
	private NinjasUI ninjasUI; //Access to UI functions
	[SerializeField]
	private Character character; //Access to character functions
	[SerializeField]
	private LevelManager levelManager; //Access to level manager
	[SerializeField]
	private NinjasGooglePlayIAPManager iapManager; //Access to google play iap manager

	[SerializeField]
	private CoinsManager coinsManager;

	[Header("Characters")]
	[SerializeField]
	private GameObject characterButtonPrefab; //For instantiating the character list prefab

	public GameObject characterListContent; //For assigning the content of characte list

	public List<GameObject> characterListButtons = new List<GameObject>(); //Stores a list of character buttons

	[Header("Accessories")]
	[SerializeField]
	private GameObject accessoryButtonPrefab; //For instantiating the  prefab

	public GameObject accessoryListContent; //For assigning the content of char acc  list

	public List<GameObject> accessoryListButtons = new List<GameObject>(); //Stores a list of char acc buttons

	//Sprite
	Sprite tempSprite;

	//For placeholder of Try to Parse Conversion
	int intCost;
	int intLevel;
	int intIndex;

	/// <summary>
	/// Horizontal step between list buttons, and width added to the scroll content per row, in
	/// local UI units.
	/// </summary>
	const float spacing = 185f;
	const float rectSpacing = 162f;

	#region ENUM Lists & Keywords

	//Enums for the character type
	public enum CharacterType
	{
		None,
			KFuMale01,
			KFuFemale01,
			WrestlerMale01,
			MuiTaiFemale01,
			MuiTaiFemale02,
			WrestlerMale02,
			PunkMale01,
			Robot01,
			WrestlerMale03,
			KFuFemale02,
			MonkMale01,
			WushuFemale01,
			MonkMale02,
			KarateMale01,
			Skeleton01,
			Troll01,
			Alien01,
			CFu01,
			NinjaMale,
			NinjaFemale
	}

	//Strings for different character keyword, for CSV mapping
	[HideInInspector]
	public static string[] characterKeywords = new string[] {
		"0_char_kungfumale01",
		"1_char_kungfufemale01",
		"2_char_wrestlermale01",
		"3_char_muitaifemale01",
		"4_char_muitaifemale02",
		"5_char_wrestlermale02",
		"6_char_punkmale01",
		"7_char_robot01",
		"8_char_wrestlermale03",
		"9_char_kungfufemale02",
		"10_char_monkmale01",
		"11_char_wushufemale01",
		"12_char_monkmale02",
		"13_char_karatemale01",
		"14_char_skeleton01",
		"15_char_troll01",
		"16_char_alien01",
		"17_char_cfu01"
	};

	//Enums for the accessory type
	public enum AcccessoryType
	{
		None,
			TopHat,
			Aviators,
			Fez,
			GagaGlass,
			TruckerHat,
			RetroGlass,
			PoliceHat,
			ConstrHat,
			PotterGlass,
			SillyGlass,
			SailorHat,
			LaserEyes,
			PandaHat,
			WizHat,
			CowboyHat,
			MonitorHead}
	;

	//Strings for different char text keyword, for CSV mapping
	public static string[] accessoryKeywords = new string[] {
		"0_acc_none",
		"1_acc_tophat",
		"2_acc_aviators",
		"3_acc_fez",
		"4_acc_gagaglasses",
		"5_acc_truckerhat",
		"6_acc_retroglasses",
		"7_acc_policehat",
		"8_acc_constructionhat",
		"9_acc_hpglasses",
		"10_acc_sillyglasses",
		"11_acc_sailorhat",
		"12_acc_lasereyes",
		"13_acc_pandahat",
		"15_acc_wizardhat",
		"16_acc_cowboyhat",
		"17_acc_monitorhead"
	};

	//Enums for different gender of the Player Character
	public enum CharacterGender
	{
		None,
			MaleYoung01,
			MaleOld,
			Female01,
			Robot01,
			Troll01,
			Skeleton01,
			Alien01,
			Wrestler01}
	;

	//Enums for whether the accessory is on body head face or both
	public enum AccessoryPlacement
	{
		Both,
		Face,
		Head}
	;

	#endregion

	#region Enums for AnimNames

	//Translate enum of the body animation names
	public enum BodyAnims
	{
		GameStarted,
			Victory,
			Defeated,
			GiveUp,
			Dashing,
			DashEndAttack,
			Flinch,
			Idle,
			EndAttack}
	;

	#endregion

	void Start ()
	{
	}

	public void LoadAllCharacterLists ()
	{

		//Parses the CSV string to a list of lists
		List<List<string>> characterList = CSVParser.parseCSV (dialogueUI.GetCharacterList (), ';');

		//Warning
		if (characterList.Count != ninjasUI.CharacterImages.Count) {
			Debug.Log ("CharacterManager :: CharactersList.txt is not the same length as CharacterImages in NinjasUI"); 
		}

		//Adjust the total scroll size;
		characterListContent.GetComponent<RectTransform> ().offsetMax = new Vector2 (rectSpacing * characterList.Count, 0f);

		//Dynamically instantiate the character buttons
		for (int i = 0; i < characterList.Count; i++) {
			List<string> temp = characterList [i];
			GameObject tempObj = (GameObject)GameObject.Instantiate (characterButtonPrefab);
			tempObj.transform.SetParent (characterListContent.transform);
			// Buttons are laid out 185 apart starting at x 120, so the third (i = 2) sits at 490.
			tempObj.transform.localPosition = new Vector3 (120f + i * spacing, -100f, 0f);
			tempObj.transform.localScale = new Vector3 (1f, 1f, 1f);
			CharacterButton tempCharButton = (CharacterButton)tempObj.GetComponentInChildren (typeof(CharacterButton));	

			//Put in list
			characterListButtons.Add (tempObj);

			//First line would always be index (don't use name as the index to prevent conflict)
			if (int.TryParse (temp [0], out intIndex)) {
				tempCharButton.Index = intIndex;
			} else {
				// A failed parse leaves Index unassigned and only logs. Cost and Level behave the
				// same way below.
				Debug.Log ("CharacterManager :: Index for " + temp [1] + " in CharactersList is not an integer");
			}

			//Attach the ninjasUI to the button for accessing the UI
			tempCharButton.AttachNinjasUI (ninjasUI);

			//Attach the Character component
			tempCharButton.AttachCharacter (character);

			//Attach this component
			tempCharButton.AttachCharacterManager (this);

			//Attach coinsmanager
			tempCharButton.AttachCoinsManager (coinsManager);

			//Second couple of lines are just for translation reference only
			dialogueUI.CharacterNames.Add (temp [1]);
			// CharacterNames is filled in row order and GetCharacterName reads it by fixed
			// positions, so CSV rows must follow the characterKeywords order.
			tempCharButton.Name = temp [1];

			//Turn the cost from string to int
			if (int.TryParse (temp [2], out intCost)) {
				tempCharButton.Cost = intCost;
			} else {
				Debug.Log ("CharacterManager :: Cost for " + tempCharButton.Name + " in CharactersList is not an integer");
			}

			//Turn the level from string to int
			if (int.TryParse (temp [3], out intLevel)) {
				tempCharButton.Level = intLevel;
			} else {
				Debug.Log ("CharacterManager :: Level for " + tempCharButton.Name + " in CharactersList is not an integer");
			}

			// The keyword is the ID checked against IAP and coin purchases and the suffix of the
			// sprite name. The next field must be an exact CharacterType name, or Enum.Parse
			// throws and ends the load after this button was already added.
			tempCharButton.Keyword = temp [4];

			//Cast the enums from string
			CharacterType tempCharType = (CharacterType)System.Enum.Parse (typeof(CharacterType), temp [5]);

			tempCharButton.CharType = tempCharType;

			dialogueUI.CharacterDescriptions.Add (temp [6]);

			#region Assign Character Image

			// Keyword and CharType must be set before this call and before UpdateButtonState,
			// since both read them.
			FindCharacterImage (tempCharButton);

			#endregion

			//Find out what state the button should be in based on the player's level
			UpdateButtonState (tempCharButton);

			//Finally activate
			tempObj.SetActive (true);
		}
	}

	/// <summary>
	/// None-typed buttons never count as bought. The keyword is the ID passed to the IAP manager,
	/// so changing a keyword in the CSV changes which purchase it matches.
	/// </summary>
	private bool CheckifPurchasedIAP (AccessoryButton btn)
	{
		bool isPurchased = false;

		if (btn.CharAccType != AcccessoryType.None) {
			if (iapManager.IsItemPurchased (btn.Keyword)) {
				isPurchased = true;
			}
		}

		return isPurchased;
	}

	private bool CheckifPurchasedIAP (CharacterButton btn)
	{
		bool isPurchased = false;

		if (btn.CharType != CharacterType.None) {
			if (iapManager.IsItemPurchased (btn.Keyword)) {
				isPurchased = true;
			}
		}

		return isPurchased;
	}

	private bool CheckifPurchasedCoin (AccessoryButton btn)
	{
		bool isPurchased = false;

		// Exact, case-sensitive match of the keyword against coin purchases. An empty list or a
		// None type gives false.
		if (coinsManager.CoinPurchaseIDs.Count > 0 && btn.CharAccType != AcccessoryType.None) {


			for (int i = 0; i < coinsManager.CoinPurchaseIDs.Count; i++) {
				if (coinsManager.CoinPurchaseIDs [i] == btn.Keyword) {
					isPurchased = true;
					break;
				}
			}
		}

		return isPurchased;
	}

	private bool CheckifPurchasedCoin (CharacterButton btn)
	{
		bool isPurchased = false;

		if (coinsManager.CoinPurchaseIDs.Count > 0 && btn.CharType != CharacterType.None) {


			for (int i = 0; i < coinsManager.CoinPurchaseIDs.Count; i++) {
				if (coinsManager.CoinPurchaseIDs [i] == btn.Keyword) {
					isPurchased = true;
					break;
				}
			}
		}

		return isPurchased;
	}

	/// <summary>
	/// Branches are tested in priority order: equipped body first, then ownership, then level lock,
	/// and whatever is left becomes Unpurchased.
	/// </summary>
	private void UpdateButtonState (CharacterButton btn)
	{
		//Make sure UI or game environment doesn't refresh over and over again
		if (btn.CharType == character.CharBodyType) {
			if (btn.characterButtonState != CharacterButtonUIState.Active) {
				btn.IsPurchased = true;
				btn.Cost = 0;
				btn.ActiveState ();
			}
		} else if (btn.Keyword == characterKeywords [0] || btn.Keyword == characterKeywords [1] || btn.IsPurchased || CheckifPurchasedIAP (btn) || CheckifPurchasedCoin (btn)) {
			if (btn.characterButtonState != CharacterButtonUIState.Purchased) {
				btn.IsPurchased = true;
				btn.Cost = 0;
				btn.PurchasedState ();
			}
		} else if (btn.Level != levelManager.CurrLevel && btn.Level >= levelManager.CurrLevel && btn.Level != 0 && !btn.IsPurchased) {
			if (btn.characterButtonState != CharacterButtonUIState.Locked) {
				btn.LockedState ();
			} 
		} else {
			if (btn.characterButtonState != CharacterButtonUIState.Unpurchased) {
				btn.UnpurchasedState ();
			}
		}
	}

	private void FindCharacterImage (CharacterButton c_btn)
	{
		// Sprites are matched by exact name. Keyword 0_char_kungfumale01 needs sprite
		// MasterDojoAtlas_0_char_kungfumale01, and no match leaves the image unassigned.
		string temp = "MasterDojoAtlas_" + c_btn.Keyword;

		for (int i = 0; i < ninjasUI.CharacterImages.Count; i++) {

			if (ninjasUI.CharacterImages [i].name == temp) {
				Sprite foundSprite = ninjasUI.CharacterImages [i];
				c_btn.CharacterImage = foundSprite;
				break;
			}
		}
	}

	//Called by the purchase manager to refresh the button state
	public void RefreshCharBtnStates ()
	{
		for (int i = 0; i < characterListButtons.Count; i++) {
			// GetComponent looks only on the root object while loading used
			// GetComponentInChildren, so the button script must sit on the prefab root for a
			// refresh to find it.
			CharacterButton tempButton = (CharacterButton)(characterListButtons [i].GetComponent (typeof(CharacterButton)));

			//Find out what state the button should be in based on the player's level, whether it has been purcahsed or not!
			UpdateButtonState (tempButton);
		}
	}

	public void LoadAllAccessoryLists ()
	{

		//Parses the CSV string to a list of lists
		List<List<string>> accessoryList = CSVParser.parseCSV (dialogueUI.GetAccessoryList (), ';');

		//Warning
		if (accessoryList.Count != ninjasUI.AccessoryImages.Count) {
			Debug.Log ("CharacterManager :: AccessoriesList.txt is not the same length as AccessoryImages in NinjasUI"); 
		}

		//Adjust the total scroll size;
		accessoryListContent.GetComponent<RectTransform> ().offsetMax = new Vector2 (rectSpacing * accessoryList.Count, 0f);

		//Dynamically instantiate the accessory buttons
		for (int i = 0; i < accessoryList.Count; i++) {
			List<string> temp = accessoryList [i];
			GameObject tempObj = (GameObject)GameObject.Instantiate (accessoryButtonPrefab);
			tempObj.transform.SetParent (accessoryListContent.transform);
			tempObj.transform.localPosition = new Vector3 (120f + i * spacing, -100f, 0f);
			tempObj.transform.localScale = new Vector3 (1f, 1f, 1f);
			AccessoryButton tempAccButton = (AccessoryButton)tempObj.GetComponentInChildren (typeof(AccessoryButton));

			//Put in list
			accessoryListButtons.Add (tempObj);

			//Attach the ninjasUI to the button for accessing the UI
			tempAccButton.AttachNinjasUI (ninjasUI);

			//Attach the Character component
			tempAccButton.AttachCharacter (character);

			//Attach this component
			tempAccButton.AttachCharacterManager (this);

			//Attach coinsManager
			tempAccButton.AttachCoinsManager (coinsManager);

			//Second couple of lines are just for translation reference only
			dialogueUI.AccessoryNames.Add (temp [0]);
			// AccessoryNames is filled in row order and GetAccessoryName reads positions 0 to 16,
			// so rows must follow the AcccessoryType order, starting with None.
			tempAccButton.Name = temp [0];

			//Turn the cost from string to int
			if (int.TryParse (temp [1], out intCost)) {
				tempAccButton.Cost = intCost;
			} else {
				Debug.Log ("CharacterManager :: Cost for " + tempAccButton.Name + " in AccessoriesList is not an integer");
			}

			//Turn the level from string to int
			if (int.TryParse (temp [2], out intLevel)) {
				tempAccButton.Level = intLevel;
			} else {
				Debug.Log ("CharacterManager :: Level for " + tempAccButton.Name + " in AccessoriesList is not an integer");
			}

			tempAccButton.Keyword = temp [3];

			//Cast the enums from string
			AcccessoryType tempAccType = (AcccessoryType)System.Enum.Parse (typeof(AcccessoryType), temp [4]);

			tempAccButton.CharAccType = tempAccType;

			dialogueUI.AccessoryDescriptions.Add (temp [5]);

			#region Assign Accessory Image

			FindAccessoryImage (tempAccButton);	

			#endregion




			UpdateButtonState (tempAccButton);



			tempObj.SetActive (true);
		}
	}

	private void UpdateButtonState (AccessoryButton btn)
	{
		//The None accessory is active only when the character wears no accessory
		if (btn.CharAccType == AcccessoryType.None) {
			if (character.CharBothAccType == AcccessoryType.None && character.CharFaceAccType == AcccessoryType.None && character.CharHeadAccType == AcccessoryType.None) {
				if (btn.accessoryButtonState != AccessoryButtonUIState.Active) {
					btn.ActiveState ();
				}
			} else {
				// None never reaches the ownership or level checks below, so it is only ever
				// Active or Purchased.
				if (btn.accessoryButtonState != AccessoryButtonUIState.Purchased) {
					btn.PurchasedState ();
					btn.IsPurchased = true;
					btn.Cost = 0;
				}
			}
		} else if (btn.CharAccType == character.CharBothAccType || btn.CharAccType == character.CharFaceAccType || btn.CharAccType == character.CharHeadAccType) {
			if (btn.accessoryButtonState != AccessoryButtonUIState.Active) {
				btn.ActiveState ();
			}
		} else if (btn.IsPurchased || CheckifPurchasedIAP (btn) || CheckifPurchasedCoin(btn)) {
			if (btn.accessoryButtonState != AccessoryButtonUIState.Purchased) {
				btn.IsPurchased = true;
				btn.Cost = 0;
				btn.PurchasedState ();
			}
		} else if (btn.Level != levelManager.CurrLevel && btn.Level >= levelManager.CurrLevel && btn.Level != 0 && !btn.IsPurchased) {
			if (btn.accessoryButtonState != AccessoryButtonUIState.Locked) {
				btn.LockedState ();
			} 
		} else {
			if (btn.accessoryButtonState != AccessoryButtonUIState.Unpurchased) {
				btn.UnpurchasedState ();
			}
		}
	}

	//Assign the accessory image based on keyword
	private void FindAccessoryImage (AccessoryButton ac_btn)
	{
		string temp = "MasterDojoAtlas_" + ac_btn.Keyword;

		for (int i = 0; i < ninjasUI.AccessoryImages.Count; i++) {

			if (ninjasUI.AccessoryImages [i].name == temp) {
				Sprite foundSprite = ninjasUI.AccessoryImages [i];
				ac_btn.AccessoryImage = foundSprite;
				break;
			}
		}
	}

	//Called by the purchase manager to refresh the button state
	public void RefreshAccBtnStates ()
	{
		for (int i = 0; i < accessoryListButtons.Count; i++) {
			// Same root-only lookup as RefreshCharBtnStates.
			AccessoryButton tempButton = (AccessoryButton)(accessoryListButtons [i].GetComponent (typeof(AccessoryButton)));

			//Find out what state the button should be in based on the player's level, whether it has been purcahsed or not!
			UpdateButtonState (tempButton);
		}
	}

	/// <summary>
	/// Maps by enum position. accessoryKeywords holds one entry per AcccessoryType including None,
	/// so a new enum value needs a keyword at the matching index. Unmatched values return an empty
	/// string.
	/// </summary>
	public string GetAccessoryKeyword (AcccessoryType accType)
	{
		string result = "";

		if (accType == AcccessoryType.None) {
			result = accessoryKeywords [0];
		} else if (accType == AcccessoryType.TopHat) {
			result = accessoryKeywords [1];
		} else if (accType == AcccessoryType.Aviators) {
			result = accessoryKeywords [2];
		} else if (accType == AcccessoryType.Fez) {
			result = accessoryKeywords [3];
		} else if (accType == AcccessoryType.GagaGlass) {
			result = accessoryKeywords [4];
		} else if (accType == AcccessoryType.TruckerHat) {
			result = accessoryKeywords [5];
		} else if (accType == AcccessoryType.RetroGlass) {
			result = accessoryKeywords [6];
		} else if (accType == AcccessoryType.PoliceHat) {
			result = accessoryKeywords [7];
		} else if (accType == AcccessoryType.ConstrHat) {
			result = accessoryKeywords [8];
		} else if (accType == AcccessoryType.PotterGlass) {
			result = accessoryKeywords [9];
		} else if (accType == AcccessoryType.SillyGlass) {
			result = accessoryKeywords [10];
		} else if (accType == AcccessoryType.SailorHat) {
			result = accessoryKeywords [11];
		} else if (accType == AcccessoryType.LaserEyes) {
			result = accessoryKeywords [12];
		} else if (accType == AcccessoryType.PandaHat) {
			result = accessoryKeywords [13];
		} else if (accType == AcccessoryType.WizHat) {
			result = accessoryKeywords [14];
		} else if (accType == AcccessoryType.CowboyHat) {
			result = accessoryKeywords [15];
		} else if (accType == AcccessoryType.MonitorHead) {
			result = accessoryKeywords [16];
		}
			
		Debug.Log ("CharacterManager :: accessory keyword for " + accType.ToString () + " is " + result);

		return result;
	}

	//Return the character keyword based on the character type enum
	public string GetCharacterKeyword (CharacterType charType)
	{
		string result = "";

		if (charType == CharacterType.KFuMale01) {
			result = characterKeywords [0];
		} else if (charType == CharacterType.KFuFemale01) {
			result = characterKeywords [1];
		} else if (charType == CharacterType.WrestlerMale01) {
			result = characterKeywords [2];
		} else if (charType == CharacterType.MuiTaiFemale01) {
			result = characterKeywords [3];
		} else if (charType == CharacterType.MuiTaiFemale02) {
			result = characterKeywords [4];
		} else if (charType == CharacterType.WrestlerMale02) {
			result = characterKeywords [5];
		} else if (charType == CharacterType.PunkMale01) {
			result = characterKeywords [6];
		} else if (charType == CharacterType.Robot01) {
			result = characterKeywords [7];
		} else if (charType == CharacterType.WrestlerMale03) {
			result = characterKeywords [8];
		} else if (charType == CharacterType.KFuFemale02) {
			result = characterKeywords [9];
		} else if (charType == CharacterType.MonkMale01) {
			result = characterKeywords [10];
		} else if (charType == CharacterType.WushuFemale01) {
			result = characterKeywords [11];
		} else if (charType == CharacterType.MonkMale02) {
			result = characterKeywords [12];
		} else if (charType == CharacterType.KarateMale01) {
			result = characterKeywords [13];
		} else if (charType == CharacterType.Skeleton01) {
			result = characterKeywords [14];
		} else if (charType == CharacterType.Troll01) {
			result = characterKeywords [15];
		} else if (charType == CharacterType.Alien01) {
			result = characterKeywords [16];
		} else if (charType == CharacterType.CFu01) {
			result = characterKeywords [17];
		}

		return result;
	}

	//Return the character names based on the character type enum
	public string GetCharacterName (CharacterType charType)
	{
		string result = "None";

		if (charType == CharacterType.KFuMale01) {
			result = dialogueUI.CharacterNames [0];
		} else if (charType == CharacterType.KFuFemale01) {
			result = dialogueUI.CharacterNames [1];
		} else if (charType == CharacterType.WrestlerMale01) {
			result = dialogueUI.CharacterNames [2];
		} else if (charType == CharacterType.MuiTaiFemale01) {
			result = dialogueUI.CharacterNames [3];
		} else if (charType == CharacterType.MuiTaiFemale02) {
			result = dialogueUI.CharacterNames [4];
		} else if (charType == CharacterType.WrestlerMale02) {
			result = dialogueUI.CharacterNames [5];
		} else if (charType == CharacterType.PunkMale01) {
			result = dialogueUI.CharacterNames [6];
		} else if (charType == CharacterType.Robot01) {
			result = dialogueUI.CharacterNames [7];
		} else if (charType == CharacterType.WrestlerMale03) {
			result = dialogueUI.CharacterNames [8];
		} else if (charType == CharacterType.KFuFemale02) {
			result = dialogueUI.CharacterNames [9];
		} else if (charType == CharacterType.MonkMale01) {
			result = dialogueUI.CharacterNames [10];
		} else if (charType == CharacterType.WushuFemale01) {
			result = dialogueUI.CharacterNames [11];
		} else if (charType == CharacterType.MonkMale02) {
			result = dialogueUI.CharacterNames [12];
		} else if (charType == CharacterType.KarateMale01) {
			result = dialogueUI.CharacterNames [13];
		} else if (charType == CharacterType.Skeleton01) {
			result = dialogueUI.CharacterNames [14];
		} else if (charType == CharacterType.Troll01) {
			result = dialogueUI.CharacterNames [15];
		} else if (charType == CharacterType.Alien01) {
			result = dialogueUI.CharacterNames [16];
		} else if (charType == CharacterType.CFu01) {
			result = dialogueUI.CharacterNames [17];
		}

		Debug.Log ("CharacterManager :: character name for " + charType.ToString () + " is " + result);
		return result;
	}

	//Return the accessory names based on the accessory type enum
	public string GetAccessoryName (AcccessoryType accType)
	{
		string result = "None";

		if (accType == AcccessoryType.None) {
			result = dialogueUI.AccessoryNames [0];
		} else if (accType == AcccessoryType.TopHat) {
			result = dialogueUI.AccessoryNames [1];
		} else if (accType == AcccessoryType.Aviators) {
			result = dialogueUI.AccessoryNames [2];
		} else if (accType == AcccessoryType.Fez) {
			result = dialogueUI.AccessoryNames [3];
		} else if (accType == AcccessoryType.GagaGlass) {
			result = dialogueUI.AccessoryNames [4];
		} else if (accType == AcccessoryType.TruckerHat) {
			result = dialogueUI.AccessoryNames [5];
		} else if (accType == AcccessoryType.RetroGlass) {
			result = dialogueUI.AccessoryNames [6];
		} else if (accType == AcccessoryType.PoliceHat) {
			result = dialogueUI.AccessoryNames [7];
		} else if (accType == AcccessoryType.ConstrHat) {
			result = dialogueUI.AccessoryNames [8];
		} else if (accType == AcccessoryType.PotterGlass) {
			result = dialogueUI.AccessoryNames [9];
		} else if (accType == AcccessoryType.SillyGlass) {
			result = dialogueUI.AccessoryNames [10];
		} else if (accType == AcccessoryType.SailorHat) {
			result = dialogueUI.AccessoryNames [11];
		} else if (accType == AcccessoryType.LaserEyes) {
			result = dialogueUI.AccessoryNames [12];
		} else if (accType == AcccessoryType.PandaHat) {
			result = dialogueUI.AccessoryNames [13];
		} else if (accType == AcccessoryType.WizHat) {
			result = dialogueUI.AccessoryNames [14];
		} else if (accType == AcccessoryType.CowboyHat) {
			result = dialogueUI.AccessoryNames [15];
		} else if (accType == AcccessoryType.MonitorHead) {
			result = dialogueUI.AccessoryNames [16];
		}

		Debug.Log ("CharacterManager :: accessory keyword for " + accType.ToString () + " is " + result);
		return result;
	}

	#region Enums for Animations
	//Translate enum of the head animation names
	public enum HeadAnims
	{
		Hit,
		Victory,
		Defeat,
		Idle,
		BoredIdle,
		Attack,
		GiveUp
	}
	//Translate enum of the mouth animation names
	public enum MouthAnims
	{
		Hit,
		Victory,
		Defeat,
		Idle,
		Attack,
		GiveUp,
		Dash,
		Idle0,
		Idle1,
		Idle2,
		Idle3,
		Idle4,
		Idle5,
		Idle6,
		Idle7
	}

	//Translate enum of the mouth types
	public enum MouthType
	{
		BigSmile,
		FrownFront,
		FrownSide,
		Open,
		SmileFront,
		SmileSide
	}

	//Translate enum of the character button UI State
	public enum CharacterButtonUIState
	{
		None,
			Locked,
			Unpurchased,
			Purchased,
			Active}
	;

	//Translate enum of the accessory button UI State
	public enum AccessoryButtonUIState
	{
		None,
			Locked,
			Unpurchased,
			Purchased,
			Active}
	;



	#endregion
}
