/*
 * Implements the melee boxing-staff weapon. The static Init adds and configures it on the Player
 * object once and builds the staff model and trail; Equip moves the character's visuals, animation
 * type and skill energy over to it. Attack runs a three-step timed combo through AnimationSynch,
 * then damages tagged targets that pass a range and facing check, granting skill energy and combo
 * count. ChargeAttack starts the brainbash special, with coroutines scheduling its damage,
 * particles, sounds and special-flag reset as fractions of the brainbash clip length.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class WeaponBoxingStaff : Weapon {
	public static bool Initialized = false;
	
	protected GameObject[] LoadObjects;
	
	private void Start() {
		BaseStart();
		ObjectType = ExtendedBehaviour.ObjectTypes.BOXING_STAFF;
	}
	
	/// <summary>
	/// Current combo step: 0 before the first attack, then cycling 1 to 3. CanMove, ShouldMove,
	/// AnimationSynch and Attack all depend on it.
	/// </summary>
	private int attackNumber;
	
	protected Transform RingJoint;
	protected Transform TrailJoint;
	
	protected float anim1len;
	protected float anim2len;
	protected float anim3len;
	
	public bool CanMove() {
		float duration = 0.0f;
		if(attackNumber == 1)
			duration = anim1len;
		if(attackNumber == 2)
			duration = anim2len;
		if(attackNumber == 3)
			duration = anim3len;
		
		return (Time.time - Parent.lastAttackTime > duration);
	}
	
	public float ShouldMove() {
		if(attackNumber == 1)
			return 0.0f;
		if(attackNumber == 2)
			return 0.7f;
		if(attackNumber == 3)
			return 0.25f;
		
		return 0.0f;
	}
	
	/// <summary>
	/// Expects a Player object with a KZMainCharacter. Fields are written right after AddComponent
	/// and before Unity calls Start, so BaseStart later derives CosAngle, SkillDrain and SkillGain
	/// from these values and also replaces ParticleManager with the one it finds by name.
	/// </summary>
	public static void Init() {
		GameObject go = GameObject.Find("Player");
		
		if(Initialized) {
			WeaponBoxingStaff Weap = go.GetComponent<WeaponBoxingStaff>();
			Weap.Equip();
			return;
		}
		
		Initialized = true;
		
		go.AddComponent<WeaponBoxingStaff>();
		WeaponBoxingStaff instance = go.GetComponent<WeaponBoxingStaff>();
		
		instance.StartingAmo = 0;
		instance.MaxAmo = 0;
		instance.Damage = 2;
		instance.AttackRadious = 90.0f;
		instance.AttackDistance = 3.2f;
		instance.SpecialDamage = 8;
		instance.CooldownTime = 1.0f;
		instance.EnergyGainPrecentPerHit = 5.0f;
		
		// With these values each enemy hit adds 100 * (1/5) = 20 energy, so five hits fill the
		// bar. Once eight seconds pass with no hit, a full bar drains at 10 per second.
		instance.InternalAmo = instance.StartingAmo;
		instance.InternalSkillEnergy = 0.0f;
		instance.EnergyDrainStartTime = 8.0f;
		instance.SkillDrainPrecentPerSecond = 10.0f;
		instance.RequiredSkillEnergy = 100.0f;
		instance.RequiredSkillEnergyReciprical = 1.0f/instance.RequiredSkillEnergy;
		
		instance.Parent = (KZMainCharacter)go.GetComponent(typeof(KZMainCharacter));
		
		instance.ParticleManager = instance.Parent.ParticleManager;
		
		instance.RingJoint = instance.Parent.CachedTransform.Find("b_Root");
		instance.TrailJoint = instance.Parent.CachedTransform.Find("b_Root/b_Prop");
		instance.Parent.BoxingStaff = instance;
		
		Transform BoneRef = instance.Parent.CachedTransform.Find("b_Root/b_Prop");
		
		Vector3 Pos = BoneRef.position;
		
		if(instance == null)
			Debug.Log("INSTANCE IS NULL");
		if(instance.Parent == null)
			Debug.Log("PARENT IS NULL");
		if(instance.Parent.AnimStateManager == null)
			Debug.Log("ANIMATION MANAGER IS NULL");
		if(instance.Parent.CachedAnimation== null)
			Debug.Log("THE ANIMATION IS NULL");
		
		if(instance.Parent.AnimStateManager.GetState("wep_bs_attack1") == null || instance.Parent.AnimStateManager.GetState("wep_bs_attack2") == null ||
		   instance.Parent.AnimStateManager.GetState("wep_bs_attack3") == null)
			Debug.Log("ANIMATION STATE IS NULL");
		
		// Each window is the state's hold factor times the clip length. For example, a hold of 0.5
		// on a 1.2 s clip gives a 0.6 s window that blocks the next combo step and movement.
		instance.anim1len = instance.Parent.AnimStateManager.GetState(
		   "wep_bs_attack1").hold * 
		    instance.Parent.CachedAnimation["wep_bs_attack1"].length;
		
		
		instance.anim2len = instance.Parent.AnimStateManager.GetState(
		    "wep_bs_attack2").hold * 
		   instance.Parent.CachedAnimation["wep_bs_attack2"].length;
		
		instance.anim3len = instance.Parent.AnimStateManager.GetState(
		    "wep_bs_attack3").hold * 
		   instance.Parent.CachedAnimation["wep_bs_attack3"].length;
		
		Vector3 Rotation = new Vector3(0, 180, 182);
		
		GameObject BoxInst = (GameObject)(GameObject.Instantiate(instance.Parent.BoxingStaffPrefab, Pos, BoneRef.rotation));
		instance.Parent.BoxingStaffInst = BoxInst;
		BoxInst.transform.Translate(new Vector3(0.042f, -0.01f,-0.24f));
		BoxInst.transform.Rotate(Rotation);
		BoxInst.transform.parent = BoneRef;
		
		GameObject Trail = instance.ParticleManager.InstantiateParticle(KZ_ParticleManager.Particles.boxingstaff_level1_trail);
		Trail.transform.position = BoneRef.position;
		Trail.transform.rotation = BoneRef.rotation;
		instance.Parent.BoxingstaffTrail = Trail;
		Trail.transform.Translate(new Vector3(0.042f, 0.0f, 0.63f));
		Trail.transform.Rotate(new Vector3(270, 0, 0));
		Trail.transform.parent = instance.TrailJoint;
		
		instance.Equip();

		if( Weapon.DebugMode == true ) {
			instance.StartingAmo = 9999;
			instance.InternalAmo = 9999;
			instance.MaxAmo = 9999;
		}

		instance.Parent.HUD.UpdateAmo();
	}
	
	/// <summary>
	/// Returns false while the previous step's window is still running, which turns Attack(true)
	/// into a no-op. Otherwise it advances the step, wrapping to 1 after step 3, and restarts at 1
	/// with the combo cleared when more than 0.5 s past the window. With a 0.6 s window, attacking
	/// 0.8 s after the last attack moves to the next step, while 1.2 s restarts.
	/// </summary>
	protected bool AnimationSynch() {
		float duration = 0.0f;
		if(attackNumber == 1)
			duration = anim1len;
		if(attackNumber == 2)
			duration = anim2len;
		if(attackNumber == 3)
			duration = anim3len;
		
		if(Time.time - Parent.lastAttackTime > duration) {
			if(Parent.BoxingstaffTrail) {
				Parent.BoxingstaffTrail.SetActiveRecursively(true);
			}
			
			attackNumber++;
			if(attackNumber > 3)
				attackNumber = 1;
			
			if(Time.time - Parent.lastAttackTime > duration + 0.5f) {
				attackNumber = 1;
				Parent.CurrentComboCount = 0;
			}
			
			Parent.lastAttackTime = Time.time;
			
			if(attackNumber == 1) {
				Parent.AnimController.attack = AnimController.eAttack.ATTACK1;
				KZ_AudioManager.PlaySound(Parent.Sound_BoxingStaff1, Parent.CachedTransform);
				StartCoroutine(HideTrailAfterSeconds(anim1len*0.9f));
			}
			if(attackNumber == 2) {
				Parent.AnimController.attack = AnimController.eAttack.ATTACK2;
				KZ_AudioManager.PlaySound(Parent.Sound_BoxingStaff2, Parent.CachedTransform);
				StartCoroutine(HideTrailAfterSeconds(anim2len*0.9f));
			}
			if(attackNumber == 3){
				Parent.AnimController.attack = AnimController.eAttack.ATTACK3;
				KZ_AudioManager.PlaySound(Parent.Sound_BoxingStaff3, Parent.CachedTransform);
				StartCoroutine(HideTrailAfterSeconds(anim3len*0.9f));
			}	
			
			return true;
		}
		
		return false;
	}
	
	public void Attack() {
		Attack(true);
	}
	
	/// <summary>
	/// Plays the impact sound 0.15 s later at the position captured when the hit landed.
	/// </summary>
	IEnumerator DellaySound(Vector3 t){
		yield return new WaitForSeconds(0.15f);
		KZ_AudioManager.PlaySound(Game.player.Sound_HeatrayImpact, t);
	}
	
	IEnumerator DellaySpecialSound(){
		yield return new WaitForSeconds(0.3f);
		KZ_AudioManager.PlaySound(Parent.Sound_Brainbash_2, Parent.CachedTransform);
	}
	
	IEnumerator HideTrailAfterSeconds(float t) {
		yield return new WaitForSeconds(t);
		if(Parent.BoxingstaffTrail) {
			Parent.BoxingstaffTrail.SetActiveRecursively(false);
		}
	}
	
	public void Attack(bool animSynch) {
		if(animSynch && !AnimationSynch()) {
			return;
		}

		Vector3 direction;
		bool comboToken = false;
		CharacterController controller = Parent.GetController();

		List<GameObject> characters = new List<GameObject>();
		characters.AddRange(GameObject.FindGameObjectsWithTag(EnemyCollisionTag));
		characters.AddRange(GameObject.FindGameObjectsWithTag(DestructibleTag));

		bool hit = false;

		foreach(GameObject character in characters) {
			direction = Parent.CachedTransform.position - character.transform.position;

			// controller.radius is added to the squared distance, not to the distance. With
			// AttackDistance 3.2 and radius 0.5, the limit is 10.24 + 0.5 = 10.74, about 3.28
			// units.
			if(LengthSquared(direction) <= AttackDistance * AttackDistance + controller.radius) {

				// direction points from the target back to the player, so a target straight ahead
				// gives a negative dot product and passes. The product is not normalized, so its
				// size scales with the distance.
				if(DotProduct(Parent.CachedTransform.forward, direction) < HalfCosAngle) {
					comboToken = false;
					AIController ai = (AIController)(character.GetComponent(typeof(AIController)));
					DestructibleObject Do = (DestructibleObject)(character.GetComponent(typeof(DestructibleObject)));
					if(ai != null) {
						// An AI on a DestructibleObject-tagged object is skipped entirely, with no
						// energy, ammo or particles.
						if (character.tag != "Enemy")
							continue;

						if(attackNumber == 3) {
							StartCoroutine(DelayDamageForBen(ai));
						} else {
							ai.ApplyDamage(Damage, Parent.gameObject);
							ai.Knockback(Parent.CachedTransform.position, 1.5f, 1.0f);
						}
						
						comboToken = true;					
						
						// A blocking elite guard still takes damage and still counts toward hit,
						// but gets no hit particles or sound.
						if(ai.GetType().ToString()=="AI_WelkGuardElite" && character.GetComponent<AI_WelkGuardElite>().Blocking==true)
						{
							comboToken = false;
						}
						
						hit = true;
					}
					else if(Do != null) {
						Do.ApplyDamage(Damage, Parent.CachedTransform.position);
						comboToken = true;
					}
						
					// Skill energy comes only from Enemy-tagged targets. Every target in the cone,
					// destructibles included, decrements CurrentAmo, which stays 0 with the
					// staff's MaxAmo of 0 and sets LastFrameWeaponSwitch.
					if(character.tag == "Enemy") {
						CurrentSkillEnergy += RequiredSkillEnergy * SkillGain;
						LastHitTime = Time.time;
					}
					CurrentAmo--;

					if(comboToken){
						ParticleManager.PlayMeleeHitParticle(Parent.gameObject, character, KZ_ParticleManager.Particles.boxingstaff_generic_impact);
						ParticleManager.PlayMeleeHitParticle(Parent.gameObject, character, KZ_ParticleManager.Particles.boxingstaff_level1);
						StartCoroutine(DellaySound(character.transform.position)); 
					}
				}
			}
		}

		// The combo count rises once per swing that hit at least one AI, however many were hit.
		if(hit == true) Parent.CurrentComboCount++;
	}

	IEnumerator DelayDamageForBen(AIController ai) {
		yield return new WaitForSeconds(0.2f);
		ai.ApplyDamage(Damage, Parent.gameObject);
		ai.Knockback(Parent.CachedTransform.position, 1.5f, 1.0f);
	}
	
	/// <summary>
	/// Waits 35% of the brainbash clip, the same delay PlayBrainbashParticles uses. It then queues
	/// special damage for enemies within 3 units (squared 9) and destructibles within 4 units
	/// (squared 16), clearing Blocking on elite guards first. The combo count rises once if any
	/// enemy was in range.
	/// </summary>
	IEnumerator BrainbashDamageTime() {
		yield return new WaitForSeconds(animation["wep_bs_brainbash"].length * 0.35f);
		bool Combo = false;
		GameObject[] Enemies = GameObject.FindGameObjectsWithTag("Enemy");
		foreach(GameObject Enemy in Enemies) {
			Vector3 DV = Enemy.transform.position - Parent.CachedTransform.position;
			if(DV.x*DV.x + DV.y*DV.y + DV.z*DV.z <= 9) {
				AIController ai = (AIController)(Enemy.GetComponent(typeof(AIController)));
				
				if(ai != null && ai.GetType().ToString()=="AI_WelkGuardElite") {
					Enemy.GetComponent<AI_WelkGuardElite>().Blocking=false;
				}
				
				StartCoroutine(DamageEnemy(Enemy, 0.01f));
				Combo = true;
			}
		}

		GameObject[] Objects = GameObject.FindGameObjectsWithTag("DestructibleObject");
		foreach(GameObject Object in Objects) {
			Vector3 DV = Object.transform.position - Parent.CachedTransform.position;
			if(DV.x*DV.x + DV.y*DV.y + DV.z*DV.z <= 16) {
				StartCoroutine(DamageObject(Object, 0.01f));
			}
		}

		if(Combo) {
			Parent.CurrentComboCount++;
		}
	}

	/// <summary>
	/// After the opening sound and ring, everything is timed from the brainbash clip length: the
	/// trail is removed at 100%, damage and particles fire at 35%, and the special flag clears at
	/// 60%. The second sound plays at a fixed 0.3 s.
	/// </summary>
	public void ChargeAttack() {
		KZ_AudioManager.PlaySound(Parent.Sound_Brainbash_1, Parent.CachedTransform);
		Parent.AnimController.skillType = AnimController.eSkillType.BRAINBASH;
		ParticleManager.PlayParticle(RingJoint.position,
			KZ_ParticleManager.Particles.boxingstaff_brainbash_ring);
		
		GameObject Trail = ParticleManager.InstantiateParticle(KZ_ParticleManager.Particles.boxingstaff_brainbash_trail);
		Trail.transform.position = TrailJoint.position;
		Trail.transform.rotation = TrailJoint.rotation;
		Trail.transform.parent = TrailJoint;
		Trail.transform.Rotate(new Vector3(270, 0, 0));
		GameObject.Destroy(Trail, animation["wep_bs_brainbash"].length);
		
		StartCoroutine(BrainbashDamageTime());
		
		StartCoroutine(SpecialAttackFinished(animation["wep_bs_brainbash"].length * 0.6f));
		
		// Bash particles happen a little later
		StartCoroutine(PlayBrainbashParticles(animation["wep_bs_brainbash"].length * 0.35f));
		
		StartCoroutine(DellaySpecialSound());
	}
	
	/// <summary>
	/// The camera shakes once per call, so each enemy in range causes its own shake. The null check
	/// covers an enemy destroyed during the wait, because a destroyed Unity object compares equal
	/// to null.
	/// </summary>
	IEnumerator DamageEnemy(GameObject o, float t) {
		yield return new WaitForSeconds(t);
		
		KZCamera cam = (KZCamera)(Camera.main.GetComponent(typeof(KZCamera)));
		if(cam!=null)
		{
			cam.ShakeCamera(0.5f, 0.2f,0.96f);
		}
		
		if(o != null) {
			AIController ai = (AIController)(o.GetComponent(typeof(AIController)));
			if(ai != null) {
				ai.ApplyDamage(SpecialDamage, Parent.gameObject);
				ai.Knockback(Parent.CachedTransform.position, 5.0f, 7.0f);
				ParticleManager.PlayMeleeHitParticle(Parent.gameObject, o, KZ_ParticleManager.Particles.boxingstaff_generic_impact);
				KZ_AudioManager.PlaySound(Game.player.Sound_BrainbashImpact, o.transform);
			}
		}
	}

	IEnumerator DamageObject(GameObject o, float t) {
		yield return new WaitForSeconds(t);

		if(o != null) {
			DestructibleObject d = (DestructibleObject)(o.GetComponent(typeof(DestructibleObject)));
			if(d != null) {
				d.ApplyDamage(SpecialDamage, Parent.CachedTransform.position);
				ParticleManager.PlayMeleeHitParticle(Parent.gameObject, o, KZ_ParticleManager.Particles.boxingstaff_generic_impact);
				KZ_AudioManager.PlaySound(Game.player.Sound_BrainbashImpact, o.transform);
			}
		}
	}

	IEnumerator SpecialAttackFinished(float t) {
		yield return new WaitForSeconds(t);
		
		GlobalRegistry.CurrentAttackIsSpecial = false;
	}
	
	IEnumerator PlayBrainbashParticles(float t){
		yield return new WaitForSeconds(t);
		
		// The offset is the facing scaled to 0.15 horizontally plus 0.05 up, keeping forward's own
		// y. For example, facing (0,0,1) at (2,0,5) spawns at (2,0.05,5.15).
		Vector3 bb_offset;
		bb_offset = Parent.CachedTransform.forward;
		bb_offset.z *= 0.15f;
		bb_offset.x	*= 0.15f;
		bb_offset.y += 0.05f;
		bb_offset += Parent.CachedTransform.position;
		GameObject.Instantiate(ParticleManager.boxingstaff_brainbash, 
			bb_offset, Quaternion.identity);
	}
	
	/// <summary>
	/// Shows the staff and hides the trail and the other weapon models, then takes over skill
	/// energy from the previous weapon. CurrentSkillEnergy is read before CurrentWeapon is
	/// reassigned; otherwise the staff would copy its own value.
	/// </summary>
	public void Equip() {
		if(Parent.BoxingStaffInst) {
			Parent.BoxingStaffInst.SetActiveRecursively(true);
		}
		
		if(Parent.BoxingstaffTrail) {
			Parent.BoxingstaffTrail.SetActiveRecursively(false);
		}
		
		if(Parent.HeatraygunInst) {
			Parent.HeatraygunInst.SetActiveRecursively(false);
		}
		
		if(Parent.GakBlasterInst) {
			Parent.GakBlasterInst.SetActiveRecursively(false);
		}
		
		if(Parent.SplashGlovesInst_L) {
			Parent.SplashGlovesInst_L.SetActiveRecursively(false);
		}
		
		if(Parent.SplashGlovesInst_R) {
			Parent.SplashGlovesInst_R.SetActiveRecursively(false);
		}
		
		Parent.AnimController.weaponType = AnimController.eWeaponType.BOXINGSTAFF;
		
		if(Parent.CurrentWeapon != null)
			CurrentSkillEnergy = Parent.CurrentWeapon.CurrentSkillEnergy;
		else
			CurrentSkillEnergy = 0.0f;
		
		Parent.CurrentWeapon = Parent.BoxingStaff;
		
		Parent.CurrentComboCount = 0;
		
		Parent.HUD.UpdateAmo();
		Parent.HUD.HideReticule();
	}
}
