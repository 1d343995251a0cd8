/*
 * Builds the player's avatar at runtime from prefabs under Resources: a body, a head parented to
 * the body's neck bone, and up to three accessory objects. LoadCharacter runs the chain LoadBody,
 * LoadHead, ReloadCurrAccessories, RELOADAccessory and AttachAccessoryToBody. The three accessory
 * type fields survive when the head or body is rebuilt, so the same accessories can be spawned
 * again onto the new model. Mouth expressions are shown by sliding the mouth material's texture
 * offset sideways. Accessory changes save through SaveGameManager, and the character's gender is
 * worked out again from the body type and any monitor head.
 */
using UnityEngine;

public class Character : MonoBehaviour
{
	[Header("Managers")]
	[SerializeField] private CharacterManager characterManager;
	/// <summary>
	/// Player receives the body and head animators when models load, and receives the mouth-switch
	/// flag and its duration from SwitchMouthState.
	/// </summary>
	[SerializeField] private Player thePlayer;
	[SerializeField] private AccessoryPlacement accessoryPlacement;
	[SerializeField] private SaveGameManager saveGameManager;

	/// <summary>
	/// These are the durations SwitchMouthState writes to Player.SwitchMouthTime, one per mouth
	/// animation. They are static, so a change here applies to every Character at once.
	/// </summary>
	public static float mouthIdle0Time = 1.5f;
	public static float mouthIdle1Time = 3.4f;
	public static float mouthIdle2Time = 3.7f;
	public static float mouthIdle3Time = 3.3f;
	public static float mouthIdle4Time = 0.8f;
	public static float mouthIdle5Time = 2.46f;
	public static float mouthIdle6Time = 1.46f;
	public static float mouthIdle7Time = 1.17f;
	public static float mouthFlinchTime = 0.5f;
	public static float mouthAttackTime = 0.7f;
	public static float mouthDefeatedTime = 3f;
	public static float mouthVictoryTime = 2f;
	public static float mouthOtherTime = 2f;
	public static float mouthHitTime = 1f;

	/// <summary>
	/// SetMouth writes a texture offset only when the shape it selects differs from this value.
	/// This field keeps its value when a new head is loaded.
	/// </summary>
	private CharacterManager.MouthType currMouth = CharacterManager.MouthType.SmileFront; // The current mouth that is on the character
	private CharacterManager.MouthAnims currAnimMouth = CharacterManager.MouthAnims.Idle; // What mouth animaions
	/// <summary>
	/// The offsets below are horizontal texture offsets into the mouth texture, one per mouth
	/// shape. SetMouth always uses 0 for the vertical offset.
	/// </summary>
	private float bigSmileOffsetX = 0.503f;
	private string bigSmile = "CharacterMouthShapes_BigSmile";
	private float frownFrontOffsetX = 0.84f;
	private string frownFront = "CharacterMouthShapes_FrownFront";
	private string frownSide = "CharacterMouthShapes_FrownSide";
	private float openOffsetX = 0.33f;
	private string open = "CharacterMouthShapes_Open";
	private float smileFrontOffsetX = 0.67f;
	private string smileFront = "CharacterMouthShapes_SmileFront";
	private float smileSideOffsetX = 0.16f;
	private string smileSide = "CharacterMouthShapes_SmileSide";

	[Header("Character Body")]
	public GameObject body;
	[SerializeField] private GameObject characterHolder;
	[SerializeField] private Animator currCharBodyAnimator;
	/// <summary>
	/// Start sets this flag so LoadBody rebuilds even when the requested type equals currCharType.
	/// ReloadCurrAccessories clears it at its end.
	/// </summary>
	private bool startGame;
	private CharacterManager.CharacterType currCharType;

	[Header("Character Head")]
	public GameObject head;
	[SerializeField] private Animator currCharHeadAnimator;
	/// <summary>
	/// LoadHead sets hasMouth when the head has a child named mesh_mouth. MouthSelect clears all
	/// six shape flags and then sets at most one of them.
	/// </summary>
	private bool hasMouth;
	private bool _bigSmile;
	private bool _frownFront;
	private bool _frownSide;
	private float frownSideOffsetX;
	private bool _open;
	private bool _smileFront;
	private bool _smileSide;
	/// <summary>
	/// mouthTransform and mouthRenderer are cached from the current head by LoadHead and read by
	/// SetMouth.
	/// </summary>
	private Transform mouthTransform;
	private Renderer mouthRenderer;
	private CharacterManager.CharacterGender currCharacterGender;

