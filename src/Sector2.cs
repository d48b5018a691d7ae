/*
 * Runs the second sector as a polled state machine in which the key is hidden in one of up to
 * three strongboxes. Initialize builds the sector's objects from a prefab, gathers the strongboxes
 * among its direct children and marks a random one as the key box. Process waits out any cinematic
 * and radio message, shows the strongbox hint, then waits for KeyCollected, which KeyPickup sets.
 * Once the key-found hint closes, Process tears the sector down, starts the closing movie and
 * returns true while that movie plays.
 */
using UnityEngine;
using System;

public class Sector2 : ExtendedBehaviour {
	public enum SectorState{
		SECTOR_START = 0,
		STRONGBOX_HINT,
		SET_KEY_STRONGBOX,
		COLLECT_KEY,
		WAIT_FOR_MOVIE,
		SECTOR_COMPLETE
	}
	
	public GameObject eventPrefab;
	public SpawnFactoryController[] SectorFactorControllers;
	public GameObject SectorInteractiveObjects;
	public SpawnTrigger[] SectorSpawnTriggers;
	
	private bool keyCollected;
	private int enemiesDefeated;
	private float SectorStartTime;
	private bool MoveArrowActivated;
	private int KeyBoxIndex;
	private GameObject InteractiveObjectsContainer;
	private GameObject SectorTwoObjects;
	private WelkStrongbox[] WelkStrongboxes;
	public SectorState CurrentState;
	private FullScreenMovie SectorCloseMovie;


	public bool KeyCollected{
		get{return keyCollected;}
		set{keyCollected = value;}
	}
	public void Initialize(){
		CurrentState = SectorState.SECTOR_START;
		
		InteractiveObjectsContainer = GameObject.Find("/Environment/InteractiveObjects");
		SectorTwoObjects = Instantiate(SectorInteractiveObjects) as GameObject;
		SectorTwoObjects.transform.parent = InteractiveObjectsContainer.transform;
		// Only the first three strongbox children are stored; any later ones are ignored.
		WelkStrongboxes = new WelkStrongbox[3];
		int i = 0;
		foreach (Transform child in SectorTwoObjects.transform){
			WelkStrongbox possibleStrongbox = child.GetComponent<WelkStrongbox>();
			if (possibleStrongbox != null){
				if (i < 3){
					WelkStrongboxes[i] = possibleStrongbox;
					i++;
				}
			}
		}
		// Random.Range with integers excludes the upper bound, so with three slots the index is 0,
		// 1 or 2.
		KeyBoxIndex = UnityEngine.Random.Range(0, WelkStrongboxes.Length);
		WelkStrongboxes[KeyBoxIndex].SetKeyBox();
		
	}
	
	public bool Process(){
		bool return_value = false;
		switch(CurrentState){
		case SectorState.SECTOR_START:
			if (!Game.cinematicPlaying && !ComMessage.messagePlaying){
				SectorStartTime = Time.time;
				CurrentState = SectorState.STRONGBOX_HINT;
			}
			break;
		case SectorState.STRONGBOX_HINT:
			if (!ComMessage.messagePlaying){
				HintDisplay.Display(HintDisplay.HintType.STRONGBOX);
				CurrentState = SectorState.COLLECT_KEY;
			}
			break;
		case SectorState.COLLECT_KEY:
			if (keyCollected){
				// Invincibility stays on after the key is found; Sector4's start state sets it
				// back to false.
				GlobalRegistry.PlayerInvincible = true;
				HintDisplay.Display(HintDisplay.HintType.KEY_FOUND);
				CurrentState = SectorState.WAIT_FOR_MOVIE;
			}else{
				// MoveArrowActivated limits this to one activation; for example, with
				// SectorStartTime at 10 seconds, the arrow appears on the first call after 70
				// seconds.
				if (!MoveArrowActivated && Time.time - SectorStartTime > 60.0f){
					if (WelkStrongboxes[KeyBoxIndex] != null){
						MoveArrowDisplay.SectorTwoWaypoint = WelkStrongboxes[KeyBoxIndex].gameObject;
						Game.moveArrowSystem.Display();
						MoveArrowActivated = true;
					}
				}
			}
			break;
		case SectorState.WAIT_FOR_MOVIE:
			// Teardown waits until the key-found hint is no longer displayed, then stops spawners,
			// removes the sector objects and hides the arrow.
			if (!HintDisplay.HintDisplayed){
				foreach (SpawnFactoryController factorController in SectorFactorControllers){
					factorController.StopAndClearSpawners(true);
				}
				//Kill the sector level objects
				Destroy(SectorTwoObjects);
				Game.moveArrowSystem.Hide();
				
				//instantiate movie
				if (eventPrefab != null){
					GameObject movie = Instantiate(eventPrefab) as GameObject;
					SectorCloseMovie = movie.GetComponent<FullScreenMovie>();
					Game.cinematicPlaying = true;
					
				}
				CurrentState = SectorState.SECTOR_COMPLETE;
			}
			break;
		case SectorState.SECTOR_COMPLETE:
			// The state does not change here, so Show runs and true is returned on every call
			// while the movie plays.
			if (SectorCloseMovie.isPlaying){
				string msg = "Everyone be on alert. There have been sightings of the Welk Guard Elite near City Hall.";
				if (Game.cinematicComUnit != null){
					Game.cinematicComUnit.Show(5.0f, 23.5f, msg, ComMessage.MessageSource.PHONES);
				}
				return_value = true;
			}
			break;
		default:
			Debug.Log ("Initial state not set.  Setting Sector2 state to SECTOR_START.");
			CurrentState = SectorState.SECTOR_START;
			break;
			
		}
		return return_value;
	}
	
