/*
 * Breakable strongbox that drops a reward. After demolishing and spawning effects, it drops the
 * key, with a location arrow if one is set, when SetKeyBox was called. Otherwise it drops a health
 * pickup or ammo for a weapon the player owns. The drop is parented under sector 2 and given a
 * DropableMover bounce in a random upward direction that stops on Ground or Scenery.
 */
using UnityEngine;
using System.Collections.Generic;

public class WelkStrongbox : DestructibleObject
{
	public GameObject		KeyPrefab;
	public GameObject		ArrowPrefab;
	
	public GameObject[]		destructionParticleEffects;
	
	private bool			DropKey;

	public override void Break(Vector3 impactPos)
	{
		DemolishObject(impactPos);
		
		foreach(GameObject destructionParticle in destructionParticleEffects)
		{
			Instantiate(destructionParticle, transform.position, Quaternion.identity);
		}
		
		Vector3	randomForce	=	Random.onUnitSphere;
		// Flipping negative y keeps the bounce direction in the upper hemisphere.
		if(randomForce.y < 0)
		{
			randomForce.y = -randomForce.y;
		}
		
		// The drop spawns 0.1 units up in the box's local space, offset half a unit along the
		// bounce direction.
		Vector3	spawnPoint	=	transform.TransformPoint(Vector3.up * .1f) + randomForce * .50f;

		GameObject	spawnedDrop;
		
		if(DropKey == true)
		{
			spawnedDrop = Instantiate(KeyPrefab, spawnPoint, Quaternion.identity) as GameObject;
			if(ArrowPrefab != null)
			{
				GameObject arrow = Instantiate(ArrowPrefab, spawnedDrop.transform.position, Quaternion.identity) as GameObject;
				arrow.transform.parent = spawnedDrop.transform;
				LocationArrow locationArrow = arrow.GetComponent<LocationArrow>();
				locationArrow.yOffset = 2.0f;
				locationArrow.Show();
			}
		}
		else
		{
			// Integer Random.Range(1,10) gives 1 to 9, so values 1 to 6, two thirds of cases, drop
			// health.
			if(Random.Range(1,10) < 7)
			{
				spawnedDrop = (GameObject)Instantiate(Game.prefabManager.GetPrefab(KZ_PrefabManager.Prefabs.Pickup_Health), spawnPoint, Quaternion.identity);
			}
			else
			{
				if(Game.player != null)
				{
					List<Pickup.PickupType>	availablePickups	=	new List<Pickup.PickupType>();
					if(Game.player.HeatrayGun != null)
					{
						availablePickups.Add(Pickup.PickupType.HeatRayAmmo);
					}
					if(Game.player.SplashGloves != null)
					{
						availablePickups.Add(Pickup.PickupType.SplashGlovesAmmo);
					}
					if(Game.player.GakBlaster != null)
					{
						availablePickups.Add(Pickup.PickupType.ToasterAmmo);
					}
					
					if(availablePickups.Count > 0) {
						// Ammo is chosen evenly among the weapons the player has; with none, a
						// pooled health pickup is used instead.
						spawnedDrop = PickupManager.GetPickup(availablePickups[Random.Range(0, availablePickups.Count)], spawnPoint).gameObject;
					} else {
	 					spawnedDrop = PickupManager.GetPickup(Pickup.PickupType.Health, spawnPoint).gameObject;
					}
				}
				else
				{
					// With no player, nothing drops and no mover is added.
					return;
				}
			}
		}
		
		spawnedDrop.transform.parent	=	Game.sector2.transform;
		
		DropableMover	dropMover	=	spawnedDrop.AddComponent<DropableMover>();
		dropMover.collisionMask		=	(1 << LayerMask.NameToLayer("Ground")) | (1 << LayerMask.NameToLayer("Scenery"));
		// The bounce speed is 4 times 0.2 to 1.2, that is 0.8 to 4.8 units/s.
		dropMover.Bounce(randomForce * 4.0f * (Random.value + 0.2f));
	}
	
	public override void Damaged(Vector3 impactPos, int damageDone, int currentHitPoints)
	{
		// Non-breaking hits push the box away from the impact point.
		CachedRigidBody.AddExplosionForce(35, impactPos, 3);
	}
	
	public void	SetKeyBox()
	{
		DropKey	=	true;
	}
}