	[Header("Character Accessory")]
	public GameObject accessoryFace;
	public GameObject accessoryHead;
	public GameObject accessoryBoth;
	[SerializeField] private GameObject accessoryHolder;
	/// <summary>
	/// These are three accessory slots. A Both accessory is kept apart from Face and Head
	/// accessories, because LoadAccessory unloads the others before it loads into either side. A
	/// slot's type stays set while its object is destroyed during a head rebuild.
	/// </summary>
	private CharacterManager.AcccessoryType currBothAccType;
	private CharacterManager.AcccessoryType currFaceAccType;
	private CharacterManager.AcccessoryType currHeadAccType;
	private string currAccKeyword;
	public Animator CharBodyAnimator { get { return currCharBodyAnimator; } }
	/// <summary>
	/// This setter writes currCharType directly. LoadBody then treats that type as already loaded
	/// and skips the rebuild unless startGame is set.
	/// </summary>
	public CharacterManager.CharacterType CharBodyType { get { return currCharType; } set { currCharType = value; } }
	public Animator CharHeadAnimator { get { return currCharHeadAnimator; } }
	public CharacterManager.MouthType GetCharMouth { get { return currMouth; } }
	public CharacterManager.MouthAnims GetCharMouthAnim { get { return currAnimMouth; } }
	public CharacterManager.CharacterGender Gender { get { return currCharacterGender; } }
	public CharacterManager.AcccessoryType CharBothAccType { get { return currBothAccType; } set { currBothAccType = value; } }
	public CharacterManager.AcccessoryType CharFaceAccType { get { return currFaceAccType; } set { currFaceAccType = value; } }
	public CharacterManager.AcccessoryType CharHeadAccType { get { return currHeadAccType; } set { currHeadAccType = value; } }
	public string CharHeadAccKeyword { get { return currAccKeyword; } set { currAccKeyword = value; } }


	#region Unity methods
	/// <summary>
	/// Start marks the first load, so the first LoadCharacter call always spawns a body, even for
	/// the default type.
	/// </summary>
	private void Start()
	{
		startGame = true;
	}
	#endregion

	#region character
	/// <summary>
	/// Loading a character only goes through LoadBody. LoadBody decides whether anything is
	/// rebuilt, and the head and accessories follow from it.
	/// </summary>
	public void LoadCharacter(CharacterManager.CharacterType charType)
	{
		LoadBody(charType);
	}

	#region mouth
	/// <summary>
	/// This sets the mouth shape and tells Player whether a non-idle mouth is showing and for how
	/// long. The Player flags are set even when the head has no mouth.
	/// </summary>
	public void SwitchMouthState(CharacterManager.MouthAnims desiredMouthState)
	{
		SetMouth(desiredMouthState);

		// Idle clears the flag and leaves SwitchMouthTime at whatever value it held before.
		if (desiredMouthState == CharacterManager.MouthAnims.Idle)
		{
			thePlayer.MouthSwitched = false;
		}
		else
		{
			thePlayer.MouthSwitched = true;
		}

		if (desiredMouthState != CharacterManager.MouthAnims.Idle)
		{
			// Each non-idle animation maps to its own duration. For example, Victory gives
			// mouthVictoryTime (2), and GiveUp and Dash, which have no branch here, fall through
			// to mouthOtherTime (2).
			if (desiredMouthState == CharacterManager.MouthAnims.Attack) thePlayer.SwitchMouthTime = mouthAttackTime; else
			if (desiredMouthState == CharacterManager.MouthAnims.Defeat) thePlayer.SwitchMouthTime = mouthDefeatedTime; else
			if (desiredMouthState == CharacterManager.MouthAnims.Victory) thePlayer.SwitchMouthTime = mouthVictoryTime; else
			if (desiredMouthState == CharacterManager.MouthAnims.Hit) thePlayer.SwitchMouthTime = mouthHitTime; else
			if (desiredMouthState == CharacterManager.MouthAnims.Idle0) thePlayer.SwitchMouthTime = mouthIdle0Time; else
			if (desiredMouthState == CharacterManager.MouthAnims.Idle1) thePlayer.SwitchMouthTime = mouthIdle1Time; else
			if (desiredMouthState == CharacterManager.MouthAnims.Idle2) thePlayer.SwitchMouthTime = mouthIdle2Time; else
			if (desiredMouthState == CharacterManager.MouthAnims.Idle3) thePlayer.SwitchMouthTime = mouthIdle3Time; else
			if (desiredMouthState == CharacterManager.MouthAnims.Idle4) thePlayer.SwitchMouthTime = mouthIdle4Time; else
			if (desiredMouthState == CharacterManager.MouthAnims.Idle5) thePlayer.SwitchMouthTime = mouthIdle5Time; else
			if (desiredMouthState == CharacterManager.MouthAnims.Idle6) thePlayer.SwitchMouthTime = mouthIdle6Time; else
			if (desiredMouthState == CharacterManager.MouthAnims.Idle7) thePlayer.SwitchMouthTime = mouthIdle7Time;
			else
				thePlayer.SwitchMouthTime = mouthOtherTime;
		}
	}
	#endregion

	#region accessory
	public void LoadAccessoryType(CharacterManager.AcccessoryType _accessory)
	{
		LoadAccessory(_accessory);
	}

