/*
 * Base component for one running event; the event system sets Owner and CompletionEvents, then
 * calls InternalStart, and subclasses override the three hooks.
 */
using UnityEngine;

public class KZ_Event : MonoBehaviour {
	
	public int[] CompletionEvents;
	
	[HideInInspector]
	public KZ_EventSystem Owner;
	
	//MEMBERS
	public virtual void OnStart() {}
	public virtual void OnComplete() {}
	public virtual void OnFail() {}
	
	public void InternalStart()
	{
		//Called first.
		OnStart();
	}
	
	public void InternalComplete()
	{
		OnComplete();
		
		//Activate Connections:
		foreach(int i in CompletionEvents)
		{
			Owner.ActivateEvent(i);
		}
		
		// Successors are activated before the count drops, so the system cannot reach zero active
		// events and report completion while they are still pending.
		Owner.EventCompleted();
		Destroy(this);
	}
	
	public void InternalFail()
	{
		OnFail();
	}
}
