/*
 * Spins the object 45 degrees a second about its own Y axis; visibility changes turn its updates
 * off and on.
 */
using UnityEngine;

public class ObjectRotator : ExtendedBehaviour
{
	void Update ()
	{
		CachedTransform.Rotate(0f, 45f * Time.deltaTime,0f);  
	}
	
	void OnBecameVisible()
	{
		enabled = true;
	}
	
	void OnBecameInvisible()
	{
		enabled = false;
	}
}