	/// <summary>
	/// This sorts an accessory into a slot. Nine hats go to Head and five glasses go to Face.
	/// Anything else, including LaserEyes, MonitorHead and None, goes to Both.
	/// </summary>
	public CharacterManager.AccessoryPlacement CheckAccessoryPlacement(CharacterManager.AcccessoryType _accessory)
	{
		if (_accessory == CharacterManager.AcccessoryType.TopHat ||
			_accessory == CharacterManager.AcccessoryType.Fez ||
			_accessory == CharacterManager.AcccessoryType.TruckerHat ||
			_accessory == CharacterManager.AcccessoryType.ConstrHat ||
			_accessory == CharacterManager.AcccessoryType.PoliceHat ||
			_accessory == CharacterManager.AcccessoryType.SailorHat ||
			_accessory == CharacterManager.AcccessoryType.PandaHat ||
			_accessory == CharacterManager.AcccessoryType.WizHat ||
			_accessory == CharacterManager.AcccessoryType.CowboyHat)
			return CharacterManager.AccessoryPlacement.Head;

		if (
			_accessory == CharacterManager.AcccessoryType.Aviators ||
			_accessory == CharacterManager.AcccessoryType.GagaGlass ||
			_accessory == CharacterManager.AcccessoryType.RetroGlass ||
			_accessory == CharacterManager.AcccessoryType.PotterGlass ||
			_accessory == CharacterManager.AcccessoryType.SillyGlass)
			return CharacterManager.AccessoryPlacement.Face;

		// LoadAccessory handles None before it calls this method, so None never reaches slot
		// loading through that path.
		return CharacterManager.AccessoryPlacement.Both;
	}

	/// <summary>
	/// This returns true when the accessory is one of six eyewear types and the list holds at least
	/// one purchased button. The list includes LaserEyes, which CheckAccessoryPlacement files under
	/// Both. An empty list gives false.
	/// </summary>
	public bool CheckAccessoryGlasses(CharacterManager.AcccessoryType _accessory)
	{
		for (int i = 0; i < characterManager.accessoryListButtons.Count; i++)
		{
			AccessoryButton button = characterManager.accessoryListButtons[i].GetComponent<AccessoryButton>();

			// The purchase check looks at each button in turn and is not matched to _accessory.
			// The first purchased button of any kind satisfies it.
			if (button.IsPurchased &&
				(_accessory == CharacterManager.AcccessoryType.Aviators ||
				_accessory == CharacterManager.AcccessoryType.GagaGlass ||
				_accessory == CharacterManager.AcccessoryType.RetroGlass ||
				_accessory == CharacterManager.AcccessoryType.PotterGlass ||
				_accessory == CharacterManager.AcccessoryType.SillyGlass ||
				_accessory == CharacterManager.AcccessoryType.LaserEyes))
				return true;
		}

		return false;
	}

