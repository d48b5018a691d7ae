using System.Collections.Generic;
using System.Collections;
using UnityEngine;

/// <summary>
/// Spawns one character at a time, walks it to the nearest "SpawnerWaypoint", then hands it to its
/// AIController; a spawn needs both this factory's limits and the controller's to pass.
/// </summary>
public class SpawnFactory : ExtendedBehaviour
{
	// Reference to factory controller.
	public SpawnFactoryController factoryController;

	// Total enemies to spawn with this factory.
	public int maxAmount;
	// Max active enemies of type spawned.
	public int maxActive;
	// Spawn source - point where AI will spawn.
	public Transform spawnSourceObject;
	// Type of spawn source.
	public SpawnSource spawnSource;
	// Enemy Type.
	public EnemyType enemyType;
	// Cooldown between spawns.
	public float timeBetweenSpawns;
	// Waypoints where to send AI.
	public GameObject[] RoamingWaypoints;
	// Color to change waypoints.
	public WaypointColors waypointColor;
	// Debug mode.
	public bool debug;
	// In debug mode.
	public bool inDebug;
	// Array size for choosing enemy types.
	public int arraySize;
	// SpawnFactory object.
	public GameObject SpawnFactoryObject;
	// Game object
	public GameObject game;
	// Should spawner automatically activate itself.
	public bool autoActivate;
	// Should enemies be aggressive.
	public bool aggressiveAI;

	// True if factory is activated.
	private bool factoryActivated;
	// Time of last spawn, to check against timeBetweenSpawns.
	private float lastSpawnTime;
	// Total number of enemies spawned.
	private int totalSpawned;
	// Animation is in progress.
	private bool animationPlaying;
	// Spawn Animation is playing
	private bool spawnAnimationPlaying;
	// Muck Man is spawning.
	private bool muckmanSpawning;
	// Currently spawned enemy.
	private GameObject currentMuckmanSpawn;
	// Running speed of current enemy.
	private float runSpeed;
	// Objects spawned by this factory.
	private List<GameObject> objectList;
	// Waypoint on which to spawn.
	private GameObject initialWaypoint;
	// Tag which is being used to spawn.
	private string spawnTag;
	// Spawn threshold.
	private float SpawnAIThreshold;
	// Characters object
	GameObject CharacterContainer;

	// RandomWaypoints converted to vector3.
	private Vector3[] RoamingWaypointsV3;

	// Stop spawning
	private bool haltSpawning;
	public bool HaltSpawning 
	{
		get { return haltSpawning; }
		set { haltSpawning = value; }
	}
	public bool FactoryActivated
	{
		get { return factoryActivated; }
	}
	// Use this for initialization
	private void Start() 
	{
		spawnTag = GetSpawnTag();

		FindClosestWaypoint();
		objectList = new List<GameObject>();
		// Backdating by the cooldown lets the first spawn happen as soon as the factory is active
		// instead of waiting one full timeBetweenSpawns.
		lastSpawnTime = Time.time - timeBetweenSpawns;

		// Set spawn threshold.
		if(spawnSource == SpawnSource.Roof)
			SpawnAIThreshold = 2.5f;
		else
			SpawnAIThreshold = 1.0f;

		// Check to see if spawn factory should be activated automatically.
		if(autoActivate)
			Activate();

		// Get global characters object.
		CharacterContainer = GameObject.Find("Characters");

		// Convert roaming waypoints to vector3.
		RoamingWaypointsV3 = new Vector3[RoamingWaypoints.Length];
		// A null entry in RoamingWaypoints throws here, although the colour and mesh helpers skip
		// nulls.
		for(int i = 0;i < RoamingWaypoints.Length;i++)
			RoamingWaypointsV3[i] = RoamingWaypoints[i].transform.position;
		
		if(spawnSourceObject != null)
		{
			// Adjust SpawnFactory rotation based on spawn source.
			float adjust = 0.0f;
			
			switch(spawnSource)
			{
				case SpawnSource.WelkVan:
					// 180.0 degrees
					adjust = 180.0f;
					break;
					
				case SpawnSource.Sewer:
					// 237.0466 degrees
					adjust = 237.0466f;
					break;
			}

			// Faces the factory along the spawn source's yaw plus a per-source offset, so spawned
			// characters leave the van or sewer facing outward.
			transform.localRotation = Quaternion.Euler(0.0f, spawnSourceObject.localRotation.eulerAngles.y + adjust, 0.0f);
		}
	}
	
