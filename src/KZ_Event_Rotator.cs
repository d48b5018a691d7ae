/*
 * Rotates the focus object's euler angles from their start value to a target over Duration, or in
 * one step when Duration is not positive. The target is Translate added to or replacing the
 * current angles. Update advances t each frame, and the event completes at t 1.
 */
using UnityEngine;

public class KZ_Event_Rotator : KZ_Event {

	public KZ_EventData.MoveTypes MoveType;
	public KZ_EventData.SpaceTypes SpaceType;
	public KZ_EventData.InterpolationTypes InterpolationType;
	
	public Vector3 Translate = Vector3.zero;
	public float Duration;
	
	private float StartTime;
	private bool Lerping;
	private Vector3 StartPos = Vector3.zero;
	private Vector3 EndPos = Vector3.zero;
	

	public override void OnStart ()
	{
		//TESTING ERROR CHECKING:
		if(!Owner.FocusObject){ InternalFail(); return; }
		
		CalculateTransform();
		
		if(Duration > 0)
			Lerping = true;
		else
			TransformObject(1);
	}
	
	public override void OnComplete ()
	{
		
	}
	
	public override void OnFail ()
	{
		Debug.LogWarning("Rotator Event Failed: Focus Object no longer exists.");
		InternalComplete();	
	}
	
	// Update is called once per frame
	void Update () {
		if(Lerping)
		{
			//TESTING ERROR CHECKING ONCE MORE ON AN UPDATE LOOP:
			if(!Owner.FocusObject){ InternalFail(); return; }
		
			TransformObject((Time.time - StartTime)/Duration);	
		}
	}
	
	
	void CalculateTransform()
	{
		StartTime = Time.time;
		
		// Example: angles (0,90,0) with modify (0,90,0) give a target of (0,180,0).
		Vector3 TargetRotation = Owner.FocusObject.transform.eulerAngles;
		
		//INCREMENT
		if(MoveType == KZ_EventData.MoveTypes.MODIFY)
			TargetRotation += Translate;
		
		//SET
		if(MoveType == KZ_EventData.MoveTypes.SET)
			TargetRotation = Translate;
		
		StartPos = Owner.FocusObject.transform.eulerAngles;
		EndPos = TargetRotation;
	}
	
	void TransformObject(float t)
	{
		//LINEAR
		if(InterpolationType == KZ_EventData.InterpolationTypes.LINEAR)
			Owner.FocusObject.transform.eulerAngles = Vector3.Lerp(StartPos, EndPos, t);
			
		//SMOOTH
		if(InterpolationType == KZ_EventData.InterpolationTypes.SMOOTH)
			Owner.FocusObject.transform.eulerAngles = Vector3.Slerp(StartPos,EndPos, t);
		
		if(t >= 1)
		{
			Lerping = false;
			InternalComplete();//Complete!
		}
	}
}
