/*
 * Spawns the prefab once delay seconds have passed since Awake, then removes itself; with no
 * prefab assigned it waits indefinitely.
 */
using UnityEngine;

public class SpawnDelayedPrefab : MonoBehaviour
{
	public float delay;
	public GameObject prefab;
	private float startTime;
	void Awake()
	{
		startTime = Time.time;
	}
	
	void Update ()
	{
		if(prefab != null)
		{
			if(Time.time - startTime > delay)
			{
				Instantiate(prefab);
				Destroy(gameObject);
			}
		}
	}
}
