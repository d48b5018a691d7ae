/*
 * Runs one level section as a per-frame state machine. Initialize spawns the section's interactive
 * objects, builds the hydrant counter sprites and sets SECTOR_START. After that, each Process call
 * advances CurrentState by at most one step, and each case waits on a condition such as a
 * cinematic ending, a com message finishing or five hydrants being smashed. AddHydrantDefeated is
 * static and shares the counter and HUD sprites with Process through static fields. It raises
 * SetHydrantRemoveTimer, which the next Process call turns into a three-second coroutine that
 * hides the counter. ResetSector rebuilds spawners, triggers and objects and returns the machine
 * to SECTOR_START.
 */
using UnityEngine;
using System.Collections;

public class Sector5 : ExtendedBehaviour {
    public AudioClip WedgeComOne;
    public AudioClip WedgeComTwo;
    public AudioClip TakodaAudioClip;
    private AudioSource ConvAudioSource;
    public GameObject TakodaPrefab;
    public GameObject TakodaWaypoint;
    public GameObject Cutscene;
    public GameObject GameHintTrigger;
    public GameObject FinalCutsceneTrigger;
    public Material DisplayMaterial;
    public GameObject FinalWaypoint;
    /// <summary>
    /// Stopped and cleared with true when the sector closes; on reset they are stopped with false,
    /// then reset and reactivated.
    /// </summary>
    public SpawnFactoryController[] SectorFactorControllers;
    public GameObject SectorInteractiveObjects;
    public SpawnTrigger[] SectorSpawnTriggers;
    /// <summary>
    /// Returned by GetSewerSpawner for the numbers 1 to 5; nothing else in this class reads them.
    /// </summary>
    public SpawnFactory SewerSpawnerOne;
    public SpawnFactory SewerSpawnerTwo;
    public SpawnFactory SewerSpawnerThree;
    public SpawnFactory SewerSpawnerFour;
    public SpawnFactory SewerSpawnerFive;
    private GameObject Takoda;
    private float SectorStartTime;
    private bool PlayerTransported;
    private GameObject InteractiveObjectsContainer;
    private GameObject SectorFiveObjects;
    private string message;
    private int EnemiesDefeated = 0;
    private int EnemiesSpawned = 0;
    
    /// <summary>
    /// Static so AddHydrantDefeated can count without an instance; the value survives between runs
    /// of the sector until ResetStatics or the close of WAIT_FOR_MOVIE sets it back to zero.
    /// </summary>
    public static int HydrantsDefeated = 0;
    /// <summary>
    /// Set by AddHydrantDefeated and consumed by the next Process call; RemoveHydrant clears it
    /// before its wait, so a second hit within three seconds schedules its own removal coroutine.
    /// </summary>
    public static bool SetHydrantRemoveTimer = false;
    /// <summary>
    /// Screen width recorded at the end of the previous Process call, and a difference triggers
    /// SetSpriteResolution. It starts at 0, so the first Process call recomputes the positions.
    /// </summary>
    private float LastScreenWidth;
    private FullScreenMovie SectorCloseMovie;

    /// <summary>
    /// Created in Initialize; AddHydrantDefeated and SetSpriteResolution dereference these, so
    /// Initialize must run before either is reached.
    /// </summary>
    private static KZSprite DestroyedHydrants = null;
    private static KZSprite TotalHydrants = null;
    private static KZSprite SlashMark = null;
    private static KZSprite HydrantsSmashed = null;

    //Atlas Info
    private static Rect One_Texture = new Rect(14.0f, 279.0f, 22.0f, 40.0f);
    /// <summary>
    /// Each width and height here matches the size of the screen rect that uses the same region
    /// below.
    /// </summary>
    private static Rect Two_Texture = new Rect(34.0f, 279.0f, 32.0f, 40.0f);
    private static Rect Three_Texture = new Rect(65.0f, 279.0f, 28.0f, 40.0f);
    private static Rect Four_Texture = new Rect(92.0f, 279.0f, 28.0f, 40.0f);
    private static Rect Five_Texture = new Rect(120.0f, 279.0f, 28.0f, 40.0f);
    private static Rect Slash_Texture = new Rect(157.0f, 279.0f, 48.0f, 40.0f);
    private static Rect HydrantsSmashed_Texture = new Rect(41.0f, 249.0f, 146.0f, 27.0f);

    //Screen Positions
    private static int HydrantOffset = 26;

