/*
 * A melee critter that weaves toward its target and attacks with either a short punch or, on a
 * cooldown, a close-range vomit cone. Each AI tick finds a target, sets FOLLOW, starts a skill
 * coroutine through PickSkill and sets a sideways movement offset. OnUpdate attaches a dash effect
 * to the spine while the critter moves fast. The coroutines share ActionState: each one checks
 * after every wait that the state is still USINGSKILL before dealing damage, so any state change
 * in between cancels the hit. The Puke object is kept in a field so that a later tick or upchuck
 * can remove it.
 */
using UnityEngine;
using System.Collections;

public class AI_SpasticMuckCritter : AIController
{
	public GameObject SpineBone;
	public GameObject JawBone;
	public GameObject DashPrefab;
	public GameObject PukePrefab;
	/// <summary>
	/// Dash effect instance, present only while CurrentSpeed is above 10 and destroyed as soon as
	/// it drops.
	/// </summary>
	private GameObject Dash;

	public AudioClip A_MeleeAttack;
	public AudioClip A_MeleeHit;
	public AudioClip A_RangedAttack;
	
	public int SlapDamage = 2;
	public int UpchuckDamage = 4;
	public float UpchuckRange = 7.5f;
	public float UpchuckDelay = 5.0f;
	/// <summary>
	/// Time.time of the last upchuck start; PickSkill compares it with UpchuckDelay.
	/// </summary>
	private float UpchuckDelayCounter;
	
	/// <summary>
	/// Flips between 1 and -1 on every far-away tick so the sideways offset swaps sides.
	/// </summary>
	private float Zigzag = 1.0f;
	
	private GameObject Puke;
	
	public override void OnStart()
	{
		
	}
	
	public override void OnAwake()
	{
		AC.weaponType = AnimController.eWeaponType.MELEE;
		
		// Starting at minus the delay makes the cooldown test pass from the first tick: at
		// Time.time 0, 0 - (-5) = 5, which meets a delay of 5.
		UpchuckDelayCounter = -UpchuckDelay;
	}
	
	public override void OnUpdate()
	{
		if( CurrentSpeed > 10.0f )
		{
			if( Dash == null )
			{
				Dash = (GameObject)Instantiate( DashPrefab );
				Dash.transform.position = SpineBone.transform.position;
				// Parenting to the spine bone makes the effect follow the body until it is
				// destroyed.
				Dash.transform.parent = SpineBone.transform;
			}
		}
		else
		{
			if(Dash)
			{
				Destroy(Dash);
			}
		}
	}

	public override bool ExecuteAITick()
	{
		// Any vomit effect left over is removed once the critter is no longer using a skill, for
		// example after the upchuck returns to IDLE.
		if( ActionState != ActionStates.USINGSKILL )
		{
			if(Puke != null)
			{
				Destroy(Puke);
			}
		}


		if(CheckEncumberance())
		{
			FindTarget();

			if(Target)
			{
				SetActionState(ActionStates.FOLLOW);
				
				PickSkill();
				
				float distance = Vector3.Distance( TargetCachedTransform.position, CachedTransform.position );
				
				if( distance > 3.0f )
				{
					// Sign alternates each tick, and the offset is one third of the distance to
					// the side. At a distance of 9 this gives 3 units right, then 3 left, and so
					// on. Within 3 units the critter walks straight in.
					Zigzag *= -1.0f;
					MovementOffset = CachedTransform.right * distance * 0.33333f * Zigzag;
				}
				else
				{
					MovementOffset = Vector3.zero;
				}
				
				return true;
			}
		}
		return false;
	}
	
	private void PickSkill()
	{
		float distance = Vector3.Distance( TargetCachedTransform.position, CachedTransform.position );
		// Upchuck needs both the cooldown and a distance under 3. Anything else falls back to
		// Punch, which itself does nothing beyond 2 units.
		if( Time.time - UpchuckDelayCounter >= UpchuckDelay && distance < 3.0f )
		{
			StartCoroutine( Upchuck() );
		}
		else
		{
			StartCoroutine( Punch() );	
		}
	}
	
