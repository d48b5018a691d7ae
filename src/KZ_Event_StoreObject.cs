/*
 * Stores a given object under a name in the owner's StoredObjects for later set-focus events.
 */
using UnityEngine;

public class KZ_Event_StoreObject : KZ_Event {
	public GameObject TargetObject;
	public string SetFocusName = string.Empty;
	
	public override void OnStart ()
	{
		if(TargetObject)
		{
			// Overwrites any object already stored under this name.
			Owner.StoredObjects[SetFocusName] = TargetObject;
			InternalComplete();
		}
		else
		{
			InternalFail();
		}
	}
	
	public override void OnComplete ()
	{
		
	}
	
	public override void OnFail ()
	{
		Debug.LogWarning("Store Object Event Failed: Object does not exist.");
		InternalComplete();
	}
}