    /// <summary>
    /// The count digit is right-aligned against a point 26 pixels left of centre. At 1280x720,
    /// Hydrant1 x = 640 - 26 - 22 = 592 and y = 360 - 20 = 340, so it ends at 614, just left of the
    /// slash starting at 616. Screen.width / 2 is integer division, so a width of 1281 also gives
    /// 640. These rects are computed when the class loads and are refreshed by SetSpriteResolution.
    /// </summary>
    private static Rect Hydrant1_ScreenPos = new Rect(Screen.width / 2 - HydrantOffset - One_Texture.width, Screen.height / 2 - 20, 22.0f, 40.0f);
    private static Rect Hydrant2_ScreenPos = new Rect(Screen.width / 2 - HydrantOffset - Two_Texture.width, Screen.height / 2 - 20, 32.0f, 40.0f);
    private static Rect Hydrant3_ScreenPos = new Rect(Screen.width / 2 - HydrantOffset - Three_Texture.width, Screen.height / 2 - 20, 28.0f, 40.0f);
    private static Rect Hydrant4_ScreenPos = new Rect(Screen.width / 2 - HydrantOffset - Four_Texture.width, Screen.height / 2 - 20, 28.0f, 40.0f);
    private static Rect Hydrant5_ScreenPos = new Rect(Screen.width / 2 - HydrantOffset - Five_Texture.width, Screen.height / 2 - 20, 28.0f, 40.0f);

    /// <summary>
    /// The total sits at centre + 29 (669 at width 1280), right of the slash spanning 616 to 664;
    /// the caption is centred on its 146-pixel width (567 to 713) at y = 375.
    /// </summary>
    private static Rect Total_ScreenPos = new Rect(Screen.width / 2 + 29, Screen.height / 2 - 20, 28.0f, 40.0f);
    private static Rect Slash_ScreenPos = new Rect(Screen.width / 2 - 24, Screen.height / 2 - 20, 48.0f, 40.0f);
    private static Rect HydrantsSmashed_ScreenPos = new Rect(Screen.width / 2 - 73, Screen.height / 2 + 15, 146.0f, 27.0f);

    /// <summary>
    /// Listed in the order Process visits them, except that ADD_HEATRAY is skipped when the player
    /// already has the heat ray.
    /// </summary>
    public enum SectorState {
        SECTOR_START, ADD_HEATRAY, PLAY_COM_DIALOGUE_1, HYDRANT_HINT, DESTROY_SPAWNERS, PLAY_COM_DIALOGUE_2, PLAY_AUDIO, SEND_TAKODA_AWAY, ACTIVATE_MOVEARROW, WAIT_FOR_MOVIE, SECTOR_COMPLETE
	}

	[HideInInspector]
	public bool TriggerActivated = false;
	
	[HideInInspector]
	public SectorState CurrentState;

	public void Initialize(){
        // The spawned copy is parented under this scene object so ResetSector can destroy and
        // recreate the whole set at once.
        InteractiveObjectsContainer = GameObject.Find("/Environment/InteractiveObjects");
        SectorFiveObjects = Instantiate(SectorInteractiveObjects) as GameObject;
        SectorFiveObjects.transform.parent = InteractiveObjectsContainer.transform;

        //Hydrant HUD Displays
        DestroyedHydrants = new KZSprite(DisplayMaterial);
        // The total always shows the Five digit because the goal is fixed at five;
        // DestroyedHydrants gets no rect here and is placed by AddHydrantDefeated.
        TotalHydrants = new KZSprite(DisplayMaterial, Total_ScreenPos, Five_Texture);
        SlashMark = new KZSprite(DisplayMaterial, Slash_ScreenPos, Slash_Texture);
        HydrantsSmashed = new KZSprite(DisplayMaterial, HydrantsSmashed_ScreenPos, HydrantsSmashed_Texture);

        // Start of the one-second delay checked in SECTOR_START.
        SectorStartTime = Time.time;
        CurrentState = SectorState.SECTOR_START;
	}

