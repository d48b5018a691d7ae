/*
 * Drives an allied guardian that adopts the player as its master, attacks nearby targets with a
 * different tag using a staff strike that sometimes stuns, and comes back to life after dying.
 * ExecuteAITick either starts a StunAttack coroutine or runs the respawn check. The respawn check
 * runs Resurrect once OnDeath has stamped RespawnTimer, the state is DEATH with HasDied set, and
 * RespawnTime has passed. Both coroutines share ActionState: a strike lands only while it is still
 * USINGSKILL, and Resurrect returns it to IDLE.
 */
using UnityEngine;
using System.Collections;

public class AI_Guardian : AIController 
{
	public  float 		RespawnTime = 0.0f;
	
	/// <summary>
	/// Time of the last awake or death, measured against RespawnTime.
	/// </summary>
	private float 		RespawnTimer = 0.0f;

	public AudioClip	A_MeleeHit;
	public AudioClip	A_SpecialHit;

	public override void OnStart()
	{
	}
	
	public override void OnAwake()
	{
		AC.weaponType = AnimController.eWeaponType.BOXINGSTAFF;
		AC.isBipedRig = true;
		
		RespawnTimer = Time.time;
	}
	
	public override bool ExecuteAITick()
	{
		if(CheckEncumberance())
		{
			HitByPlayer = false;
			
			// Without a master, the player becomes master, so the check below never picks the
			// player as a target.
			if(!Master)
			{
				Master = Game.player.gameObject;
				MasterCachedTransform = Game.player.transform;
			}
			

			FindTarget();
			if(Target)
			{
				// A target that shares this tag or is the master leaves the state unchanged and
				// falls through to the respawn check.
				if(Target.tag != this.gameObject.tag && Target != Master)
				{
					SetActionState(AIController.ActionStates.FOLLOW);
					PickSkill();
					return true;
				}
			}
			else
			{
				SetActionState(AIController.ActionStates.ROAM);
			}
		}
		if(ActionState == AIController.ActionStates.DEATH && HasDied)
		{
			// With RespawnTime at its default of 0, resurrection starts on the first tick after
			// death.
			if((Time.time - RespawnTimer) > RespawnTime)
			{
				StartCoroutine(Resurrect());
			}
		}

		return false;
	}
	
	void PickSkill()
	{
		StartCoroutine(StunAttack());
	}
	
	public override bool OnDeath()
	{
		RespawnTimer = Time.time;
		return true;
	}
	
	public override bool CustomDropLoot()
	{
		return true;
	}
	
	IEnumerator Resurrect()
	{
		float tts = TargetSpeed;
		CurrentSpeed = 0.0f;
		TargetSpeed = 0.0f;
		// Cleared at once so later ticks do not start a second Resurrect while the recovery
		// animation plays.
		HasDied = false;
		
		ModifyHealth(StatFields.CURRENT, GetHealth(StatFields.BASE));
		ASM.ForceState("recovery", false);
		AC.action = AnimController.eAction.RECOVERY;
		// Waits the full length of the recovery clip; the saved target speed comes back only after
		// it.
		yield return new WaitForSeconds(this.gameObject.animation[ASM.GetState("recovery").animName].length);
		ActionState = ActionStates.IDLE;
		CurrentSpeed = 0.0f;
		TargetSpeed = tts;
	}
	
	IEnumerator StunAttack()
	{
		float distance = Vector3.Distance(TargetCachedTransform.position, CachedTransform.position);
		if(distance < 2.5f)
		{
			FacePoint(TargetCachedTransform.position);
			SetActionState(AIController.ActionStates.USINGSKILL);
			
			int r = Random.Range(0, 2);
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

			// A state change during the 0.3 s windup cancels the hit.
			if(ActionState == AIController.ActionStates.USINGSKILL)
			{
				if(Target != null)
				{
					// Random.Range(0, 3) gives 0, 1 or 2, so about one strike in three also stuns.
					// Only targets with an AIController take damage.
					if(Random.Range(0, 3) == 0)
					{
						AIController ai = Target.GetComponent<AIController>();
						if(ai)
						{
							ai.ApplyDamage(1, this.gameObject);
							ai.Stun(2.0f, 7.0f);
							ParticleManager.PlayMeleeHitParticle(this.gameObject, Target, KZ_ParticleManager.Particles.GuardianHit_2);
							PlayAudioClip(A_SpecialHit);
						}
					}
					else
					{
						AIController ai = Target.GetComponent<AIController>();
						if(ai)
						{
							ai.ApplyDamage(1, this.gameObject);
							ParticleManager.PlayMeleeHitParticle(this.gameObject, Target, KZ_ParticleManager.Particles.GuardianHit_1);
							PlayAudioClip(A_MeleeHit);
						}
					}
				}
			}	

			yield return new WaitForSeconds(0.2f);
			
			if(ActionState == AIController.ActionStates.USINGSKILL)
			{
				ActionState = AIController.ActionStates.IDLE;
			}
		}
	}
}
