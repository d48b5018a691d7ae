/*
 * Runs the fourth sector as a polled state machine: teleport the player, grant the splash gloves
 * if missing, fight two counted waves, play the commander cutscene, then fight the commander.
 * AddEnemyDefeated feeds the wave counter only while MonitorEnemyDeath is set and flags the
 * commander only while MonitorCommanderDeath is set, so those flags decide which kills matter.
 * Process returns true once the commander is dead and the closing cutscene is spawned. ResetSector
 * clears enemies and spawners and restarts from the sector start or, during the boss phases, from
 * the commander intro.
 */
using UnityEngine;

public class Sector4 : ExtendedBehaviour {
	
	
	public enum SectorState{
		SECTOR_START = 0,
		ADD_SPLASHGLOVES,
		FIRSTWAVE,
		SECONDWAVE,
		COMMANDERINTRO,
		DONUT_HINT,
		COMMANDERBATTLE,
		SECTOR_COMPLETE
	}
		
	#region Public Fields
	/////////////////////
	
	public SpawnFactoryController 		SectorFactorController;
	public SpawnTrigger[] 				SectorSpawnTriggers;
	[HideInInspector] public int		EnemiesDefeated;
	[HideInInspector] public SectorState CurrentState;
	public int							FirstWaveCount		= 8;
	public int							SecondWaveCount		= 5;
	public GameObject					Sector4_Cutscene_1;
	public GameObject					Sector4_Cutscene_2;
	public GameObject					Sector4_Cutscene_3;
	public GameObject					Wave2_1;
	public GameObject					Wave2_2;
	public GameObject					CommanderWave_1;
	public GameObject					CommanderWave_2;
	public GameObject					CommanderHelp_1;
	public GameObject					CommanderHelp_2;
	public SpawnFactory					CommanderSpawner;
	public bool							MonitorCommanderDeath;
	public bool							MonitorEnemyDeath;
	
	#endregion
	////////////////////
	#region Private Fields
	/////////////////////
	
	private bool						CommanderDefeated;
	private bool						PlayerTransported;
	private float						SectorStartTime;
	
	#endregion
	////////////////////
	
	#region Public Functions
	////////////////////////
	public void Initialize(){
		// Process times the one-second teleport delay from SectorStartTime, so this must run
		// first.
		CurrentState = SectorState.SECTOR_START;
		SectorStartTime = Time.time;
	}
	
	public bool Process(){
		bool SectorComplete = false;
		switch(CurrentState){
		case SectorState.SECTOR_START:
			// The player is moved after one second even if a cinematic is still running; the block
			// below covers a cinematic that ends sooner, and PlayerTransported limits the teleport
			// to once.
			if (Time.time - SectorStartTime >= 1.0f && PlayerTransported == false){
				Game.player.CachedTransform.position = new Vector3(-87.03f, 1.0f, 28.09f);
				Game.player.GetComponent<AnimStateManager>().ForceState("idle", false);
				Game.player.GetComponent<AnimController>().basePosture = AnimController.eBasePosture.IDLE;
				Game.player.CachedTransform.localEulerAngles = new Vector3(0.0f, 180.5320f, 0.0f);
				Game.camera.ForceRotationChange(180.5320f);
				PlayerTransported = true;
			}
			if (!Game.cinematicPlaying){
				if (PlayerTransported == false){
					Game.player.CachedTransform.position = new Vector3(-87.03f, 1.0f, 28.09f);
					Game.player.GetComponent<AnimStateManager>().ForceState("idle", false);
					Game.player.GetComponent<AnimController>().basePosture = AnimController.eBasePosture.IDLE;
					Game.player.CachedTransform.localEulerAngles = new Vector3(0.0f, 180.5320f, 0.0f);
					Game.camera.ForceRotationChange(180.5320f);
					PlayerTransported = true;
				}
				// Enemy counting starts only here, so kills during the opening cinematic do not
				// count toward the first wave.
				MonitorEnemyDeath = true;
				GlobalRegistry.PlayerInvincible = false;
				if (Game.player.SplashGloves == null){
					CurrentState = SectorState.ADD_SPLASHGLOVES;
				}else{
					CurrentState = SectorState.FIRSTWAVE;
				}
			}
			
			break;
		case SectorState.ADD_SPLASHGLOVES:
			// As in Sector1, the flags must equal Below exactly, so the gloves are granted only
			// while the player touches ground and nothing else; the facing is then set again.
			if (Game.playerCC.collisionFlags == CollisionFlags.Below){
				WeaponSplashGloves.Init();
				NewWeaponDisplay.Activate(global::NewWeaponDisplay.Weapon.SPLASHGLOVES);
				CurrentState = SectorState.FIRSTWAVE;
				Game.player.CachedTransform.localEulerAngles = new Vector3(0.0f, 180.5320f, 0.0f);
			}
			break;
		case SectorState.FIRSTWAVE:
			// With the defaults, the eighth counted kill starts the second wave; after the reset
			// to zero, five more kills lead to the commander intro.
			if (EnemiesDefeated >= FirstWaveCount){
				MonoBehaviour.print("First Wave Completed");
				EnemiesDefeated = 0;
				Wave2_1.GetComponent<SpawnFactory>().Activate();	
				Wave2_2.GetComponent<SpawnFactory>().Activate();
				CurrentState = SectorState.SECONDWAVE;
			}
			break;
		case SectorState.SECONDWAVE:
			if (EnemiesDefeated >= SecondWaveCount){
				MonoBehaviour.print("Second Wave Completed");
				EnemiesDefeated = 0;
				CommanderIntro();
				CurrentState = SectorState.COMMANDERINTRO;
			}
			break;
		case SectorState.COMMANDERINTRO:
			// CommanderIntro sets cinematicPlaying when it spawns the cutscene, so this waits for
			// that cutscene to end; with no prefab the check can pass at once.
			if (!Game.cinematicPlaying){
				MonitorCommanderDeath = true;
				CommanderSpawner.Activate();
				MonoBehaviour.print("Commander Intro Completed!");
				CurrentState = SectorState.DONUT_HINT;
			}
			break;
		case SectorState.DONUT_HINT:
			//We display the deflect donuts hint, and then essentially wait to advance until the commander is defeated.
			HintDisplay.Display(HintDisplay.HintType.DEFLECT_DONUTS);
			CurrentState = SectorState.COMMANDERBATTLE;
			break;
		case SectorState.COMMANDERBATTLE:
			if (CommanderDefeated){
				//Kill off minions that are left.
				foreach (GameObject enemy in GameObject.FindGameObjectsWithTag("Enemy")){
					AIController controller = enemy.GetComponent<AIController>();
					if (controller != null){
						controller.Die();
					}
				}
				CurrentState = SectorState.SECTOR_COMPLETE;
			}
			break;
		case SectorState.SECTOR_COMPLETE:
			// The state does not change here, so each call spawns cutscene 3 if set, stops the
			// spawners and returns true.
			if (Sector4_Cutscene_3 != null){
				Instantiate(Sector4_Cutscene_3);
				Game.cinematicPlaying = true;
			}
			SectorFactorController.StopAndClearSpawners(true);
			SectorComplete = true;
			
			break;
		default:
			Debug.Log ("Initial state not set.  Setting Sector4 state to SECTOR_START.");
			CurrentState = SectorState.SECTOR_START;
			break;

		}
		return SectorComplete;
	}
	