	/// <summary>
	/// Advances at most one state per call and returns ignoreFog, which is true only in
	/// SECTOR_COMPLETE while the closing movie plays.
	/// </summary>
	public bool Process(){
        bool ignoreFog = false;

        if(Screen.width != LastScreenWidth)
        {
            SetSpriteResolution();
        }
        //GUI HUD
        if(SetHydrantRemoveTimer)
            StartCoroutine(RemoveHydrant());

		switch (CurrentState){
			case SectorState.SECTOR_START:
				// The player is moved to the sector start after one second even if a cinematic
				// still runs; PlayerTransported stops the move from repeating each frame.
				if(Time.time - SectorStartTime >= 1.0f && PlayerTransported == false)
				{
                    Game.player.CachedTransform.localPosition = new Vector3(-62.15849f, -5.014922f, -55.17761f);
					Game.player.GetComponent<AnimStateManager>().ForceState("idle", false);
					Game.player.GetComponent<AnimController>().basePosture = AnimController.eBasePosture.IDLE;
					Game.player.CachedTransform.eulerAngles = new Vector3(0.0f, 109.815f, 0.0f);
					Game.camera.ForceRotationChange(109.815f);
					PlayerTransported = true;
				}
				// Once no cinematic plays, the move happens now if the timer has not fired yet, so
				// whichever comes first places the player.
				if(!Game.cinematicPlaying){
					if(PlayerTransported == false){
						Game.player.CachedTransform.localPosition = new Vector3(-62.15849f, -5.014922f, -55.17761f);
						Game.player.GetComponent<AnimStateManager>().ForceState("idle", false);
						Game.player.GetComponent<AnimController>().basePosture = AnimController.eBasePosture.IDLE;
						Game.player.CachedTransform.eulerAngles = new Vector3(0.0f, 109.815f, 0.0f);
						Game.camera.ForceRotationChange(109.815f);
						PlayerTransported = true;
					}
					
					// Takoda is spawned only when missing, since a reset keeps the existing
					// instance. In every case he is then put 2 units further along negative z than
					// the player's spot, and the player is turned toward him.
					if(!Takoda){
                        Takoda = Instantiate(TakodaPrefab, new Vector3(-62.69f, 2.58f, -45.04f), Quaternion.identity) as GameObject;
						Takoda.transform.parent = GameObject.Find("Characters").transform;
					}

					Takoda.transform.localPosition = new Vector3(-62.15849f, -5.033737f, -57.17761f);
					Game.player.CachedTransform.LookAt(Takoda.transform);
					// A player without HeatrayGun goes through ADD_HEATRAY first; otherwise the
					// weapon award is skipped.
					if(Game.player.HeatrayGun == null){
						CurrentState = SectorState.ADD_HEATRAY;
					}else{
						CurrentState = SectorState.PLAY_COM_DIALOGUE_1;
					}
				}
				break;
				
			case SectorState.ADD_HEATRAY:
				// The equality test passes only when the controller touches below and nothing
				// else, so the weapon is granted once the player stands on ground outside a
				// cinematic.
				if(Game.playerCC.collisionFlags == CollisionFlags.Below && !Game.cinematicPlaying){
					WeaponHeatray.Init();
					NewWeaponDisplay.Activate(NewWeaponDisplay.Weapon.HEATRAY);
					CurrentState = SectorState.PLAY_COM_DIALOGUE_1;
				}
				break;
				
			case SectorState.PLAY_COM_DIALOGUE_1:
                // Waits for the new-weapon panel to close before sending the first com message.
                if(!NewWeaponDisplay.newWeaponDisplayActive){
					message = "I have an idea. Try to bust open those fire hydrants.";
					Game.comSystem.Show(5.0f, message, WedgeComOne, ComMessage.MessageSource.WEDGE);
					CurrentState = SectorState.HYDRANT_HINT;
				}
				break;
				
			case SectorState.HYDRANT_HINT:
				// The hint appears only after the first com message has finished.
				if(!ComMessage.messagePlaying){
				    HintDisplay.Display(HintDisplay.HintType.FIRE_HYDRANT);
                    CurrentState = SectorState.DESTROY_SPAWNERS;
				}
				break;
				
			case SectorState.DESTROY_SPAWNERS:
                // >= so a count above five also advances.
                if(HydrantsDefeated >= 5){
					Destroy(GameHintTrigger);
					CurrentState = SectorState.PLAY_COM_DIALOGUE_2;
				}
				break;

			// Shows the message and moves on in the same call; PLAY_AUDIO then waits for it to
			// finish.
			case SectorState.PLAY_COM_DIALOGUE_2:
				message = "Hey guys. Jessie and Roland are trapped by a gang of Muck Critters.  Takoda, can you drop back and give them a hand.";
				Game.comSystem.Show(5.0f, message, WedgeComTwo, ComMessage.MessageSource.WEDGE);
				CurrentState = SectorState.PLAY_AUDIO;
				break;
				
			case SectorState.PLAY_AUDIO:
				if(!ComMessage.messagePlaying){
					// The returned AudioSource is kept so SEND_TAKODA_AWAY can wait on it.
					ConvAudioSource = KZ_AudioManager.PlayVoiceOver(TakodaAudioClip, 1.0f, true);
					CurrentState = SectorState.SEND_TAKODA_AWAY;
				}
				break;

			case SectorState.SEND_TAKODA_AWAY:
				// Advances once the stored AudioSource compares equal to null, then sends Takoda
				// to his waypoint through his AIController.
				if(ConvAudioSource == null){
					AIController TakodaAI = Takoda.GetComponent<AIController>();
					TakodaAI.ForceDestination(TakodaWaypoint.transform.position);
					CurrentState = SectorState.ACTIVATE_MOVEARROW;
				}
				break;
				
			case SectorState.ACTIVATE_MOVEARROW:
				// Runs for a single call: points the move arrow at FinalWaypoint and makes the
				// final collider a trigger.
				MoveArrowDisplay.SectorFiveWaypoint = FinalWaypoint;
                Game.moveArrowSystem.Display();
				FinalCutsceneTrigger.GetComponent<BoxCollider>().isTrigger = true;
				CurrentState = SectorState.WAIT_FOR_MOVIE;
				break;
				
			case SectorState.WAIT_FOR_MOVIE:
				// Takoda is destroyed once within 2 units of his waypoint. The dot product of the
				// offset with itself is the squared distance, so comparing with 4.0 needs no
				// square root; an offset of (1, 1, 1) gives 3 and removes him. Later frames skip
				// the check because the destroyed object compares equal to null.
				if(Takoda != null){
                    Vector3 distVect = TakodaWaypoint.transform.position - Takoda.transform.position;
                    float DistSquared = GetDotProduct(distVect, distVect);
                    if(DistSquared < 4.0f)
						Destroy(Takoda);
				}

                // audio is this object's own AudioSource; the sector closes only when it is silent
                // and TriggerActivated is set.
                if(!audio.isPlaying && TriggerActivated){
					Destroy (SectorFiveObjects);
                    Game.moveArrowSystem.Hide();
					if(Cutscene != null){
						GameObject Movie = Instantiate(Cutscene) as GameObject;
						SectorCloseMovie = Movie.GetComponent<FullScreenMovie>();
                        Game.cinematicPlaying = true;
					}
					
					if(Takoda != null){
						Destroy (Takoda);
					}
					
					foreach(SpawnFactoryController Spawner in SectorFactorControllers){
						Spawner.StopAndClearSpawners(true);
					}
					
					// The counter is cleared so a later run starts at zero; SetHydrantRemoveTimer
					// is left as it is.
					HydrantsDefeated = 0;
					
					CurrentState = SectorState.SECTOR_COMPLETE;
				}
				break;

			case SectorState.SECTOR_COMPLETE:
				// On each frame the movie plays, the message is shown again and messagePlaying is
				// forced true, so states waiting on com messages keep waiting; fog is ignored only
				// on those frames.
				if(SectorCloseMovie.isPlaying){
                    message = "Attention Underground...  Simon is scrambling my...  General Muckington... smashing everything... ITS A TRAP!!! GET OUT OF THERE!!!";
                    Game.cinematicComUnit.Show(13.5f, 2.0f, message, ComMessage.MessageSource.PHONES);
					ComMessage.messagePlaying = true;
					ignoreFog = true;
				}
				break;


			// Reached only when CurrentState holds a value outside the enum, for example from a
			// cast.
			default:
				Debug.Log ("Initial state not set.  Setting Sector5 state to SECTOR_START.");
				CurrentState = SectorState.SECTOR_START;
				break;
		}
        // Stored after the switch so the next call compares against this frame's width.
        LastScreenWidth = Screen.width;
        return ignoreFog;
	}
	