	public void AddEnemyDefeated(SpawnFactory.EnemyType enemyType){
		enemiesDefeated++;
	}
	
	public void AddEnemySpawned(GameObject enemy, SpawnFactory.EnemyType enemyType){
	}
	
	public void ResetSector(){
		// These fixed spots go to up to three friendly characters other than the main character,
		// in the order FindGameObjectsWithTag returns them.
		Vector3[] kzStartPositions ={	new Vector3(-6.636409f, -1.156689f, 78.73698f),
										new Vector3(-7.703037f, -0.9825004f, 72.66357f),
										new Vector3(-8.6451f,	-1.356193f,	67.29943f)
										};
		int i = 0;
		GameObject[] friendlies = GameObject.FindGameObjectsWithTag("Friendly");
		foreach (GameObject friend in friendlies){
			if ((i < 3) && (friend.GetComponent<KZMainCharacter>() == null)){
				friend.transform.position = kzStartPositions[i];
				i++;
			}
		}
		
		if (SectorFactorControllers != null){
			foreach (SpawnFactoryController factorController in SectorFactorControllers){
				factorController.StopAndClearSpawners(false);
			}
		}
		if (SectorTwoObjects != null) Destroy(SectorTwoObjects);
		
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
		
		// Any child of the Game.sector2 object that holds a KeyPickup in its hierarchy is
		// destroyed, so no key object from before the reset remains there.
		if (Game.sector2.transform != null){
			foreach (Transform child in Game.sector2.transform){
				if (child.GetComponentInChildren<KeyPickup>() != null){
					Destroy(child.gameObject);
				}
			}
		}
			
		if (SectorTwoObjects != null){
			SectorTwoObjects = Instantiate(SectorInteractiveObjects) as GameObject;
			SectorTwoObjects.transform.parent = InteractiveObjectsContainer.transform;
			if (SectorTwoObjects.transform != null){
				int boxCount = 0;
				// Refills the array created in Initialize with the new copy's strongboxes, up to
				// three.
				foreach (Transform child in SectorTwoObjects.transform){
					WelkStrongbox possibleStrongbox = child.GetComponent<WelkStrongbox>();
					if (possibleStrongbox != null){
						if (boxCount < 3){
							WelkStrongboxes[boxCount] = possibleStrongbox;
							boxCount++;
						}
					}
				}
			}
		}
		
		if (WelkStrongboxes != null){
			// A new key box is drawn on each reset, so the key may end up in a different
			// strongbox.
			KeyBoxIndex = UnityEngine.Random.Range(0, WelkStrongboxes.Length);
			WelkStrongboxes[KeyBoxIndex].SetKeyBox();
		}
		
		if (SectorFactorControllers != null){
			foreach (SpawnFactoryController factorController in SectorFactorControllers){
				factorController.ResetSpawners(true);
				factorController.ActivateSpawners();
			}
		}
		
		Game.moveArrowSystem.Hide();
		
		// Unlike Sector1 and Sector4, every field here is reset and the flow restarts at
		// SECTOR_START whatever state it was in.
		SectorStartTime = Time.time;
		MoveArrowActivated = false;
		keyCollected = false;
		enemiesDefeated = 0;
		CurrentState = SectorState.SECTOR_START;
		ResetStatics();
	}
	
	public void ResetStatics(){
		
	}	
	
}
