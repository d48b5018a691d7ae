/*
 * A friendly soldier that tags itself "Friendly" on awake, then chases and attacks any found
 * target whose tag differs from its own. When it has no target it roams. Its StunAttack deals no
 * health damage: after a short windup, one hit in five knocks an AI target back with a stronger
 * effect, and the rest only play a hit effect and sound. A target that is not an AIController gets
 * no effect at all.
 */
using UnityEngine;
using System.Collections;

public class AI_UndergroundSoldier : AIController
{
	public AnimController.eWeaponType WeaponType;
	public AudioClip A_MeleeHit;
	public AudioClip A_SpecialHit;
	public override void OnStart()
	{

	}
	
	public override void OnAwake()
	{
		// The animation weapon type comes from the inspector value, and the rig is marked biped.
		AC.weaponType = WeaponType;
		AC.isBipedRig = true;

		// The tag is forced here, so the tag check in ExecuteAITick compares targets against
		// "Friendly".
		gameObject.tag = "Friendly";
	}
	
	public override bool ExecuteAITick()
	{
		if(CheckEncumberance())
		{
			// HitByPlayer is cleared on every tick that passes the encumbrance check.
			HitByPlayer = false;
			FindTarget();
			
			if(Target)
			{
				// A target with the same tag is ignored. The method then returns false and leaves
				// the current state unchanged.
				if( Target.tag != gameObject.tag )
				{
					SetActionState(ActionStates.FOLLOW);
					
					PickSkill();
					
					return true;
				}
			}
			else
			{
				SetActionState(ActionStates.ROAM);
			}
		}
		return false;
	}
	
	public override bool CustomDropLoot()
	{
		return true;	
	}
	
	private void PickSkill()
	{
		StartCoroutine( StunAttack() );
	}
	
	private IEnumerator DummyAttack()
	{
		float distance = Vector3.Distance( TargetCachedTransform.position, CachedTransform.position );
		
		// A 2.5-unit reach and a 0.4-second lock before returning to IDLE.
		if( distance < 2.5f )
		{
			FacePoint(TargetCachedTransform.position);
			SetActionState(ActionStates.USINGSKILL);
			
			int r = Random.Range(0,2);
			if(r == 0)
			{
				AC.attack = AnimController.eAttack.ATTACK1;
			}
			else if(r == 1)
			{
				AC.attack = AnimController.eAttack.ATTACK2;
			}
			else
			{
				AC.attack = AnimController.eAttack.ATTACK3;
			}
			
			yield return new WaitForSeconds(0.4f);
			
			if( ActionState == ActionStates.USINGSKILL )
			{
				ActionState = ActionStates.IDLE;
			}
		}
	}
	
	private IEnumerator StunAttack()
	{
		float distance = Vector3.Distance( TargetCachedTransform.position, CachedTransform.position );
		
		// A 2-unit reach. Farther targets are left alone and no state changes.
		if( distance < 2.0f )
		{
			FacePoint(TargetCachedTransform.position);
			SetActionState(ActionStates.USINGSKILL);
			
			int r = Random.Range(0,2);
			if(r == 0)
			{
				AC.attack = AnimController.eAttack.ATTACK1;
			}
			else if(r == 1)
			{
				AC.attack = AnimController.eAttack.ATTACK2;
			}
			else
			{
				AC.attack = AnimController.eAttack.ATTACK3;
			}
			
			yield return new WaitForSeconds(0.3f);
			
			// Target is checked for null because it can be destroyed during the 0.3-second windup.
			if( ActionState == ActionStates.USINGSKILL && Target != null)
			{
				// The integer Random.Range excludes the upper bound, so values 0 to 4 are possible
				// and knockback happens one time in five.
				if( Random.Range(0, 5) == 0 )
				{	
					AIController ai = Target.GetComponent<AIController>();
					if( ai != null )
					{
						ai.Knockback(CachedTransform.position, 0.5f, 7.0f);
						ParticleManager.PlayMeleeHitParticle(gameObject, Target, KZ_ParticleManager.Particles.GuardianHit_2);
						PlayAudioClip( A_SpecialHit );
					}
				}
				else
				{
					AIController ai = Target.GetComponent<AIController>();
					if( ai != null )
					{
						ParticleManager.PlayMeleeHitParticle(gameObject, Target, KZ_ParticleManager.Particles.GuardianHit_1);
						PlayAudioClip( A_MeleeHit );
					}
				}
			}
			
			yield return new WaitForSeconds(0.2f);
			
			// The state returns to IDLE only if nothing else changed it during the waits.
			if( ActionState == ActionStates.USINGSKILL )
			{
				ActionState = ActionStates.IDLE;
			}
		}	
	}
}