	// Update.
	private void Update() 
	{
		// Pruning runs even while inactive so destroyed characters are still reported as defeated
		// and stop counting against maxActive.
		RefreshList();

		if(factoryActivated)
		{
			// Play idle animation;
			if(animationPlaying == false && spawnSource != SpawnSource.None && spawnSource != SpawnSource.Roof)
			{
				string animationclip = GetAnimationClip(AnimationClip.Idle);
				if(animationclip.Length > 0)			PlayAnimation(animationclip);
			}
			
			// While a spawn is in progress, no new spawn starts; the current one is first animated
			// and then walked to its waypoint frame by frame.
			if(muckmanSpawning)
			{
				if(!spawnAnimationPlaying)
				{
					if(currentMuckmanSpawn!=null)
					{
						currentMuckmanSpawn.animation.Play("run");
						Run();
					}
					else
					{
						// The spawn was destroyed before reaching its waypoint, so the slot is
						// released.
						muckmanSpawning = false;
					}
				}
				else
				{
					PlaySpawnAnimation();	
				}
			}
			else
			{   
				// Deactivate spawner if no spawns are left.
				if(totalSpawned >= maxAmount && factoryActivated)
				{
					// Returning here keeps any spawn from happening; the coroutine is started
					// again every frame until Deactivate clears factoryActivated, and the repeated
					// Deactivate calls do nothing once it is off.
					StartCoroutine(DelayedDeactivate(3.0f));
					return;
				}
				
				// Without a closest waypoint the spawn would have no target to run to, so nothing
				// is spawned.
				if (SpawnCheck() && initialWaypoint != null)
				{
					// Create AI
					currentMuckmanSpawn = Instantiate(factoryController.GetSpawnObject(enemyType), transform.position, transform.rotation) as GameObject;
					currentMuckmanSpawn.tag = spawnTag;
					if(CharacterContainer)
					{
						currentMuckmanSpawn.transform.parent = CharacterContainer.transform;
					}
					
					// Keep track of number of enemies.
					objectList.Add(currentMuckmanSpawn);
					
					// Notify Game obj of new enemy.
					factoryController.Game.GetComponent<Game>().EnemySpawned(currentMuckmanSpawn, enemyType);
					
					// Notify FactController of active monster.
					factoryController.ObjectSpawned(currentMuckmanSpawn);
					
					// Get AI inforamtion
					AIController ai = currentMuckmanSpawn.GetComponent<AIController>();
					// REMOTE plus invulnerability keeps the AI from acting or dying while this
					// factory drives it out of the spawn source; Run restores both on arrival.
					ai.SetActionState(AIController.ActionStates.REMOTE);
					ai.RoamingWaypoints = RoamingWaypointsV3;
					ai.Invulnerable = true;
					ai.ImmuneToDamage = true;
					
					// Should AI be aggressive.
					if(aggressiveAI)
					{
						ai.RedCrystalDropCount = 0;	// No crystals.
						ai.AggroRange = 2000.0f;	// Should aggro everything in vicinity.
						ai.HitByPlayer = true;		// Has the player hit this AI.
					}
					
					// Get speed.
					runSpeed = ai.Speed;
					
					// Increment total number of spawns so far.
					totalSpawned++;
					
					// Save the time for cooldown checks.
					lastSpawnTime = Time.time;
					// Setting this before the animation branch makes the next Update either wait
					// for the spawn animation or start running.
					muckmanSpawning = true;
					
					if((spawnSource == SpawnSource.Sewer || spawnSource == SpawnSource.WelkVan)
						&& (enemyType == EnemyType.Guard || enemyType == EnemyType.GuardElite || enemyType == EnemyType.SludgeSlinger))
					{	
						// Start animation after length of spawn animation.
						StartCoroutine(WaitForSpawnObjectAnimation( currentMuckmanSpawn.animation["spawn"].length ));
						
						// Play spawn animation of the object.
						PlaySpawnAnimation();
					}
					else
					{
						// Stop animation.
						currentMuckmanSpawn.animation.Stop();
					}
				}
			}
		}
	}
	
