using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Shares one unit cap and a 0.1 second spawn delay across all the factories it manages.
/// </summary>
public class SpawnFactoryController : ExtendedBehaviour
{
	// Reference to game.
	public GameObject 	Game;
	
	// Enemy objects for spawning.
	public GameObject Bruiser;
	public GameObject SludgeSlinger;
	public GameObject MuckCritter;
	public GameObject SpasticCritter;
	public GameObject Guard;
	public GameObject GuardElite;
	public GameObject GeneralMuckington;
    public GameObject UnderGroundSoldier1;
	public GameObject UnderGroundSoldier2;
	public GameObject UnderGroundSoldier3;
	public GameObject UnderGroundSoldier4;
	public GameObject WelkCommander;
	
	// Friendly objects for spawning.
	public GameObject Jessie;
	public GameObject Roland;
	public GameObject Takoda;
	
	// Neutral objects for spawning
	public GameObject Citizen1;
	public GameObject Citizen2;
	public GameObject Citizen3;
	public GameObject Citizen4;
	public GameObject Citizen5;
	public GameObject Citizen6;
	public GameObject Citizen7;
	public GameObject Citizen8;
	public GameObject Citizen9;
	public GameObject Citizen10;
	
	// SpawnFactory prefab object.
	public GameObject SpawnFactoryObject;
	
	// On-screen waypoint for debug mode.
	public GameObject RoamingWaypoint;
	
	// Limit of enemies that can be spawned by this entire controller.
	public int maxSpawnedUnits;
	
	// List of spawn factories managed by this controller.
	public SpawnFactory[] FactoryList;
	
	// Objects spawned by this controller.
	private List<GameObject> objectList;
	
	// Variable to check which soldier to spawn.
	private int CurrentSoldier;
	
	// Time to delay between spawns.
	private float spawnDelay = 0.1f;
	
	// Time of last spawn, to check against spawnDelay.
	private float lastSpawnTime;
	
	// Use this for initialization
	private void Start()
	{
		objectList = new List<GameObject>();
		lastSpawnTime = Time.time;
	}
	
	// Update.
	private void Update()
	{
		// Looked up each frame until found, so the Game object may appear after this component
		// starts.
		if(!Game)
			Game = GameObject.Find("Game");
		
		RefreshList();
	}
	
	// This function is the one that is used to get what spawn object.
	public GameObject GetSpawnObject(SpawnFactory.EnemyType type)
	{
		GameObject prefabObject;
		
		switch(type)
		{
			case SpawnFactory.EnemyType.Bruiser:
				prefabObject = Bruiser;
				break;
			case SpawnFactory.EnemyType.Guard:
				prefabObject = Guard;
				break;
			case SpawnFactory.EnemyType.GuardElite:
				prefabObject = GuardElite;
				break;
			case SpawnFactory.EnemyType.MuckCritter:
				prefabObject = MuckCritter;
				break;
			case SpawnFactory.EnemyType.SludgeSlinger:
				prefabObject = SludgeSlinger;
				break;
			case SpawnFactory.EnemyType.SpasticCritter:
				prefabObject = SpasticCritter;
				break;
			case SpawnFactory.EnemyType.GeneralMuckington:
				prefabObject = GeneralMuckington;
				break;
			case SpawnFactory.EnemyType.UnderGroundSoldier:
				prefabObject = UnderGroundSoldier1;
				// Cycles soldier prefabs 2, 3, 4, 1, 2... starting from the first call.
				CurrentSoldier+=1;
				if(CurrentSoldier > 4)
				{
					CurrentSoldier = 1;
				}
				if(CurrentSoldier == 2)
				{
					prefabObject = UnderGroundSoldier2;
				}
				if(CurrentSoldier == 3)
				{
					prefabObject = UnderGroundSoldier3;
				}
				if(CurrentSoldier == 4)
				{
					prefabObject = UnderGroundSoldier4;
				}
				break;
			case SpawnFactory.EnemyType.Citizen:
				prefabObject = Citizen1;
				// Upper bound is exclusive for ints, so citz is 1 to 10 and each citizen prefab is
				// equally likely.
				int citz = UnityEngine.Random.Range(1, 11);
				if(citz == 2)
				{
					prefabObject = Citizen2;
				}
				if(citz == 3)
				{
					prefabObject = Citizen3;
				}
				if(citz == 4)
				{
					prefabObject = Citizen4;
				}
				if(citz == 5)
				{
					prefabObject = Citizen5;
				}
				if(citz == 6)
				{
					prefabObject = Citizen6;
				}
				if(citz == 7)
				{
					prefabObject = Citizen7;
				}
				if(citz == 8)
				{
					prefabObject = Citizen8;
				}
				if(citz == 9)
				{
					prefabObject = Citizen9;
				}
				if(citz == 10)
				{
					prefabObject = Citizen10;
				}
				break;
			case SpawnFactory.EnemyType.WelkCommander:
				prefabObject = WelkCommander;
				break;
			case SpawnFactory.EnemyType.Jessie:
				prefabObject = Jessie;
				break;
			case SpawnFactory.EnemyType.Takoda:
				prefabObject = Takoda;
				break;
			case SpawnFactory.EnemyType.Roland:
				prefabObject = Roland;
				break;
			default:
				Debug.Log("Did not find enemy type");
				prefabObject = Bruiser;
				break;
		}
		
		return prefabObject;
	}
	
