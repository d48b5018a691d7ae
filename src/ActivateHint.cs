/*
 * Shows the configured hint when the main character enters this trigger, unless a hint is already
 * on screen.
 */
using UnityEngine;

public class ActivateHint : ExtendedBehaviour
{
	public HintDisplay.HintType 		Type;
	
	void OnTriggerEnter( Collider c )
	{
		if (c.gameObject.GetComponent<KZMainCharacter>() != null && HintDisplay.HintDisplayed == false) {
			HintDisplay.Display(Type);
		}
	}
}
