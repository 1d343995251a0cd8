/*
 * Drives one fighter in a Unity scene: it builds the character from separately loaded body, head,
 * weapon and accessory prefabs under Resources, parents head, weapon and accessory to named bones
 * of the body, and relinks them whenever any part is swapped. Animation requests go through two
 * string lists, with QueueAnim holding requests until the body animator is idle and Update
 * clearing each animator bool once its state is reached and then starting the next queued one.
 * Update also reads animator curve parameters to fire sounds and hit reactions through the
 * FightManager singleton, steps scripted movement and falling, swaps mouth frames, schedules
 * random taunts and fades the white hit flash. Most of this is skipped until LoadBody has set
 * modelAnimator.
 */
using UnityEngine;
using System.Collections.Generic;

public class CharacterScript : MonoBehaviour
{
    //Max number of styles, taunts, and finishing moves a char have
    public static int MAX_NUM_ATTACKS = 12;
    public static int MAX_NUM_TAUNTS = 4;
    public static int MAX_NUM_FINISHING = 3;

    //Different possible models to use, represents index to string array below
    public enum AvatarTypes
    {
        AT_None = 0,
        AT_KungFuMale,
        AT_KungFuFemale,
        AT_KungFuFemale2,
        AT_MuiThaiFemale,
        AT_MuiThaiFemale2,
        AT_NinjaMale,
        AT_NinjaFemale,
        AT_WrestlerMale,
        AT_WrestlerMale2,
        AT_WrestlerMale3,
        AT_Robot,
        AT_PunkMale,
        AT_Skeleton,
        AT_AlienMale,
        AT_MonkMale1,
        AT_MonkMale2,
        AT_KarateMale,
        AT_WushuFemale,
        AT_Troll,
        AT_cFu,
        AT_NinjaGame,
        AT_NinjaGame2,
    }
    
    //Name of models
    private string[] avatarNames = new string[]
    {
            "", //fixed to correspond to the enum above
            "char_kFuMale",
            "char_kFuFemale",
            "char_kFuFemale2",
            "char_MuiThaiF",
            "char_MuiThaiF2",
            "char_ninjaMale",
            "char_ninjaFemale",
            "char_wrestlerMale",
            "char_wrestlerMale2",
            "char_wrestlerMale3",
            "char_robotMale",
            "char_punkMale",
            "char_skeleton",
            "char_alienMale",
            "char_monkMale",
            "char_monkMale2",
            "char_karateMale",
            "char_wushuFemale",
            "char_troll",
            "char_cFu",
			"Ninja",
			"Ninja2",
	};

	//Height of the head above the neck bone so that it look right
	float[] headHeights = new float[]
	{
		0.638f,
		0.701f,
		0.703f,
		0.611f,
		0.714f,
		0.852f,
		0.708f,
		0.607f,
		0.709f,
		0.771f,
		0.605f,
		0.852f,
		0f,
	};

	//Different types of mouths!
	public enum Mouths
    {
        Hit = 0,
        Taunt,
        KnockOut,
        LevelUp,
        Idle,
        Attack,
    }

    //The positions for the particle effect based on attack and block
    public enum ParticlePositions
    {
        PP_High = 0,
        PP_Medium,
        PP_Low,
    }

    /// <summary>
    /// Starts at Idle, and SetMouth only rewrites the mouth texture when the requested mouth
    /// differs from this value.
    /// </summary>
    private CharacterScript.Mouths currMouth = CharacterScript.Mouths.Idle;
    
    //Movement/position variables
    public bool isMoving = false;
    public bool isFalling = false;
    public bool isShowing = false;
    public bool isSwitching = false;

    /// <summary>
    /// Target and per-second velocity for MoveTo; moveSpeed is also the vertical velocity that
    /// gravity builds up while isFalling is set.
    /// </summary>
    private Vector3 destPos = new Vector3();
    private Vector3 moveSpeed = new Vector3();

    /// <summary>
    /// While positive, Update counts it down and holds back queued animations; QueueAnim also
    /// queues rather than plays while it is above zero.
    /// </summary>
    private float delayTime = 0f;

    /// <summary>
    /// Seconds left of the white flash; Update divides it by maxFlashTime to get the whiteness, so
    /// a flash starts at 1 and fades to 0 over 0.4 seconds.
    /// </summary>
    private float flashTime = 0f;

    private readonly float maxFlashTime = 0.4f;

    //These should correspond to the eWeaponTypes class
	WeaponStyles[] weaponStyle = new WeaponStyles[]
	{
		WeaponStyles.WS_Slashing,
		WeaponStyles.WS_Fisting,
		WeaponStyles.WS_Bashing,
		WeaponStyles.WS_Fisting
	};

	/// <summary>
	/// Indexed by WeaponStyles; the first three are animator bool names and also sit in idle state
	/// names built in Update, and Fisting has an empty name because it is the style with none of
	/// those bools set.
	/// </summary>
	string[] weaponStyleNames = new string[]
	{
		"Slashing",
		"Piercing",
		"Bashing",
		"",
	};

	//Accessories and Weapons characters might be carrying/wearing/using
	public GameObject accessory;
    /// <summary>
    /// Index into fightManager.accessoryInfo for the current accessory; None means nothing is
    /// attached.
    /// </summary>
    public AccessoryInfo.AccessoryType accessoryType = AccessoryInfo.AccessoryType.None;

	//This goes in hand
	public GameObject weapon;

	//This goes in the other hand
	public GameObject weaponOther;

	/// <summary>
	/// Set only by LoadHead and UnloadModels; LoadHead skips loading when asked for the type
	/// already held here.
	/// </summary>
	AvatarTypes headType = AvatarTypes.AT_None;
	public AvatarTypes bodyType = AvatarTypes.AT_None;

   
    AccessoryInfo.AccessoryType nextAccessoryType = AccessoryInfo.AccessoryType.None;

    //Two slots, body and head, that need to be loaded separately.
    //These will be checked with the enum above
    AvatarTypes nextAvatarType = AvatarTypes.AT_None;

    //Body should be the model in its entirety
    public GameObject body;