	private IEnumerator Punch()
	{
		float distance = Vector3.Distance( TargetCachedTransform.position, CachedTransform.position );
		// Out of reach, the coroutine ends at once without changing state.
		if( distance < 2.0f )
		{
			FacePoint(TargetCachedTransform.position);	
			SetActionState(ActionStates.USINGSKILL);
		
			AC.weaponType = AnimController.eWeaponType.MELEE;
			AC.attack = AnimController.eAttack.ATTACK1;
			PlayAudioClip( A_MeleeAttack );

			yield return new WaitForSeconds(0.5f);
			
			// The distance is checked again after the half-second windup, so a target that stepped
			// away takes no damage. A target with both a KZMainCharacter and an AIController is
			// damaged through both.
			if( ActionState == ActionStates.USINGSKILL )
			{
				distance = Vector3.Distance( TargetCachedTransform.position, CachedTransform.position );
				if( distance < 2.0f )
				{
					KZMainCharacter pcc = Target.GetComponent<KZMainCharacter>();
					if( pcc != null )
					{
						pcc.Health -= SlapDamage;
					}
					
					AIController ai = Target.GetComponent<AIController>();
					if( ai != null )
					{
						ai.ApplyDamage(SlapDamage, gameObject);
					}
					
					ParticleManager.PlayMeleeHitParticle(gameObject, Target, KZ_ParticleManager.Particles.player_hit_fx);
					PlayAudioClip( A_MeleeHit );
				}
			}
			
			yield return new WaitForSeconds(0.5f);
			
			if( ActionState == ActionStates.USINGSKILL )
			{
				ActionState = ActionStates.IDLE;
			}
		}
	}
	
	private IEnumerator Upchuck()
	{
		// When LOSD is set, the upchuck ends before the cooldown stamp, so it can be tried again
		// on the next tick.
		if( LOSD )
		{
			yield break;	
		}
		
		FacePoint(TargetCachedTransform.position);
		// The cooldown is stamped when the attack starts, so an interrupted upchuck still uses it
		// up.
		UpchuckDelayCounter = Time.time;
		SetActionState(ActionStates.USINGSKILL);
		AC.weaponType = AnimController.eWeaponType.RANGE;
		AC.attack = AnimController.eAttack.ATTACK1;
		PlayAudioClip( A_RangedAttack );
		yield return new WaitForSeconds(0.5f);
		
		// Only one vomit effect exists at a time.
		if( Puke != null )
		{
			Destroy(Puke);
		}
		
		if( ActionState == ActionStates.USINGSKILL )
		{
			Puke = (GameObject)Instantiate(PukePrefab);
			Puke.transform.rotation = Quaternion.LookRotation( CachedTransform.forward );
			// The final rotation is yaw only: the critter's heading plus 180 degrees.
			Puke.transform.eulerAngles = new Vector3(0, 180 + CachedTransform.eulerAngles.y, 0);
			
			Vector3 pos = CachedTransform.forward;
			pos.y += 0.55f;
			pos.x *= 0.5f;
			// The spawn point is half a unit ahead horizontally and 0.55 up. Facing (0,0,1), it
			// lands at (0, 0.55, 0.5) from the critter.
			pos.z *= 0.5f;
			
			Puke.transform.position = CachedTransform.position + pos;
			
			// Damage is applied once, at spawn time, not while the effect stays around.
			PerformUpchuckHitCheck();
		}
		
		yield return new WaitForSeconds(1.5f);
		
		if( ActionState == ActionStates.USINGSKILL )
		{
			ActionState = ActionStates.IDLE;
		}
	}
	
	private void PerformUpchuckHitCheck()
	{
		GameObject[] otherGO = new GameObject[0];
		// Targets are found by tag on the opposite side. A critter tagged as neither keeps the
		// empty array and hits nothing.
		if( tag == "Enemy")
		{
			otherGO = GameObject.FindGameObjectsWithTag("Friendly");
		}
		
		if( tag == "Friendly" )
		{
			otherGO = GameObject.FindGameObjectsWithTag("Enemy");
		}
		
		if( otherGO.Length > 0)
		{
			foreach( GameObject o in otherGO )
			{
				float distance = Vector3.Distance( CachedTransform.position, o.transform.position );
				
				if( distance < UpchuckRange )
				{
					Vector3 dir = o.transform.position - CachedTransform.position;
					// Anything within UpchuckRange and less than 55 degrees off the facing
					// direction is hit, a cone 110 degrees wide.
					if( Mathf.Abs( Vector3.Angle(dir, CachedTransform.forward) ) < 55.0f )
					{
						KZMainCharacter pcc = o.GetComponent<KZMainCharacter>();
						if( pcc != null )
						{
							pcc.Health -= UpchuckDamage;
						}
						
						AIController ai = o.GetComponent<AIController>();
						if( ai != null )
						{
							ai.ApplyDamage(UpchuckDamage, gameObject);
						}
						
						ParticleManager.PlayMeleeHitParticle(gameObject, o, KZ_ParticleManager.Particles.player_hit_fx);
					}
				}
			}
		}
	}
	
	public override bool OnDeath()
	{
		// Death is handed to the CritterDeath component, which is enabled before StartDeath is
		// called.
		gameObject.GetComponent<CritterDeath>().enabled = true;
		gameObject.GetComponent<CritterDeath>().StartDeath();
		return true;
	}
}
