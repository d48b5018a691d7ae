using UnityEngine;
using System.Collections;

/// <summary>
/// Elite guard: blocks hits from the front while idle, does close smacks, and on a cooldown throws
/// a baton that sweeps around it.
/// </summary>
public class AI_WelkGuardElite : AIController {

	private float BatonerangDelayCounter = 0;
	public int SmackDamage = 2;
	public int BatonerangDamage = 2;
	public float BatonerangRange = 5.0f;
	public float BatonerangDelay = 8.0f;
	public GameObject BatonHit;
	public GameObject BatonTrail;
	public GameObject SmackTrail;
	public GameObject Deflection;
	public GameObject ActionBone;
	public AudioClip A_MeleeAttack;
	public AudioClip A_MeleeHit;
	public AudioClip A_Batonerang;
	public AudioClip A_BatonerangHit;
	public AudioClip A_Block;

	public bool Blocking = false;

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
		BatonerangDelayCounter = Time.time - BatonerangDelay;
		
		// Start blocking
		Blocking = true;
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
		// Check batonerang
		if(Time.time - BatonerangDelayCounter >= BatonerangDelay) {
			StartCoroutine(Batonerang());
		}
		else {
			// See if we roll a smack
			if(Random.Range(1, 4) == 1)
				StartCoroutine(Smack());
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
			GameObject SmackEffect = (GameObject)Instantiate(SmackTrail);
			SmackEffect.transform.position = ActionBone.transform.position;
			SmackEffect.transform.parent = ActionBone.transform;
			
			// Play sound
			PlayAudioClip(A_MeleeAttack);
			
			// Let player react
			yield return new WaitForSeconds(0.3f);
			
			// The state may have been interrupted during the windup; only a skill still in
			// progress deals damage.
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
					ParticleManager.PlayMeleeHitParticle(gameObject, Target, KZ_ParticleManager.Particles.player_hit_fx);
					PlayAudioClip(A_MeleeHit);
				}
			}
			
			// End trail effect
			yield return new WaitForSeconds(0.4f);
			
			if(SmackEffect)
				Destroy(SmackEffect);
			
			// Skill complete, return to normal actions
			if(ActionState == ActionStates.USINGSKILL)
				ActionState = ActionStates.IDLE;
		}
	}
	
	//=====================================================================================
	// Batonerang
	//===
	IEnumerator Batonerang() {
		// Only if target is close enough
		float distance = Vector3.Distance(TargetCachedTransform.position, CachedTransform.position);
		// The batonerang checks distance against 6, not BatonerangRange, and the cooldown restarts
		// only when the throw really happens.
		if(distance < 6.0f) {
			// What up, fool!
			BatonerangDelayCounter = Time.time;
			
			// Set our action state so we're not disturbed
			SetActionState(ActionStates.USINGSKILL);
			
			// Set animation
			AC.skillType = AnimController.eSkillType.ABILITY1;
			
			// Play trail effect to alert player of our attack
			GameObject BatonerangEffect = (GameObject)Instantiate(BatonTrail);
			BatonerangEffect.transform.position = ActionBone.transform.position;
			BatonerangEffect.transform.parent = ActionBone.transform;
			
			// Play sound
			PlayAudioClip(A_Batonerang);
			
			// Let player react
			yield return new WaitForSeconds(0.25f);
			
			// Check for hits in 60deg intervals
			CheckForBatonerangHits(1);
			yield return new WaitForSeconds(0.15f);
			CheckForBatonerangHits(2);
			yield return new WaitForSeconds(0.15f);
			CheckForBatonerangHits(3);
			yield return new WaitForSeconds(0.15f);
			CheckForBatonerangHits(4);
			yield return new WaitForSeconds(0.15f);
			CheckForBatonerangHits(5);
			yield return new WaitForSeconds(0.15f);
			CheckForBatonerangHits(6);
			yield return new WaitForSeconds(1f);
			
			// Destroy batonerang trail
			if(BatonerangEffect)
				Destroy(BatonerangEffect);
			
			// Skill complete, return to normal actions
			if(ActionState == ActionStates.USINGSKILL)
				ActionState = ActionStates.IDLE;
		}
	}
	
	//==========
	// CheckForBatonerangHits: Find anything to hit in the radius
	//==========
	void CheckForBatonerangHits(int iteration) {
		// Stun or knockback partway through ends the sweep, because each step checks the state
		// again.
		if(ActionState == ActionStates.USINGSKILL) {
		
			// Example: facing yaw 0 gives steps at 60-90 = -30 degrees, then 30, 90 and onward;
			// adding forward shifts the whole circle ahead of the guard.
			float angle = (iteration * 60 - CachedTransform.eulerAngles.y - 90)* Mathf.Deg2Rad;
			Vector3 Target = new Vector3(Mathf.Cos(angle), 0, Mathf.Sin(angle));
			Target += CachedTransform.forward; // curve it around jaunt
			Target *= BatonerangRange;
			Target += CachedTransform.position;
			
			// Search for things to hit
			int BlockMask = (1 << 13); // AI
			// += has the same effect as |= here because the two bits are different.
			BlockMask += (1 << 9); // Player
			Collider[] c = Physics.OverlapSphere(Target, 2f, BlockMask);
			foreach(Collider o in c)
			{
				// A matching tag prevents hits on allies of the same side, including the guard
				// itself.
				if(o.gameObject.tag != gameObject.tag) {
					KZMainCharacter pcc = o.gameObject.GetComponent<KZMainCharacter>();
					if(pcc) {
						// Trigger hit effect on target
						PlayAudioClip(A_BatonerangHit);
						
						// Hurt our target
						pcc.Health -= BatonerangDamage;
					}
					AIController ai = o.gameObject.GetComponent<AIController>();
					if(ai) {
						ai.ApplyDamage(BatonerangDamage, gameObject);
					}
				}
			}
			
			// Breakables
			c = Physics.OverlapSphere(Target, 2f, 1 << 11);
			foreach(Collider o in c)
			{
				if(o.gameObject.tag != gameObject.tag) {
					DestructibleObject d = o.gameObject.GetComponent<DestructibleObject>();
					if(d)
					{
						d.ApplyDamage(100000, o.gameObject.transform.position);
					}
				}
			}
		}
	}
	
	//=====================================================================================
	// Custom ApplyDamage
	//===
	public override bool CustomApplyDamage(int Amount, GameObject Source) {
		// Cleared first, so only a successful block leaves the guard invulnerable, and that lasts
		// until the next hit comes in.
		Invulnerable = false;
		
		// No block happens while a skill is in progress, so attacking leaves the guard open.
		if(Blocking && ActionState != ActionStates.USINGSKILL) {
			// Check if enemy is in Block Range
			Vector3 delta = Source.transform.position - CachedTransform.position;
		
			// Within 90 degrees of forward means the source is anywhere in the front half.
			if(Mathf.Abs(Vector3.Angle(delta, CachedTransform.forward)) <= 90.0f) {			
				// Play deflection effect
				GameObject electrical = (GameObject)Instantiate(Deflection);
				Vector3 newpos = CachedTransform.position;
				// The deflection effect is raised to half the collider's height, around chest
				// level.
				newpos.y += CachedCollider.bounds.size.y * 0.5f;
				electrical.transform.position = newpos;
				PlayAudioClip(A_Block);
				Invulnerable = true;
				// Returning true marks the hit as blocked, with no knockback.
				return true;
			}
		}
		PlayAudioClip(A_MeleeHit);
		Knockback(Source.transform.position, 1, 11);
		return false;
	}
}