	/// <summary>
	/// This equips an accessory into its slot and replaces whatever conflicts with it, then updates
	/// gender and saves. Choosing the accessory already worn in a slot leaves that slot untouched
	/// rather than removing it.
	/// </summary>
	private void LoadAccessory(CharacterManager.AcccessoryType _accessory)
	{
		// turns off accessories
		if (_accessory == CharacterManager.AcccessoryType.None)
		{
			// Unload current accessories if they are not the same type the player wants
			if (accessoryFace != null)
			{
				UnloadAccessory(accessoryFace);
				accessoryFace = null;
			}

			if (accessoryHead != null)
			{
				UnloadAccessory(accessoryHead);
				accessoryHead = null;
			}

			if (accessoryBoth != null)
			{
				UnloadAccessory(accessoryBoth);
				accessoryBoth = null;
			}
			// None clears all three slot types, so a later head rebuild reloads nothing.
			currFaceAccType = currHeadAccType = currBothAccType = CharacterManager.AcccessoryType.None;
		}
		// It is a face or head accessory
		else
		{
			// MonitorHead and LaserEyes fall into the Both branch below.
			CharacterManager.AccessoryPlacement accPlacement = CheckAccessoryPlacement(_accessory);

			if (accPlacement == CharacterManager.AccessoryPlacement.Face || accPlacement == CharacterManager.AccessoryPlacement.Head)
			{
				// Both: Unload current or no accessories
				if (_accessory != currFaceAccType && currBothAccType != CharacterManager.AcccessoryType.None || _accessory != currFaceAccType && accessoryBoth != null)
				{
					// UnloadAccessory cannot null the caller's field. accessoryBoth keeps a
					// reference to the destroyed object, which Unity's equality operator then
					// reports as null.
					UnloadAccessory(accessoryBoth);
					currBothAccType = CharacterManager.AcccessoryType.None;
				}

				// Face
				if (accPlacement == CharacterManager.AccessoryPlacement.Face)
				{
					// Current accessory is not same as new accesory
					if (_accessory != currFaceAccType)
					{
						// Unload current accessories if they are not the same type the player wants
						if (currFaceAccType != CharacterManager.AcccessoryType.None || accessoryFace != null)
						{
							// If you switch from Aviators to RetroGlass, the Aviators object is
							// destroyed and the face type is reset to None, so the load block
							// below runs for RetroGlass.
							UnloadAccessory(accessoryFace);
							currFaceAccType = CharacterManager.AcccessoryType.None;
						}
					}

					// Load accessory of the current type
					if (currFaceAccType == CharacterManager.AcccessoryType.None)
					{
						// The slot type is recorded before the prefab is spawned. The prefab path
						// is "_Accessories/" followed by the keyword CharacterManager gives for
						// this type.
						currFaceAccType = _accessory;
						string keyword = characterManager.GetAccessoryKeyword(_accessory);
						var _tempAccessory = Resources.Load("_Accessories/" + keyword) as GameObject;
						accessoryFace = Instantiate(_tempAccessory);
						Debug.Log("Character :: Accessory for face named " + keyword + " is loading in");

						if (accessoryFace && head)
						{
							AttachAccessoryToBody(currFaceAccType, accessoryFace);
						}

					}
				}

				// Head
				if (accPlacement == CharacterManager.AccessoryPlacement.Head)
				{
					// Current accessory is not same as new accesory
					if (_accessory != currHeadAccType)
					{
						// Unload current accessories if they are not the same type the player wants
						if (currHeadAccType != CharacterManager.AcccessoryType.None || accessoryHead != null)
						{
							// The head slot follows the same rule as the face slot. The old hat is
							// destroyed only when the new hat differs from it.
							UnloadAccessory(accessoryHead);
							currHeadAccType = CharacterManager.AcccessoryType.None;
						}
					}
					else
					{
						// When the same hat is chosen again, only this log runs. The type stays
						// set, so the load block below is skipped.
						Debug.Log(">>>>>>>_accessory (" + _accessory.ToString() + ") == currHeadAccType(" + currHeadAccType.ToString() + ")???");
					}
					// Load accessory of the current type
					if (currHeadAccType == CharacterManager.AcccessoryType.None)
					{
						currHeadAccType = _accessory;
						string keyword = characterManager.GetAccessoryKeyword(_accessory);
						var _tempAccessory = Resources.Load("_Accessories/" + keyword) as GameObject;
						accessoryHead = Instantiate(_tempAccessory);

						Debug.Log("Character :: Accessory for head named " + keyword + " is loading in");

						if (accessoryHead && head)
						{
							AttachAccessoryToBody(currHeadAccType, accessoryHead);
						}
					}
				}

			} // End Face/Head
			  // it is only a Both placement accessory
			else if (accPlacement == CharacterManager.AccessoryPlacement.Both)
			{
				// if the accessory isn't the desired type to wear
				if (_accessory != currBothAccType)
				{
					// Unload Both accessory
					if (currBothAccType != CharacterManager.AcccessoryType.None || accessoryBoth != null)
					{
						// A Both accessory covers the whole head, so the Both, Face and Head slots
						// are all emptied before it loads.
						UnloadAccessory(accessoryBoth);
						currBothAccType = CharacterManager.AcccessoryType.None;
					}

					// Unload Face accessory
					if (currFaceAccType != CharacterManager.AcccessoryType.None || accessoryFace != null)
					{
						UnloadAccessory(accessoryFace);
						currFaceAccType = CharacterManager.AcccessoryType.None;
					}

					// Unload Head accessory
					if (currHeadAccType != CharacterManager.AcccessoryType.None || accessoryHead != null)
					{
						UnloadAccessory(accessoryHead);
						currHeadAccType = CharacterManager.AcccessoryType.None;
					}
				}

				// This block is reached with the slot still filled only when the same Both
				// accessory is chosen again, and in that case nothing is spawned.
				if (currBothAccType == CharacterManager.AcccessoryType.None)
				{
					currBothAccType = _accessory;
					string keyword = characterManager.GetAccessoryKeyword(_accessory);
					var _tempAccessory = Resources.Load("_Accessories/" + keyword) as GameObject;
					accessoryBoth = Instantiate(_tempAccessory);

					Debug.Log("Character :: Accessory for both named " + keyword + " is loading in");

					if (accessoryBoth && head)
					{
						AttachAccessoryToBody(currBothAccType, accessoryBoth);
					}
				}
			}// End Both
		}
		// Gender is recomputed after the slots change, so putting on or taking off MonitorHead
		// switches the gender to or from Robot01.
		UpdateGender();
		SaveCharacterData();
	}

	/// <summary>
	/// This spawns a fresh copy of the given accessory into its slot without destroying the slot's
	/// previous object. The caller must have destroyed that object first, as LoadHead does.
	/// </summary>
	private void RELOADAccessory(CharacterManager.AcccessoryType _accessory, bool gamestart)
	{
		CharacterManager.AccessoryPlacement accPlacement = CheckAccessoryPlacement(_accessory);

		if (accPlacement == CharacterManager.AccessoryPlacement.Face)
		{
			currFaceAccType = _accessory;
			string keyword = characterManager.GetAccessoryKeyword(_accessory);
			var _tempAccessory = Resources.Load("_Accessories/" + keyword) as GameObject;
			accessoryFace = Instantiate(_tempAccessory);

			Debug.Log("Character :: Accessory for face named " + keyword + " is REloading in");

			if (accessoryFace && head)
			{
				AttachAccessoryToBody(currFaceAccType, accessoryFace);
			}
		}
		else if (accPlacement == CharacterManager.AccessoryPlacement.Head)
		{
			currHeadAccType = _accessory;
			string keyword = characterManager.GetAccessoryKeyword(_accessory);
			var _tempAccessory = Resources.Load("_Accessories/" + keyword) as GameObject;
			accessoryHead = Instantiate(_tempAccessory);

			Debug.Log("Character :: Accessory for head named " + keyword + " is REloading in");

			if (accessoryHead && head)
			{
				AttachAccessoryToBody(currHeadAccType, accessoryHead);
			}
		}
		else if (accPlacement == CharacterManager.AccessoryPlacement.Both)
		{
			currBothAccType = _accessory;
			string keyword = characterManager.GetAccessoryKeyword(_accessory);
			var _tempAccessory = Resources.Load("_Accessories/" + keyword) as GameObject;
			accessoryBoth = Instantiate(_tempAccessory);

			Debug.Log("Character :: Accessory for both named " + keyword + " is REloading in");

			if (accessoryBoth && head)
			{
				AttachAccessoryToBody(currBothAccType, accessoryBoth);
			}
		}
		// A game-start reload skips saving. Any other reload saves once per call, so reloading
		// both a face item and a hat saves twice.
		if (!gamestart)
		{
			saveGameManager.SaveGameState();
		}

	}

