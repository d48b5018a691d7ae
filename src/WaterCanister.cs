/*
 * Exploding canister. When it breaks, it demolishes into pieces, spawns particle effects, and
 * hurts every object tagged Enemy or Friendly within blastRange. It then sends delayed damage to
 * other destructibles in range, so nearby canisters can set off a chain of explosions.
 */
using UnityEngine;

public class WaterCanister : DestructibleObject
{
	public GameObject[]	destructionParticleEffects;
	public int blastRange = 4;
	public int attackDamage = 4;
	public float knockbackDistance = 2;
	
	public override void Break(Vector3 impactPos)
	{			
		DemolishObject(impactPos);
		
		foreach(GameObject destructionParticle in destructionParticleEffects)
		{
			Instantiate(destructionParticle, transform.position, Quaternion.identity);
		}		

		//check if any NPC / Enemy is affected by the explosion
		GameObject[] enemies = GameObject.FindGameObjectsWithTag("Enemy");
	    if(enemies.Length > 0)
		{
	       foreach(GameObject enemy in enemies) 
		   {
				// Enemies without an AIController are skipped entirely.
				AIController ai = enemy.GetComponent<AIController>();
				if(ai != null)
				{
					float distance = Vector3.Distance(transform.position, ai.CachedTransform.position);
					if(distance < blastRange)
					{
						// Enemies take a fixed 20 damage, not attackDamage. General Muckington is
						// stunned instead of knocked back.
						AI_GeneralMuckington muck = enemy.GetComponent<AI_GeneralMuckington>();
						if(muck != null)
						{
							muck.ApplyDamage(20, gameObject);
							muck.Stun(5f, 11);
						}
						else
						{
							ai.ApplyDamage(20, gameObject);
							ai.Knockback(transform.position, knockbackDistance, 9);
						}
					}
				}
		   }
		}
		
		GameObject[] friendlies = GameObject.FindGameObjectsWithTag("Friendly");
		if(friendlies.Length > 0)
		{
			foreach(GameObject friendly in friendlies) 
		    {
				Transform friendlyTransform = null;
				KZMainCharacter mc = null;
				// A friendly with an AIController is treated as an AI; otherwise only a main
				// character is handled, and anything else is skipped.
				AIController ai = friendly.GetComponent<AIController>();
				if(ai != null) 
				{
					friendlyTransform = ai.CachedTransform;
				} 
				else 
				{
					mc = friendly.GetComponent<KZMainCharacter>();
					if(mc != null) 
					{
						friendlyTransform = mc.CachedTransform;
					}
				}
			
				if(friendlyTransform == null) continue;
				float distance = Vector3.Distance(transform.position, friendlyTransform.position);
				if(distance < blastRange)
				{
					// Friendlies lose attackDamage and are knocked back from the canister.
					if(ai)
					{
						ai.ModifyHealth(AIController.StatFields.CURRENT, - attackDamage);
						ai.Knockback(transform.position, knockbackDistance, 9);
					}
					else if(mc)
					{
						mc.Health -= attackDamage;
						mc.Knockback(transform.position, knockbackDistance);	
					}
				}
			}
		}
		
		//affects all destructibles within range, chain reaction
		Collider[] colliders = Physics.OverlapSphere(CachedTransform.position, blastRange, (1 << 11));
		// The sphere only finds colliders on layer mask bit 11 within blastRange.
		foreach (Collider collide in colliders) 
		{
			// The canister itself is skipped; its own broken flag would block the damage anyway.
			if(collide.gameObject != gameObject)  //if the orginal object get hits not do damage again
			{
				DestructibleObject obj = collide.gameObject.GetComponent<DestructibleObject>();
				if (obj)
				{
					// The 0.2 s delay spaces out chain explosions. Each neighbour's broken guard
					// stops it from breaking twice.
					obj.ApplyDamageDelayed(attackDamage, collide.gameObject.transform.position, 0.2f);
					
				}
			}
		}
	}
}