	public void AddEnemyDefeated(SpawnFactory.EnemyType enemyType){
		EnemiesDefeated++;
	}
	
	public void AddEnemySpawned(GameObject enemy, SpawnFactory.EnemyType enemyType){
		EnemiesSpawned++;
    }

    /// <summary>
    /// Each call raises the count and, for counts 1 to 5, picks the matching digit and its
    /// right-aligned slot; above 5 the Five digit stays. It then adds all four HUD sprites and
    /// requests their removal.
    /// </summary>
    public static void AddHydrantDefeated(){
        ++HydrantsDefeated;

        //Should load the appropriate sprites base on killed hydrants
        if (HydrantsDefeated == 1) {
            DestroyedHydrants.TexturePosition = One_Texture;
            DestroyedHydrants.ScreenPosition = Hydrant1_ScreenPos;
        } else if (HydrantsDefeated == 2) {
            DestroyedHydrants.TexturePosition = Two_Texture;
            DestroyedHydrants.ScreenPosition = Hydrant2_ScreenPos;
        } else if (HydrantsDefeated == 3) {
            DestroyedHydrants.TexturePosition = Three_Texture;
            DestroyedHydrants.ScreenPosition = Hydrant3_ScreenPos;
        } else if (HydrantsDefeated == 4) {
            DestroyedHydrants.TexturePosition = Four_Texture;
            DestroyedHydrants.ScreenPosition = Hydrant4_ScreenPos;
        } else if (HydrantsDefeated == 5) {
            DestroyedHydrants.TexturePosition = Five_Texture;
            DestroyedHydrants.ScreenPosition = Hydrant5_ScreenPos;
        }

        KZSpriteCollection.AddSprite(DestroyedHydrants);
        KZSpriteCollection.AddSprite(TotalHydrants);
        KZSpriteCollection.AddSprite(SlashMark);
        KZSpriteCollection.AddSprite(HydrantsSmashed);

        SetHydrantRemoveTimer = true;
    }

