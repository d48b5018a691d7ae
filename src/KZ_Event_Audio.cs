/*
 * Plays the clip at the focus object's transform through KZ_AudioManager and completes without
 * waiting for the sound.
 */
using UnityEngine;

public class KZ_Event_Audio : KZ_Event {
	public AudioClip Clip;
	
	public override void OnStart ()
	{
		if(Clip && Owner.FocusObject != null) { KZ_AudioManager.PlaySound(Clip, Owner.FocusObject.transform); InternalComplete(); }
		else { InternalFail(); }
		
	}
	
	public override void OnComplete ()
	{
		
	}
	
	public override void OnFail ()
	{
		// Logged for a missing clip and for a missing focus object alike.
		Debug.LogWarning("Audio Event Failed: You must specify a valid Audio Clip.");
		InternalComplete();
	}
}