	/// <summary>
	/// This parents an accessory to a bone on the body and applies the position, scale and Euler
	/// rotation that AccessoryPlacement stores for this body type and accessory. It does nothing
	/// unless body, head and the object all exist.
	/// </summary>
	private void AttachAccessoryToBody(CharacterManager.AcccessoryType _accessory, GameObject accessoryObject)
	{
		if (body != null && head != null && accessoryObject != null)
		{
			AccessoryDataInfo tempInfo = accessoryPlacement.GetAccessoryInfo(CharBodyType, _accessory);
			// Location is a path relative to the body's root. A missing bone leaves the accessory
			// unparented, with only a log entry.
			Transform temp = body.transform.Find(tempInfo.Location);

			if (temp != null)
			{
				accessoryObject.SetActive(true);
				// Assigning parent keeps the world pose. The local values written right after it
				// replace that pose with the stored placement.
				accessoryObject.transform.parent = temp;
				accessoryObject.transform.localPosition = tempInfo.Position;
				accessoryObject.transform.localScale = tempInfo.Scale;
				accessoryObject.transform.localEulerAngles = tempInfo.Rotation;
			}
			else
			{
				Debug.Log("Couldn't find " + tempInfo.Location + " in model: " + body.name);
			}

			// if this is monitor head accessory then turn off the character head
			if (_accessory == CharacterManager.AcccessoryType.MonitorHead)
			{
				// MonitorHead hides the head model, and any other accessory shows it again. This
				// runs even when the bone was not found.
				head.gameObject.SetActive(false);
			}
			else
			{ // Turn head mesh back on
				head.gameObject.SetActive(true);
			}
		}
	}

	/// <summary>
	/// This destroys an accessory object and shows the head again, which undoes any hiding by
	/// MonitorHead. A null or already destroyed object leaves everything unchanged.
	/// </summary>
	private void UnloadAccessory(GameObject _accessory)
	{
		if (_accessory != null)
		{
			// DestroyImmediate removes the object in this same frame, so the spawn that follows in
			// the caller never overlaps the old object.
			DestroyImmediate(_accessory, true);
			// Setting the parameter to null only clears the local copy. The field the caller
			// passed in still refers to the destroyed object.
			_accessory = null;

			if (head)
			{
				// Turn head back on
				head.gameObject.SetActive(true);
			}
		}
	}

	/// <summary>
	/// This removes the accessory from the first slot whose type matches, checking Face, then Head,
	/// then Both, and always saves.
	/// </summary>
	public void UnloadAccessoryType(CharacterManager.AcccessoryType _accessory)
	{
		if (currFaceAccType == _accessory)
		{
			UnloadAccessory(accessoryFace);
			currFaceAccType = CharacterManager.AcccessoryType.None;
		}
		else if (currHeadAccType == _accessory)
		{
			UnloadAccessory(accessoryHead);
			currHeadAccType = CharacterManager.AcccessoryType.None;
		}
		else if (currBothAccType == _accessory)
		{
			UnloadAccessory(accessoryBoth);
			currBothAccType = CharacterManager.AcccessoryType.None;
		}

		SaveCharacterData();
	}

	/// <summary>
	/// Slots are chosen by type rather than by object. Each filled slot is destroyed and reset, and
	/// the game is saved even when nothing was worn.
	/// </summary>
	public void UnloadAllAccessories()
	{
		if (currFaceAccType != CharacterManager.AcccessoryType.None)
		{
			UnloadAccessory(accessoryFace);
			currFaceAccType = CharacterManager.AcccessoryType.None;
		}

		if (currHeadAccType != CharacterManager.AcccessoryType.None)
		{
			UnloadAccessory(accessoryHead);
			currHeadAccType = CharacterManager.AcccessoryType.None;
		}

		if (currBothAccType != CharacterManager.AcccessoryType.None)
		{
			UnloadAccessory(accessoryBoth);
			currBothAccType = CharacterManager.AcccessoryType.None;
		}

		// Save the accessory change
		SaveCharacterData();
	}
	#endregion