    /// <summary>
    /// Clears the flag before yielding so Process does not start another coroutine next frame, then
    /// hides all four sprites after three seconds.
    /// </summary>
    IEnumerator RemoveHydrant()
    {
        SetHydrantRemoveTimer = false;
        yield return new WaitForSeconds(3.0f);

        KZSpriteCollection.RemoveSprite(DestroyedHydrants);
        KZSpriteCollection.RemoveSprite(TotalHydrants);
        KZSpriteCollection.RemoveSprite(SlashMark);
        KZSpriteCollection.RemoveSprite(HydrantsSmashed);
    }

    /// <summary>
    /// Rebuilds every rect from the current screen size with the same formulas as the static
    /// initialisers. The count digit takes the slot for the current count and keeps its old
    /// position at 0 or above 5.
    /// </summary>
    private void SetSpriteResolution()
    {
        Total_ScreenPos = new Rect(Screen.width / 2 + 29, Screen.height / 2 - 20, 28.0f, 40.0f);
        Slash_ScreenPos = new Rect(Screen.width / 2 - 24, Screen.height / 2 - 20, 48.0f, 40.0f);
        HydrantsSmashed_ScreenPos = new Rect(Screen.width / 2 - 73, Screen.height / 2 + 15, 146.0f, 27.0f);

        Hydrant1_ScreenPos = new Rect(Screen.width / 2 - HydrantOffset - One_Texture.width, Screen.height / 2 - 20, 22.0f, 40.0f);
        Hydrant2_ScreenPos = new Rect(Screen.width / 2 - HydrantOffset - Two_Texture.width, Screen.height / 2 - 20, 32.0f, 40.0f);
        Hydrant3_ScreenPos = new Rect(Screen.width / 2 - HydrantOffset - Three_Texture.width, Screen.height / 2 - 20, 28.0f, 40.0f);
        Hydrant4_ScreenPos = new Rect(Screen.width / 2 - HydrantOffset - Four_Texture.width, Screen.height / 2 - 20, 28.0f, 40.0f);
        Hydrant5_ScreenPos = new Rect(Screen.width / 2 - HydrantOffset - Five_Texture.width, Screen.height / 2 - 20, 28.0f, 40.0f);

        TotalHydrants.ScreenPosition = Total_ScreenPos;
        SlashMark.ScreenPosition = Slash_ScreenPos;
        HydrantsSmashed.ScreenPosition = HydrantsSmashed_ScreenPos;

        //Should load the appropriate sprites base on killed hydrants
        if (HydrantsDefeated == 1) {
            DestroyedHydrants.ScreenPosition = Hydrant1_ScreenPos;
        } else if (HydrantsDefeated == 2) {
            DestroyedHydrants.ScreenPosition = Hydrant2_ScreenPos;
        } else if (HydrantsDefeated == 3) {
            DestroyedHydrants.ScreenPosition = Hydrant3_ScreenPos;
        } else if (HydrantsDefeated == 4) {
            DestroyedHydrants.ScreenPosition = Hydrant4_ScreenPos;
        } else if (HydrantsDefeated == 5) {
            DestroyedHydrants.ScreenPosition = Hydrant5_ScreenPos;
        }
    }

