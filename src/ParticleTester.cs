/*
 * From Awake, every half second spawns ParticlePrefab at a random x in [-3.1, 3.1] with y and z at
 * 0. It restarts its own coroutine each time.
 */
using UnityEngine;
using System.Collections;

public class ParticleTester : ExtendedBehaviour
{
    public GameObject ParticlePrefab;

    // Use this for initialization
    void Start ()
    {
        ObjectType = ObjectTypes.PARTICLE_TESTER;
    }

    void Awake()
    {
        StartCoroutine(PlayParticle());
    }
    
    IEnumerator PlayParticle()
    {

        yield return new WaitForSeconds(0.5f);
        Instantiate(ParticlePrefab, new Vector3(Random.Range(-3.1f, 3.1f), 0f,0f), new Quaternion());
        StartCoroutine(PlayParticle());
    }
}