    //Head consists of its own asset bundle
    public GameObject head;

    //The animator stuffs
    protected Animator modelAnimator;
    protected Animator headAnimator;

    private WeaponStyles currWeaponStyle = WeaponStyles.WS_Fisting;
    /// <summary>
    /// Index into weaponStyle; left at WT_None it maps to Fisting, so AttachWeaponToBody uses the
    /// two-handed path.
    /// </summary>
    private WeaponTypes weaponType = WeaponTypes.WT_None;

    public bool isNinja;
    private bool hasMouth;
    private bool _flipped;


    //Make sure this array has same params as WeaponTypes!
    public enum WeaponTypes
    {
        WT_Katana = 0,
        WT_Boxing,
        WT_Hammer,
        WT_None,
    }

    public enum WeaponStyles
    {
        WS_Slashing = 0,
        WS_Piercing,
        WS_Bashing,
        WS_Fisting,
    }

    /// <summary>
    /// Looks up the singleton on every access instead of caching it.
    /// </summary>
    FightManager fightManager
    {
        get
        {
            return FightManager.GetInstance();
        }
    }

    /// <summary>
    /// Setting this pushes the value to the animator's Flipped bool and reattaches the weapon,
    /// because a non-fisting weapon goes to the left or right hand depending on the flip.
    /// </summary>
    public bool flipped
    {
        get
        {
            return _flipped;
        }
        set
        {
            if (modelAnimator)
            {
                modelAnimator.SetBool("Flipped", value);
			}

			_flipped = value;
			AttachWeaponToBody();
        }
    }

    /// <summary>
    /// The opponent passed to the last Attack, DashAttack or FinishHim; Update reports hit
    /// reactions against it.
    /// </summary>
    FightManager.Characters target = FightManager.Characters.C_NumOfActors;

    public Vector3 pos
    {
        get
        {
            return this.transform.localPosition;
        }
        set
        {
            this.transform.localPosition = value;
        }
    }

    public AvatarTypes GetHeadType()
    {
        return headType;
    }

    public AvatarTypes GetBodyType()
    {
        return bodyType;
    }

    // Use this for initialization
    void Start()
    {
        // Both lists are created here, so QueueAnim, PlayAnim and Update must not run on this
        // component before Start.
        queuedAnimations = new List<string>();
        playingAnimations = new List<string>();
        // Draws the first 30 to 90 second wait before an idle taunt and restarts the count from
        // zero.
        NewTauntTime();
        tauntTime = 0f;

        //Setup the pow/block particle
        GameObject temp = Instantiate(powParticle);
        powInstance = temp.GetComponent<HitEffectsScript>();
        powInstance.transform.localPosition = this.transform.localPosition;
        powInstance.Stop();

        temp = Instantiate(blockParticle);
        blockInstance = temp.GetComponent<HitEffectsScript>();
        blockInstance.transform.localPosition = this.transform.localPosition;
        blockInstance.Stop();
    }

    /// <summary>
    /// The particle instances are not children of this object, so they are destroyed here
    /// explicitly rather than with the character.
    /// </summary>
    private void OnDestroy()
    {
        UnloadModels();
        UnloadWeapon();
        UnloadAccessory();

        if (powInstance)
        {
            Destroy(powInstance.gameObject);
            powInstance = null;
        }

        if (blockInstance)
        {
            Destroy(blockInstance.gameObject);
            blockInstance = null;
        }
    }

    /// <summary>
    /// Does nothing when asked for the body already loaded or for AT_None; otherwise replaces the
    /// body model and relinks every attached part to it.
    /// </summary>
    public void LoadBody(AvatarTypes p_eAvatar)
    {
        if (p_eAvatar != bodyType && p_eAvatar != CharacterScript.AvatarTypes.AT_None)
        {
            bodyType = p_eAvatar;

            //Reset the accessory beforehand
            if (this.accessory)
            {
                // Head, weapons and accessory are moved to this object first, since they hang off
                // bones of the old body and would be destroyed with it.
                this.accessory.transform.parent = transform;

            }

            //The head and weapons too, so they are not destroyed with the old body
            if (head)
                head.transform.parent = transform;
            if (weapon)
                weapon.transform.parent = transform;
            if (weaponOther)
                weaponOther.transform.parent = transform;

            //Delete existing body if exists
            if (body)
            {
                // Removed at once rather than at the end of the frame, so the old body is gone
                // before the new one is created and searched for bones.
                DestroyImmediate(body);
                body = null;
            }
            
            // The enum value indexes avatarNames, for example AT_Robot loads the prefab
            // characters/char_robotMale_body.
            string model_name = avatarNames[(int)bodyType] + "_body" ;

            var body_mesh = Resources.Load("characters/" + model_name, typeof(GameObject));

            body = (GameObject)Instantiate(body_mesh);
            body.transform.parent = this.transform;
            body.transform.localRotation = Quaternion.identity;
            body.transform.localPosition = Vector3.zero;

            modelAnimator = body.GetComponent<Animator>();
            // A second animator layer, where present, is switched fully on.
            if (modelAnimator.layerCount > 1)
            {
                modelAnimator.SetLayerWeight(1, 1f);
            }
            // The new animator starts with default parameters, so the current flip is copied in
            // before parts are attached.
            modelAnimator.SetBool("Flipped", _flipped);

            AttachHeadToBody();
            AttachWeaponToBody();
            AttachAccessoryToBody();
        }
    }
    /// <summary>
    /// Like LoadBody, skips the current head type and AT_None; the new head is created without a
    /// parent and is only placed on the neck once a body exists.
    /// </summary>
    public void LoadHead(AvatarTypes p_eAvatar)
    {
        if (p_eAvatar != headType && p_eAvatar != AvatarTypes.AT_None)
        {
            headType = p_eAvatar;

            //Reset the accessory beforehand
            if (this.accessory)
            {
                this.accessory.transform.parent = transform;

            }

            //Delete existing head if exists
            if (head)
            {
                DestroyImmediate(head);
                head = null;
            }


            string model_name = avatarNames[(int)headType] + "_head";

            var asset_obj = Resources.Load("characters/" + model_name, typeof(GameObject));
            head = (GameObject)Instantiate(asset_obj);
            head.transform.localRotation = Quaternion.identity;
            head.transform.localPosition = Vector3.zero;
            // Named so the head object is easy to pick out in the hierarchy; the mouth log below
            // therefore shows this name rather than the prefab name.
            head.name = "Head";


            headAnimator = head.GetComponent<Animator>();

            Transform mouth = head.transform.Find("mesh_mouth");

            // Without a mesh_mouth child every later SetMouth call is ignored for this head.
            hasMouth = mouth != null;
            if(!hasMouth)
            {
                Debug.Log("Couldn't find mouth in model: " + head.name);
            }

            SetMouth(Mouths.Idle);
            
            // A new head changes what the accessory and shader swap act on, so all three
            // attachments are run again.
            AttachHeadToBody();
            AttachWeaponToBody();
            AttachAccessoryToBody();
        }
    }

