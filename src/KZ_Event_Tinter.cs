/*
 * Blends the colour of each material on the focus object's renderer toward TintColor over
 * Duration, or at once when Duration is not positive. Start colours are saved per material first.
 * Update then drives the blend, and the event completes at t 1.
 */
using UnityEngine;

public class KZ_Event_Tinter : KZ_Event {
	
	public Color TintColor = Color.white;
	public KZ_EventData.InterpolationTypes InterpolationType = KZ_EventData.InterpolationTypes.SMOOTH;
	public float Duration = 0;
	
	private float StartTime;
	/// <summary>
	/// One saved colour per material, by the same index as renderer.materials.
	/// </summary>
	private Color[] StartColor;
	private bool Lerping;

	public override void OnStart ()
	{
		if(Owner.FocusObject)
		{
			if(Owner.FocusObject.renderer)
			{
				// Start colours must be captured before any change, since each frame blends from
				// them rather than from the current colour.
				CalculateAdjustments();
				
				if(Duration > 0)
					Lerping = true;
				else
					AdjustColor(1);
			}
			else
			{
				Debug.LogWarning("Tinter Event Failed: Focus Object contains no Renderer.");
				InternalFail(); 
			}
		}
		else
		{
			Debug.LogWarning("Tinter Event Failed: Focus Object no longer exists.");
			InternalFail(); 
		}
	}
	
	public override void OnComplete ()
	{
		
	}
	
	public override void OnFail ()
	{
		InternalComplete();	
	}
	
	// Update is called once per frame
	void Update () {
		if(Lerping)
		{
			//TESTING ERROR CHECKING ONCE MORE ON AN UPDATE LOOP:
			if(!Owner.FocusObject){ InternalFail(); return; }
		
			// t is elapsed time over Duration; the blend reaches TintColor once t hits 1.
			AdjustColor((Time.time - StartTime)/Duration);	
		}
	}
	
	void CalculateAdjustments()
	{
		StartTime = Time.time;
		
		StartColor = new Color[Owner.FocusObject.renderer.materials.Length];
		
		for(int i = 0; i < Owner.FocusObject.renderer.materials.Length; i++)
			StartColor[i] = Owner.FocusObject.renderer.materials[i].color;
			
		
	}
	
	void AdjustColor(float t)
	{
		for(int i = 0; i < Owner.FocusObject.renderer.materials.Length; i++)
		{
			Material mat = Owner.FocusObject.renderer.materials[i];
			
			if(InterpolationType == KZ_EventData.InterpolationTypes.LINEAR)
				mat.color = Color.Lerp(StartColor[i], TintColor, t);
			
			// SMOOTH uses the same linear blend as LINEAR.
			if(InterpolationType == KZ_EventData.InterpolationTypes.SMOOTH)
				mat.color = Color.Lerp(StartColor[i], TintColor, t);
		}
		
		if(t >= 1)
		{
			Lerping = false;
			InternalComplete();
		}
	}
}
