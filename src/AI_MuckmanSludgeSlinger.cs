/*
 * Controls a muck enemy that keeps a middle distance, slaps at short range and, on a cooldown,
 * winds up a sludge ball that it keeps re-aiming until release. Each AI tick chooses FOLLOW or
 * IDLE from the 5 to 15 distance band and LOSD, then PickSkill starts Punch or SludgeToss.
 * SludgeTossDelayCounter records the last throw time; SludgeToss resets it and PickSkill compares
 * it with SludgeTossDelay. Both coroutines hold USINGSKILL while running, act only if the state is
 * still USINGSKILL when the windup ends, then drop back to IDLE.
 */
using UnityEngine;
using System.Collections;

public class AI_MuckmanSludgeSlinger : AIController 
{
	public  int 		SludgeSlapDamage 	= 3;
	public  int 		SludgeTossDamage 	= 2;
	public  float 		SludgeTossRange		= 20.0f;
	public  float 		SludgeTossThrowSpeed = 20.0f;
	public  float 		SludgeTossDelay 	= 8.0f;
	
	private float		SludgeTossDelayCounter = 0.0f;
	
	public  GameObject	SludgeTossHandJoint;
	public  GameObject	PunchTrail;
	public  GameObject	PunchBurst;
	public  GameObject	LeftHandBone;
	public  GameObject	RightHandBone;
	public  GameObject	SludgeBallPrefab;
	
	public  AudioClip	A_Spawn;
	public  AudioClip	A_Melee_1;
	public  AudioClip	A_MeleeHit_1;
	public  AudioClip	A_Range_1;

	public override void OnStart()
	{
	}
	
	public override void OnAwake()
	{
		AC.weaponType = AnimController.eWeaponType.MELEE;	
		// Backdated by one full delay, so the first toss is ready as soon as the slinger awakes.
		SludgeTossDelayCounter = Time.time - SludgeTossDelay;
		
		PlayAudioClip(A_Spawn);
	}
	
	public override bool ChaseOk()
	{
		float distance = Vector3.Distance(TargetCachedTransform.position, CachedTransform.position);
		
		// Same band as ExecuteAITick: closer than 5 or farther than 15, it keeps chasing.
		if(distance < 5.0f || distance > 15.0f || LOSD)
		{
			return true;
		}
		
		return false;
	}

	public override bool ExecuteAITick()
	{
		if(CheckEncumberance())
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
		// Punch reaches 3 units, but while the cooldown is ready this sends anything past 2 to the
		// toss. At 2.5 with the cooldown elapsed, the slinger throws rather than punches.
		if((Time.time - SludgeTossDelayCounter >= SludgeTossDelay) && distance > 2.0f)
		{
			StartCoroutine(SludgeToss());
		}
		else
		{
			StartCoroutine(Punch());
		}
	}

	IEnumerator Punch()
	{
		float distance = Vector3.Distance(TargetCachedTransform.position, CachedTransform.position);
		if(distance < 3.0f)
		{
			FacePoint(TargetCachedTransform.position);
			SetActionState(AIController.ActionStates.USINGSKILL);
			AC.weaponType = AnimController.eWeaponType.MELEE;
			AC.attack = AnimController.eAttack.ATTACK1;
			
			GameObject doodad = (GameObject)Instantiate(PunchTrail);
			doodad.transform.position = RightHandBone.transform.position;
			doodad.transform.parent = RightHandBone.transform;

			PlayAudioClip(A_Melee_1);
			
			// A target beyond 3 units when this 0.6 s windup ends is not hit.
			yield return new WaitForSeconds(0.6f);
			if(ActionState == AIController.ActionStates.USINGSKILL)
			{
				distance = Vector3.Distance(TargetCachedTransform.position, CachedTransform.position);
				if(distance < 3.0f)
				{
					
					KZMainCharacter pcc = Target.GetComponent<KZMainCharacter>();
					if(pcc)
					{
						pcc.Health -= SludgeSlapDamage;
						// The player is pushed back by 1; AI targets get knockback instead.
						pcc.Pushback(CachedTransform.position, 1.0f);
					}
					
					AIController ai = Target.GetComponent<AIController>();
					if(ai)
					{
						ai.ApplyDamage(SludgeSlapDamage, this.gameObject);
						ai.Knockback(CachedTransform.position, 0.5f, 7.0f);
					}
					
					GameObject obj = (GameObject)Instantiate(PunchBurst);
					obj.transform.position = TargetCachedTransform.position + new Vector3(0.0f, 0.5f, 0.0f);
					
					ParticleManager.PlayMeleeHitParticle(this.gameObject, Target, KZ_ParticleManager.Particles.player_hit_fx);
					
					PlayAudioClip(A_MeleeHit_1);
				}
			}
			yield return new WaitForSeconds(0.4f);
			
			if(doodad)
			{
				Destroy(doodad);
			}
			
			if(ActionState == AIController.ActionStates.USINGSKILL)
			{
				ActionState = AIController.ActionStates.IDLE;
			}
		}
	}

