/*
 * Spawns numSprites copies of a prefab one at a time at this object's position. It drops each copy
 * onto the ground found by a downward raycast and gives it a timed self-destroy. The component
 * removes itself once the last copy's lifetime has passed.
 */
using UnityEngine;
using System.Collections;

public class SpawnCracks : ExtendedBehaviour
{
	public GameObject prefab;
	public int numSprites;
	public float spawnSpeed = 0.1f;
	private float lastSpawn;
	public float scale;
	public float spriteLifetime = 1.0f;
	public Vector3 offset;
	public Vector3 randomOffset;
	public bool randomRotaion = true;
	public bool lieFlat = true;
	private int numSpawned;
	private RaycastHit hit;
	private Transform spawnedTransform;

	private ArrayList spawnedObjects = new ArrayList();
	private ArrayList spawnedTimes = new ArrayList();

	void Awake() {
	}

	void Start () {
		// Because lastSpawn starts at zero, the first copy appears once Time.time exceeds
		// spawnSpeed.
		lastSpawn = 0;
	}

	void Update () {
		if(numSpawned < numSprites)
		{
			if((Time.time - lastSpawn) > spawnSpeed)
			{
				lastSpawn = Time.time;
				
				GameObject instance = (GameObject)Instantiate(prefab, CachedTransform.position, Quaternion.identity);
				spawnedTransform = instance.transform;
				spawnedTransform.localScale  = new Vector3(scale,scale,scale);
				spawnedObjects.Add(instance);
				spawnedTimes.Add(Time.time);
				PlacePrefab(instance);
				
				// Copies destroyed for missing the ground still count, so fewer than numSprites
				// may remain.
				numSpawned++;
			}
		}
		else if(Time.time > lastSpawn + spriteLifetime)
		{
			// Destroying this removes only the component; the GameObject stays.
			Destroy(this);
		}
	}


	void PlacePrefab(GameObject item) 
	{
		// Casts 20 units down, and mask 256 (bit 8) only hits layer 8.
		if (Physics.Raycast(spawnedTransform.position, Vector3.down, out hit, 20.0f, 256))
		{
	   		spawnedTransform.position = new Vector3(spawnedTransform.position.x, hit.point.y, item.transform.position.z);
			spawnedTransform.localPosition += offset;
			spawnedTransform.localPosition += new Vector3(Random.Range(-randomOffset.x, randomOffset.x),0.1f,Random.Range(-randomOffset.z, randomOffset.z));
			
			
			if(randomRotaion == true)
			{
				// Both bounds are ints, so the yaw is a whole degree from -180 to 179.
				spawnedTransform.eulerAngles += new Vector3(0, Random.Range(-180,180),0);
			}
			
			if(lieFlat == true)
			{
				// Added after the yaw, turning the copy 90 degrees about X so it lies on the
				// ground.
				spawnedTransform.eulerAngles += new Vector3(90.0f,0,0);
			}
			
			DelayedDestroy cracks = item.AddComponent<DelayedDestroy>();
			cracks.Delay = spriteLifetime;
		}
		else
		{
			Destroy(item);
		}
	}
}
