/*
 * Runs the first sector as a polled state machine: Initialize records the gate position and start
 * time, then Process is called repeatedly and returns true once the closing movie is playing. The
 * flow passes through an opening hint, a command radio message, a kill quota counted by
 * AddEnemyDefeated, and a weapon grant that arms the invisible wall and slides the exit gate open.
 * It ends with the exit trigger that outside code reports through exitWallTriggered. ResetSector
 * rebuilds objects and spawners and restarts the flow unless the sector is already complete.
 */
using UnityEngine;
using System;

public class Sector1 : ExtendedBehaviour {
	/// <summary>
	/// Declaration order is not run order; Process goes SECTOR_START, PLAY_COM_DIALOGUE,
	/// WAIT_FOR_COM, DEFEAT_ENEMIES, ADD_GAKBLASTER, WAIT_FOR_EXIT, SECTOR_COMPLETE.
	/// </summary>
	public enum SectorState{
		SECTOR_START = 0,
		DEFEAT_ENEMIES,
		WAIT_FOR_COM,
		ADD_GAKBLASTER,
		PLAY_COM_DIALOGUE,
		WAIT_FOR_EXIT,
		SECTOR_COMPLETE
	}
	/// <summary>
	/// Set from outside this class; WAIT_FOR_EXIT polls it to start the closing event.
	/// </summary>
	[HideInInspector] public bool	exitWallTriggered;
	public int 					enemiesToDefeat = 10;
	public GameObject 			gakBlaster;
	public InvisibleWall		invisibleWall;
	public GameObject 			sectorOpenEventPrefab;
	public GameObject 			sectorCloseEventPrefab;
	public GameObject			SectorInteractiveObjects;
	public SpawnFactoryController SectorFactorController;
	public SpawnTrigger[]		SectorSpawnTriggers;
	public GameObject			GameHintTrigger;
	public GameObject			ExitGate;
	public AudioClip			fonesComMessage;
	public AudioClip			wedgeComMessage;

	private int 				EnemiesDefeated;
	public SectorState 			CurrentState;
	private AIController 		chosen;
	private Vector3 			gateStartPosition;
	private bool				openGate;
	private GameObject			InteractiveObjectsContainer;
	private GameObject			SectorOneObjects;
	private float				SectorStartTime;
	private FullScreenMovie		SectorCloseMovie;
	
	public void Initialize(){
		CurrentState = SectorState.SECTOR_START;
		exitWallTriggered = false;
		// Kept so WAIT_FOR_EXIT can measure how far the gate has slid from here.
		gateStartPosition = ExitGate.transform.position;
		InteractiveObjectsContainer = GameObject.Find("/Environment/InteractiveObjects");
		SectorOneObjects = GameObject.Find("/Environment/InteractiveObjects/Sector1");
		SectorStartTime = Time.time;
		audio.Play();
	}
	