	/// <summary>
	/// All conditions must hold: controller capacity and delay, per-factory active cap, cooldown,
	/// no door animation, no spawn in progress, and neither local nor global halt.
	/// </summary>
	private bool SpawnCheck()
	{
		bool respawn = true;
		
		if(!factoryController.SpawnCheck())
		{
			respawn = false;
		}
		
		if(objectList.Count >= maxActive)
		{
			respawn = false;
		}
		
		if(animationPlaying)
		{
			respawn = false;
		}
		
		if((Time.time - lastSpawnTime) < timeBetweenSpawns)
		{
			respawn = false;
		}
		
		if(muckmanSpawning)
		{
			respawn = false;
		}
		
		if(haltSpawning)
		{
			respawn = false;	
		}
		
		if(Game.haltSpawning)
		{
			respawn = false;
		}
		
		return respawn;
	}
	
	/// <summary>
	/// Moves the current spawn straight toward initialWaypoint at the AI's own speed; within
	/// SpawnAIThreshold (2.5 for roofs, 1.0 otherwise) it switches the AI to IDLE and ends the
	/// spawn.
	/// </summary>
	private void Run()
	{	
		Vector3 direction = new Vector3();
		Vector3 currentPosition = currentMuckmanSpawn.transform.position;
		Vector3 targetPosition = initialWaypoint.transform.position;
		
		float dist = Vector3.Distance(currentPosition, targetPosition);

		if(dist > SpawnAIThreshold)
		{
			direction = targetPosition - currentPosition;
			direction.Normalize();
			
			// Normalize target position to the Y position of the character.
			Vector3 lookAtPos = targetPosition;
			// Flattening the target's height keeps LookAt from tilting the character up or down.
			lookAtPos.y = currentPosition.y;
			
			currentMuckmanSpawn.transform.LookAt(lookAtPos);
			currentMuckmanSpawn.GetComponent<CharacterController>().Move(direction * runSpeed * Time.deltaTime);
		}
		else
		{
			muckmanSpawning = false;
			
			// Set the controller to activate the AI.
			AIController ai = currentMuckmanSpawn.GetComponent<AIController>();
			ai.SetActionState(AIController.ActionStates.IDLE);
			ai.Invulnerable = false;
			ai.ImmuneToDamage = false;
		}
	}
	
	/// <summary>
	/// Returns the clip length so callers can wait for it; the clip must exist on spawnSourceObject
	/// or the indexer throws.
	/// </summary>
	private float PlayAnimation(string AnimationName)
	{	
		Animation anim = spawnSourceObject.animation;
		anim.Play(AnimationName, PlayMode.StopAll);
		
		return anim[AnimationName].length;
	}
	
	/// <summary>
	/// Returns an empty string where a source has no clip for the request, e.g. Sewer and Door have
	/// no Idle, which callers test for.
	/// </summary>
	private string GetAnimationClip(AnimationClip ac)
	{
		string AnimationName = string.Empty;
		
		switch(spawnSource)
		{
		case SpawnSource.Sewer:
			if(ac == AnimationClip.End)
				AnimationName = "Close";
			else if(ac == AnimationClip.Start)
				AnimationName = "Open";
			break;
		case SpawnSource.Door:
			if(ac == AnimationClip.End)
				AnimationName = "close";
			else if(ac == AnimationClip.Start)
				AnimationName = "open";
			break;
		case SpawnSource.Roof:
			if(ac == AnimationClip.End)
				AnimationName = "RoofAnimationEnd";
			else if(ac == AnimationClip.Idle)
				AnimationName = "RoofAnimationIdle";
			else if(ac == AnimationClip.Start)
				AnimationName = "RoofAnimationStart";
			break;
		case SpawnSource.WelkVan:
			if(ac == AnimationClip.End)
				AnimationName = "Close";
			else if(ac == AnimationClip.Idle)
				AnimationName = "OpenIdle";
			else if(ac == AnimationClip.Start)
				AnimationName = "Open";
			break;
		default:
			break;
		}
		
		return AnimationName;
	}
	