	/// <summary>
	/// This replaces the head with the prefab for charType. It destroys the accessory objects but
	/// keeps their types, then rebuilds the mouth and the accessories on the new head, with saving
	/// enabled.
	/// </summary>
	private void LoadHead(CharacterManager.CharacterType charType)
	{
		// First destroy accessories attached since they are attached to the head
		if (currBothAccType != CharacterManager.AcccessoryType.None)
		{ // if the accessory attached is a both type
			UnloadAccessory(accessoryBoth);
		}
		else
		{ // it is either face or head accessory type
			if (currFaceAccType != CharacterManager.AcccessoryType.None)
			{
				UnloadAccessory(accessoryFace);
			}

			if (currHeadAccType != CharacterManager.AcccessoryType.None)
			{
				UnloadAccessory(accessoryHead);
			}
		}

		// Kill off previous head
		if (head)
		{
			// After LoadBody has destroyed the body, this head is already gone as a child of the
			// neck bone. In that case Unity reports it as null and this block is skipped.
			DestroyImmediate(head, true);
			hasMouth = false;
			head = null;
		}

		// The head prefab is "_Characters/" followed by the character keyword and "_head". For
		// example, a keyword K loads _Characters/K_head.
		string keyword = characterManager.GetCharacterKeyword(charType) + "_head";

		Debug.Log("Character :: head of name " + keyword + " is loading in as player character head");

		var _tempAvatar = Resources.Load("_Characters/" + keyword) as GameObject;
		// The head is renamed to "Head" so its clones are not named "(Clone)". The head is always
		// the body's neck child.
		head = Instantiate(_tempAvatar);
		head.name = "Head";
		head.transform.localScale = new Vector3(1f, 1f, 1f);

		// Attach head to character body
		AttachHeadToBody();

		// Player gets the new head animator. Without this it would keep animating the destroyed
		// head.
		currCharHeadAnimator = head.GetComponent<Animator>();
		thePlayer.PlayerHeadAnim = currCharHeadAnimator;

		UpdateGender();

		// The mouth is looked up only among the head's direct children. If it is missing, hasMouth
		// is false and every later SetMouth call does nothing.
		mouthTransform = head.transform.Find("mesh_mouth");
		hasMouth = mouthTransform != null;

		if (!hasMouth)
		{
			Debug.Log("Character :: Couldn't find mouth in model: " + head.name);
		}
		else
		{
			mouthRenderer = mouthTransform.gameObject.GetComponent<Renderer>();
			// Heads start on the Idle mouth. Because of the currMouth check, the offset is written
			// only when the previous shape differs from SmileFront.
			SetMouth(CharacterManager.MouthAnims.Idle);
		}

		// Reload	current accessory
		ReloadCurrAccessories(false);
	}

	/// <summary>
	/// This rebuilds the body, and through LoadHead the head and accessories, only when charType
	/// changes or startGame is set. For example, calling LoadCharacter(Robot01) when Robot01 is
	/// already loaded after start does nothing.
	/// </summary>
	private void LoadBody(CharacterManager.CharacterType charType)
	{
		// First check if the current character model isn't the same type then load the proper body
		if (charType != currCharType || startGame)
		{
			// reset current character type so we can increment
			currCharType = charType;

			// Kill off previous body
			if (body)
			{
				// Destroying the body also destroys the head and any accessories parented under
				// its bones.
				DestroyImmediate(body, true);
				body = null;
			}

			// The body prefab is "_Characters/" followed by the character keyword and "_body". It
			// is reset to the holder's origin with no rotation and unit scale.
			string keyword = characterManager.GetCharacterKeyword(charType) + "_body";

			Debug.Log("Character :: body of name " + keyword + " is loading in as player character body");

			var _tempAvatar = Resources.Load("_Characters/" + keyword) as GameObject;
			body = Instantiate(_tempAvatar);

			// Attach new body to holder
			body.transform.parent = characterHolder.transform;
			body.transform.localRotation = Quaternion.identity;
			body.transform.localPosition = Vector3.zero;
			body.transform.localScale = new Vector3(1f, 1f, 1f);

			// Player gets the new body animator before the head is built.
			currCharBodyAnimator = body.GetComponent<Animator>();
			thePlayer.PlayerBodyAnim = currCharBodyAnimator;

			// The head is loaded last because AttachHeadToBody needs the new body's neck bone.
			LoadHead(charType);
		}
	}

	/// <summary>
	/// This saves the whole game state through SaveGameManager, not only the accessories.
	/// </summary>
	public void SaveCharacterData()
	{
		// Save updated info on the player in regards to what accessories are being worn or not
		Debug.Log("SAVING CHAR STATE via Character.SaveCharacterData()");
		saveGameManager.SaveGameState();
	}

