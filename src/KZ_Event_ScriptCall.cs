/*
 * Calls the named method on the focus object's scripts with SendMessage and completes immediately.
 */
using UnityEngine;

public class KZ_Event_ScriptCall : KZ_Event {
	
	public string ScriptCallFunction = string.Empty;
	
	public override void OnStart ()
	{
		if(Owner.FocusObject)
		{
			// SendMessage calls every method of that name on the object's MonoBehaviours.
			Owner.FocusObject.SendMessage(ScriptCallFunction);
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
		Debug.LogWarning("ScriptCall Event Failed: No Focus Object Exists.");
		InternalComplete();
	}
}
