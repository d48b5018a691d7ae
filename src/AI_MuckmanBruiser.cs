/*
 * Controls a melee brute that chases its target and alternates between a two-handed punch and a
 * slower kick. On each AI tick with a target it sets FOLLOW, and PickSkill starts one attack
 * coroutine. Each attack sets USINGSKILL, spawns trail effects on limb bones and waits through a
 * windup. Damage applies only if the state is still USINGSKILL and the target is still within 3
 * units. Trails are removed after the recovery pause whether or not the hit landed, and the state
 * returns to IDLE only if nothing else changed it.
 */
using UnityEngine;
using System.Collections;

public class AI_MuckmanBruiser : AIController 
{
	public  int 		SmackDamage 	= 1;
	public  int 		KickDamage 		= 2;
	public  float 		KickDistance	= 2.5f;

	public  GameObject	RoarEffect;
	public  GameObject	PunchTrail;
	public  GameObject	PunchBurst;
	public  GameObject	LeftHandBone;
	public  GameObject	RightHandBone;
	public  GameObject	FootBone;
	
	public  AudioClip	A_MuckKick;
	public  AudioClip	A_Punch;
	public  AudioClip	A_PunchHit;

	public override void OnAwake()
	{
		AC.weaponType = AnimController.eWeaponType.MELEE;
	}
	
	public override bool ExecuteAITick()
	{
		if(CheckEncumberance())
		{
			FindTarget();
			if(Target)
			{
				SetActionState(AIController.ActionStates.FOLLOW);
				PickSkill();
				return true;
			}
		}
		return false;
	}
	
	void PickSkill()
	{
		System.Random rand = new System.Random();
		// Next excludes its upper bound, so r is 0, 1 or 2, giving roughly one kick for every two
		// punches.
		int r = rand.Next(0, 3);
		if(r == 0)
		{
			StartCoroutine(Kick());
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
			
			int r = UnityEngine.Random.Range(0, 2);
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
			
			// One trail per hand, parented so it follows the bone; both are destroyed after the
			// recovery wait whether or not the punch connects.
			GameObject doodad = (GameObject)Instantiate(PunchTrail);
			doodad.transform.position = RightHandBone.transform.position;
			doodad.transform.parent = RightHandBone.transform;
			
			GameObject doodad2 = (GameObject)Instantiate(PunchTrail);
			doodad2.transform.position = LeftHandBone.transform.position;
			doodad2.transform.parent = LeftHandBone.transform;
			
			PlayAudioClip(A_Punch);
			
			yield return new WaitForSeconds(0.4f);
			if(ActionState == AIController.ActionStates.USINGSKILL)
			{
				distance = Vector3.Distance(TargetCachedTransform.position, CachedTransform.position);
				if(distance < 3.0f)
				{
					
					KZMainCharacter pcc = Target.GetComponent<KZMainCharacter>();
					if(pcc)
					{
						// Player characters lose health directly; AI targets go through
						// ApplyDamage and are also knocked back.
						pcc.Health -= SmackDamage;
					}
					
					AIController ai = Target.GetComponent<AIController>();
					if(ai)
					{
						ai.ApplyDamage(SmackDamage, this.gameObject);
						ai.Knockback(CachedTransform.position, 0.5f, 7.0f);
					}
					
					GameObject obj = (GameObject)Instantiate(PunchBurst);
					// The burst effect appears half a unit above the target's position.
					obj.transform.position = TargetCachedTransform.position + new Vector3(0.0f, 0.5f, 0.0f);
					ParticleManager.PlayMeleeHitParticle(this.gameObject, Target, KZ_ParticleManager.Particles.player_hit_fx);
					
					PlayAudioClip(A_PunchHit);
				}
			}
			yield return new WaitForSeconds(0.4f);
			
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
	
	IEnumerator Kick()
	{
		float distance = Vector3.Distance(TargetCachedTransform.position, CachedTransform.position);
		if(distance < 3.0f)
		{
			// Unlike Punch, the kick does not turn to face the target first, so the cone test
			// below depends on where the bruiser already faces.
			SetActionState(AIController.ActionStates.USINGSKILL);
			AC.attack = AnimController.eAttack.KICK;
			
			
			GameObject doodad = (GameObject)Instantiate(PunchTrail);
			doodad.transform.position = FootBone.transform.position;
			doodad.transform.parent = FootBone.transform;
			
			GameObject roar = (GameObject)Instantiate(RoarEffect);
			// forward is a unit vector, so the roar sits one unit ahead of the bruiser and 1.7
			// above it.
			Vector3 v3 = CachedTransform.forward;
			v3.y += 1.7f;
			roar.transform.position = CachedTransform.position + v3;
			roar.transform.rotation = Quaternion.LookRotation(CachedTransform.forward);
			// Overrides the rotation set just above, keeping only the bruiser's yaw so the effect
			// stays upright.
			roar.transform.eulerAngles = new Vector3(0.0f, CachedTransform.eulerAngles.y, 0.0f);
			
			PlayAudioClip(A_MuckKick);
			
			// The target has 1.5 s to escape; the roar is removed after this wait whether or not
			// the kick lands.
			yield return new WaitForSeconds(1.5f);	
					
			Destroy(roar);
	
			if(ActionState == AIController.ActionStates.USINGSKILL)
			{
				distance = Vector3.Distance(TargetCachedTransform.position, CachedTransform.position);
				if(distance < 3.0f)
				{
					Vector3 dir = TargetCachedTransform.position - CachedTransform.position;
					// The hit needs the target within 3 units and within 55 degrees of the
					// bruiser's forward direction when the windup ends.
					if(Mathf.Abs(Vector3.Angle(dir, CachedTransform.forward)) < 55.0f)
					{
					
						KZMainCharacter pcc = Target.GetComponent<KZMainCharacter>();
						if(pcc && pcc && ActionState == AIController.ActionStates.USINGSKILL)
						{
							pcc.Health -= KickDamage;
							pcc.Knockback(CachedTransform.position, KickDistance);
						}
		
						AIController ai = Target.GetComponent<AIController>();
						if(ai && ai && ActionState == AIController.ActionStates.USINGSKILL)
						{
							ai.ApplyDamage(KickDamage, this.gameObject);
							ai.Knockback(CachedTransform.position, KickDistance, 7.0f);
						}
					
						PlayAudioClip(A_PunchHit);
					}
				}
			}
			
			yield return new WaitForSeconds(0.5f);
		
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
}