    /// <summary>
    /// WAIT_FOR_MOVIE passes one vector twice to get its squared length.
    /// </summary>
    private float GetDotProduct(Vector3 a, Vector3 b)
    {
        return a.x * b.x + a.y * b.y + a.z * b.z;
    }
	
	/// <summary>
	/// Spawners are stopped first, then objects and triggers are reset, pickups returned, objects
	/// recreated and spawners restarted. Only after that are the HUD sprites removed, counters
	/// zeroed and the state sent to SECTOR_START. Takoda is moved rather than recreated, and
	/// PlayerTransported stays true, so SECTOR_START does not move the player again.
	/// </summary>
	public void ResetSector(){
		//-62.69, 2.58, -45.04
		if(Takoda != null)
			Takoda.transform.position = new Vector3(-62.69f, 2.58f, -45.04f);
		
		if(SectorFactorControllers != null){
			foreach(SpawnFactoryController FactoryController in SectorFactorControllers){
				FactoryController.StopAndClearSpawners(false);
			}
		}
		
        if(SectorFiveObjects)
            Destroy(SectorFiveObjects);
		
		if(SectorSpawnTriggers != null){
			foreach(SpawnTrigger Trigger in SectorSpawnTriggers){
				Trigger.ResetTrigger();
				// Every trigger is reset, and the one named SpawnTrigger5 is activated by hand
				// right after its reset.
				if(Trigger.name == "SpawnTrigger5")
					Trigger.ManualActivation();
			}
		}

        if(Game.PickupContainer != null){
            // Each child of the pickup container is handed back to PickupManager.
            foreach(Transform tr in Game.PickupContainer){
                PickupManager.ReturnItem(tr.gameObject);
            }
        }
		
		if(SectorFiveObjects != null){
			SectorFiveObjects = Instantiate(SectorInteractiveObjects) as GameObject;
			SectorFiveObjects.transform.parent = InteractiveObjectsContainer.transform;
		}
		
		if(SectorFactorControllers != null){
			foreach(SpawnFactoryController FactoryController in SectorFactorControllers){
				FactoryController.ResetSpawners(true);
				FactoryController.ActivateSpawners();
			}
		}
		
		StopCoroutine("RemoveHydrant");

        if(DestroyedHydrants != null)
            KZSpriteCollection.RemoveSprite(DestroyedHydrants);
        if(TotalHydrants != null)
            KZSpriteCollection.RemoveSprite(TotalHydrants);
        if(SlashMark != null)
            KZSpriteCollection.RemoveSprite(SlashMark);
        if(HydrantsSmashed != null)
            KZSpriteCollection.RemoveSprite(HydrantsSmashed);
			
		Game.moveArrowSystem.Hide();

        EnemiesDefeated = 0;
        EnemiesSpawned = 0;
		ResetStatics();
		CurrentState = SectorState.SECTOR_START;
	}

    /// <summary>
    /// Numbers 1 to 4 map to their fields; any other value, including 0, negatives and 6 or more,
    /// returns SewerSpawnerFive.
    /// </summary>
    public SpawnFactory GetSewerSpawner(int SpawnerNumber){
        SpawnFactory SewerSpawner;

        if(SpawnerNumber == 1){
            SewerSpawner = SewerSpawnerOne;
        }
        else if(SpawnerNumber == 2){
            SewerSpawner = SewerSpawnerTwo;
        }
        else if(SpawnerNumber == 3){
            SewerSpawner = SewerSpawnerThree;
        }
        else if(SpawnerNumber == 4){
            SewerSpawner = SewerSpawnerFour;
        }
        else{
            SewerSpawner = SewerSpawnerFive;
        }

        return SewerSpawner;
    }

	/// <summary>
	/// Clears the static hydrant state, which outlives any one instance.
	/// </summary>
	public void ResetStatics(){
        HydrantsDefeated = 0;
        SetHydrantRemoveTimer = false;
	}
}
