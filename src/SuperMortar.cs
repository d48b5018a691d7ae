/*
 * Resolves a mortar projectile's impact. On its first qualifying trigger contact it doubles
 * Damage, hits the struck object, then splashes that doubled damage onto Enemy and
 * DestructibleObject tagged objects within 9 units, shakes the camera and destroys itself.
 * Contacts with the player or with the spawner, no-collision, destructible-piece and pickup layers
 * are ignored and do not use up the shot. The triggered flag stops a second trigger event from
 * repeating the damage before Destroy takes effect at the end of the frame.
 */
using UnityEngine;
using System.Collections.Generic;

public class SuperMortar : Mortar {

	private bool triggered;
	
	void OnTriggerEnter(Collider other) {
		if( triggered )
			return;
		
		// don't let bullet harm anything that isn't an enemy
		if( other.gameObject == Player.gameObject )
			return;
		
		if( other.gameObject.layer == SpawnersLayer )
			return;
		
		if( other.gameObject.layer == NoProjectileCollisionLayer)
			return;
		
		if( other.gameObject.layer == DestructiblePiecesLayer)
			return;
		
		if( other.gameObject.layer == PickupsLayer)
			return;
		
		// The doubled value is used for the direct hit and for every splash target, and the
		// projectile is destroyed at the end of this call.
		Damage *= 2;
		
		// firstTime lets only one impact particle play: the AI, destructible or fallback branch
		// that plays it first clears the flag.
		bool firstTime = true;
		
		
		AIController AIC = other.gameObject.GetComponent<AIController>();
		
		if(AIC) {
			
			if(AIC.GetType().ToString()=="AI_WelkGuardElite")
			{
				other.gameObject.GetComponent<AI_WelkGuardElite>().Blocking=false;
			}
			
			AIC.ApplyDamage(Damage, Player);
			AIC.Knockdown(1,7);
			
			if(other.gameObject.GetComponent<AIController>()!=null && AIC.GetType().ToString()=="AI_WelkGuardElite" && other.gameObject.GetComponent<AI_WelkGuardElite>().Blocking==true)
			{
				//Don't play any this if blocking!
			}
			else
			{
			if( firstTime ) {
					ParticleManager.PlayParticle( AIC.CachedTransform.position, KZ_ParticleManager.Particles.gak_blaster_loaf_impact );
					firstTime = false;
				}
			}
			
			ParticleManager.PlayParticle( CachedTransform.position, KZ_ParticleManager.Particles.gak_blaster_damage_1 );
		}
		
		DestructibleObject DO = other.gameObject.GetComponent<DestructibleObject>();
		if( DO ) {
			DO.ApplyDamage(Damage, CachedTransform.position);
			if( firstTime ) {
				ParticleManager.PlayParticle( DO.CachedTransform.position, KZ_ParticleManager.Particles.gak_blaster_loaf_impact );
				firstTime = false;
			}
		}
		
		// firstTime is still set here when no impact particle played above, such as a hit on plain
		// geometry, so the impact plays at the projectile along with the sound.
		if( firstTime ) {
			ParticleManager.PlayParticle( CachedTransform.position, KZ_ParticleManager.Particles.gak_blaster_loaf_impact );
			KZ_AudioManager.PlaySound(Game.player.Sound_GakblasterImpact, CachedTransform.position);
			firstTime = false;
		}
		
		// Shake the Camera
		KZCamera cam = (KZCamera)(Camera.main.GetComponent(typeof(KZCamera)));
		if(cam!=null)
		{
			cam.ShakeCamera(0.5f, 0.2f,0.96f);
		}
		List<GameObject> enemyCharacters  = new List<GameObject>();
		enemyCharacters.AddRange(GameObject.FindGameObjectsWithTag("Enemy"));
		enemyCharacters.AddRange(GameObject.FindGameObjectsWithTag("DestructibleObject"));
        
		foreach(GameObject npc in enemyCharacters) {
        	// Exclude the triggered game object
			if(npc.gameObject == other.gameObject)
				continue;
			
			// don't let mortar harm anything that isn't an enemy
			if(npc.gameObject == Player.gameObject)
				continue;
			
			if(npc.gameObject.layer == 8 )
				continue;
			
			if(npc.gameObject.layer == 10 )
				continue;
			
			if(npc.gameObject.layer == 12 )
				continue;
			
			if(npc.gameObject.layer == 13 )
				continue;
			
			if(npc.gameObject.layer == 14 )
				continue;
			
            Vector3 distance = npc.transform.position - gameObject.transform.position;
            
            // Comparing the squared distance with 81 gives a 9-unit radius without a square root.
            // A target offset (6,0,6) gives 72 and is hit; one at (7,0,7) gives 98 and is skipped.
            float distancesquared = distance.x*distance.x + distance.y*distance.y + distance.z*distance.z;
            
            if(distancesquared > 81.0f)
                continue;
			
			// AIC and DO are reassigned for each splash target. A target with both components
			// takes damage through each of them.
			AIC = npc.gameObject.GetComponent<AIController>();
			
            if(AIC) {
				if(AIC.GetType().ToString()=="AI_WelkGuardElite")
				{
					npc.GetComponent<AI_WelkGuardElite>().Blocking=false;
				}
				AIC.ApplyDamage(Damage, Player);
				AIC.Knockdown(1,7);
				
              	ParticleManager.PlayParticle( AIC.CachedTransform.position, KZ_ParticleManager.Particles.gak_blaster_damage_1 );
            }
			
			DO = npc.gameObject.GetComponent<DestructibleObject>();
            if(DO) {
                DO.ApplyDamage(Damage, gameObject.transform.position);
            }
        }
		
		triggered = true;
		Destroy( gameObject );
	}
}
