using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Basic guard: smacks up close, and on a cooldown may charge straight ahead, hitting everything in
/// front of it once.
/// </summary>
public class AI_WelkGuard : AIController {

	private float BatonChargeDelayCounter = 0;
	private float SmackDelayCounter = 0;
	private bool Charging = false;
	private float ChargeStart = 0;
	private Vector3 ChargeTrajectory;
	public int SmackDamage = 1;
	public int BatonChargeDamage = 3;
	public float BatonChargeRange = 10.0f;
	public float BatonChargeDelay = 6.0f;
	public float SmackDelay = 1.5f;
	public GameObject BatonTrail;
	public GameObject ChargeImpact;
	public GameObject ChargeUp;
	public GameObject SwingImpact;
	public GameObject SwingPuff;
	public GameObject ActionBone;
	public AudioClip A_MeleeAttack;
	public AudioClip A_MeleeHit;
	public AudioClip A_ChargeStart;
	public AudioClip A_ChargeEnd;
	
	private List<GameObject> ChargeTargets = new List<GameObject>();

	//=====================================================================================
	// OnStart: called when the first frame is rendered
	//===
	public override void OnStart () {
		
	}
	
	//=====================================================================================
	// OnAwake: called when the level is loaded
	//===
	public override void OnAwake () {		
		// Set weapon type
		AC.weaponType = AnimController.eWeaponType.MELEE;
		
		// Initialize the delay counter
		BatonChargeDelayCounter = Time.time - BatonChargeDelay;
	}
	
	/// <summary>
	/// WallCheck or losing the target ends the charge early; the BatonCharge coroutine then runs
	/// its wind-down.
	/// </summary>
	public override void OnUpdate() {
		// Charging? Do our thang
		if(ActionState == ActionStates.USINGSKILL && Charging) {
			// Make sure we arent stuck
			if(Target && WallCheck()) {
				IterateCharge();
			}
			else {
				// Stop charge
				Charging = false;
			}
		}
	}
	
	public override bool OnDeath() {
		if(Charging) {
			Charging = false;
		}
		
		return false;
	}
	
	/// <summary>
	/// Any stun, knockdown or knockback cancels a running charge.
	/// </summary>
	public override bool OnStun() {
		Charging = false;
		return true;
	}
	
	public override bool OnKnockdown() {
		Charging = false;
		return true;
	}
	
	public override bool OnKnockback() {
		Charging = false;
		return true;
	}
	
	//=====================================================================================
	// AI Tick
	//===
	public override bool ExecuteAITick() {
		if(CheckEncumberance()) {
			// Look for target
			FindTarget();
			if(Target) {
				// Found target
				
				SetActionState(ActionStates.FOLLOW);
				PickSkill();
				
				return true;
			}
		}
		return false;
	}
	
	//=====================================================================================
	// PickSkill: Chooses a skill
	//===
	private void PickSkill() {
		// Check batonchage
		if(Time.time - BatonChargeDelayCounter >= BatonChargeDelay) {
			// Each ready check has a one in three chance to charge; a failed roll still restarts
			// the full cooldown.
			System.Random rand = new System.Random();
			if(rand.Next(0, 3) == 0) {
				StartCoroutine(BatonCharge());
			}
			else {
				// reset timer to give other people a chance
				BatonChargeDelayCounter = Time.time;
			}
		}
		else {
			// Check smack
			if(Time.time - SmackDelayCounter >= SmackDelay) {
				StartCoroutine(Smack());
			}
		}
	}
	
	//=====================================================================================
	// Smack
	//===
	IEnumerator Smack() {
		// Only if target is close
		float distance = Vector3.Distance(TargetCachedTransform.position, CachedTransform.position);
		if(distance < 2.5f) {
			// Turn towards our target
			FacePoint(TargetCachedTransform.position);
			
			SmackDelayCounter = Time.time;
			
			// Set our action state so we're not disturbed
			SetActionState(ActionStates.USINGSKILL);
			
			// Set animation - random smack A or B
			int r = Random.Range(0,2);
			if(r == 0) {
				AC.attack = AnimController.eAttack.ATTACK1;
			}
			else {
				AC.attack = AnimController.eAttack.ATTACK2;
			}
			
			// Play trail effect to alert player of our attack
			GameObject BatonEffect = (GameObject)Instantiate(BatonTrail);
			BatonEffect.transform.position = ActionBone.transform.position;
			BatonEffect.transform.parent = ActionBone.transform;
			
			// Play sound
			PlayAudioClip(A_MeleeAttack);
			
			// Let player react
			yield return new WaitForSeconds(0.3f);
			
			if(ActionState == ActionStates.USINGSKILL) {
				// Make sure the player is still close enough
				distance = Vector3.Distance(TargetCachedTransform.position, CachedTransform.position);
				if(distance < 2.5f) {
					// Deal damage
					KZMainCharacter pcc = Target.GetComponent<KZMainCharacter>();
					if(pcc) {
						pcc.Health -= SmackDamage;
					}
					AIController ai = Target.GetComponent<AIController>();
					if(ai) {
						ai.ApplyDamage(SmackDamage, gameObject);
						ai.Knockback(CachedTransform.position, 0.5f, 7);
					}
					
					// Trigger hit effect on target
					PlayAudioClip(A_MeleeHit);
				}
			}
			
			// End trail effect
			yield return new WaitForSeconds(0.4f);
			
			if(BatonEffect)
				Destroy(BatonEffect);
			
			// Skill complete, return to normal actions
			if(ActionState == ActionStates.USINGSKILL)
				ActionState = ActionStates.IDLE;
		}
	}
	