	IEnumerator SludgeToss()
	{
		float distance = Vector3.Distance(TargetCachedTransform.position, CachedTransform.position);
		// Out of range or with LOSD set, nothing happens and the cooldown stays ready.
		if(distance < SludgeTossRange && !LOSD)
		{
			FacePoint(TargetCachedTransform.position);
			// Set before the windup, so an interrupted toss still costs the full delay.
			SludgeTossDelayCounter = Time.time;
			SetActionState(AIController.ActionStates.USINGSKILL);
			AC.weaponType = AnimController.eWeaponType.RANGE;
			AC.attack = AnimController.eAttack.ATTACK1;

			GameObject doodad = (GameObject)Instantiate(PunchTrail);
			doodad.transform.position = RightHandBone.transform.position;
			doodad.transform.parent = RightHandBone.transform;
			
			GameObject doodad2 = (GameObject)Instantiate(PunchTrail);
			doodad2.transform.position = LeftHandBone.transform.position;
			doodad2.transform.parent = LeftHandBone.transform;
			
			PlayAudioClip(A_Range_1);
			
			
			if(SludgeBallPrefab)
			{
				GameObject sludge = (GameObject)Instantiate(SludgeBallPrefab);
				SludgeBallController ctrl = sludge.GetComponent<SludgeBallController>();
				
				Vector3 pos 		= TargetCachedTransform.position; 
				pos.y 				+= 2.0f;
				
				ctrl.Owner 			= this.gameObject;
				ctrl.Target 		= Target;
				ctrl.TargetVector 	= pos;
				ctrl.Damage 		= SludgeTossDamage;
				ctrl.Speed 			= SludgeTossThrowSpeed;
				
				sludge.transform.position 	= SludgeTossHandJoint.transform.position;
				// Offsets the ball half a unit against the owner's right direction on the ground
				// plane; the y part of right is left alone. With right = (1,0,0), the ball moves
				// by (-0.5,0,0).
				Vector3 diff = ctrl.Owner.transform.right;
				diff.x *= -0.5f;
				diff.z *= -0.5f;
				sludge.transform.position += diff;
				sludge.transform.parent 	= SludgeTossHandJoint.transform;

				// Five 0.3 s steps plus a final 0.2 s give a 1.7 s windup. Each step turns toward
				// the target and moves the aim point to 2 units above the target's current
				// position, so the release aims at where the target is near the end.
				yield return new WaitForSeconds(0.3f);
				FacePoint(TargetCachedTransform.position, true);
				pos 					= TargetCachedTransform.position; 
				pos.y 					+= 2.0f;
				ctrl.TargetVector 		= pos;
				yield return new WaitForSeconds(0.3f);
				FacePoint(TargetCachedTransform.position, true);
				pos 					= TargetCachedTransform.position; 
				pos.y 					+= 2.0f;
				ctrl.TargetVector 		= pos;
				yield return new WaitForSeconds(0.3f);
				FacePoint(TargetCachedTransform.position, true);
				pos 					= TargetCachedTransform.position; 
				pos.y 					+= 2.0f;
				ctrl.TargetVector 		= pos;
				yield return new WaitForSeconds(0.3f);
				FacePoint(TargetCachedTransform.position, true);
				pos 					= TargetCachedTransform.position; 
				pos.y 					+= 2.0f;
				ctrl.TargetVector 		= pos;
				yield return new WaitForSeconds(0.3f);
				FacePoint(TargetCachedTransform.position, true);
				pos 					= TargetCachedTransform.position; 
				pos.y 					+= 2.0f;
				ctrl.TargetVector 		= pos;
				yield return new WaitForSeconds(0.2f);
				
				// If the state changed during the windup, the held ball is destroyed instead of
				// thrown.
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
			}
			
			
			yield return new WaitForSeconds(0.5f);
			
			// Both trails are removed after the recovery wait whether or not the ball was thrown.
			if(doodad)
			{
				Destroy(doodad);
			}
			
			if(doodad2)
			{
				Destroy(doodad2);
			}

			if(ActionState == AIController.ActionStates.USINGSKILL)
			{
				ActionState = AIController.ActionStates.IDLE;
			}
		}
	}
}
