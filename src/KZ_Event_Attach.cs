/*
 * Parents the focus object to a target, or, with no target, unparents it. Either way it is moved
 * by Offset, and the event completes in the same call.
 */
using UnityEngine;

public class KZ_Event_Attach : KZ_Event {
	public GameObject TargetObject;
	public Vector3 Offset;
	
	public override void OnStart ()
	{
		//TESTING ERROR CHECKING:
		if(!Owner.FocusObject)
		{
			Debug.LogWarning("Attach Event Failed: No Focus Object Exists.");
			InternalFail();
			return;
		}
		
		if(TargetObject)
		{
			// Example: target at (5,0,0) with offset (0,1,0) puts the focus at (5,1,0) before
			// parenting, so the offset is kept as a relative position.
			Owner.FocusObject.transform.position = TargetObject.transform.position + Offset; //C# handles Vector3 + Vector3;
			Owner.FocusObject.transform.parent = TargetObject.transform;
			InternalComplete();
		}
		else if(Owner.FocusObject.transform.parent != null)
		{
			// With no target, the focus is detached and shifted by Offset in world space.
			Owner.FocusObject.transform.position = Owner.FocusObject.transform.position + Offset;
			Owner.FocusObject.transform.parent = null;
			InternalComplete();
		}
		else
		{
			Debug.LogWarning("Attach Event Failed: You Must specify a valid GameObject containing a Transform to attach to.");
			InternalFail();
			return;
		}
	}
	
	public override void OnComplete ()
	{
		
	}
	
	public override void OnFail ()
	{
		InternalComplete();
	}
}
