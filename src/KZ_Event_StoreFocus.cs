/*
 * Saves the current focus object under a name, so a later set-focus event can restore it.
 */
using UnityEngine;

public class KZ_Event_StoreFocus : KZ_Event {
	
	public string SetFocusName = string.Empty;
	
	public override void OnStart ()
	{
		if(Owner.FocusObject)
		{
			// An existing entry of that name is overwritten.
			Owner.StoredObjects[SetFocusName] = Owner.FocusObject;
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
		Debug.LogWarning("Store Focus Event Failed: No Focus Object Exists.");
		InternalComplete();
	}
}