	public void ObjectSpawned(GameObject unit)
	{
		// Add object to list.
		objectList.Add(unit);
		lastSpawnTime = Time.time;
	}
	
	public void StopAndClearSpawners(bool ClearFriendlies)
	{
		// De-activate spawners.
		foreach(SpawnFactory sf in FactoryList)
		{
			sf.ClearSpawnList();
			sf.Deactivate();
		}
		
 		// Clears enemies.
		int count = objectList.Count;
		// Destroyed entries are already null and are skipped.
		for(int i = 0;i < count;i++)
		{
			if(ClearFriendlies)
				Destroy(objectList[i]);
			else if(objectList[i] != null && objectList[i].tag == "Enemy")
				Destroy(objectList[i]);
		}
	}
	
	public void ResetSpawners(bool ResetFriendlies)
	{
		// Reset spawners.
		foreach(SpawnFactory sf in FactoryList)
		{
			sf.HaltSpawning = false;
			
			// Without ResetFriendlies, only hostile factories get their spawn counts reset, so
			// friendly and neutral ones stay used up.
			if(ResetFriendlies)
				sf.ResetSpawnCount();
			else
				if(sf.enemyType != SpawnFactory.EnemyType.Citizen
					&& sf.enemyType != SpawnFactory.EnemyType.Jessie 
					&& sf.enemyType != SpawnFactory.EnemyType.Roland 
					&& sf.enemyType != SpawnFactory.EnemyType.Takoda 
					&& sf.enemyType != SpawnFactory.EnemyType.UnderGroundSoldier)
					sf.ResetSpawnCount();
		}
	}
	
	public void ActivateSpawners()
	{
		// Activate all factories.
		foreach(SpawnFactory factory in FactoryList)
		if(factory.autoActivate)
		factory.Activate();
	}
	
	private void RefreshList()
	{
		List<GameObject> tempList = new List<GameObject>();
		
		// Add all null objects into temporary list to prune later.
		foreach(GameObject obj in objectList)
		if(obj == null)
			tempList.Add(obj);
		
		// Now remove them from the main object list.
		foreach(GameObject obj in tempList)
		objectList.Remove(obj);
	}
	
	/// <summary>
	/// True only if under maxSpawnedUnits and at least spawnDelay has passed since the last spawn
	/// from any factory.
	/// </summary>
	public bool SpawnCheck()
	{
		bool listLessThanMax = false;
		
		if(objectList.Count < maxSpawnedUnits)
		{
			listLessThanMax = true;
		}
		
		if((Time.time - lastSpawnTime) < spawnDelay)
		{
			listLessThanMax = false;
		}
		
		return listLessThanMax;
	}
}
