/*
 * Drives a character's legacy Animation component. Start sets looping defaults and stops playback,
 * and SetSpeed cross-fades between the run and idle clips using a speed threshold.
 */
using UnityEngine;

public class AIAnimation : ExtendedBehaviour
{
	public float minimumRunSpeed = 1.0f;
	// Use this for initialization
	public void Start () 
	{
        animation.wrapMode = WrapMode.Loop;

        animation["shoot"].wrapMode = WrapMode.Once;
        animation["idle"].layer = -1;
        animation["walk"].layer = -1;
        animation["run"].layer = -1;
        animation.Stop();
	}
	
	public void SetSpeed (float speed)
	{
		// A speed exactly equal to the threshold counts as idle.
		if (speed > minimumRunSpeed)
		{
			animation.CrossFade("run");
		}
		else
		{
			animation.CrossFade("idle");
		}
	}
}
