/*
 * Runs a critter that keeps a middle distance from its target, slapping when close and lobbing a
 * muck ball on a cooldown. Each AI tick picks FOLLOW or IDLE from the distance band, then
 * PickSkill starts either MuckToss or Punch as a coroutine. MuckTossDelayCounter holds the time of
 * the last throw: PickSkill reads it and MuckToss resets it. Both attacks hold USINGSKILL through
 * their windup and act only if the state is still USINGSKILL afterwards.
 */
using UnityEngine;
using System.Collections;

public class AI_MuckCritter : AIController 
{
	public  int 		SludgeSlapDamage 	= 2;
	public  int 		MuckTossDamage 		= 2;
	public  float 		MuckTossRange		= 20.0f;
	public  float 		MuckTossThrowSpeed 	= 20.0f;
	public  float 		MuckTossDelay 		= 8.0f;
	
	private float		MuckTossDelayCounter = 0.0f;
	
	public  GameObject	MuckTossHandJoint;
	public  GameObject	SludgeBallPrefab;
	
	public  AudioClip	A_MeleeAttack;
	public  AudioClip	A_MeleeAttackHit;
	public  AudioClip	A_RangedAttack;

	public override void OnStart()
	{
	}
	
	public override void OnAwake()
	{
		AC.weaponType = AnimController.eWeaponType.MELEE;			
		// The counter is backdated by the delay, then 0.1 to 1.5 s of jitter is added, so the
		// first throw is ready after just the jitter. With a delay of 8 and jitter of 0.6,
		// Time.time minus the counter reaches 8.6 at 0.6 s after awake.
		MuckTossDelayCounter = Time.time - MuckTossDelay;
		MuckTossDelay = MuckTossDelay + Random.Range(0.1f, 1.5f);
	}
	
	public override bool ChaseOk()
	{
		float distance = Vector3.Distance(TargetCachedTransform.position, CachedTransform.position);
		
		// True outside the 5 to 15 band or whenever LOSD is set; inside the band with LOSD clear,
		// the critter holds its ground.
		if(distance < 5.0f || distance > 15.0f || LOSD)
		{
			return true;
		}
		
		return false;
	}

	public override bool ExecuteAITick()
	{
		// A fleeing critter skips targeting and attacks entirely.
		if(CheckEncumberance() && ActionState != AIController.ActionStates.FLEE)
		{
			FindTarget();
			if(Target)
			{
				float distance = Vector3.Distance(TargetCachedTransform.position, CachedTransform.position);
				if(distance < 5.0f || distance > 15.0f || LOSD)
				{
					SetActionState(AIController.ActionStates.FOLLOW);
				}
				else
				{
					SetActionState(AIController.ActionStates.IDLE);
				}
				
				PickSkill();
				return true;
			}
		}
		return false;
	}
	
	void PickSkill()
	{
		float distance = Vector3.Distance(TargetCachedTransform.position, CachedTransform.position);
		// At distance 10 with the cooldown elapsed, MuckToss runs; at 1.5, Punch runs, and Punch
		// does nothing beyond 2.
		if((Time.time - MuckTossDelayCounter >= MuckTossDelay) && distance > 2.0f)
		{
			StartCoroutine(MuckToss());
		}
		else
		{
			StartCoroutine(Punch());
		}
	}

	IEnumerator Punch()
	{
		float distance = Vector3.Distance(TargetCachedTransform.position, CachedTransform.position);
		if(distance < 2.0f)
		{
			FacePoint(TargetCachedTransform.position);
			SetActionState(AIController.ActionStates.USINGSKILL);
			AC.weaponType = AnimController.eWeaponType.MELEE;
			AC.attack = AnimController.eAttack.ATTACK1;

			PlayAudioClip(A_MeleeAttack);
			
			yield return new WaitForSeconds(0.4f);
			if(ActionState == AIController.ActionStates.USINGSKILL)
			{
				// Distance is measured again after the windup, so a target that stepped away takes
				// no damage.
				distance = Vector3.Distance(TargetCachedTransform.position, CachedTransform.position);
				if(distance < 2.0f)
				{
					
					KZMainCharacter pcc = Target.GetComponent<KZMainCharacter>();
					if(pcc)
					{
						pcc.Health -= SludgeSlapDamage;
					}
					
					AIController ai = Target.GetComponent<AIController>();
					if(ai)
					{
						ai.ApplyDamage(SludgeSlapDamage, this.gameObject);
					}
					
					ParticleManager.PlayMeleeHitParticle(this.gameObject, Target, KZ_ParticleManager.Particles.player_hit_fx);
					PlayAudioClip(A_MeleeAttackHit);
				}
			}
			yield return new WaitForSeconds(0.2f);
			if(ActionState == AIController.ActionStates.USINGSKILL)
			{
				ActionState = AIController.ActionStates.IDLE;
			}
		}
	}

	IEnumerator MuckToss()
	{
		float distance = Vector3.Distance(TargetCachedTransform.position, CachedTransform.position);
		// Beyond MuckTossRange or with LOSD set, the toss does nothing and the cooldown is not
		// reset.
		if(distance < MuckTossRange && !LOSD)
		{
			FacePoint(TargetCachedTransform.position);
			// Stamped before the windup, so a toss cancelled mid-windup still uses up the
			// cooldown.
			MuckTossDelayCounter = Time.time;
			SetActionState(AIController.ActionStates.USINGSKILL);
			AC.weaponType = AnimController.eWeaponType.RANGE;
			AC.attack = AnimController.eAttack.ATTACK1;
			
			PlayAudioClip(A_RangedAttack);

			if(SludgeBallPrefab)
			{
				GameObject sludge = (GameObject)Instantiate(SludgeBallPrefab);
				MuckBallController ctrl = sludge.GetComponent<MuckBallController>();
				
				// The aim point is fixed here, 0.8 above the target's position when the throw
				// starts.
				Vector3 pos 		= TargetCachedTransform.position; 
				pos.y 				+= 0.8f;
				
				ctrl.Owner 			= this.gameObject;
				ctrl.Target 		= Target;
				ctrl.TargetVector 	= pos;
				ctrl.Damage 		= MuckTossDamage;
				ctrl.Speed 			= MuckTossThrowSpeed;
				
				sludge.transform.position 	= MuckTossHandJoint.transform.position;
				// Parented to the hand so the ball follows the throwing animation until release.
				sludge.transform.parent 	= MuckTossHandJoint.transform;

				yield return new WaitForSeconds(1.0f);
				
				// The ball may already be gone after the one-second windup. If the state changed,
				// the ball is destroyed rather than thrown.
				if(ctrl)
				{
					if(ActionState == AIController.ActionStates.USINGSKILL)
					{
						sludge.transform.parent = null;
						ctrl.Activate();
					}
					else
					{
						Destroy(ctrl.gameObject);
					}
				}

				yield return new WaitForSeconds(1.0f);

				if(ActionState == AIController.ActionStates.USINGSKILL)
				{
					ActionState = AIController.ActionStates.IDLE;
				}
			}
		}
	}
	
	public override bool OnDeath()
	{
		// Death handling is handed to the CritterDeath component, which is enabled before its
		// sequence starts.
		this.gameObject.GetComponent<CritterDeath>().enabled = true;
		this.gameObject.GetComponent<CritterDeath>().StartDeath();
		return true;
	}
}
