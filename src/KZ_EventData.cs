/*
 * Serializable description of one event node, keyed by ID, whose StringType picks the component
 * the event system builds. Only the fields for that type are copied into the component. Translate
 * is read as a position, euler angles, offset or scale, depending on the type.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class KZ_EventData {
	//NODE DATA
	public int ID;
	public string Name = "Generic Node";
	public string StringType = "Generic Node";
	
	
	
	public Rect Position = new Rect(0,0,100,40);
	/// <summary>
	/// IDs of the nodes to activate when this one completes; a conduit activates them at once.
	/// </summary>
	public List<int> Connections = new List<int>();
	
	//ANIMATOR
	public string Animation = "< Animation Name >";
	
	//AUDIO
	public AudioClip AudioClipTarget;
	
	//ATTACH
	public GameObject TargetObject;
	
	//MOVER + ROTATOR + ATTACH
	public KZ_EventData.MoveTypes MoveType = KZ_EventData.MoveTypes.MODIFY;
	public KZ_EventData.SpaceTypes SpaceType = KZ_EventData.SpaceTypes.LOCAL;
	
	/// <summary>
	/// Mover, rotator, scaler and attach components all take this vector as their amount.
	/// </summary>
	public Vector3 Translate = Vector3.zero;
	
	//SCRIPTCALL
	public string ScriptCallFunction = "< Function Name >";
	
	//SETFOCUS
	public string SetFocusName = "< Enter Name >";
	
	//TINTER + MOVER + ROTATER
	public KZ_EventData.InterpolationTypes InterpolationType = KZ_EventData.InterpolationTypes.LINEAR;
	
	//MODS
	public float Duration = 0;
	
	
	//TINTER
	public Color TintColor = Color.white;
	
	public enum MoveTypes {
		MODIFY,
		SET
	}
	public enum SpaceTypes {
		WORLD,
		LOCAL
	}
		
	public enum InterpolationTypes {
		LINEAR,
		SMOOTH
	}
}
