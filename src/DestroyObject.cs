/*
 * Destroys its game object DestroyTime seconds after Awake, read once.
 */
using UnityEngine;

public class DestroyObject : ExtendedBehaviour
{
	public float DestroyTime = 0;
    
	void Awake()
    {
		Destroy(this.gameObject, DestroyTime);
	}
}