	private void PlaySpawnAnimation()
	{
		if(spawnSource != SpawnSource.None && spawnSource != SpawnSource.Roof)
		{
			switch(enemyType)
			{
				case EnemyType.Guard:
				case EnemyType.GuardElite:
					
					// Guard has spawn animation.
					AnimStateManager asmGuard = currentMuckmanSpawn.GetComponent<AnimStateManager>();
					if(asmGuard != null)	asmGuard.ForceState("spawn", false);
					
					// Start spawnAnimation.
					spawnAnimationPlaying = true;
					break;
				case EnemyType.SludgeSlinger:
					
					// Guard has spawn animation.
					AnimStateManager asmSludgeSlinger = currentMuckmanSpawn.GetComponent<AnimStateManager>();
					if(asmSludgeSlinger != null)	asmSludgeSlinger.ForceState("spawn", false);
					
					// Start spawnAnimation.
					spawnAnimationPlaying = true;
					break;
				default:
					break;
			}
		}
	}
	
	private IEnumerator WaitForSpawnObjectAnimation(float length)
	{
		yield return new WaitForSeconds(length);
		
		if(currentMuckmanSpawn != null)
			currentMuckmanSpawn.GetComponent<AIController>().AC.basePosture = AnimController.eBasePosture.IDLE;
		spawnAnimationPlaying = false;
	}
	
	/// <summary>
	/// Nulls are gathered first because removing from the list while enumerating it would throw.
	/// </summary>
	private void RefreshList()
	{
		List<GameObject> tempList = new List<GameObject>();
		
		// Add all null objects into temporary list to prune later.
		foreach(GameObject obj in objectList)
		if(obj == null)
			tempList.Add(obj);
		
		// Now remove them from the main object list.
		foreach(GameObject obj in tempList)
		{
			objectList.Remove(obj);
			// Every pruned entry is reported once as a defeat of this factory's enemyType.
			factoryController.Game.GetComponent<Game>().EnemyDefeated(enemyType);
		}
	}
	
	private void AdjustScale(GameObject spawnedObject)
	{
		Vector3 scale = currentMuckmanSpawn.transform.localScale;
		
		// The int overload returns -20 to 19, so a scale of 1.0 becomes between 0.8 and 1.19.
		float percent = Random.Range(-20, 20);
		Vector3 scaleAdjust = new Vector3(scale.x * percent * 0.01f, scale.y * percent * 0.01f, scale.z * percent * 0.01f);
		
		currentMuckmanSpawn.transform.localScale = scale + scaleAdjust;
	}
	
	/// <summary>
	/// If no tagged waypoint exists, the factory itself becomes the waypoint.
	/// </summary>
	private void FindClosestWaypoint()
	{
		GameObject waypoint = this.gameObject;
		
		// Find waypoints.
		float shortestDist = float.MaxValue;
		GameObject[] waypointArray = GameObject.FindGameObjectsWithTag("SpawnerWaypoint");
		
		// Locate closest waypoint.
		foreach(GameObject cw in waypointArray)
		{
			Vector3 difference = transform.position - cw.transform.position;
			float sqrDistance = (difference.x * difference.x) + (difference.y * difference.y) + (difference.z * difference.z);
			
			// Squared distances are compared with the squared best distance, so only one square
			// root per improvement is needed.
			if(sqrDistance < (shortestDist * shortestDist))
			{
				shortestDist = Mathf.Sqrt(sqrDistance);
				waypoint = cw;
			}
		}
		
		// Set waypoint.
		initialWaypoint = waypoint;
	}
	
