/*
 * Changes the focus object's local scale from its start value to a target over Duration, or in one
 * step when Duration is not positive. The target is Translate added to or replacing the start
 * scale. Update advances t each frame, and the event completes at t 1.
 */
using UnityEngine;

public class KZ_Event_Scaler : KZ_Event {
	
	public KZ_EventData.MoveTypes MoveType;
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
		Debug.LogWarning("Scaler Event Failed: Focus Object no longer exists.");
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
		
		// This holds the target scale: scale 1 with modify (1,0,0) ends at
		// (2,1,1).
		Vector3 TargetScale = Owner.FocusObject.transform.localScale;
		
		//INCREMENT
		if(MoveType == KZ_EventData.MoveTypes.MODIFY)
			TargetScale += Translate;
		
		//SET
		if(MoveType == KZ_EventData.MoveTypes.SET)
			TargetScale = Translate;
		
		StartPos = Owner.FocusObject.transform.localScale;
		EndPos = TargetScale;
	}
	
	void TransformObject(float t)
	{
		//LINEAR
		if(InterpolationType == KZ_EventData.InterpolationTypes.LINEAR)
			Owner.FocusObject.transform.localScale = Vector3.Lerp(StartPos, EndPos, t);
			
		//SMOOTH
		if(InterpolationType == KZ_EventData.InterpolationTypes.SMOOTH)
			Owner.FocusObject.transform.localScale = Vector3.Slerp(StartPos,EndPos, t);
		
		// Complete only once the end scale has been written, since the event is removed on
		// completion.
		if(t >= 1)
		{
			Lerping = false;
			InternalComplete();//Complete!
		}
	}
}
