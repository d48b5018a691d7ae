/*
 * Trigger volume that, when the player enters it, sets sector one's exit flag, or sector five's
 * trigger flag while sector five is in WAIT_FOR_MOVIE. SetTrigger switches the collider between
 * blocking and trigger, and only in trigger mode does entry fire.
 */
using UnityEngine;

public class InvisibleWall : ExtendedBehaviour
{

	void OnTriggerEnter(Collider c)
	{
		KZMainCharacter player = c.gameObject.GetComponent<KZMainCharacter>();
		if (player != null)
		{
			if (Game.currentSector == Game.Sector.ONE)
			{
				Game.sector1.exitWallTriggered = true;
			}
			else if (Game.currentSector == Game.Sector.FIVE && Game.sector5.CurrentState == Sector5.SectorState.WAIT_FOR_MOVIE)
			{
				Game.sector5.TriggerActivated = true;
			}
		}
	}

	public void SetTrigger(bool state)
	{
		GetComponent<BoxCollider>().isTrigger = state;
	}
}