    /// <summary>
    /// Puts a texture on the screen materials of a ComputerHead accessory; any other accessory, a
    /// missing texture or one 8 pixels wide or less leaves everything unchanged.
    /// </summary>
    public void SetComputerHeadTexture(Texture p_Texture)
    {
        if (accessory != null)
        {
            if (accessoryType == AccessoryInfo.AccessoryType.ComputerHead)
            {
                if (p_Texture)
                {
                    if(p_Texture.width > 8)
                    {
                        Transform mesh_head = this.accessory.transform.Find("char_computerHead");
                        if (mesh_head)
                        {
                            var head_renderer = mesh_head.gameObject.GetComponent<Renderer>();
                            for (int i = 0; i < head_renderer.materials.Length; i++)
                            {
                                // Only materials whose names start with mat_screen get the
                                // texture, so other materials of the head mesh keep their own.
                                if (head_renderer.materials[i].name.StartsWith("mat_screen"))
                                {
                                    head_renderer.materials[i].mainTexture = p_Texture;
                                }
                            }
                        }
                    }


                }

            }
        }
    }
    
    /// <summary>
    /// Loading the type already worn does nothing; any other type removes the current accessory,
    /// and None leaves the character without one.
    /// </summary>
    public void LoadAccessory(AccessoryInfo.AccessoryType p_eAccessory)
    {
        //Delete the existing accessory if it changes
        if (p_eAccessory != accessoryType)
        {
            UnloadAccessory();

            //Move onto next accessory
            if (p_eAccessory != AccessoryInfo.AccessoryType.None)
            {
                accessoryType = p_eAccessory;

                int accessoryIndex = (int)accessoryType;

                // If the index has no entry in fightManager.accessoryInfo, accessoryType still
                // changes but no object is created, so AttachAccessoryToBody below finds no
                // accessory and returns.
                if (accessoryIndex < fightManager.accessoryInfo.Length &&
                    fightManager.accessoryInfo[accessoryIndex] != null)
                {
                    AccessoryInfo accessoryInfo = fightManager.accessoryInfo[accessoryIndex];

                    var asset_obj = Resources.Load("accessories/" + accessoryInfo.m_strAssetName, typeof(GameObject));

                    accessory = (GameObject)Instantiate(asset_obj);
                }



                AttachAccessoryToBody();
            }
        }
    }

    /// <summary>
    /// Keeps the animator's style bools in step with currWeaponStyle: for Bashing it sets Bashing
    /// true and Slashing and Piercing false, while Fisting clears all three.
    /// </summary>
    void SwitchWeaponStyle(WeaponStyles p_eNewWeaponStyle)
    {
        if (currWeaponStyle != p_eNewWeaponStyle)
        {
            currWeaponStyle = p_eNewWeaponStyle;

            if(modelAnimator)
            {
                // Stops before WS_Fisting because that style has no bool of its own.
                for (int i = 0; i < (int)WeaponStyles.WS_Fisting; i++)
                {
                    modelAnimator.SetBool(weaponStyleNames[i], (int)p_eNewWeaponStyle == i);
                }
            }
        }
    }

    /// <summary>
    /// Parents the head to the body's Neck2 bone with zeroed local offset and rotation, then
    /// converts the body's materials, which by then include the head's when it sits under the neck.
    /// </summary>
    private void AttachHeadToBody()
    {
        if (body != null && head != null)
        {
            //First find the neck bone
            Transform neck_bone = body.transform.Find("Root/Pelvis/Spine1/Spine2/Neck1/Neck2");

            if (neck_bone != null)
            {
                //Now attach the head to neck bone
                head.transform.parent = neck_bone;
                head.transform.localRotation = Quaternion.identity;
                head.transform.localPosition = Vector3.zero;


            }
            else
            {
                Debug.Log("Couldn't find Neck in model: " + body.name);
            }


            // Runs even when the neck bone is missing, as long as both models exist.
            SwitchShader();
        }
    }

