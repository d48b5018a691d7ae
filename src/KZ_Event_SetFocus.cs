/*
 * Makes a stored object the focus, looked up by name in the owner's StoredObjects.
 */
using UnityEngine;

public class KZ_Event_SetFocus : KZ_Event {

	public string SetFocusName = string.Empty;
	
	public override void OnStart ()
	{
		// An unknown name fails, and the focus is left unchanged.
		if(Owner.StoredObjects.ContainsKey(SetFocusName))
		{
			Owner.FocusObject = Owner.StoredObjects[SetFocusName];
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
		Debug.LogWarning("Set Focus Event Failed: No Object is stored with the name " + SetFocusName);
		InternalComplete();
	}
}