	public void AddEnemyDefeated(SpawnFactory.EnemyType EnemyType){
		if (MonitorEnemyDeath){
			EnemiesDefeated++;
		}
		// A commander-type kill counts only after COMMANDERINTRO turns monitoring on.
		if (EnemyType == SpawnFactory.EnemyType.WelkCommander && MonitorCommanderDeath){
			CommanderDefeated = true;
		}
	}
	
	public void ResetSector(){
		if (SectorFactorController != null){ SectorFactorController.StopAndClearSpawners(true);}
		//** DESTORY OFF ALL ENEMIES
		GameObject[] enemies = GameObject.FindGameObjectsWithTag("Enemy");
		foreach (GameObject obj in enemies){ Destroy(obj); }
		
		if (Game.PickupContainer != null){
			foreach (Transform child in Game.PickupContainer){
				PickupManager.ReturnItem(child.gameObject);
			}
		}
		
		if (SectorFactorController != null){
			SectorFactorController.ResetSpawners(true);
			SectorFactorController.ActivateSpawners();
		}
		
		// The restarted state turns monitoring back on: SECTOR_START sets MonitorEnemyDeath and
		// COMMANDERINTRO sets MonitorCommanderDeath.
		MonitorCommanderDeath	= false;
		MonitorEnemyDeath		= false;
		//Reset everything except if their in the boss scene.
		
		if (CurrentState != SectorState.COMMANDERINTRO && 
			CurrentState != SectorState.DONUT_HINT && 
			CurrentState != SectorState.COMMANDERBATTLE){
			if (SectorSpawnTriggers != null){
				foreach (SpawnTrigger st in SectorSpawnTriggers){
					st.ResetTrigger();
					st.ManualActivation();
				}
			}
			EnemiesDefeated = 0;
			CurrentState = SectorState.SECTOR_START;
		}else{
			// Resuming here skips the waves; once no cinematic plays, commander monitoring is
			// re-enabled and CommanderSpawner is activated again.
			CurrentState = SectorState.COMMANDERINTRO;
		}
		ResetStatics();
	}
	
	public void ResetStatics(){
		
	}	
	
	#endregion
	////////////////////////
	
	
	#region Private Functions
	/////////////////////////
	
	private void CommanderIntro(){
		// Without a cutscene prefab, cinematicPlaying is left unchanged.
		if (Sector4_Cutscene_2 != null){
			Game.cinematicPlaying = true;
			Instantiate(Sector4_Cutscene_2);
		}
		
	}
	
	
	
	#endregion
	////////////////////////////
	
}