    /// <summary>
    /// Places the weapon objects on hand bones according to the style of weaponType; needs both a
    /// body and a weapon.
    /// </summary>
    private void AttachWeaponToBody()
    {
        if(body != null && weapon != null)
        {
            // Fisting types put weapon in the right hand and weaponOther in the left, as with a
            // pair of gloves.
            if (weaponStyle[(int)weaponType] == WeaponStyles.WS_Fisting)
            { 
                Transform bone;
                //Now attach the weapon to hand bone 
                bone = body.transform.Find("Root/Pelvis/Spine1/Spine2/R_Clav/R_Shoulder/R_Elbow/R_Wrist/R_Weapon");

                SwitchWeaponStyle(WeaponStyles.WS_Fisting);
                if (bone != null)
                {
                    weapon.SetActive(true);
                    weapon.transform.parent = bone;
                    weapon.transform.localRotation = Quaternion.identity;
                    weapon.transform.localPosition = Vector3.zero;
                }
                else
                {
                    Debug.Log("Couldn't find hand in model: " + body.name);
                    // A missing bone hides that weapon instead of leaving it loose in the scene.
                    weapon.SetActive(false);
                }
               

                bone = body.transform.Find("Root/Pelvis/Spine1/Spine2/L_Clav/L_Shoulder/L_Elbow/L_Wrist/L_Weapon");
            
                if (bone != null)
                {
                    weaponOther.SetActive(true);
                    weaponOther.transform.parent = bone;
                    weaponOther.transform.localRotation = Quaternion.identity;
                    weaponOther.transform.localPosition = Vector3.zero;
                }
                else
                {
                    Debug.Log("Couldn't find hand in model: " + body.name);
                    weaponOther.SetActive(false);
                }
            }
            else
            {
                // Other weapon types use a single weapon in the left hand, or the right hand when
                // flipped, so the weapon keeps to one side of the screen.
                Transform bone;
                if(!flipped)
                {
                    //Now attach the weapon to hand bone 
                    bone = body.transform.Find("Root/Pelvis/Spine1/Spine2/L_Clav/L_Shoulder/L_Elbow/L_Wrist/L_Weapon");
                }
                else
                {
                    bone = body.transform.Find("Root/Pelvis/Spine1/Spine2/R_Clav/R_Shoulder/R_Elbow/R_Wrist/R_Weapon");
                }

                if (bone != null)
                {
                    weapon.SetActive(true);
                    weapon.transform.parent = bone;
                    weapon.transform.localRotation = Quaternion.identity;
                    weapon.transform.localPosition = Vector3.zero;

                    SwitchWeaponStyle(weaponStyle[(int)weaponType]);
                }
                else
                {
                    Debug.Log("Couldn't find hand in model: " + body.name);
                    weapon.SetActive(false);
                    // Without a hand bone the weapon is hidden and the animator falls back to
                    // unarmed animations.
                    SwitchWeaponStyle(WeaponStyles.WS_Fisting);
                }
            }

        }
    }

    /// <summary>
    /// Needs body, head and accessory; it indexes accessoryInfo without a bounds check, which holds
    /// because LoadAccessory only creates an accessory for a valid entry.
    /// </summary>
    public void AttachAccessoryToBody()
    {
        if (body != null && head != null && accessory != null)
        {
            var fightManager = ManagerBase<FightManager>.GetInstance();

            AccessoryInfo accessoryInfo = fightManager.accessoryInfo[(int)accessoryType];

            // The computer head replaces the character's own head, so the head is hidden while it
            // is worn and shown for every other accessory.
            if (accessoryType == AccessoryInfo.AccessoryType.ComputerHead)
            {
                head.gameObject.SetActive(false);
            }
            else
            {
                head.gameObject.SetActive(true);
            }

            //First find the attachment bone
            Transform attach_bone = body.transform.Find(accessoryInfo.m_strBone);

            if (attach_bone != null)
            {
                //Now attach the accessory to the bone
                accessory.SetActive(true);
                accessory.transform.parent = attach_bone;

                // The accessory and bodyType are handed to accessoryInfo.UpdateTransform, which
                // receives the body type so it can place the accessory for each model.
                accessoryInfo.UpdateTransform(accessory, bodyType);
            }
            else
            {
                // When the bone is missing the accessory keeps its previous parent and active
                // state.
                Debug.Log("Couldn't find " + accessoryInfo.m_strBone + " in model: " + body.name);
            }
        }
    }

    /// <summary>
    /// Replaces every Diffuse material under the body with the fight manager's default shader,
    /// starting with no whiteness and using its toon ramp texture; needs a body.
    /// </summary>
    public void SwitchShader()
    {
        Renderer[] renderers = body.transform.GetComponentsInChildren<Renderer>();
        for (int r = 0; r < renderers.Length; r++)
        {
            for (int i = 0; i < renderers[r].materials.Length; i++)
            {
                if (renderers[r].materials[i].shader.name.Equals("Diffuse"))
                {
                    renderers[r].materials[i].shader = ManagerBase<FightManager>.GetInstance().defaultShader;
                    renderers[r].materials[i].SetFloat("_Amount", 0f);
                    renderers[r].materials[i].SetTexture("_Ramp", ManagerBase<FightManager>.GetInstance().toonRamping);
                }


            }
        }
    }

    /// <summary>
    /// Only materials already on the default shader, matched by shader name, take the _Amount
    /// value; Update feeds it from flashTime.
    /// </summary>
    public void SetShaderWhiteness(float p_fAmount)
    {
        Renderer[] renderers = body.transform.GetComponentsInChildren<Renderer>();
        for (int r = 0; r < renderers.Length; r++)
        {
            for (int i = 0; i < renderers[r].materials.Length; i++)
            {
                if (renderers[r].materials[i].shader.name.Equals(fightManager.defaultShader.name))
                {
                    renderers[r].materials[i].SetFloat("_Amount", p_fAmount);
                }
            }
        }
    }

    /// <summary>
    /// Tints default-shader materials black for a silhouette or back to white, and hides the mouth
    /// so it does not show on the dark shape; needs both body and head.
    /// </summary>
    public void SilhouetteCharacter(bool silhouette)
    {
        Color col = silhouette ? Color.black : Color.white;

        Renderer[] renderers = body.transform.GetComponentsInChildren<Renderer>();
        foreach (var r in renderers)
        {
            foreach (var m in r.materials)
            {
                if (m.shader.name.Equals(fightManager.defaultShader.name))
                {
                    m.color = col;
                }
            }
        }

        Transform mouth = head.transform.Find("mesh_mouth");
        if (mouth != null)
        {
            mouth.gameObject.SetActive(!silhouette);
        }
    }

    //construct an array to reference the string at compile time
    string[] headAnimationNames = new string[]
    {
        "FinishingAttack",
        "Hit",
    };

