/*
 * Runs the level's sector sequence and holds the shared pause and cinematic state. Awake caches
 * scene objects in static fields and starts the chosen sector. Update then calls the current
 * sector's Process each frame and moves to the next sector when it returns true. Music and
 * ambience change on the frame after currentSector changes. Other scripts reach the player,
 * camera, sectors and flags through the statics, and PauseGameplay and ResumeGameplay switch AI,
 * player visibility, input, spawning and sound effects off and back on as a pair. ExitToMainMenu
 * and the GAME_COMPLETE case clear shared state before loading another scene.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Game : ExtendedBehaviour
{
	#region Shared Object References
	#region Game Statics
	/// <summary>
	/// These statics are set by InitGameVariables during Awake and are null before that.
	/// </summary>
	public static CharacterController playerCC;
	public static TutorialController tutorial;
	public static Sector1 sector1;
	public static Sector2 sector2;
	public static Sector4 sector4;
	public static Sector5 sector5;
	public static Sector8 sector8;
	public static ComMessage comSystem;
	public static MoveArrowDisplay moveArrowSystem;
	public static ComMessage cinematicComUnit;
	public static KZ_PrefabManager prefabManager;

	public static bool loadingScreenActive = false;

	public GameObject locationArrow;
	public static KZCamera camera;
	public static Game CachedGameReference;

	//Menu Variables
	public static bool GamePaused = false;
	#endregion

	#region Game Logic
	/// <summary>
	/// THREE, SIX and SEVEN have no sector object of their own; each switch below folds them into a
	/// neighbouring case.
	/// </summary>
	public enum Sector { NONE, ONE, TWO, THREE, FOUR, FIVE, SIX, SEVEN, EIGHT, GAME_COMPLETE };
	[HideInInspector]
	public static Sector currentSector;
	/// <summary>
	/// Update compares this with currentSector to detect a sector change. InitSectorInfo sets it to
	/// NONE and always sets currentSector to a real sector, so the first Update always starts music
	/// and ambience.
	/// </summary>
	static Sector lastSector;
	#endregion

	#region Spawning Variables
	/// <summary>
	/// Set by PauseGameplay and cleared by ResumeGameplay.
	/// </summary>
	public static bool haltSpawning = false;
	#endregion

	#region Cinematic Variables
	/// <summary>
	/// Set only when PauseGameplay is called with fromCutscene true, and cleared by ResumeGameplay.
	/// While it is set, tutorials are held back and the GAME_COMPLETE scene load waits.
	/// </summary>
	public static bool cinematicPlaying = false;
	#endregion

	#region Resource/Object Containers
	public static Transform PickupContainer;
	#endregion
	#endregion

	#region Editor-Accessible Vars
	#region Debug
	/// <summary>
	/// CheckForTutorialDisplay turns this off once all four tutorials have been shown, which stops
	/// Update from calling it.
	/// </summary>
	public bool playTutorials = true;
	/// <summary>
	/// Read once by InitSectorInfo to choose the starting sector and player position.
	/// </summary>
	public Sector StartSector = Sector.ONE;
	public bool StartWithSplashgloves;
	public bool StartWithGakblaster;
	public bool StartWithHeatray;
	bool displayedControlTutorial = false;
	bool displayedCombatTutorial = false;
	bool displayedHealthTutorial = false;
	bool displayedEnergyTutorial = false;
	/// <summary>
	/// One of the gates Update checks before it offers a tutorial. It is not set in this class.
	/// </summary>
	public static bool okToPlayTutorial = false;
	#endregion

	#region SoundFX
	public AudioClip Theme_Area1;
	public AudioClip Theme_Area2;
	public AudioClip Theme_MuckingtonFight;
	public AudioClip Theme_CommanderFight;

	public AudioClip Ambience_Empty;
	public AudioClip Ambience_Everything;
	public AudioClip Ambience_Industrial;
	public AudioClip Ambience_War;
	#endregion
	#endregion

	/// <summary>
	/// Found by the object name "Player" in InitGameVariables. ExitToMainMenu sets it back to null.
	/// </summary>
	public static KZMainCharacter player = null;


	/// <summary>
	/// MasterReset runs first, while currentSector still names the active sector, so the right
	/// sector's statics are reset. The weapon Initialized flags, menu, HUD, sprite collection and
	/// pickups are then cleared before the main menu scene loads.
	/// </summary>
	public static void ExitToMainMenu()
	{
		MasterReset();
		Time.timeScale = 1;

		KZ_AudioManager.PauseAllSFX(false);

		Screen.lockCursor = false;

		WeaponBoxingStaff.Initialized = false;
		WeaponGakBlaster.Initialized = false;
		WeaponHeatray.Initialized = false;
		WeaponSplashGloves.Initialized = false;

		MenuDisplay.ShowMenu("none");
		Camera.main.GetComponent<MuckwarsHUD>().Clear();
		GlobalRegistry.ShowContinue = false;
		KZSpriteCollection.Clear();
		player = null;

		Application.LoadLevel("MainMenu");
		PickupManager.Shutdown();
	}


	//Initialization
	void Start()
	{
		// Medium, high and veryhigh all select deferred lighting, and low selects vertex-lit. Any
		// other string leaves the camera's rendering path as it is.
		if (GlobalRegistry.VideoQuality == "low")
		{
			Camera.main.renderingPath = RenderingPath.VertexLit;
		}
		else if (GlobalRegistry.VideoQuality == "medium")
		{
			Camera.main.renderingPath = RenderingPath.DeferredLighting;
		}
		else if (GlobalRegistry.VideoQuality == "high")
		{
			Camera.main.renderingPath = RenderingPath.DeferredLighting;
		}
		else if (GlobalRegistry.VideoQuality == "veryhigh")
		{
			Camera.main.renderingPath = RenderingPath.DeferredLighting;
		}
	}
	/// <summary>
	/// InitGameVariables must run first, because InitSectorInfo uses the player and sector
	/// references that it fills.
	/// </summary>
	void Awake()
	{
		InitGameVariables();
		InitSectorInfo();
	}

	/// <summary>
	/// For every start sector after ONE, the player is moved to a fixed spawn point before that
	/// sector's Initialize runs. THREE starts sector two, and SIX and SEVEN start sector five. NONE
	/// and GAME_COMPLETE fall to sector one. Afterwards the debug weapon coroutine starts and this
	/// instance is cached in CachedGameReference.
	/// </summary>
	void InitSectorInfo()
	{
		lastSector = Sector.NONE;

		switch (StartSector)
		{
			// Sector one keeps the player wherever the scene placed it.
			case Sector.ONE:
				sector1.Initialize();
				currentSector = Sector.ONE;
				break;
			case Sector.TWO:
			case Sector.THREE:
				player.transform.position = new Vector3(0.0f, 0.0f, 71.0f);
				currentSector = Sector.TWO;
				sector2.Initialize();
				break;
			case Sector.FOUR:
				player.transform.position = new Vector3(-87.03f, 1, 28.09f);
				currentSector = Sector.FOUR;
				sector4.Initialize();
				break;
			case Sector.FIVE:
			case Sector.SIX:
			case Sector.SEVEN:
				player.transform.position = new Vector3(-62.69f, 3.08f, -43.04f);
				currentSector = Sector.FIVE;
				sector5.Initialize();
				break;
			case Sector.EIGHT:
				player.transform.position = new Vector3(71.1769f, -1.912873f, 12.83397f);
				currentSector = Sector.EIGHT;
				sector8.Initialize();
				break;
			default:
				sector1.Initialize();
				currentSector = Sector.ONE;
				break;
		}
		StartCoroutine(SetDebugWeapons());
		CachedGameReference = this;
	}

	/// <summary>
	/// The change check comes before the sector switch. A sector reached during this frame
	/// therefore gets its audio on the next frame, when the check sees the new value.
	/// </summary>
	void Update()
	{
		//Handle Sector Transition Sound Logic
		if (lastSector != currentSector)
		{
			lastSector = currentSector;
			ActivateAmbience();
			ActivateTheme();
		}

		// The sectors run in the order ONE, TWO, FOUR, FIVE, EIGHT, then GAME_COMPLETE. Each
		// handover calls the next sector's Initialize in the same frame that Process returns true.
		switch (currentSector)
		{
			case Sector.ONE:
				if (sector1.Process())
				{
					currentSector = Sector.TWO;
					sector2.Initialize();
				}
				break;
			case Sector.TWO:
				if (sector2.Process())
				{
					currentSector = Sector.FOUR;
					sector4.Initialize();
				}
				break;
			case Sector.THREE:
			case Sector.FOUR:
				if (sector4.Process())
				{
					currentSector = Sector.FIVE;
					sector5.Initialize();
				}
				break;
			case Sector.FIVE:
			case Sector.SIX:
			case Sector.SEVEN:
				if (sector5.Process())
				{
					currentSector = Sector.EIGHT;
					sector8.Initialize();
				}
				break;
			case Sector.EIGHT:
				if (sector8.Process())
				{
					currentSector = Sector.GAME_COMPLETE;
				}
				break;
            // This waits for cinematicPlaying to clear, then tears down state much like
            // ExitToMainMenu, but without MasterReset or the time-scale reset. Setting
            // currentSector to NONE sends later frames to the empty default case, so the teardown
            // and load are not repeated.
            case Sector.GAME_COMPLETE:
                    //Make sure all animations are finished playing before restarting the game
			    if (!cinematicPlaying)
			    {
				    WeaponBoxingStaff.Initialized = false;
				    WeaponGakBlaster.Initialized = false;
				    WeaponHeatray.Initialized = false;
				    WeaponSplashGloves.Initialized = false;

				    MenuDisplay.ShowMenu("none");
				    player.HUD.Clear();
				    PickupManager.Shutdown();
				    Screen.lockCursor = false;
				    KZSpriteCollection.Clear();

				    Application.LoadLevel("OutroVideo");
				    currentSector = Sector.NONE;
			    }
			    break;
			default:
				break;
		}


		//Only play tutorials when certain events occur
		if (playTutorials && !cinematicPlaying && !ComMessage.messagePlaying
			&& !tutorial.tutorialPlaying && okToPlayTutorial && !NewWeaponDisplay.newWeaponDisplayActive
			&& MenuDisplay.CurrentMenu == "none")
		{
			// The tutorial check runs only when nothing else is on screen: no cinematic, com
			// message, running tutorial, new-weapon display or open menu.
			CheckForTutorialDisplay();
		}
	}

	/// <summary>
	/// Objects are found by name or path, and the sector, tutorial and move-arrow components must
	/// sit on children of this object. If a named object is missing, GameObject.Find returns null
	/// and the chained GetComponent or transform access throws.
	/// </summary>
	void InitGameVariables()
	{
		player = GameObject.Find("Player").GetComponent<KZMainCharacter>();
		playerCC = player.GetComponent<CharacterController>();
		tutorial = gameObject.GetComponentInChildren<TutorialController>();
		sector1 = gameObject.GetComponentInChildren<Sector1>();
		sector2 = gameObject.GetComponentInChildren<Sector2>();
		sector4 = gameObject.GetComponentInChildren<Sector4>();
		sector5 = gameObject.GetComponentInChildren<Sector5>();
		sector8 = gameObject.GetComponentInChildren<Sector8>();
		moveArrowSystem = gameObject.GetComponentInChildren<MoveArrowDisplay>();
		// "Configured Camera" is looked up twice, once for ComMessage and once for KZCamera.
		comSystem = GameObject.Find("Configured Camera").GetComponent<ComMessage>();
		PickupContainer = GameObject.Find("/Environment/InteractiveObjects/Pickups").transform;
		prefabManager = GameObject.Find("PrefabManager").GetComponent<KZ_PrefabManager>();
		camera = GameObject.Find("Configured Camera").GetComponent<KZCamera>();

	}
	#region Object Accessor Functions
	/// <summary>
	/// Interface to tell the game control that an enemy has been defeated. Used for
	/// keeping track of defeated enemies to avoid respawning defeated enemies when
	/// the player backs up through a sector.
	/// </summary>
	/// <param name="enemyType">the type of enemy to keep track of</param>
	public void EnemyDefeated(SpawnFactory.EnemyType enemyType)
	{
		// Only sectors ONE, TWO, FOUR and FIVE record defeats. In THREE, SIX, SEVEN, EIGHT or any
		// other state the call does nothing.
		switch (currentSector)
		{
			case Sector.ONE:
				sector1.AddEnemyDefeated(enemyType);
				break;
			case Sector.TWO:
				sector2.AddEnemyDefeated(enemyType);
				break;
			case Sector.FOUR:
				sector4.AddEnemyDefeated(enemyType);
				break;
			case Sector.FIVE:
				sector5.AddEnemyDefeated(enemyType);
				break;
			//SECTOR SIX -- No Logic

			default:
				break;
		}
	}

	/// <summary>
	/// Records a spawned enemy with the active sector. Only ONE, TWO and FIVE record spawns, so
	/// spawns in FOUR or EIGHT are not passed on.
	/// </summary>
	public void EnemySpawned(GameObject enemy, SpawnFactory.EnemyType enemyType)
	{
		switch (currentSector)
		{
			case Sector.ONE:
				sector1.AddEnemySpawned(enemy, enemyType);
				break;
			case Sector.TWO:
				sector2.AddEnemySpawned(enemy, enemyType);
				break;
			case Sector.FIVE:
				sector5.AddEnemySpawned(enemy, enemyType);
				break;
			default:
				break;
		}
	}
	#endregion

	/// <summary>
	/// The else-if chain starts at most one tutorial per call, in the order control, health,
	/// energy, combat. Control has no condition, so it always comes first. For example, on a later
	/// eligible call with Health at 5, the health tutorial starts. On the call after that, energy
	/// comes next if the weapon's skill energy has reached the required amount.
	/// </summary>
	void CheckForTutorialDisplay()
	{
		if (!displayedControlTutorial)
		{
			tutorial.ActivateControl();
			displayedControlTutorial = true;
		}
		else if (player.Health < 7 && !displayedHealthTutorial)
		{
			tutorial.ActivateHealth();
			displayedHealthTutorial = true;
		}
		else if (player.CurrentWeapon.CurrentSkillEnergy >= player.CurrentWeapon.RequiredSkillEnergy && !displayedEnergyTutorial)
		{
			tutorial.ActivateEnergy();
			displayedEnergyTutorial = true;
		}
		else if (player.GakBlaster != null && !displayedCombatTutorial)
		{
			tutorial.ActivateCombat();
			displayedCombatTutorial = true;
		}

		// Once all four flags are set, tutorials stop for the rest of this object's life.
		if (displayedCombatTutorial && displayedControlTutorial && displayedEnergyTutorial && displayedHealthTutorial)
		{
			playTutorials = false;
		}
	}

	/// <summary>
	/// Sets a flag to turn off many gameplay functions. Can be used for cinematics or menu effects.
	/// </summary>
	/// <param name="fromCutscene">False if the pause is associated with the menu.</param>
	public static void PauseGameplay(bool fromCutscene, bool hidePlayer)
	{
		// Forwards to the three-argument overload with the HUD hidden.
		PauseGameplay(fromCutscene, hidePlayer, true);
	}

    /// <summary>
    /// AI under the "Characters" object is switched to REMOTE with an idle posture. The player's
    /// animation is reset, and input, spawning and sound effects are frozen. ResumeGameplay undoes
    /// these steps.
    /// </summary>
    public static void PauseGameplay(bool fromCutscene, bool hidePlayer, bool HideThehud)
    {
        GamePaused = true;

		GameObject characters = GameObject.Find("Characters");
		if (characters)
		{
			// The false argument skips inactive objects, so AI activated while paused keeps its
			// own state.
			AIController[] aiControllers = characters.GetComponentsInChildren<AIController>(false);
			foreach (AIController ai in aiControllers)
			{
				ai.SetActionState(AIController.ActionStates.REMOTE);
				if (ai.AC != null)
				{
					ai.AC.basePosture = AnimController.eBasePosture.IDLE;
				}
			}
		}

		// Renderers are turned off on the player's direct children and, under each child's
		// "b_Prop" child, down to two more levels.
		if (hidePlayer)
		{
			foreach (Transform child in player.transform)
			{
				MeshRenderer mr = child.GetComponent<MeshRenderer>();
				if (mr != null)
				{
					mr.enabled = false;
				}
				SkinnedMeshRenderer smr = child.GetComponent<SkinnedMeshRenderer>();
				if (smr != null)
				{
					smr.enabled = false;
				}
				// Transform.Find with a plain name searches only the direct children of this
				// child.
				Transform prop = child.Find("b_Prop");
				if (prop != null)
				{
					foreach (Transform propChild in prop)
					{
						mr = propChild.GetComponent<MeshRenderer>();
						if (mr != null)
						{
							mr.enabled = false;
						}
						smr = propChild.GetComponent<SkinnedMeshRenderer>();
						if (smr != null)
						{
							smr.enabled = false;
						}

						foreach (Transform propChildChild in propChild)
						{
							mr = propChildChild.GetComponent<MeshRenderer>();
							if (mr != null)
							{
								mr.enabled = false;
							}
							smr = propChildChild.GetComponent<SkinnedMeshRenderer>();
							if (smr != null)
							{
								smr.enabled = false;
							}
						}
					}
				}
			}
		}

		// A menu pause leaves cinematicPlaying false, so it does not block the GAME_COMPLETE load.
		if (fromCutscene)
		{
			cinematicPlaying = true;
		}
        AnimController anim = player.GetComponent<AnimController>();
        anim.action = AnimController.eAction.NONE;
        anim.basePosture = AnimController.eBasePosture.IDLE;
        GlobalRegistry.FreezePlayerInput = true;
        GlobalRegistry.HideHud = HideThehud;

		haltSpawning = true;
		KZ_AudioManager.CinematicPlaying = true;
		KZ_AudioManager.PauseAllSFX(true);
	}

	/// <summary>
	/// Un-freeze game logic.
	/// </summary>
	public static void ResumeGameplay()
	{
		GamePaused = false;

		// AI is set straight to IDLE through ActionState rather than SetActionState.
		GameObject characters = GameObject.Find("Characters");
		if (characters)
		{
			AIController[] aiControllers = characters.GetComponentsInChildren<AIController>(false);
			foreach (AIController ai in aiControllers)
			{
				ai.ActionState = AIController.ActionStates.IDLE;
			}
		}

		// Renderers are turned back on in the same hierarchy even if the pause did not hide the
		// player. Any of them that were disabled for another reason become visible too.
		foreach (Transform child in player.transform)
		{
			MeshRenderer mr = child.GetComponent<MeshRenderer>();
			if (mr != null)
			{
				if (!mr.enabled)
				{
					mr.enabled = true;
				}
			}
			SkinnedMeshRenderer smr = child.GetComponent<SkinnedMeshRenderer>();
			if (smr != null)
			{
				if (!smr.enabled)
				{
					smr.enabled = true;
				}
			}
			Transform prop = child.Find("b_Prop");
			if (prop != null)
			{
				foreach (Transform propChild in prop)
				{
					mr = propChild.GetComponent<MeshRenderer>();
					if (mr != null)
					{
						mr.enabled = true;
					}
					smr = propChild.GetComponent<SkinnedMeshRenderer>();
					if (smr != null)
					{
						smr.enabled = true;
					}

					foreach (Transform propChildChild in propChild)
					{
						mr = propChildChild.GetComponent<MeshRenderer>();
						if (mr != null)
						{
							mr.enabled = true;
						}
						smr = propChildChild.GetComponent<SkinnedMeshRenderer>();
						if (smr != null)
						{
							smr.enabled = true;
						}
					}
				}
			}
		}
		// These flags are cleared whichever arguments the matching pause used. The HUD is shown
		// again even if the pause kept it visible.
		cinematicPlaying = false;
		GlobalRegistry.FreezePlayerInput = false;
        GlobalRegistry.HideHud = false;

        haltSpawning = false;
		KZ_AudioManager.CinematicPlaying = false;
		KZ_AudioManager.PauseAllSFX(false);
        
	}

	/// <summary>
	/// ONE to THREE use the full ambience, FOUR to SIX industrial, and SEVEN and EIGHT war. NONE
	/// and GAME_COMPLETE get the empty ambience.
	/// </summary>
	void ActivateAmbience()
	{
		switch (currentSector)
		{
			case Sector.ONE:
			case Sector.TWO:
			case Sector.THREE:
				SetAmbience(Ambience_Everything);
				break;
			case Sector.FOUR:
			case Sector.FIVE:
			case Sector.SIX:
				SetAmbience(Ambience_Industrial);
				break;
			case Sector.SEVEN:
			case Sector.EIGHT:
				SetAmbience(Ambience_War);
				break;
			default:
				SetAmbience(Ambience_Empty);
				break;
		}
	}

	void SetAmbience(AudioClip amb)
	{
		KZ_AudioManager.SetAmbience(amb);
	}

	/// <summary>
	/// FOUR and EIGHT have their own fight themes. ONE to THREE and the default case share
	/// Theme_Area2, and FIVE to SEVEN use Theme_Area1.
	/// </summary>
	void ActivateTheme()
	{
		switch (currentSector)
		{
			case Sector.ONE:
			case Sector.TWO:
			case Sector.THREE:
				SetTheme(Theme_Area2);
				break;
			case Sector.FOUR:
				SetTheme(Theme_CommanderFight);
				break;
			case Sector.FIVE:
			case Sector.SIX:
			case Sector.SEVEN:
				SetTheme(Theme_Area1);
				break;
			case Sector.EIGHT:
				SetTheme(Theme_MuckingtonFight);
				break;
			default:
				SetTheme(Theme_Area2);
				break;
		}
	}

	void SetTheme(AudioClip theme)
	{
		KZ_AudioManager.SetMusic(theme);
	}

	/// <summary>
	/// Waits three seconds after sector setup, then initializes each weapon whose inspector flag is
	/// ticked.
	/// </summary>
	IEnumerator SetDebugWeapons()
	{
		yield return new WaitForSeconds(3.0f);
		if (StartWithGakblaster)
		{
			WeaponGakBlaster.Init();
		}
		if (StartWithHeatray)
		{
			WeaponHeatray.Init();
		}
		if (StartWithSplashgloves)
		{
			WeaponSplashGloves.Init();
		}
	}

	/// <summary>
	/// Resets only the current sector's statics. Sectors played earlier are not reset here, and
	/// THREE, SIX, SEVEN, NONE and GAME_COMPLETE reset nothing.
	/// </summary>
	public static void MasterReset()
	{
		Debug.Log("Master Reset Called!");

		if (currentSector == Game.Sector.ONE)
		{
			sector1.ResetStatics();
		}
		if (currentSector == Game.Sector.TWO)
		{
			sector2.ResetStatics();
		}
		if (currentSector == Game.Sector.FOUR)
		{
			sector4.ResetStatics();
		}
		if (currentSector == Game.Sector.FIVE)
		{
			sector5.ResetStatics();
		}
		if (currentSector == Game.Sector.EIGHT)
		{
			sector8.ResetStatics();
		}
	}


}
