/*
 * Spawns character prefabs as children of Characters and records each clone in DCharacters under
 * an id from GetUniqueId. AddPlayer keeps the prefab's own position and sets the name, tag and
 * layer. Each Create_ method clones one prefab, tags it Enemy or Friendly and moves it to the
 * position of a random object tagged "waypoint". Spawner runs one WelkCommander creation and then
 * waits for frame ends.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


public class Program : ExtendedBehaviour
{

    public GameObject Characters;
    public GameObject Biped;
    public GameObject Muckman;
    public GameObject MuckmanBruiser;
    public GameObject MuckmanSludgeSlinger;
    public GameObject MuckCritter;
    public GameObject SpasticMuckCritter;
    
    public GameObject WelkGuard;
    public GameObject WelkGuardElite;
    public GameObject WelkCommander;

    public GameObject GeneralMuckington;

    public GameObject UndergroundSoldier;

    public GameObject Roland;
    public GameObject Takoda;
    public GameObject Jessie;

    public GameObject Particle_GooedGas;


    
    /// <summary>
    /// Next id to hand out; starts at 0 and only increases.
    /// </summary>
    private int cid;
    /// <summary>
    /// Maps each id to its spawned clone. Ids never repeat, so each indexer assignment adds a new
    /// entry rather than replacing one.
    /// </summary>
    Dictionary<int, GameObject> DCharacters = new Dictionary<int,GameObject>();

    void Awake()
    {
        
    }

    IEnumerator Spawner()
    {
        // The bound is 1, so this spawns exactly one commander, then yields once more after the
        // loop.
        for (int i = 0; i < 1; i++)
        {
            Create_WelkCommander();
            yield return new WaitForEndOfFrame();
        }

        yield return new WaitForEndOfFrame();
    }

	// Use this for initialization
	void Start ()
	{
        ObjectType = ObjectTypes.PROGRAM;
	}

    public void AddPlayer()
    {
        // No position is given, so the clone keeps the prefab's position and rotation.
        GameObject p = (GameObject)Instantiate(Biped);
        p.transform.parent = Characters.transform;
        p.name = "Player";
        p.tag = "Friendly";
        p.layer = 9;
        // The id is neither returned nor stored on the object, so this dictionary key is the only
        // link between them.
        DCharacters[GetUniqueId()] = p;
    }
    
    
    public void Create_MuckmanSludgeSlinger()
    {
           GameObject p = (GameObject)Instantiate(MuckmanSludgeSlinger);
            p.transform.parent = Characters.transform;
            p.tag = "Enemy";

            System.Random rand = new System.Random();
            // Only active tagged objects are returned. With none, rand.Next(0, 0) returns 0 and
            // indexing the empty array throws, after the clone has already been created and
            // parented.
            GameObject[] waypoints = GameObject.FindGameObjectsWithTag("waypoint");

            // Next excludes its upper bound. For example, 4 waypoints give an index from 0 to 3.
            // Only the waypoint's position is copied, not its rotation.
            p.transform.position = waypoints[rand.Next(0, waypoints.Length)].transform.position;
            DCharacters[GetUniqueId()] = p;
    }

    public void Create_MuckmanBruiser()
    {
        GameObject p = (GameObject)Instantiate(MuckmanBruiser);
        p.transform.parent = Characters.transform;
        // Clones made by the Create_ methods keep Unity's "(Clone)" name and the prefab's layer;
        // only AddPlayer sets those.
        p.tag = "Enemy";

        System.Random rand = new System.Random();
        GameObject[] waypoints = GameObject.FindGameObjectsWithTag("waypoint");

        p.transform.position = waypoints[rand.Next(0, waypoints.Length)].transform.position;
        DCharacters[GetUniqueId()] = p;
    }

    public void Create_MuckCritter()
    {
        GameObject p = (GameObject)Instantiate(MuckCritter);
        p.transform.parent = Characters.transform;
        p.tag = "Enemy";

        System.Random rand = new System.Random();
        GameObject[] waypoints = GameObject.FindGameObjectsWithTag("waypoint");

        p.transform.position = waypoints[rand.Next(0, waypoints.Length)].transform.position;
        DCharacters[GetUniqueId()] = p;
    }

    public void Create_SpasticMuckCritter()
    {
        GameObject p = (GameObject)Instantiate(SpasticMuckCritter);
        p.transform.parent = Characters.transform;
        p.tag = "Enemy";

        System.Random rand = new System.Random();
        GameObject[] waypoints = GameObject.FindGameObjectsWithTag("waypoint");

        p.transform.position = waypoints[rand.Next(0, waypoints.Length)].transform.position;
        DCharacters[GetUniqueId()] = p;
    }

    public void Create_WelkGuard()
    {
        GameObject p = (GameObject)Instantiate(WelkGuard);
        p.transform.parent = Characters.transform;
        p.tag = "Enemy";

        System.Random rand = new System.Random();
        GameObject[] waypoints = GameObject.FindGameObjectsWithTag("waypoint");

        p.transform.position = waypoints[rand.Next(0, waypoints.Length)].transform.position;
        DCharacters[GetUniqueId()] = p;
    }

    public void Create_WelkGuardElite()
    {
        GameObject p = (GameObject)Instantiate(WelkGuardElite);
        p.transform.parent = Characters.transform;
        p.tag = "Enemy";

        System.Random rand = new System.Random();
        GameObject[] waypoints = GameObject.FindGameObjectsWithTag("waypoint");

        p.transform.position = waypoints[rand.Next(0, waypoints.Length)].transform.position;
        DCharacters[GetUniqueId()] = p;
    }

    public void Create_WelkCommander()
    {
        GameObject p = (GameObject)Instantiate(WelkCommander);
        p.transform.parent = Characters.transform;
        // Spawner calls this one.
        p.tag = "Enemy";

        System.Random rand = new System.Random();
        GameObject[] waypoints = GameObject.FindGameObjectsWithTag("waypoint");

        p.transform.position = waypoints[rand.Next(0, waypoints.Length)].transform.position;
        DCharacters[GetUniqueId()] = p;
    }

    public void Create_GeneralMuckington()
    {
        GameObject p = (GameObject)Instantiate(GeneralMuckington);
        p.transform.parent = Characters.transform;
        p.tag = "Enemy";

        System.Random rand = new System.Random();
        GameObject[] waypoints = GameObject.FindGameObjectsWithTag("waypoint");

        p.transform.position = waypoints[rand.Next(0, waypoints.Length)].transform.position;
        DCharacters[GetUniqueId()] = p;
    }

    public void Create_UndergroundSoldier()
    {
        GameObject p = (GameObject)Instantiate(UndergroundSoldier);
        p.transform.parent = Characters.transform;
        // Same steps as the enemy spawners above, but tagged Friendly; Roland, Jessie and Takoda
        // below do the same.
        p.tag = "Friendly";

        System.Random rand = new System.Random();
        GameObject[] waypoints = GameObject.FindGameObjectsWithTag("waypoint");

        p.transform.position = waypoints[rand.Next(0, waypoints.Length)].transform.position;
        DCharacters[GetUniqueId()] = p;
    }


    
    
    public void Create_Roland()
    {
        GameObject p = (GameObject)Instantiate(Roland);
        p.transform.parent = Characters.transform;
        p.tag = "Friendly";

        System.Random rand = new System.Random();
        GameObject[] waypoints = GameObject.FindGameObjectsWithTag("waypoint");

        p.transform.position = waypoints[rand.Next(0, waypoints.Length)].transform.position;
        DCharacters[GetUniqueId()] = p;
    }

    public void Create_Jessie()
    {
        GameObject p = (GameObject)Instantiate(Jessie);
        p.transform.parent = Characters.transform;
        p.tag = "Friendly";

        System.Random rand = new System.Random();
        GameObject[] waypoints = GameObject.FindGameObjectsWithTag("waypoint");

        p.transform.position = waypoints[rand.Next(0, waypoints.Length)].transform.position;
        DCharacters[GetUniqueId()] = p;
    }

    public void Create_Takoda()
    {
        GameObject p = (GameObject)Instantiate(Takoda);
        p.transform.parent = Characters.transform;
        p.tag = "Friendly";

        System.Random rand = new System.Random();
        GameObject[] waypoints = GameObject.FindGameObjectsWithTag("waypoint");

        p.transform.position = waypoints[rand.Next(0, waypoints.Length)].transform.position;
        DCharacters[GetUniqueId()] = p;
    }

    /// <summary>
    /// Post-increment returns the current value, so ids run 0, 1, 2 and so on. The method is
    /// public, so ids taken by other callers leave gaps in DCharacters' keys.
    /// </summary>
    public int GetUniqueId()
    {
        return cid++;
    }
}