	private void AttachHeadToBody()
	{
		if (body != null && head != null)
		{
			// The neck bone is found by a fixed path. A body model without this exact hierarchy
			// leaves the head unattached, with only a log entry.
			Transform temp = body.transform.Find("Root/Pelvis/Spine1/Spine2/Neck1/Neck2");

			if (temp != null)
			{
				// The local rotation and position are reset after parenting, but the scale is not.
				// The world scale set before parenting carries over.
				head.transform.parent = temp;
				head.transform.localRotation = Quaternion.identity;
				head.transform.localPosition = Vector3.zero;
			}
			else
			{
				Debug.Log("Couldn't find Neck in model: " + body.name);
			}
		}
	}

	/// <summary>
	/// This spawns the accessories recorded in the slot types again. A Both accessory takes
	/// precedence, and otherwise the Face and Head accessories are each reloaded if set. Passing
	/// true skips saving. It should only run after the old accessory objects are gone, or copies
	/// stack up.
	/// </summary>
	public void ReloadCurrAccessories(bool gameStart)
	{
		// if the accessory attached is a both type
		if (currBothAccType != CharacterManager.AcccessoryType.None)
		{
			RELOADAccessory(currBothAccType, gameStart);
		}
		else
		{ // it is either face or head accessory type
			if (currFaceAccType != CharacterManager.AcccessoryType.None)
			{
				RELOADAccessory(currFaceAccType, gameStart);
			}

			if (currHeadAccType != CharacterManager.AcccessoryType.None)
			{
				RELOADAccessory(currHeadAccType, gameStart);
			}
		}

		// Gender is recomputed because a reloaded MonitorHead changes it.
		UpdateGender();

		// After this no longer starting game
		if (startGame)
		{
			// This ends the first-load phase. From now on LoadBody rebuilds only when the type
			// changes.
			startGame = false;
		}
	}

	#region mouth
	/// <summary>
	/// This applies a mouth animation to the head by giving every material of the mouth renderer
	/// the texture offset of the matching shape. For example, Victory selects the open mouth and
	/// writes an offset of (0.33, 0).
	/// </summary>
	private void SetMouth(CharacterManager.MouthAnims charMouth)
	{
		if (hasMouth)
		{
			if (mouthTransform)
			{
				MouthSelect(charMouth);
				// lastMouth is captured before the loop. currMouth is updated inside the loop on
				// the first material, and reading it there would stop the remaining materials from
				// being written.
				CharacterManager.MouthType lastMouth = currMouth;

				// If MouthSelect set no flag, no branch matches, so nothing is written and
				// currMouth stays as it was.
				for (int i = 0; i < mouthRenderer.materials.Length; i++)
				{
					if (_bigSmile)
					{
						if (lastMouth != CharacterManager.MouthType.BigSmile)
						{
							mouthRenderer.materials[i].mainTextureOffset = new Vector2(bigSmileOffsetX, 0f);
							currMouth = CharacterManager.MouthType.BigSmile;
						}
					}
					else if (_frownFront)
					{
						if (lastMouth != CharacterManager.MouthType.FrownFront)
						{
							mouthRenderer.materials[i].mainTextureOffset = new Vector2(frownFrontOffsetX, 0f);
							currMouth = CharacterManager.MouthType.FrownFront;
						}
					}
					else if (_frownSide)
					{
						if (lastMouth != CharacterManager.MouthType.FrownSide)
						{
							mouthRenderer.materials[i].mainTextureOffset = new Vector2(frownSideOffsetX, 0f);
							currMouth = CharacterManager.MouthType.FrownSide;
						}
					}
					else if (_open)
					{
						if (lastMouth != CharacterManager.MouthType.Open)
						{
							mouthRenderer.materials[i].mainTextureOffset = new Vector2(openOffsetX, 0f);
							currMouth = CharacterManager.MouthType.Open;
						}
					}
					else if (_smileFront)
					{
						if (lastMouth != CharacterManager.MouthType.SmileFront)
						{
							mouthRenderer.materials[i].mainTextureOffset = new Vector2(smileFrontOffsetX, 0f);
							currMouth = CharacterManager.MouthType.SmileFront;
						}
					}
					else if (_smileSide)
					{
						if (lastMouth != CharacterManager.MouthType.SmileSide)
						{
							mouthRenderer.materials[i].mainTextureOffset = new Vector2(smileSideOffsetX, 0f);
							currMouth = CharacterManager.MouthType.SmileSide;
						}
					}
				}
			}
			else
			{
				Debug.Log("Character :: Couldn't find mouth in model: " + head.name);
			}
		}
	}