	public bool Process(){
		bool SectorComplete = false;
		switch(CurrentState){
		case SectorState.SECTOR_START:
			// Waits for the loading screen to close and for at least two seconds since Initialize
			// before the opening hint appears.
			if (!Game.loadingScreenActive && Time.time - SectorStartTime >= 2.0f){
				HintDisplay.Display(HintDisplay.HintType.OPENING_TEXT);
				CurrentState = SectorState.PLAY_COM_DIALOGUE;
			}
			break;
		case SectorState.PLAY_COM_DIALOGUE:
			if (!HintDisplay.HintDisplayed){
				string ComMess = "Calling all troops.  This is Fones at Underground command.  We've got heavy muck activity up ahead.  Stick together and clobber as many dirtheads as you can.";
				Game.comSystem.Show(10.0f, ComMess, fonesComMessage, ComMessage.MessageSource.PHONES);
				CurrentState = SectorState.WAIT_FOR_COM;
			}
			break;
		case SectorState.WAIT_FOR_COM:
			if (!ComMessage.messagePlaying){
				Game.okToPlayTutorial = true;
				CurrentState = SectorState.DEFEAT_ENEMIES;
			}
			break;
		case SectorState.DEFEAT_ENEMIES:
			if (EnemiesDefeated >= enemiesToDefeat){
				CurrentState = SectorState.ADD_GAKBLASTER;
			}
			break;
		case SectorState.ADD_GAKBLASTER:
			// The flags must equal Below exactly, so the weapon is granted only while the player
			// stands on ground with no side or top contact.
			if (Game.playerCC.collisionFlags == CollisionFlags.Below){
				WeaponGakBlaster.Init ();
				NewWeaponDisplay.Activate(global::NewWeaponDisplay.Weapon.GAKBLASTER);
				invisibleWall.SetTrigger(true);
                Destroy(GameHintTrigger);
				openGate = true;
				CurrentState = SectorState.WAIT_FOR_EXIT;
				
			}
			break;
		case SectorState.WAIT_FOR_EXIT:
			if (openGate){
				// The gate moves back along its forward axis at one unit per second until it is
				// 4.5 units from its start, so the slide takes about 4.5 seconds.
				if (Vector3.Distance(gateStartPosition, ExitGate.transform.position) < 4.5f){
					ExitGate.transform.position = ExitGate.transform.position - ExitGate.transform.forward * Time.deltaTime; 
				}else{
					openGate = false;
				}
			}
			
			if (exitWallTriggered){
				GameObject SectorCloseEvent = Instantiate(sectorCloseEventPrefab) as GameObject;
				SectorCloseMovie = SectorCloseEvent.GetComponent<FullScreenMovie>();
				Game.cinematicPlaying = true;
                Destroy(GameHintTrigger);
				CurrentState = SectorState.SECTOR_COMPLETE;

			}
			break;
			
		case SectorState.SECTOR_COMPLETE:
			// The state does not change here, so Show is called and true is returned on every call
			// while the close movie plays.
			if (SectorCloseMovie.isPlaying){
					string msg = "Bad news. Roland got caught by the Welk Guard.";
					if (Game.cinematicComUnit != null){
						Game.cinematicComUnit.Show(5.0f, 2.0f, msg, ComMessage.MessageSource.WEDGE);
					}
				SectorComplete = true;
			}
			break;
		default:
			Debug.Log ("Initial state not set.  Setting Sector1 state to SECTOR_START.");
			CurrentState = SectorState.SECTOR_START;
			break;

		}
		return SectorComplete;
	}
	
	/// <summary>
	/// Every defeat counts regardless of type; DEFEAT_ENEMIES compares the total with
	/// enemiesToDefeat, 10 by default.
	/// </summary>
	public void AddEnemyDefeated(SpawnFactory.EnemyType enemyType){
		EnemiesDefeated++;
	}
	
	public void AddEnemySpawned(GameObject enemy, SpawnFactory.EnemyType enemyType){
	}
	
	public void ResetSector(){
		
		if (SectorFactorController != null){ SectorFactorController.StopAndClearSpawners(true);}
		
		if (SectorOneObjects != null) Destroy(SectorOneObjects);
		
		if (SectorSpawnTriggers != null){
			foreach (SpawnTrigger st in SectorSpawnTriggers){
				st.ResetTrigger();
			}
		}
		
		if (Game.PickupContainer != null){
			foreach (Transform child in Game.PickupContainer){
				PickupManager.ReturnItem(child.gameObject);
			}
		}
		
		if (SectorOneObjects != null){
			// A fresh copy of the prefab replaces the destroyed one and is parented under the
			// container found in Initialize.
			SectorOneObjects = Instantiate(SectorInteractiveObjects) as GameObject;
			SectorOneObjects.transform.parent = InteractiveObjectsContainer.transform;
		}
		
		if (SectorFactorController != null){
			SectorFactorController.ResetSpawners(true);
			SectorFactorController.ActivateSpawners();
		}
		
		//Reset everything except the Dialogue messages playing, do not want to cut someone off that was in mid
		//reset sector 1
		if (CurrentState != SectorState.SECTOR_COMPLETE){
			EnemiesDefeated = 0;
			Game.okToPlayTutorial = false;
			CurrentState = SectorState.SECTOR_START;
		}
		ResetStatics();
	}
	
	public void ResetStatics(){
		
	}
}
