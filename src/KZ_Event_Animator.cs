/*
 * Plays the named clip on the focus object's Animation component and completes at once, not when
 * the clip ends.
 */
using UnityEngine;

public class KZ_Event_Animator : KZ_Event {
	
	public string AnimationName = "Idle";
	
	public override void OnStart ()
	{
		//TESTING ERROR CHECKING:
		if(!Owner.FocusObject)
		{
			Debug.LogWarning("Animation Event Failed: No Focus Object Exists.");
			InternalFail();
			return;
		}
		
		// The indexer gives null when the Animation has no state of that name, which routes to
		// failure.
		if(Owner.FocusObject.animation[AnimationName]) { Owner.FocusObject.animation.Play(AnimationName); InternalComplete(); }
		else
		{
			Debug.LogWarning("Animation Event Failed: Focus Object does not contain an Animation by that name.");	
			InternalFail();
		}
	}
	
	public override void OnComplete ()
	{
		
	}
	
	/// <summary>
	/// A failure still completes, so the chain continues past a broken animation step.
	/// </summary>
	public override void OnFail ()
	{
		InternalComplete();
	}
}
