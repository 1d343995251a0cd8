/*
 * Owns the fighter models and the shared effects for the scene. Characters values double as slots
 * in actors (player 0, opponent 1, ninjas 2 and 3), which the spawn methods fill and the attack,
 * reaction and visibility methods read. On Start it builds the default accessory table, indexed by
 * accessory type, then applies per-body overrides read from the characterData text resource.
 * Update looks up the MainGameScreen that receives hit notifications, and destroys one-shot
 * particle systems once they finish.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using UnityEngine;




public class FightManager : ManagerBase< FightManager >
{
	/// <summary>
	/// PlayAudio plays nothing unless this is assigned, though clips are not routed through it.
	/// </summary>
	[SerializeField] MusicManager	musicManager	= null;
	protected Animator opponentAnimator;

	/// <summary>
	/// Set before InitPlayer is called, so InitFighters runs the player setup at most once per
	/// manager.
	/// </summary>
	private bool playersInitted = false;						// Have our players been initted yet?

	/// <summary>
	/// The values before C_NumOfActors are the slots in actors, so reordering them changes which
	/// model each index reaches.
	/// </summary>
	public enum Characters { C_Player, C_Opponent, C_Ninja0, C_Ninja1, C_NumOfActors };

	/// <summary>
	/// Particle systems spawned by PlayParticles; Update removes and destroys each one once it is
	/// no longer alive.
	/// </summary>
	public List< ParticleSystem > oneTimeParticles;
	public CharacterScript	[]	actors = null;							// Our 4 fighter models

	/// <summary>
	/// Y of the player, opponent and bonus positions below; the start positions use y 5.0 instead.
	/// </summary>
	static public readonly float	STANDING_HEIGHT				= 0.02f;
	static public readonly float	FALLING_HEIGHT				= 10.0f;

	// These should be some place more appropriate
	public static readonly Vector3 GRAVITY = new Vector3( 0.0f, -12.0f, 0.0f );

	/// <summary>
	/// Where both player-spawn methods place the player and where DojoGameMode.ExitMode sends it
	/// back.
	/// </summary>
	static public readonly Vector3	PLAYER_CHATFU_POSITION		= new Vector3( 3.0f, STANDING_HEIGHT, 1.0f );
	static public readonly Vector3	PLAYER_NINJAS				= new Vector3( 0.0f, STANDING_HEIGHT, -2.4f );
	static public readonly Vector3	OPPONENT_CHATFU				= new Vector3(-1.0f, STANDING_HEIGHT, 1.0f );
	/// <summary>
	/// Start positions sit well above the standing height, and the two ninja starts mirror each
	/// other on x.
	/// </summary>
	static public readonly Vector3	OPPONENT_START				= new Vector3( -1.0f, 5.0f, 1.0f );
	static public readonly Vector3	NINJA0_START				= new Vector3( 4.1f, 5.0f, -2.4f );
	static public readonly Vector3	NINJA1_START				= new Vector3(-4.1f, 5.0f, -2.4f );
	static public readonly Vector3	BONUS_POSITION				= new Vector3(0, STANDING_HEIGHT, 1);

	/// <summary>
	/// Rebuilt in Start; the entry at index n must belong to the type whose value is n, because
	/// LoadAccessoryData indexes it by type.
	/// </summary>
	public AccessoryInfo[]			accessoryInfo;

	[SerializeField ]
	GameObject						CharacterPrefab;			// character prefabs are the base models for
	// our chatfu and our ninjas.
	
	
	MainGameScreen mgs;
	public Shader defaultShader;
	public Texture toonRamping;
	public Color outlineColor;
	public float outlineWidth;
	public Shader whiteShader;
	
	void Start()
	{
		// Entries are listed in AccessoryType order so that casting a type to int finds its entry;
		// glasses sit lower and further forward than hats, and the last entry hangs from Neck2
		// rather than Head with no offset.
		accessoryInfo = new AccessoryInfo[]
		{
			new AccessoryInfo( AccessoryInfo.AccessoryType.None ,				 	"", "", 				  Vector3.one, 						Vector3.zero,				Quaternion.identity ),
			new AccessoryInfo( AccessoryInfo.AccessoryType.TopHat,				 	"topHat", "Root/Pelvis/Spine1/Spine2/Neck1/Neck2/Head", Vector3.one,  new Vector3( 0.0f, 0.52f, 0.0f), 	Quaternion.identity ),
			new AccessoryInfo( AccessoryInfo.AccessoryType.Aviators, 			 	"aviatorGlasses", "Root/Pelvis/Spine1/Spine2/Neck1/Neck2/Head", Vector3.one, new Vector3( 0.00f, 0.25f, 0.31f), 	Quaternion.identity ),
			new AccessoryInfo( AccessoryInfo.AccessoryType.CowboyHat,				"cowboyHat", "Root/Pelvis/Spine1/Spine2/Neck1/Neck2/Head", Vector3.one, new Vector3( 0.0f, 0.52f, 0.0f), 	Quaternion.identity ),
			new AccessoryInfo( AccessoryInfo.AccessoryType.ConstructionHat,			"constructionHat", "Root/Pelvis/Spine1/Spine2/Neck1/Neck2/Head", Vector3.one, new Vector3( 0.0f, 0.52f, 0.0f), 	Quaternion.identity ),
			new AccessoryInfo( AccessoryInfo.AccessoryType.TruckerHat,				"truckerHat", "Root/Pelvis/Spine1/Spine2/Neck1/Neck2/Head", Vector3.one, new Vector3( 0.0f, 0.52f, 0.0f), 	Quaternion.identity ),
			new AccessoryInfo( AccessoryInfo.AccessoryType.FezHat,					"fezHat", "Root/Pelvis/Spine1/Spine2/Neck1/Neck2/Head", Vector3.one, new Vector3( 0.0f, 0.52f, 0.0f), 	Quaternion.identity ),
			new AccessoryInfo( AccessoryInfo.AccessoryType.FeatherHat,				"featherHat", "Root/Pelvis/Spine1/Spine2/Neck1/Neck2/Head", Vector3.one, new Vector3( 0.0f, 0.52f, 0.0f), 	Quaternion.identity ),
			new AccessoryInfo( AccessoryInfo.AccessoryType.PandaHat,				"pandaHat", "Root/Pelvis/Spine1/Spine2/Neck1/Neck2/Head", Vector3.one, new Vector3( 0.0f, 0.52f, 0.0f), 	Quaternion.identity ),
			new AccessoryInfo( AccessoryInfo.AccessoryType.PoliceHat,				"policeHat", "Root/Pelvis/Spine1/Spine2/Neck1/Neck2/Head", Vector3.one, new Vector3( 0.0f, 0.52f, 0.0f), 	Quaternion.identity ),
			new AccessoryInfo( AccessoryInfo.AccessoryType.SailorHat,				"sailorHat", "Root/Pelvis/Spine1/Spine2/Neck1/Neck2/Head", Vector3.one, new Vector3( 0.0f, 0.52f, 0.0f), 	Quaternion.identity ),
			new AccessoryInfo( AccessoryInfo.AccessoryType.WizardHat,				"wizardHat", "Root/Pelvis/Spine1/Spine2/Neck1/Neck2/Head", Vector3.one, new Vector3( 0.0f, 0.52f, 0.0f), 	Quaternion.identity ),
			new AccessoryInfo( AccessoryInfo.AccessoryType.PotterGlasses,			"harryPotterGlasses", "Root/Pelvis/Spine1/Spine2/Neck1/Neck2/Head", Vector3.one, new Vector3( 0.0f, 0.25f, 0.31f), Quaternion.identity ),
			new AccessoryInfo( AccessoryInfo.AccessoryType.GagaGlasses,				"ladyGagaGlasses", "Root/Pelvis/Spine1/Spine2/Neck1/Neck2/Head", Vector3.one, new Vector3( 0.0f, 0.25f, 0.31f), Quaternion.identity ),
			new AccessoryInfo( AccessoryInfo.AccessoryType.KanyeGlasses,			"kanyeGlasses", "Root/Pelvis/Spine1/Spine2/Neck1/Neck2/Head", Vector3.one, new Vector3( 0.0f, 0.25f, 0.31f), Quaternion.identity ),
			new AccessoryInfo( AccessoryInfo.AccessoryType.DisguiseGlasses, 		"disguiseGlasses", "Root/Pelvis/Spine1/Spine2/Neck1/Neck2/Head", Vector3.one, new Vector3( 0.0f, 0.25f, 0.31f), Quaternion.identity ),
			new AccessoryInfo( AccessoryInfo.AccessoryType.CyclopsGlasses,			"cyclopsGlasses", "Root/Pelvis/Spine1/Spine2/Neck1/Neck2/Head", Vector3.one, new Vector3( 0.0f, 0.25f, 0.31f), Quaternion.identity ),
			new AccessoryInfo( AccessoryInfo.AccessoryType.ComputerHead,			"computerHead", "Root/Pelvis/Spine1/Spine2/Neck1/Neck2", Vector3.one, Vector3.zero, Quaternion.identity )
		};
 
        // Must run after the table is built, since the overrides are written into those entries;
        // the level-up particles are stopped here and LevelUp plays them.
        LoadAccessoryData();
		levelUpParticles.Stop();
	}

    /// <summary>
    /// Reads characterData one tab-separated line at a time: body type, accessory type, offset,
    /// Euler rotation and scale. Lines with fewer than five fields are skipped. A name Enum.Parse
    /// cannot match throws, and numeric text that parses to an undefined value is filtered out by
    /// IsDefined.
    /// </summary>
    public void LoadAccessoryData()
    {   
        System.IO.StringReader kData = new System.IO.StringReader((Resources.Load("characterData") as TextAsset).text);

        string strLine = null;
        while ((strLine = kData.ReadLine()) != null)
        {
            string[] kWords = strLine.Split('\t');

            if (kWords.Length >= 5)
            {
                CharacterScript.AvatarTypes eBody = (CharacterScript.AvatarTypes)System.Enum.Parse(typeof(CharacterScript.AvatarTypes), kWords[0]);
                AccessoryInfo.AccessoryType accessory = (AccessoryInfo.AccessoryType)System.Enum.Parse(typeof(AccessoryInfo.AccessoryType), kWords[1]);

                // Unparsable vectors fall back to zero offset, zero rotation and unit scale rather
                // than rejecting the line.
                Vector3 offset = this.Vector3FromString(kWords[2], Vector3.zero);
                Vector3 rotation = this.Vector3FromString(kWords[3], Vector3.zero);
                Vector3 scale = this.Vector3FromString(kWords[4], Vector3.one);

                if (Enum.IsDefined(typeof(CharacterScript.AvatarTypes), eBody) &&
                    Enum.IsDefined(typeof(AccessoryInfo.AccessoryType), accessory)
                    )
                {
                    // The overrides are keyed by body type on the shared entry; rotation arrives
                    // as Euler degrees and is converted to a quaternion.
                    AccessoryInfo target = accessoryInfo[(int)accessory];

                    target.OverrideOffset(eBody, offset);
                    target.OverrideScale(eBody, scale);
					target.OverrideQuaternion(eBody, Quaternion.Euler( rotation) );                }
            }
        }
    }

    /// <summary>
    /// Parses text like "(1.5, 0, -2)": whitespace and the surrounding parentheses are trimmed, the
    /// rest is split on commas and each part trimmed, giving (1.5, 0, -2). Fewer than three parts,
    /// or any of the first three that fails to parse, returns p_vDefault, and parts past the third
    /// are ignored. InvariantCulture makes the decimal point a period whatever the device locale.
    /// </summary>
    Vector3 Vector3FromString(string p_strText, Vector3 p_vDefault)
    {
        var words = p_strText.Trim().Trim(new char[] { '(', ')' });

        string[] list = words.Split(',');

        for (int i = 0; i < list.Length; ++i)
        {
            list[i] = list[i].Trim();
        }

        float x, y, z;

        if (list.Length >= 3 && float.TryParse(list[0], NumberStyles.Float, CultureInfo.InvariantCulture, out x) && float.TryParse(list[1], NumberStyles.Float, CultureInfo.InvariantCulture, out y) && float.TryParse(list[2], NumberStyles.Float, CultureInfo.InvariantCulture, out z))
        {
            return new Vector3(x, y, z);
        }
        return p_vDefault;
    }

	public void InitFighters()
	{
		if (!playersInitted)
		{
			playersInitted = true;

			InitPlayer();
		}
	}

	public CharacterScript GetPlayer()
	{
		return actors[ (int)Characters.C_Player ];
	}

	public CharacterScript GetOpponent()
	{
		return actors[ (int)Characters.C_Opponent ];
	}

	/// <summary>
	/// Same slot as GetPlayer, written by both player-spawn methods.
	/// </summary>
	public CharacterScript player
	{
		get
		{	
			return actors[ 0 ];
		}
	}

	public void InitPlayer()
	{
		Debug.LogWarning("++++++++++++++++++FightManager.InitPlayer() is empty");
	}

	/// <summary>
	/// Spawns the default player from the prefab, places it at PLAYER_CHATFU_POSITION, stores it in
	/// slot 0 and then loads its accessory.
	/// </summary>
	public void InitPlayerFromMainMenu()
	{
		CharacterScript player = Instantiate( CharacterPrefab, Vector3.zero, Quaternion.identity ).GetComponent< CharacterScript >();
		player.transform.localPosition = PLAYER_CHATFU_POSITION;
		player.isShowing = true;

		player.transform.localScale = new Vector3( 1.0f, 1.0f, 1.0f );
		player.LoadBody( CharacterScript.AvatarTypes.AT_KungFuMale );
		player.LoadHead( CharacterScript.AvatarTypes.AT_KungFuMale );

		player.name = "The_Player";
		player.flipped = true;

		actors[ 0 ] = player;

		player.LoadAccessory(AccessoryInfo.AccessoryType.WizardHat);
    }

	/// <summary>
	/// Same steps as InitPlayerFromMainMenu, with the body and accessory chosen by the caller; the
	/// body type also selects the head.
	/// </summary>
	void InitPlayer( CharacterScript.AvatarTypes p_eBody, AccessoryInfo.AccessoryType p_eAccessory)
	{
		Debug.Log("++++++++++++++++++++++++FightManager.InitPlayer(with params)");
		CharacterScript player = Instantiate(CharacterPrefab, Vector3.zero, Quaternion.identity).GetComponent< CharacterScript >();

		player.transform.localPosition = PLAYER_CHATFU_POSITION;
		player.isShowing   = true;

		player.transform.localScale 	= new Vector3( 1.0f, 1.0f, 1.0f );
		player.LoadBody( p_eBody );
		player.LoadHead( p_eBody );

		player.name = "Player Character";
		player.flipped = true;

		actors[ 0 ] = player;

		player.LoadAccessory(p_eAccessory);
	}

	/// <summary>
	/// Looks up MainGame each frame until it is found, since TriggerReaction only forwards hits
	/// once mgs is set.
	/// </summary>
	void Update()
	{		
		if (mgs == null)
		{
			var mainGame = GameObject.Find("MainGame");

			if (mainGame != null)
			{
				mgs = mainGame.GetComponent<MainGameScreen>();
			}
		}


		// walk backwards through the particle
		// systems and remove the ones
		// that are finished
		for ( int i = oneTimeParticles.Count - 1; i >= 0; --i )
		{
			if ( !oneTimeParticles[ i ].IsAlive() )		// Finished? Kill it!
			{	
				ParticleSystem toDestroy = oneTimeParticles[ i ];
				// Removed from the list before it is destroyed; walking backwards keeps RemoveAt
				// from shifting an unvisited entry into the current index.
				oneTimeParticles.RemoveAt( i );	
				Destroy( toDestroy.gameObject );
			}
		}
	}
	
	public void PlayerAttack()
	{	
		// Unity's object test is false both for null and for a destroyed model.
		if ( actors[ 0 ] )						// Dude exhists?
		{
			actors[ 0 ].Attack( FightManager.Characters.C_Opponent, false );
		}
	}

	/// <summary>
	/// Plays the power-up effects at the player and returns the result of FinishHim on the
	/// opponent, or 0 when there is no player.
	/// </summary>
	public int PlayerWin()
	{
	    if (actors[0])						
		{
			PlayParticles("pfx_powerUp_rays", actors[0].transform.localPosition );
			PlayParticles("pfx_powerUp_smoke", actors[0].transform.localPosition );
			return actors[0].FinishHim(FightManager.Characters.C_Opponent); 
		}		

		return (0);
	}

	/// <summary>
	/// show an animation for a character
	/// triggers a hit reaction and effect
	/// </summary>
	/// <param name="p_sAnimName">the animation we should flip to</param>
	/// <param name="p_eCharacter">tells us which character we should run this for</param>
	/// <param name="p_eParticlePosition">where on the character our particle should be placed</param>
	public void TriggerReaction( string p_sAnimName, FightManager.Characters p_eCharacter, CharacterScript.ParticlePositions p_eParticlePosition )
	{
		CharacterScript kReactor = actors[ (int)p_eCharacter ];	// Who's a poor soul

		if ( kReactor != null )
		{
	    	kReactor.ForceAnim( p_sAnimName );					
			kReactor.PlayHitSounds( p_sAnimName );

			// Animations whose names start with Block count as blocks: the particle is told so and
			// the game screen is not notified, while a KO prefix marks the hit as finishing.
			bool bIsBlock = p_sAnimName.StartsWith("Block");
			var vParticlePosition = kReactor.TriggerParticle( p_eParticlePosition, bIsBlock );		

			// Hits are not reported while mgs is still null, before Update has found MainGame.
			if (!bIsBlock && mgs != null)
			{
				mgs.OnHit(p_eCharacter, vParticlePosition, p_sAnimName.StartsWith("KO"));
			}
		}
	}

	public void PlayCameraAnimation( string p_sAnimName, float p_fSpeed = 1.0f )
	{
		Camera.main.GetComponent<Animation>()[p_sAnimName].speed = p_fSpeed;
		if (p_fSpeed < 0.0f)
		{
			Camera.main.GetComponent<Animation>()[p_sAnimName].time = Camera.main.GetComponent<Animation>()[p_sAnimName].length;
		}
		Camera.main.GetComponent<Animation>().Play(p_sAnimName);
	}

	/// <summary>
	/// Hides or shows the opponent by toggling its GameObject; nothing happens if slot 1 is empty.
	/// </summary>
	public void ShouldShowOpponent( bool p_bShowOpponent )
	{
		if (actors[1])
		{
			actors[ 1 ].gameObject.SetActive( p_bShowOpponent );
		}
	}

	public void MovePlayerTo( Vector3 position, float time )
	{
		actors[ 0 ].MoveTo( position, time );
	}

	/// <summary>
	/// Creates both ninjas from the same prefab, high above the ground at mirrored x, with
	/// different body and head types and opposite facing, and stores them in the C_Ninja0 and
	/// C_Ninja1 slots.
	/// </summary>
	public void LoadNinjas()
	{
		CharacterScript player = Instantiate( CharacterPrefab, Vector3.zero, Quaternion.identity ).GetComponent< CharacterScript >();
		player.transform.localPosition	= NINJA0_START;
		player.transform.localScale 	= new Vector3( 1.0f, 1.0f, 1.0f );
		player.LoadBody( CharacterScript.AvatarTypes.AT_NinjaGame );
		player.LoadHead( CharacterScript.AvatarTypes.AT_NinjaMale );

		player.name = "Ninja0";
		player.flipped = true;
		player.isNinja = true;

		actors[ (int)FightManager.Characters.C_Ninja0 ] = player;

		player = Instantiate( CharacterPrefab, Vector3.zero, Quaternion.identity ).GetComponent< CharacterScript >();
		player.transform.localPosition 	= NINJA1_START;
		player.transform.localScale 	= new Vector3( 1.0f, 1.0f, 1.0f );
		player.LoadBody( CharacterScript.AvatarTypes.AT_NinjaGame2 );
		player.LoadHead( CharacterScript.AvatarTypes.AT_NinjaFemale );
		
		player.name = "Ninja1";
		player.flipped = false;
		player.isNinja = true;

		actors[ (int)FightManager.Characters.C_Ninja1 ] = player;
	}

	/// <summary>
	/// Slots 2 and 3 are the ninja slots; setting them back to null lets the slot checks treat the
	/// ninjas as gone.
	/// </summary>
	public void UnloadNinjas()
	{
		if (actors[ 2 ])
		{
			Destroy( actors[ 2 ].gameObject );
			actors[ 2 ] = null;

		}
		if (actors[ 3 ])
		{
			Destroy( actors[ 3 ].gameObject );
			actors[ 3 ] = null;

		}
	}

    public ParticleSystem levelUpParticles;
	bool levelingUp = false;
	
	/// <summary>
	/// Moves the shared level-up system to the player's position and replays it; it is not added to
	/// oneTimeParticles, so Update never destroys it.
	/// </summary>
	public void LevelUp()
	{
		levelUpParticles.transform.localPosition = player.transform.localPosition;
		levelUpParticles.Play();
		levelingUp = true;
	}

	// This should probably be in a richer particle system class, but for now, play some particles.
	public void PlayParticles( string p_strName, Vector3 p_vPos )
	{

        // Loads a prefab by name under Resources/particles; a name that does not load does
        // nothing.
        UnityEngine.Object particlesObject = Resources.Load("particles/" + p_strName, typeof(GameObject));
        if (particlesObject != null)
        {
            ParticleSystem particles = ((GameObject)MonoBehaviour.Instantiate(particlesObject, p_vPos, Quaternion.identity)).GetComponent<ParticleSystem>();

            if (particles)
            {
                particles.Play();
                // Tracking it lets Update destroy the instance once the system stops being alive.
                oneTimeParticles.Add(particles);
            }
        }
    }

    /// <summary>
    /// Plays a one-shot clip from Resources/audio at a world position through
    /// AudioSource.PlayClipAtPoint; nothing plays or logs when musicManager is unset, and a clip
    /// that does not load logs a warning.
    /// </summary>
    public void PlayAudio(string p_strFileName, Vector3 p_vPos, float p_fVolume = 1.0f)
    {
        if (musicManager)
        {
            AudioClip audioObject = (AudioClip)Resources.Load("audio/" + p_strFileName);
            if (audioObject)
            {
                AudioSource.PlayClipAtPoint(audioObject, p_vPos, p_fVolume);
                return;
            }

            Debug.LogWarning("Failed to load audio clip " + p_strFileName);
        }
    }
}
