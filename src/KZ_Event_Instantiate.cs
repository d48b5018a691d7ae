/*
 * Clones the prefab and makes the clone the focus object, so later events act on the new instance.
 */
using UnityEngine;

public class KZ_Event_Instantiate : KZ_Event {
	
	public GameObject TargetObject;
	
	public override void OnStart ()
	{
		if(TargetObject)
		{
			// The one-argument Instantiate keeps the prefab's own position and rotation.
			GameObject newObject = (GameObject)Instantiate(TargetObject);
			Owner.FocusObject = newObject;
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
			Debug.LogWarning("Instantiate Event Failed: You must specify a prefab to instantiate.");
		InternalComplete();
	}
}
