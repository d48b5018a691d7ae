/*
 * Breaks a chest into particle effects and a single pickup. Two rolls in three give health; the
 * rest give ammo for a weapon the player holds. The pickup is then thrown upward by an added
 * DropableMover.
 */
using UnityEngine;
using System.Collections.Generic;

public class Chest : DestructibleObject {

	public GameObject health;
	public GameObject redCrystal;
	public GameObject heatrayAmmo;
	public GameObject splashglovesAmmo;
	public GameObject toasterAmmo;

	public GameObject[] destructionParticleEffects;

	public override void Break(Vector3 impactPos)
	{
		DemolishObject(impactPos);
		
		foreach (GameObject part in destructionParticleEffects)
		{
			GameObject.Instantiate(part, this.transform.position, Quaternion.identity);
		}

		// Flipping a negative y keeps the throw direction in the upper hemisphere. The pickup
		// appears half a unit along that direction, just above the chest.
		Vector3 dir = Random.onUnitSphere;
		
		if(dir.y < 0.0f)
			dir.y = -dir.y;
		
		Vector3 pickupPos = transform.TransformPoint(Vector3.up * 0.1f) + dir * 0.5f;
		
		GameObject spawn;
		
		// Integer Random.Range excludes its upper bound, so rolls run from 1 to 9 and 1 to 6 pick
		// health. Without a player the method returns and nothing drops.
		if(Random.Range(1, 10) < 7)
		{
			spawn = PickupManager.GetPickup(Pickup.PickupType.Health, pickupPos).gameObject;
		}
		else
		{
			if(Game.player != null)
			{
				List<Pickup.PickupType> validPickups = new List<Pickup.PickupType>();
				
				if (Game.player.HeatrayGun != null)
				{
					validPickups.Add(Pickup.PickupType.HeatRayAmmo);
				}
				
				if (Game.player.SplashGloves != null)
				{
					validPickups.Add(Pickup.PickupType.SplashGlovesAmmo);
				}
				
				if (Game.player.GakBlaster != null)
				{
					validPickups.Add(Pickup.PickupType.ToasterAmmo);
				}
				
				if(validPickups.Count > 0)
				{
					spawn = PickupManager.GetPickup(validPickups[Random.Range(0, validPickups.Count)], pickupPos).gameObject;
				}
				else
				{
					spawn = PickupManager.GetPickup(Pickup.PickupType.Health, pickupPos).gameObject;
				}
				
			}
			else 
			{
				return;
			}
		}
				
		DropableMover dmover = spawn.AddComponent<DropableMover>();
		dmover.collisionMask = (1 << LayerMask.NameToLayer("Ground") | 1 << LayerMask.NameToLayer("Scenery"));
        // The throw speed is 4 × (0.2 to 1.2), so the pickup leaves at 0.8 to 4.8 along dir.
        dmover.Bounce(dir * 4.0f * (Random.value + 0.2f));
	}
}
