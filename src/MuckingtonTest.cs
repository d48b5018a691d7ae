/*
 * Awake starts DropCanister. Every 10 seconds it spawns a canister at a random x in [-4.8, 39.7]
 * and z in [73.8, 118], at height 14.4. The three spawn coroutines below follow the same pattern
 * with NPC prefabs, setting AggroRange to 200 and RedCrystalDropCount to 0 on each spawned AI.
 */
using UnityEngine;
using System.Collections;

public class MuckingtonTest : ExtendedBehaviour
{
    public GameObject CanisterPrefab;
    public GameObject MuckmanPrefab;
    public GameObject CritterPrefab;
    public GameObject SpasticCritterPrefab;

    // Use this for initialization
    void Start ()
    {
        ObjectType = ObjectTypes.MUCKINGTON_TEST;
    }
	
    void Awake()
    {
        StartCoroutine(DropCanister());
    }
    
    

    /// <summary>
    /// Shared by every coroutine. Each one writes all three components and passes the value to
    /// Instantiate within a single resume, so no other coroutine can change it in between.
    /// </summary>
    Vector3 pos = new Vector3();

    IEnumerator DropCanister()
    {
        
        yield return new WaitForSeconds(10);
        pos.x = Random.Range(-4.8f, 39.7f);
        pos.y = 14.4f;
        pos.z = Random.Range(73.8f, 118);
        
        Instantiate(CanisterPrefab, pos, new Quaternion());
        // Starts a fresh copy of itself rather than looping, so a new canister follows every 10
        // seconds while the component's coroutines keep running.
        StartCoroutine(DropCanister());
    }

    IEnumerator SpawnMuckman()
    {

        yield return new WaitForSeconds(10);
        pos.x = Random.Range(-4.8f, 39.7f);
        pos.y = 14.4f;
        pos.z = Random.Range(73.8f, 118);

        GameObject npc = (GameObject)Instantiate(MuckmanPrefab, pos, new Quaternion());
        AI_MuckmanBruiser ai = npc.GetComponent<AI_MuckmanBruiser>();
        // The component is read straight after Instantiate; a prefab without AI_MuckmanBruiser
        // would give null here.
        ai.AggroRange = 200;
        ai.RedCrystalDropCount = 0;
        StartCoroutine(SpawnMuckman());
    }


    IEnumerator SpawnCritter()
    {

        yield return new WaitForSeconds(10);
        pos.x = Random.Range(-4.8f, 39.7f);
        pos.y = 14.4f;
        pos.z = Random.Range(73.8f, 118);

        GameObject npc = (GameObject)Instantiate(CritterPrefab, pos, new Quaternion());
        AI_MuckCritter ai = npc.GetComponent<AI_MuckCritter>();
        ai.AggroRange = 200;
        ai.RedCrystalDropCount = 0;
        StartCoroutine(SpawnCritter());
    }

    IEnumerator SpawnSpasticCritter()
    {

        yield return new WaitForSeconds(15);
        pos.x = Random.Range(-4.8f, 39.7f);
        pos.y = 14.4f;
        pos.z = Random.Range(73.8f, 118);

        GameObject npc = (GameObject)Instantiate(SpasticCritterPrefab, pos, new Quaternion());
        AI_SpasticMuckCritter ai = npc.GetComponent<AI_SpasticMuckCritter>();
        ai.AggroRange = 200;
        ai.RedCrystalDropCount = 0;
        StartCoroutine(SpawnSpasticCritter());
    }
}
