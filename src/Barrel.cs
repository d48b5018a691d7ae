/*
 * Turns a broken barrel into an area blast. Break demolishes it through the base class and spawns
 * its particle prefabs at the barrel. It then finds enemies and friendlies by tag and hurts each
 * one closer than blastRange. Last, it schedules delayed damage on nearby destructible objects.
 */
using UnityEngine;

public class Barrel : DestructibleObject {

	public GameObject[] destructionParticleEffects;
	/// <summary>
	/// Compared with a strict less-than, and also used as the OverlapSphere radius. With 6, a
	/// target 5.9 units away is hit and one exactly 6 away is not.
	/// </summary>
	public int blastRange = 6;
	public int attackDamage = 8;
	public float knockbackDistance = 2.0f;

	public override void Break(Vector3 impactPos)
	{
		DemolishObject(impactPos);
		
		foreach (GameObject particle in destructionParticleEffects)
		{
			GameObject.Instantiate(particle, this.transform.position, Quaternion.identity);
		}


		GameObject[] go;
		//enemies take damage
		
		go = GameObject.FindGameObjectsWithTag("Enemy");
		
		if (go.Length > 0)
		{
			for (int i = 0; i < go.Length; i++)
			{
				AIController Enemy = go[i].GetComponent<AIController>();
				if (Enemy)
				{
					float distance = Vector3.Distance(CachedTransform.position, Enemy.CachedTransform.position);
					
					if (distance < blastRange)
					{
						// Targets that carry AI_GeneralMuckington are pushed back instead of
						// knocked down. Both kinds then take attackDamage through ApplyDamage,
						// with the barrel as the source.
						AI_GeneralMuckington muck = go[i].GetComponent<AI_GeneralMuckington>();
						if(muck != null)
							Enemy.Knockback(CachedTransform.position, knockbackDistance, 11);
						else
							Enemy.Knockdown(1, 9);
						
						Enemy.ApplyDamage(attackDamage, this.gameObject);
					}
				}
			}
		}
		
		//Friendly squad mates take damage
		
		go = GameObject.FindGameObjectsWithTag("Friendly");
		
		if (go.Length > 0)
		{
			for (int i = 0; i < go.Length; i++)
			{
				Transform target = null;
				KZMainCharacter mc = null;

				// An AIController takes precedence. Only objects without one are checked for
				// KZMainCharacter, and objects with neither are skipped.
				AIController squadMate = go[i].GetComponent<AIController>();
				if(squadMate != null)
				{
					target = squadMate.CachedTransform;
				}
				else
				{
					mc = go[i].GetComponent<KZMainCharacter>();
					
					if(mc != null)
					{
						target = mc.CachedTransform;
					}
				}
				
				if(target == null)
					continue;
				
				if(target != null)
				{
					float dist = Vector3.Distance(CachedTransform.position, target.position);
					if(dist < blastRange)
					{
						// Squad mates lose health through ModifyHealth on the current stat. The
						// main character's Health is lowered directly. Neither path goes through
						// ApplyDamage.
						if(squadMate)
						{
							squadMate.ModifyHealth(AIController.StatFields.CURRENT, -attackDamage);
							squadMate.Knockback(CachedTransform.position, knockbackDistance, 9);
						}
						else if(mc)
						{
							mc.Health -= attackDamage;
							mc.Knockback(this.CachedTransform.position, knockbackDistance);
						}
					}
				}
			}
		}
		
		//Nearby destructible objects take damage after a delay
		
		Collider[] colliders = Physics.OverlapSphere(CachedTransform.position, blastRange, 2048);
		
		// The integer layer mask 2048 restricts the sphere query. The barrel's own collider is
		// excluded, and every other DestructibleObject found receives attackDamage after 0.2
		// seconds.
		foreach(Collider collide in colliders)
		{
			if(collide.gameObject != this.gameObject)
			{
				DestructibleObject demolishable = collide.gameObject.GetComponent<DestructibleObject>();
				if(demolishable)
				{
					demolishable.ApplyDamageDelayed(attackDamage, collide.gameObject.transform.position, 0.2f);
				}
			}
		}
	}
}