	private string GetSpawnTag()
	{
		string newSpawnTag = string.Empty;
		
		switch(enemyType)
		{
		case EnemyType.Jessie:
		case EnemyType.Roland:
		case EnemyType.Takoda:
		case EnemyType.UnderGroundSoldier:
			newSpawnTag = "Friendly";
			break;
		case EnemyType.Citizen:
			newSpawnTag = "Neutral";
			break;
		default:
			newSpawnTag = "Enemy";
			break;
		}
		
		return newSpawnTag;
	}
	
	/// <summary>
	/// Returns false if already active or mid-animation; with a door, sewer or van, activation also
	/// fails if it has no Start clip.
	/// </summary>
	public bool Activate()
	{
		bool activated = false;
		
		if(factoryActivated == false && !animationPlaying)
		{
			if(spawnSource != SpawnSource.None && spawnSource != SpawnSource.Roof)
			{
				string animation = GetAnimationClip(AnimationClip.Start);
				
				if(animation.Length > 0)
				{
					// Play animation to acknowledge spawn activation.
					float animationClipLength = PlayAnimation(animation);
					
					// Set factoryActivated to true;
					factoryActivated = true;
				
					// Activation was successful.
					activated = true;
					
					// Note: Animation is being played.
					animationPlaying = true;
					
					// Wait for animation to finish.
					StartCoroutine(WaitForAnimation(animationClipLength));
				}
			}
			else
			{
				// Set factoryActivated to true;
				factoryActivated = true;
				
				// Activation was successful.
				activated = true;
				// no animation played
			}
		}
		
		return activated;
	}
	
	/// <summary>
	/// Deactivation is refused while an open or close animation is playing, so the delayed call may
	/// need to retry.
	/// </summary>
	public bool Deactivate()
	{
		bool deactivated = false;
		
		if(factoryActivated == true && !animationPlaying)
		{
			if(spawnSource != SpawnSource.None && spawnSource != SpawnSource.Roof)
			{
				string animation = GetAnimationClip(AnimationClip.End);
				
				if(animation.Length > 0)
				{
				
					// Play animation to acknowledge spawn deactivation.
					float animationClipLength = PlayAnimation(animation);
					
					// Set factoryActivated to false;
					factoryActivated = false;
				
					// Deactivation was successful.
					deactivated = true;
					
					// Note: Animation is being played.
					animationPlaying = true;
					
					// Stop Spawn.
					muckmanSpawning = false;
				
					// Wait for animation to finish.
					StartCoroutine(WaitForAnimation(animationClipLength));
				}
			}
			else
			{
				// Set factoryActivated to false;
				factoryActivated = false;
				
				// Deactivation was successful.
				deactivated = true;
				// no animation played
			}
		}
		
		return deactivated;
	}
	
	private IEnumerator DelayedDeactivate(float length)
	{
		yield return new WaitForSeconds(length);
		Deactivate();
	}
	
	public void ResetSpawnCount()
	{
		totalSpawned = 0;
	}
	
	public void ClearSpawnList()
	{
		objectList.Clear();
	}
	
	public void SetWaypointColor(GameObject waypoint)
	{
		// Set variables.
		MeshRenderer waypointMesh = waypoint.GetComponentInChildren<MeshRenderer>();
		
		// Set waypoint color.
		if(waypointMesh != null)
		{			
			switch(waypointColor)
			{
			case WaypointColors.RED:
				// Color takes 0-1 components, so values above 1 exceed the normal range.
				waypointMesh.material.color = new Color(255, 0, 0);
				break;
			case WaypointColors.GREEN:
				waypointMesh.material.color = new Color(0, 255, 0);
				break;
			case WaypointColors.YELLOW:
				waypointMesh.material.color = new Color(255, 255, 0);
				break;
			case WaypointColors.VIOLET:
				waypointMesh.material.color = new Color(128/255f, 0, 128/255f);
				break;
			case WaypointColors.ORANGE:
				waypointMesh.material.color = new Color(1, 165/255f, 0);
				break;
			case WaypointColors.BLUE:
				waypointMesh.material.color = new Color(0, 0, 255);
				break;
			case WaypointColors.BROWN:
				waypointMesh.material.color = new Color(92/255f, 64/255f, 51/255f);
				break;
			default:
				break;
			}
		}
	}
	