    /// <summary>
    /// The mouth texture is a strip of six frames ordered as in Mouths; each frame spans 1/6 of its
    /// width and is widened by a 0.01 margin on each side.
    /// </summary>
    public void SetMouth(Mouths p_eMouth)
    {
        if (hasMouth && currMouth != p_eMouth)
        {
            int mouth = (int)p_eMouth;
            currMouth = p_eMouth;

            Transform mouth_transform = head.transform.Find("mesh_mouth");


            if (mouth_transform)
            {
                var mouth_renderer = mouth_transform.gameObject.GetComponent<Renderer>();

                float bias = 0.01f;
                float sizeMouth = 1f / 6;

                for (int i = 0; i < mouth_renderer.materials.Length; i++)
                {
                    if (mouth_renderer.materials[i].name.StartsWith("smile"))
                    {
                        // For Attack, index 5, the offset is 5/6 - 0.01, about 0.823, and the
                        // scale is 1/6 + 0.02, about 0.187.
                        mouth_renderer.materials[i].mainTextureOffset = new Vector2(mouth * sizeMouth - bias, 0f);
                        mouth_renderer.materials[i].mainTextureScale = new Vector2(sizeMouth + bias * 2, 1f);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Sets the reaction target and requests one random attack, forced or queued.
    /// </summary>
    public void Attack(FightManager.Characters p_eTarget, bool p_bForce = false)
    {
        target = p_eTarget;
        int numAttacks = 1;
        for (int i = 0; i < numAttacks; i++)
        {
            // Ninjas always use Attack1; others get a number from 1 to MAX_NUM_ATTACKS, for
            // example Random.value 0.5 gives 500 % 12 + 1 = 9.
            int x = isNinja ? 1 : ((int)(UnityEngine.Random.value * 1000) % CharacterScript.MAX_NUM_ATTACKS) + 1;


            if (p_bForce)
            {
                ForceAnim("Attack" + x);
                // Only the first attack of the batch may interrupt; any further ones would queue
                // behind it.
                p_bForce = false;
            }
            else
            {
                QueueAnim("Attack" + x);
            }
        }
    }

    /// <summary>
    /// Cuts whatever is playing to start Dashing, then sets DashEndAttack at once, leaving the
    /// order of the two to the animator.
    /// </summary>
    public void DashAttack(FightManager.Characters p_eTarget)
    {
        target = p_eTarget;
        ForceAnim("Dashing");
        PlayAnim("DashEndAttack");
    }

    /// <summary>
    /// Queued rather than forced, so a taunt never interrupts other animations.
    /// </summary>
    public void Taunt()
    {
        int x = ((int)(UnityEngine.Random.value * 1000) % CharacterScript.MAX_NUM_TAUNTS) + 1;
        QueueAnim("Taunt" + x);
    }

    /// <summary>
    /// Drops the character in from FightManager.FALLING_HEIGHT; clearing moveSpeed makes the fall
    /// begin at rest, and Update then applies gravity until the character lands.
    /// </summary>
    public void Enter()
    {
        Vector3 pos = transform.localPosition;
        moveSpeed = Vector3.zero;
        pos.y = FightManager.FALLING_HEIGHT;
        transform.localPosition = pos;
        ForceAnim("Fall");
        isFalling = true;
        isShowing = true;
    }

    /// <summary>
    /// Also true while an attack is requested but not yet reached, because requested names remain
    /// in playingAnimations until Update sees their state.
    /// </summary>
    public bool IsAttacking()
    {
        if (modelAnimator)
        {
            AnimatorStateInfo stateInfo = modelAnimator.GetCurrentAnimatorStateInfo(0);

            bool bPlayingToggle = false;

            foreach (string x in playingAnimations)
            {
                if (x.StartsWith("Attack") || x.StartsWith("FinishingAttack"))
                {
                    bPlayingToggle = true;
                    break;
                }
            }

            return stateInfo.IsTag("Attack") || stateInfo.IsTag("FinishingAttack") || bPlayingToggle;
        }

        return false;
    }

    /// <summary>
    /// True only on an Idle-tagged state with no transition running, an empty queue, and no
    /// switching or falling.
    /// </summary>
    public bool IsIdle()
    {
        if (modelAnimator)
        {
            AnimatorStateInfo stateInfo = modelAnimator.GetCurrentAnimatorStateInfo(0);
            AnimatorTransitionInfo transition = modelAnimator.GetAnimatorTransitionInfo(0);

            return stateInfo.IsTag("Idle") && transition.normalizedTime == 0f && queuedAnimations.Count == 0 && !isSwitching && !isFalling;
        }

        return false;
    }

    public bool IsHit()
    {
        if (modelAnimator)
        {
            AnimatorStateInfo stateInfo = modelAnimator.GetCurrentAnimatorStateInfo(0);

            return stateInfo.IsTag("Hit") || stateInfo.IsTag("KO");
        }

        return false;
    }

    public bool IsSmokeBombing()
    {
        if (modelAnimator)
        {
            AnimatorStateInfo stateInfo = modelAnimator.GetCurrentAnimatorStateInfo(0);
            return stateInfo.IsTag("SmokeBomb") || modelAnimator.GetBool("SmokeBomb");
        }

        return false;
    }

    /// <summary>
    /// Matches either a state tag or an animator bool parameter of the same name.
    /// </summary>
    public bool IsState(string p_strState)
    {
        if (modelAnimator)
        {
            AnimatorStateInfo stateInfo = modelAnimator.GetCurrentAnimatorStateInfo(0);
            return stateInfo.IsTag(p_strState) || modelAnimator.GetBool(p_strState);
        }

        return false;
    }

    /// <summary>
    /// The last whole values read from the ReactionMeter, SoundQueue and FinishingState curves;
    /// Update only acts when a curve moves to a new value.
    /// </summary>
    public int currReactionMeter = 0;
    public int currAudio = 0;
    public int currFinishing;
    public int finishingScreenshotPoint;

    /// <summary>
    /// Picks FinishingAttack 1 to 3, starts the white flash and charge sound, forces the animation
    /// and returns the chosen number to the caller.
    /// </summary>
    public int FinishHim(FightManager.Characters p_eTarget)
    {
        target = p_eTarget;

        int x = UnityEngine.Random.Range(1, CharacterScript.MAX_NUM_FINISHING + 1);

        Flash();
        FightManager.GetInstance().PlayAudio("Battle/sfx_attack_charge_up", transform.localPosition, 1f);

        // Random.Range with ints excludes the upper bound, so the other moves get a screenshot
        // step from 1 to 3.
        if (x == 3)
            finishingScreenshotPoint = 1; //Do the fatality on the first step
        else
            finishingScreenshotPoint = UnityEngine.Random.Range(1, 4);
        ForceAnim("FinishingAttack" + x);

        return x;
    }

    /// <summary>
    /// Clears only the body animator's bools for requested animations, then empties both lists;
    /// with no body animator nothing is cleared.
    /// </summary>
    public void ResetAnims()
    {
        if (modelAnimator)
        {
            foreach (string x in playingAnimations)
            {
                modelAnimator.SetBool(x, false);
            }

            playingAnimations.Clear();
            queuedAnimations.Clear();
        }
    }

    public void ForceAnim(string p_sAnimName)
    {
        ResetAnims();
        PlayAnim(p_sAnimName);
    }

    /// <summary>
    /// Sets the bool on both animators and records the name so Update can clear it once the state
    /// is reached; any played animation also restarts the idle taunt timer.
    /// </summary>
    public void PlayAnim(string p_sAnimName)
    {
        if (modelAnimator != null)
        {
            modelAnimator.SetBool(p_sAnimName, true);
        }

        if(headAnimator != null)
        {
            headAnimator.SetBool(p_sAnimName, true);
        }
        playingAnimations.Add(p_sAnimName);

        tauntTime = 0f;
    }

    /// <summary>
    /// Permanently sets a mode on or off, used to have toggle-able animations
    /// </summary>
    public void SetAnimMode(string p_sAnimName, bool p_bOn)
    {
        if (modelAnimator != null)
        {
            modelAnimator.SetBool(p_sAnimName, p_bOn);
        }
    }

    /// <summary>
    /// Plays at once only when nothing is queued or playing, the body animator is idle and no delay
    /// remains; otherwise appends to the queue, and without a body animator the request is dropped.
    /// </summary>
    public void QueueAnim(string p_sAnimName)
    {
        if (modelAnimator)
        {
            AnimatorStateInfo stateInfo = modelAnimator.GetCurrentAnimatorStateInfo(0);

            if (queuedAnimations.Count == 0 && playingAnimations.Count == 0 && stateInfo.IsTag("Idle") && delayTime <= 0f)
            {
                PlayAnim(p_sAnimName);
            }
            else
            {
                queuedAnimations.Add(p_sAnimName);
            }
        }
    }

    /// <summary>
    /// Clears the bool on both animators and drops the first queued copy of the name;
    /// playingAnimations is not touched.
    /// </summary>
    public void StopAnim(string p_sAnimName)
    {
        if (modelAnimator != null)
        {
            modelAnimator.SetBool(p_sAnimName, false);
        }

        if (headAnimator != null)
        {
            headAnimator.SetBool(p_sAnimName, false);
        }

        if (queuedAnimations.Contains(p_sAnimName))
        {
            queuedAnimations.Remove(p_sAnimName);
        }
    }

    private List<string> queuedAnimations = null;
    private List<string> playingAnimations = null;

    /// <summary>
    /// Seconds since the last animation started, against a random 30 to 90 second limit after which
    /// Update queues a taunt.
    /// </summary>
    float tauntTime = 0f;
    float tauntLimit = 0f;

    public GameObject powParticle = null;
    private HitEffectsScript powInstance = null;

    public GameObject blockParticle = null;
    private HitEffectsScript blockInstance = null;

    /// <summary>
    /// Plays the block or hit effect and returns the spot it was aimed at; blocks use a fixed
    /// point, hits the world position of the neck, upper spine or right knee bone.
    /// </summary>
    public Vector3 TriggerParticle(ParticlePositions p_eParticlePosition, bool p_bBlock)
    {
        Vector3 pos = new Vector3();

        if(body)
        {
            if(p_bBlock)
            {
                // This point ignores the body's bones and is the same for every model.
                pos = new Vector3(-0.7f, 0.9545f, 0f);
            }
            else if(p_eParticlePosition == ParticlePositions.PP_High)
            {
                pos = body.transform.Find("Root/Pelvis/Spine1/Spine2/Neck1/Neck2").position;
            }
            else if (p_eParticlePosition == ParticlePositions.PP_Medium)
            {
                pos = body.transform.Find("Root/Pelvis/Spine1/Spine2").position;
            }
            else if (p_eParticlePosition == ParticlePositions.PP_Low)
            {
                pos = body.transform.Find("Root/Pelvis/R_Hip/R_Knee").position;
            }
        }

        // The unshifted point is returned so callers get the spot on the body rather than the
        // effect's display spot.
        Vector3 returnPos = pos;

        Vector3 cameraDir = Camera.main.transform.position - pos;
        cameraDir.Normalize();

        // Moves the effect one unit toward the main camera so it draws in front of the body; the
        // instances have no parent, so their local position is a world position.
        pos += cameraDir;
        if(p_bBlock)
        { 
            blockInstance.transform.localPosition = pos;

            blockInstance.Play();
        }
        else
        {
            powInstance.transform.localPosition = pos;

            powInstance.Play();
        }

        return returnPos;
    }

    /// <summary>
    /// Plays the hit effect at a given point, pushed one unit toward the camera as in the other
    /// overload.
    /// </summary>
    public void TriggerParticle(Vector3 p_vPos)
    {
        Vector3 cameraDir = Camera.main.transform.position - p_vPos;
        cameraDir.Normalize();
        p_vPos += cameraDir;
        powInstance.transform.localPosition = p_vPos;

        powInstance.Play();
    }

    /// <summary>
    /// Resetting the types lets a later LoadBody or LoadHead reload a model of the same type.
    /// </summary>
    public void UnloadModels()
    {
        if(head)
        {
            Destroy(head);
            head = null;
            headType = AvatarTypes.AT_None;
        }

        if(body)
        {
            Destroy(body);
            body = null;
            bodyType = AvatarTypes.AT_None;
        }
    }

    public void UnloadWeapon()
    {
        if (weapon)
        {
            Destroy(weapon);
            weapon = null;
            weaponType = WeaponTypes.WT_None;
        }

        if (weaponOther)
        {
            Destroy(weaponOther);
            weaponOther = null;
            weaponType = WeaponTypes.WT_None;
        }
    }

    /// <summary>
    /// Also shows the head again in case a computer head had hidden it.
    /// </summary>
    public void UnloadAccessory()
    {
        if (accessory)
        {
            Destroy(accessory);
            accessory = null;

            accessoryType = AccessoryInfo.AccessoryType.None;

            if(head)
            {
                head.gameObject.SetActive(true);
            }
        }
    }

    public void Flash()
    {
        flashTime = maxFlashTime;
    }

    /// <summary>
    /// Runs once per frame: sounds and reactions from animator curves, the animation queue, mouth
    /// choice, movement, taunt timer and flash fade, in that order.
    /// </summary>
    void Update()
    {
        if(modelAnimator)
        {
            AnimatorStateInfo stateInfo = modelAnimator.GetCurrentAnimatorStateInfo(0);
            
            // The clip's SoundQueue curve is read as a whole number; only a rise plays a sound,
            // and a drop just records the lower value.
            int audioReactVal = (int)modelAnimator.GetFloat("SoundQueue");

            if (currAudio != audioReactVal)
            {
                bool sendAudio = currAudio < audioReactVal;
                currAudio = audioReactVal;

                if (sendAudio)
                {
                    if (IsAttacking())
                    {
                        // Random.Range excludes the upper bound, so whoosh clips 1 to 7 and fall
                        // clips 1 to 4 are used.
                        int whooshValue = UnityEngine.Random.Range(1, 8);
                        FightManager.GetInstance().PlayAudio("Battle/Whooshes/sfx_attack_whoosh_" + whooshValue, transform.localPosition, 1f);
                    }
                    else if (stateInfo.IsTag("KO"))
                    {
                        int fallValue = UnityEngine.Random.Range(1, 5);
                        FightManager.GetInstance().PlayAudio("Battle/Falls/sfx_battle_bodyFallThud_" + fallValue, transform.localPosition, 1f);
                    }
                    else if (IsSmokeBombing())
                    {
                        FightManager.GetInstance().PlayAudio("Misc/sfx_misc_smokeBomb", transform.localPosition, 1f);
                    }
                }
            }

            if (stateInfo.IsTag("FinishingAttack"))
            {
                int state = (int)modelAnimator.GetFloat("FinishingState");
                if (currFinishing != state)
                {
                    currFinishing = state;
                }
            }



            // Only whole values act, because the fractional part must be zero; while the curve is
            // between two values nothing happens.
            float reactionMeter = modelAnimator.GetFloat("ReactionMeter");
            int x = (int)reactionMeter;
            reactionMeter -= x;

            if (x != currReactionMeter && reactionMeter == 0)
            {
               currReactionMeter = x;

                if (x != 0)
                {
                    if (x > 0)
                    {
                        int position = 0;

                        string animation = "";
                        ParticlePositions positionEnum = ParticlePositions.PP_Medium;
                        // The ones digit means a flinch, the tens digit a hit or block and the
                        // hundreds digit a knockout, checked in that order; for example 20 gives
                        // position 2, so Hit or Block at PP_Medium, and 300 gives KOLow at PP_Low.
                        if (currReactionMeter % 10 != 0)
                        {
                            position = currReactionMeter%10;
                            animation = "Flinch";
                        }
                        else if (currReactionMeter / 10 % 10 != 0)
                        {
                            position = currReactionMeter / 10 % 10;
                            // Ninjas always report Hit; others split evenly between Hit and Block.
                            animation = (isNinja || UnityEngine.Random.value < 0.5f) ? "Hit" : "Block";
                        }
                        else
                        {
                            position = currReactionMeter / 100 % 10;
                            animation = position == 3 ? "KOLow" : "KOHigh";
                        }

                        // Digit 1 means high and 3 means low; any other digit keeps the medium
                        // default.
                        switch(position)
                        {
                            case 1:
                                positionEnum = ParticlePositions.PP_High;
                                break;
                            case 3:
                                positionEnum = ParticlePositions.PP_Low;
                                break;
                        }

                        fightManager.TriggerReaction(animation, target, positionEnum);
                    }
                    else
                    {
                        // Negative values are effects on this character itself: -2 puffs smoke at
                        // its position and -1 lifts it to the falling height.
                        switch(x)
                        {
                            case -2:
                                ManagerBase<FightManager>.GetInstance().PlayParticles("pfx_smoke_01", transform.localPosition);
                                break;
                            case -1:

                                Vector3 pos = transform.localPosition;
                                pos.y = FightManager.FALLING_HEIGHT;
                                transform.localPosition = pos;

                                break;
                        }

                    }

                }
            }

            // Builds the idle state prefix for the current style and flip, for example
            // IdleBashingFlipped. when flipped with a hammer, or Idle. when unarmed and not
            // flipped.
            string animPostfixes = "Idle";

            if (currWeaponStyle != WeaponStyles.WS_Fisting)
                animPostfixes += weaponStyleNames[(int)currWeaponStyle];

            if (flipped) animPostfixes += "Flipped";

            animPostfixes += ".";

            // From idle with nothing requested, the delay runs down first and then the oldest
            // queued animation starts.
            if (stateInfo.IsTag("Idle") && playingAnimations.Count == 0)
            {
                if (delayTime > 0f)
                {
                    delayTime -= Time.deltaTime;
                    //When delay time is less than 0, we can start new animations
                }
                else if (queuedAnimations.Count > 0)
                {
                    PlayAnim(queuedAnimations[0]);
                    queuedAnimations.RemoveAt(0);
                }
            }
            else
            {
                //Loop backwards for animations that are still playing
                for (int i = playingAnimations.Count - 1; i >= 0; i--)
                {
                    if(stateInfo.IsName(animPostfixes + playingAnimations[i]) || stateInfo.IsTag(playingAnimations[i]))
                    {
                        modelAnimator.SetBool(playingAnimations[i], false);
                        playingAnimations.RemoveAt(i);
                        if (playingAnimations.Count == 0 && queuedAnimations.Count > 0)
                        {
                            if (delayTime > 0f)
                            {
                                delayTime -= Time.deltaTime;
                            }
                            else
                            {
                                PlayAnim(queuedAnimations[0]);
                                queuedAnimations.RemoveAt(0);
                            }
                        }
                    }
                }
            }

            // The headAnimator check in the loop condition skips this when no head is loaded.
            for (int i = 0; headAnimator && i < headAnimationNames.Length; i++)
            {
                if (headAnimator.GetCurrentAnimatorStateInfo(0).IsName("Base." + "Head" + headAnimationNames[i]))
                {
                    headAnimator.SetBool(headAnimationNames[i], false);
                }
            }

            // Picks the mouth frame from the body state's tag; states with none of these tags keep
            // the current mouth.
            if(stateInfo.IsTag("Idle"))
            {
                SetMouth(Mouths.Idle);
            }
            else if (stateInfo.IsTag("Attack") || stateInfo.IsTag("FinishingAttack"))
            {
                SetMouth(Mouths.Attack);
            }
            else if (stateInfo.IsTag("KO"))
            {
                SetMouth(Mouths.KnockOut);
            }
            else if (stateInfo.IsTag("Hit"))
            {
                SetMouth(Mouths.Hit);
            }
            else if (stateInfo.IsTag("Taunt"))
            {
                SetMouth(Mouths.Taunt);
            }
            else if (stateInfo.IsTag("LevelUp"))
            {
                SetMouth(Mouths.LevelUp);
            }

            if(isMoving)
            {
                // Snaps to the target once the remaining squared distance is no more than one
                // frame's squared step, so the character never overshoots.
                if ((destPos - transform.localPosition).sqrMagnitude <= (moveSpeed * Time.deltaTime).sqrMagnitude)
                {
                    transform.localPosition = destPos;
                    isMoving = false;
                }
                else
                {
                    transform.localPosition += moveSpeed * Time.deltaTime;
                }
            }
            else if (isFalling)
            {
                if (modelAnimator)
                {
                    Vector3 pos = transform.localPosition;

                    // Velocity gathers FightManager.GRAVITY each frame; on reaching
                    // STANDING_HEIGHT the character is clamped there and the Fall bool is cleared.
                    moveSpeed += FightManager.GRAVITY * Time.deltaTime;
                    pos += moveSpeed * Time.deltaTime;


                    if (pos.y <= FightManager.STANDING_HEIGHT)
                    {
                        pos.y = FightManager.STANDING_HEIGHT;
                        isFalling = false;

                        modelAnimator.SetBool("Fall", false);
                    }

                    transform.localPosition = pos;
                }
            }
            else if (isSwitching)
            {
                if (modelAnimator)
                {
                    IsSmokeBombing();
                }
            }
        }

        // Runs even without a body animator; Taunt then does nothing because QueueAnim needs the
        // animator.
        tauntTime += Time.deltaTime;

        if(tauntTime > tauntLimit)
        {
            NewTauntTime();
            tauntTime = 0f;

            Taunt();
        }

        // The last frame writes an exact 0 so no faint whiteness is left behind.
        if (flashTime > 0f)
        {
            flashTime -= Time.deltaTime;

            if(flashTime <= 0f)
            {
                SetShaderWhiteness(0f);
            }
            else
            {
                SetShaderWhiteness(flashTime / maxFlashTime);
            }
        }
    }

    /// <summary>
    /// Steps through all 23 avatar types and wraps from AT_NinjaGame2 back to AT_None.
    /// </summary>
    public static AvatarTypes NextAvatar(AvatarTypes p_eType)
    {
        AvatarTypes temp = p_eType + 1;
        if (temp > AvatarTypes.AT_NinjaGame2)
            temp = AvatarTypes.AT_None;
        return temp;
    }

    /// <summary>
    /// The reverse of NextAvatar: AT_None wraps to AT_NinjaGame2.
    /// </summary>
    public static AvatarTypes PreviousAvatar(AvatarTypes p_eType)
    {
        AvatarTypes temp;
        if (p_eType == AvatarTypes.AT_None)
            temp = AvatarTypes.AT_NinjaGame2;
        else
            temp = p_eType - 1;
        return temp;
    }

    /// <summary>
    /// A time of zero moves the character at once; otherwise the velocity is set so Update arrives
    /// in about that many seconds, for example 2 units over 0.5 seconds gives 4 units per second.
    /// </summary>
    public void MoveTo(Vector3 p_vPos, float p_fTime)
    {
        if (p_fTime == 0f)
        {
            this.transform.localPosition = p_vPos;
            return;
        }

        Vector3 p_vDir = p_vPos - transform.localPosition;

        moveSpeed = p_vDir / p_fTime;

        isMoving = true;
        destPos = p_vPos;
    }

    public void NewTauntTime()
    {
        tauntLimit = UnityEngine.Random.Range(30f, 90f);
    }

    /// <summary>
    /// Adds the head's local height to the headHeights entry for its type; types beyond the table,
    /// or AT_None, add nothing, so AT_KungFuMale adds 0.701.
    /// </summary>
    public float GetHeight()
    {
        float height = 0f;

        if (bodyType != AvatarTypes.AT_None && head)
        {
            height = head.transform.localPosition.y;
        }

        float headHeight = 0f;

        if(headType != AvatarTypes.AT_None && (int)headType < headHeights.Length)
        {
            headHeight = headHeights[(int)headType];
        }

        return height + headHeight;
    }

    /// <summary>
    /// Names starting with KO or with neither prefix play a random hit clip 1 to 8, while Block
    /// names play nothing.
    /// </summary>
    public void PlayHitSounds(string p_strSoundName)
    {
        if(p_strSoundName.StartsWith("KO"))
        {
            int x = UnityEngine.Random.Range(1, 9);
            FightManager.GetInstance().PlayAudio("Battle/Hits/sfx_battle_hit_" + x, transform.localPosition, 1f);
            return;
        }

        if(!p_strSoundName.StartsWith("Block"))
        {
            int y = UnityEngine.Random.Range(1, 9);
            FightManager.GetInstance().PlayAudio("Battle/Hits/sfx_battle_hit_" + y, transform.localPosition, 1f);
        }
    }
}
