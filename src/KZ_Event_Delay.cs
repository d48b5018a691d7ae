/*
 * Holds the chain: successors start only after Duration seconds have passed in a coroutine.
 */
using UnityEngine;
using System.Collections;

public class KZ_Event_Delay : KZ_Event {
	public float Duration;
	
	public override void OnStart ()
	{
		StartCoroutine(BeginDelay());
	}
	
	public override void OnComplete ()
	{
	}
	
	public override void OnFail ()
	{
		// Completing on failure keeps the chain moving.
		InternalComplete();
	}
	
	IEnumerator BeginDelay()
	{
		yield return new WaitForSeconds(Duration);
		InternalComplete();
	}
}
