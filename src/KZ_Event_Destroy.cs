/*
 * Destroys the current focus object and completes; FocusObject keeps the destroyed reference.
 */
using UnityEngine;

public class KZ_Event_Destroy : KZ_Event {
	
	public override void OnStart ()
	{
		// Later events that test FocusObject will fail once the destroyed object is gone.
		if(Owner.FocusObject) { Destroy(Owner.FocusObject); InternalComplete(); } else { InternalFail(); }
	}
	
	public override void OnComplete ()
	{
		
	}
	
	public override void OnFail ()
	{
		Debug.LogWarning("Destroy Event Failed: No Focus Object Exists to destroy.");
		InternalComplete();
	}
}