	/// <summary>
	/// This maps an animation to one mouth shape flag and records the animation as currAnimMouth.
	/// </summary>
	private void MouthSelect(CharacterManager.MouthAnims charMouth)
	{
		// All flags are cleared first, so only the branch taken below leaves a flag set.
		_bigSmile = _frownFront = _frownSide = _open = _smileFront = _smileSide = false;
		currAnimMouth = charMouth;

		// For example, Attack, Idle4 and Idle5 give BigSmile (offset 0.503), Idle gives SmileFront
		// (0.67), and Idle0, Idle2 and Idle3 give SmileSide (0.16).
		if (charMouth == CharacterManager.MouthAnims.Attack ||
			charMouth == CharacterManager.MouthAnims.Idle4 ||
			charMouth == CharacterManager.MouthAnims.Idle5)
		{
			_bigSmile = true;
		}
		else if (charMouth == CharacterManager.MouthAnims.Idle)
		{
			_smileFront = true;
		}
		else if (charMouth == CharacterManager.MouthAnims.Defeat ||
				 charMouth == CharacterManager.MouthAnims.GiveUp ||
				 charMouth == CharacterManager.MouthAnims.Idle1)
		{
			_frownSide = true;
		}
		else if (charMouth == CharacterManager.MouthAnims.Hit ||
				 charMouth == CharacterManager.MouthAnims.Dash ||
				 charMouth == CharacterManager.MouthAnims.Idle6 ||
				 charMouth == CharacterManager.MouthAnims.Idle7)
		{
			_frownFront = true;
		}
		else if (charMouth == CharacterManager.MouthAnims.Victory)
		{
			_open = true;
		}
		else if (charMouth == CharacterManager.MouthAnims.Idle0 ||
				 charMouth == CharacterManager.MouthAnims.Idle2 ||
				 charMouth == CharacterManager.MouthAnims.Idle3)
		{
			_smileSide = true;
		}
		else
		{
			// Safety catch
			Debug.Log("Character :: Did you forget to add a mouth type in the CharacterManager to MouthSelect?");
		}
	}
	#endregion

	#region gender
	/// <summary>
	/// This stores the gender for the current body type. It must run after changes to the Both
	/// slot, since MonitorHead overrides the body type.
	/// </summary>
	private void UpdateGender()
	{
		currCharacterGender = CheckGender(currCharType);
	}

	/// <summary>
	/// This derives a gender group from the character type. Wearing MonitorHead in the Both slot
	/// returns Robot01 for any type. For example, WrestlerMale02 without MonitorHead gives
	/// Wrestler01.
	/// </summary>
	public CharacterManager.CharacterGender CheckGender(CharacterManager.CharacterType _character)
	{
		// If player is wearing the monitor head no matter what the character type is, they are a robot
		if (currBothAccType == CharacterManager.AcccessoryType.MonitorHead)
		{
			return CharacterManager.CharacterGender.Robot01;
		}

		if (_character == CharacterManager.CharacterType.KFuMale01 ||
			_character == CharacterManager.CharacterType.PunkMale01 ||
			_character == CharacterManager.CharacterType.MonkMale01 ||
			_character == CharacterManager.CharacterType.KarateMale01 ||
			_character == CharacterManager.CharacterType.NinjaMale ||
			_character == CharacterManager.CharacterType.MonkMale02)
		{
			// Young male
			return CharacterManager.CharacterGender.MaleYoung01;
		}
		else if (_character == CharacterManager.CharacterType.KFuFemale01 ||
				 _character == CharacterManager.CharacterType.MuiTaiFemale02 ||
				 _character == CharacterManager.CharacterType.KFuFemale02 ||
				 _character == CharacterManager.CharacterType.NinjaFemale ||
				 _character == CharacterManager.CharacterType.MuiTaiFemale01 ||
				 _character == CharacterManager.CharacterType.WushuFemale01)
		{
			// Female
			return CharacterManager.CharacterGender.Female01;
		}
		else if (_character == CharacterManager.CharacterType.WrestlerMale01 ||
				_character == CharacterManager.CharacterType.WrestlerMale02 ||
				_character == CharacterManager.CharacterType.WrestlerMale03)
		{
			return CharacterManager.CharacterGender.Wrestler01;
		}
		else if (_character == CharacterManager.CharacterType.Robot01)
		{
			return CharacterManager.CharacterGender.Robot01;
		}
		else if (_character == CharacterManager.CharacterType.Skeleton01)
		{
			return CharacterManager.CharacterGender.Skeleton01;
		}
		else if (_character == CharacterManager.CharacterType.Troll01)
		{
			return CharacterManager.CharacterGender.Troll01;
		}
		else if (_character == CharacterManager.CharacterType.Alien01)
		{
			return CharacterManager.CharacterGender.Alien01;
		}
		else if (_character == CharacterManager.CharacterType.CFu01)
		{
			return CharacterManager.CharacterGender.MaleOld;
		}
		else
		{
			Debug.Log("Character :: Did you forget to add a character type to CharacterTypetoGender? " + _character.ToString());
			// Types with no mapping return None and are logged, so new character types need a
			// branch here.
			return CharacterManager.CharacterGender.None;
		}
	}
	#endregion

	#region health bar
	/// <summary>
	/// Both animators are changed only when both exist. If either is missing, neither is touched.
	/// </summary>
	public void TurnAnimsOff()
	{
		if (currCharBodyAnimator != null && currCharHeadAnimator != null)
		{
			currCharBodyAnimator.enabled = false;
			currCharHeadAnimator.enabled = false;
		}
	}

	/// <summary>
	/// This mirrors TurnAnimsOff and needs both animators present before it enables either.
	/// </summary>
	public void TurnAnimsOn()
	{
		if (currCharBodyAnimator != null && currCharHeadAnimator != null)
		{
			currCharBodyAnimator.enabled = true;
			currCharHeadAnimator.enabled = true;
		}
	}
	#endregion
	#endregion
}