	public void SetAllWaypointColor()
	{
		// Set variables;
		foreach(GameObject waypoint in RoamingWaypoints)
		{
			if(waypoint == null)	continue;
			else					SetWaypointColor(waypoint);
		}
	}
	
	public void SetAllWaypointMeshState(bool state)
	{
		foreach(GameObject waypoint in RoamingWaypoints)
			if(waypoint != null)	SetWaypointMeshState(waypoint, state);
	}
	
	public void SetWaypointMeshState(GameObject waypoint, bool state)
	{
		// Set variables.
		MeshRenderer waypointMesh = waypoint.GetComponentInChildren<MeshRenderer>();
		
		// Set waypoint mesh rendering state.
		if(waypointMesh != null)
		{
			if(state)
				waypointMesh.enabled = true;
			else
				waypointMesh.enabled = false;
		}
	}
	
	public void SetSpawnFactoryObjectColor()
	{
		// Set variables
		MeshRenderer SpawnFactObjMesh = SpawnFactoryObject.GetComponent<MeshRenderer>();
		
		// Set waypoint color.
		if(SpawnFactObjMesh != null)
		{			
			switch(waypointColor)
			{
			case WaypointColors.RED:
				SpawnFactObjMesh.material.color = new Color(255, 0, 0);
				break;
			case WaypointColors.GREEN:
				SpawnFactObjMesh.material.color = new Color(0, 255, 0);
				break;
			case WaypointColors.YELLOW:
				SpawnFactObjMesh.material.color = new Color(255, 255, 0);
				break;
			case WaypointColors.VIOLET:
				SpawnFactObjMesh.material.color = new Color(128/255f, 0, 128/255f);
				break;
			case WaypointColors.ORANGE:
				SpawnFactObjMesh.material.color = new Color(1, 165/255f, 0);
				break;
			case WaypointColors.BLUE:
				SpawnFactObjMesh.material.color = new Color(0, 0, 255);
				break;
			case WaypointColors.BROWN:
				SpawnFactObjMesh.material.color = new Color(92/255f, 64/255f, 51/255f);
				break;
			default:
				break;
			}
		}
	}
	
	public void SetSpawnFactoryObjectMeshState(bool state)
	{
		// Set variables.
		MeshRenderer SpawnFactObjMesh = SpawnFactoryObject.GetComponent<MeshRenderer>();
		
		// Set waypoint mesh rendering state.
		if(SpawnFactObjMesh != null)
		{
			if(state)
				SpawnFactObjMesh.enabled = true;
			else
				SpawnFactObjMesh.enabled = false;
		}
	}
	
	/// <summary>
	/// Clears the animation lock that blocks spawning, activation and deactivation.
	/// </summary>
	private IEnumerator WaitForAnimation(float animationClipLength)
	{
		yield return new WaitForSeconds(animationClipLength);
		animationPlaying = false;
	}
	
	// Variables.
	private enum AnimationClip
	{
		Start = 0,
		Idle,
		End
	}
	
	public enum EnemyType
	{
		Bruiser = 0,
		SludgeSlinger,
		MuckCritter,
		SpasticCritter,
		Guard,
		GuardElite, 
		GeneralMuckington, 
		UnderGroundSoldier,
		WelkCommander,
		Jessie,
		Roland,
		Takoda,
		Citizen 
	}
	
	public enum SpawnSource
	{
		WelkVan = 0,
		Door,
		Roof,
		Sewer,
		None
	}
	
	public enum WaypointColors
	{
		BLUE = 0,
		BROWN,
		GREEN,
		ORANGE,
		RED,
		VIOLET,
		YELLOW
	}
}