	//=====================================================================================
	// BatonCharge
	//===
	IEnumerator BatonCharge() {
		// Only if target is close enough
		float distance = Vector3.Distance(TargetCachedTransform.position, CachedTransform.position);
		// LOSD must be false for the charge to start.
		if(distance < BatonChargeRange && !LOSD) {
			// The list is cleared so each charge can hit every target once.
			ChargeTargets.Clear();
			// Reset move direction
			AC.moveDirection = AnimController.eMoveDirection.FORWARD;
			
			// Immediately face where he's going
			CautionFactor = 0;
			
			// What up, fool!
			BatonChargeDelayCounter = Time.time;
			
			// Set our action state so we're not disturbed
			SetActionState(ActionStates.USINGSKILL);
			
			// Set animation
			AC.skillType = AnimController.eSkillType.CHARGESTART;
			
			// Let charge start anim complete
			yield return new WaitForSeconds(1.1f);
			
			// Play trail effect to alert player of our attack
			GameObject BatonEffect = (GameObject)Instantiate(BatonTrail);
			BatonEffect.transform.position = ActionBone.transform.position;
			BatonEffect.transform.parent = ActionBone.transform;

			// Determine our trajectory

			ChargeTrajectory = TargetCachedTransform.position - CachedTransform.position;
			// The trajectory is locked on the flat plane 0.4 s before launch, so the target can
			// sidestep it.
			ChargeTrajectory.y = 0;
			ChargeTrajectory.Normalize();
			Vector3 rot = ChargeTrajectory;
			rot.y = 0;
			CachedTransform.forward = rot;

			// Wait before letting go
			yield return new WaitForSeconds(0.4f);

			if(ActionState == ActionStates.USINGSKILL) {
				// Play sound
				ChargeStart = Time.time;
				Charging = true;
				Invulnerable = true;
				AudioSource ASChargeLoop = PlayAudioClip(A_ChargeStart, true);
				// OnUpdate moves the guard each frame until Charging becomes false.
				while(Charging) {
					yield return null;
				}
				
				Invulnerable = false;
				
				// The looping charge sound is destroyed here, so it stops on every way a charge
				// can end.
				Destroy(ASChargeLoop);			
				Charging = false;
				AC.skillType = AnimController.eSkillType.CHARGEEND;

				// Play sound
				PlayAudioClip(A_ChargeEnd);
			}
			else {
				// End Charge
				AC.skillType = AnimController.eSkillType.NONE;
			}
			// End trail effect
			yield return new WaitForSeconds(0.7f);
			
			if(BatonEffect)
				Destroy(BatonEffect);
			
			// Skill complete, return to normal actions
			if(ActionState == ActionStates.USINGSKILL)
				ActionState = ActionStates.IDLE;
		}
	}
	
	//=====================================================================================
	// IterateCharge
	//===
	private void IterateCharge() {
		// Only do this if skill is still engaged
		if(ActionState == ActionStates.USINGSKILL) {
			// Rotate to face trajectory
			Vector3 rot = ChargeTrajectory;
			rot.y = 0;
			CachedTransform.forward = rot;

			// Deal some damage if we collide!
			int BlockMask = (1 << 9); // KZCharacter
			BlockMask |= (1 << 13); // AI
			// Only targets in the front half are hit, so anything already passed is not hit again.
			Collider[] c = Physics.OverlapSphere(CachedTransform.position, 1f, BlockMask);
			foreach(Collider o in c)
			{
				if(o.gameObject.tag != gameObject.tag) {
					Vector3 delta = o.gameObject.transform.position - CachedTransform.position;

					if(Mathf.Abs(Vector3.Angle(delta, CachedTransform.forward)) <= 90.0f) {
						// Already hit this guy? Dont re-hit
						if(ChargeTargets.Contains(o.gameObject))
							continue;
						
						KZMainCharacter pcc = o.gameObject.GetComponent<KZMainCharacter>();
						if(pcc) {
							// Hurt our target
							pcc.Health -= BatonChargeDamage;
							
							pcc.Knockback(CachedTransform.position, 8.0f);
						}
						AIController ai = o.gameObject.GetComponent<AIController>();
						if(ai) {
							ai.ApplyDamage(BatonChargeDamage, gameObject);
							// An AI in the PROJECTILE state takes damage but no knockback.
							if(ai.ActionState != ActionStates.PROJECTILE)
								ai.Knockback(gameObject.transform.position, 8.0f, 7.0f);
						}
						
						ChargeTargets.Add(o.gameObject);
						
						// Trigger hit effect on target
						PlayAudioClip(A_MeleeHit);
					}
				}
			}
			
			// check breakables
			c = Physics.OverlapSphere(gameObject.transform.position, 1f, 1 << 11);
			foreach(Collider o in c)
			{
				if(o.gameObject.tag != gameObject.tag) {
					Vector3 delta = o.gameObject.transform.position - CachedTransform.position;
					if(Mathf.Abs(Vector3.Angle(delta, CachedTransform.forward)) <= 90.0f) {
						DestructibleObject d = o.gameObject.GetComponent<DestructibleObject>();
						if(d)
						{
							d.ApplyDamage(100000, o.gameObject.transform.position);
						}
					}
				}
			}
			
			// Move forward
			CC.Move(ChargeTrajectory * 15f * Time.deltaTime);
			
			// Stop trying to move after a second
			if(Time.time - ChargeStart > 1f) {
				Charging = false;
			}
		}
	}
}
