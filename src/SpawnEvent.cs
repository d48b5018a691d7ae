/*
 * Spawns eventPrefab when the main character enters this trigger, then destroys itself so it fires
 * only once.
 */
using UnityEngine;

public class SpawnEvent : ExtendedBehaviour
{
    public GameObject eventPrefab;
	
	void OnTriggerEnter(Collider obj)
	{
		if(obj.gameObject.GetComponent<KZMainCharacter>() != null)
		{
			Instantiate(eventPrefab);
            Destroy(gameObject);
		}
	}
}
