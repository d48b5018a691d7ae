/*
 * Moves the focus object over Duration seconds, or in one step when Duration is not positive.
 * World moves and set moves interpolate between positions fixed at start. Local modify moves add
 * the local-direction Translate every frame. Update drives the motion while Lerping, and
 * TransformObject completes the event when t reaches 1.
 */
using UnityEngine;

public class KZ_Event_Mover : KZ_Event {
	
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
		
		StartTime = Time.time;
		
		// Start and end positions are only needed for the interpolated cases; local modify moves
		// are computed each frame from the current orientation.
		if(SpaceType == KZ_EventData.SpaceTypes.WORLD || MoveType == KZ_EventData.MoveTypes.SET)
			CalculateTransform();
			
		if(Duration > 0)
			Lerping = true;
		else
			TransformObject(2);//2 signifies that the system only needs to translate a SINGLE frame!
	}
	
	public override void OnComplete ()
	{
		
	}
	
	public override void OnFail ()
	{
		Debug.LogWarning("Mover Event Failed: Focus Object no longer exists.");
		InternalComplete();	
	}
	
	// Update is called once per frame
	void Update () {
		if(Lerping)
		{
			//TESTING ERROR CHECKING ONCE MORE ON AN UPDATE LOOP:
			if(!Owner.FocusObject){ InternalFail(); return; }
			
			// t is elapsed time over Duration; example: Duration 2, one second in, gives t 0.5.
			TransformObject((Time.time - StartTime)/Duration);	
		}
	}
	
	
	void CalculateTransform()
	{
		Vector3 TargetPosition = Owner.FocusObject.transform.position;
		
		//INCREMENT
		if(MoveType == KZ_EventData.MoveTypes.MODIFY)
			TargetPosition += Translate;
		
		//SET
		if(MoveType == KZ_EventData.MoveTypes.SET)
			TargetPosition = Translate;
		
		StartPos = Owner.FocusObject.transform.position;
		EndPos = TargetPosition;
	}
	
	void TransformObject(float t)
	{
		if(t >= 1) //At the end of transform
		{
			if(MoveType == KZ_EventData.MoveTypes.SET) //set (EX. ANIMATION FROM A TO B!)
				Owner.FocusObject.transform.position = Translate;
			else
			{
				if(SpaceType == KZ_EventData.SpaceTypes.WORLD)
					Owner.FocusObject.transform.position = EndPos;
				
				// Only the instant case adds the full local offset; a timed local move has already
				// moved during its frames.
				if(SpaceType == KZ_EventData.SpaceTypes.LOCAL && t == 2)
				{
					//REDO ONCE AS A SINGLE FRAME ADJUST
					Vector3 LocalTarget = Owner.FocusObject.transform.TransformDirection(Translate);
					Owner.FocusObject.transform.position += LocalTarget;
				}
			}
			
			Lerping = false;
			InternalComplete();//Complete!
		}
		else if(SpaceType == KZ_EventData.SpaceTypes.WORLD || MoveType == KZ_EventData.MoveTypes.SET)
		{
			//LINEAR
			if(InterpolationType == KZ_EventData.InterpolationTypes.LINEAR)
				Owner.FocusObject.transform.position = Vector3.Lerp(StartPos, EndPos, t);
			
			//SMOOTH
			if(InterpolationType == KZ_EventData.InterpolationTypes.SMOOTH)
				Owner.FocusObject.transform.position = Vector3.Lerp(StartPos,EndPos, Mathf.SmoothStep(0, 1, t));
		}
		else
		{
			//LOCAL
			Vector3 LocalTarget = Owner.FocusObject.transform.TransformDirection(Translate);
			
			//LINEAR
			if(InterpolationType == KZ_EventData.InterpolationTypes.LINEAR)
				Owner.FocusObject.transform.position += LocalTarget * Time.deltaTime;
			
			//SMOOTH
			if(InterpolationType == KZ_EventData.InterpolationTypes.SMOOTH)
				Owner.FocusObject.transform.position += LocalTarget * Time.deltaTime;
		}
	}
}
