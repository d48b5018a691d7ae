/*
 * Implements the player's splash glove weapon as a component on the Player object. Init adds and
 * configures it once, puts a glove model on each wrist bone and equips it; later Init calls only
 * re-equip. Attack runs a three-step combo timed by AnimationSynch against the parent's
 * lastAttackTime, then hits tagged enemies and destructibles passing a distance and angle test,
 * spending one ammo per hit. ChargeAttack starts the hurricane special: it snapshots targets, hits
 * nearby ones, and SpecialAnimationSynch starts coroutines that repeat HurricaneUpdate, add
 * particles after WhirlwindLength and tear everything down after 4 seconds.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


public class WeaponSplashGloves : Weapon
{
	public WeaponSplashGloves() : 
		base()
	{
	}



	/// <summary>
	/// Shared by all instances; once set, Init fetches the existing component and re-equips it
	/// instead of adding a second one.
	/// </summary>
	public static bool Initialized = false;

	/// <summary>
	/// Targets snapshotted by ChargeAttack; HurricaneUpdate walks this list with a running index
	/// into HurricaneHitTime.
	/// </summary>
	protected List<GameObject> HurricaneObjects;

	/// <summary>
	/// Time of each target's last hurricane hit, with 0 for a target out of range at the start, so
	/// it can be hit on the first tick it comes within range.
	/// </summary>
	protected List<float> HurricaneHitTime;

	/// <summary>
	/// Current combo step, 1 to 3, or 0 before the first attack; it picks the animation length,
	/// move amount and trail hand.
	/// </summary>
	private int attackNumber;

	private Transform Left;

	private Transform Right;

	private Transform root_bone;

	/// <summary>
	/// Seconds each combo step lasts: the animation state's hold factor times the clip length,
	/// computed once in Init.
	/// </summary>
	private float anim1len;

	private float anim2len;

	private float anim3len;

	private GameObject Cone;

	private GameObject Drips;

	private GameObject Swipe1;

	private GameObject Swipe2;

	private GameObject Swipe3;

	private float TargetScale = 1f;

	/// <summary>
	/// Last cone scale computed by HurricaneUpdate; it is 0 before the first hurricane and is
	/// applied to a new cone as soon as it spawns.
	/// </summary>
	private float CurrentScale;

	/// <summary>
	/// Seconds over which the cone grows to TargetScale, and the delay before the drip and swipe
	/// particles appear.
	/// </summary>
	private float WhirlwindLength = 0.35f;

	private float SpecialAttackStart;

	private void Start()
	{
		BaseStart();
		ObjectType = ExtendedBehaviour.ObjectTypes.SPLASH_GLOVES;
	}

	public static void Init()
	{
		GameObject player = GameObject.Find("Player");
		if (Initialized)
		{
			WeaponSplashGloves splashGloves = player.GetComponent<WeaponSplashGloves>();
			splashGloves.Equip();
		}
		else
		{
			// The flag is set before the setup below, so any later call takes the re-equip branch.
			Initialized = true;
			player.AddComponent<WeaponSplashGloves>();
			WeaponSplashGloves splashGloves = player.GetComponent<WeaponSplashGloves>();
			splashGloves.StartingAmo = 30;
			splashGloves.MaxAmo = 60;
			splashGloves.Damage = 4;
			splashGloves.AttackRadious = 90f;
			splashGloves.AttackDistance = 2f;
			splashGloves.CooldownTime = 1.5f;
			splashGloves.EnergyGainPrecentPerHit = 5f;
			splashGloves.InternalAmo = splashGloves.StartingAmo;
			splashGloves.InternalSkillEnergy = 0f;
			splashGloves.EnergyDrainStartTime = 8f;
			splashGloves.SkillDrainPrecentPerSecond = 10f;
			splashGloves.RequiredSkillEnergy = 100f;
			splashGloves.Parent = player.GetComponent<KZMainCharacter>();
			splashGloves.ParticleManager = splashGloves.Parent.ParticleManager;
			splashGloves.Parent.SplashGloves = splashGloves;
			// The root bone anchors the hurricane drip and swipe particles.
			splashGloves.root_bone = splashGloves.Parent.CachedTransform.Find("b_Root");
			Transform wrist = splashGloves.Parent.CachedTransform.Find("b_Root/b_Spine01/b_Spine02/b_L_Clavicle/b_L_UpperArm/b_L_Elbow/b_L_Wrist");
			splashGloves.Left = wrist;
			Vector3 position = wrist.position;
			Vector3 desiredAngle = new Vector3(0f, 225f, 0f);
			// Each glove spawns at the wrist's pose, is nudged 0.01 along its own y axis and
			// turned by a fixed angle, then parented so it follows the wrist.
			GameObject glove = (GameObject)UnityEngine.Object.Instantiate(splashGloves.Parent.SplashGlovePrefab, position, wrist.rotation);
			splashGloves.Parent.SplashGlovesInst_L = glove;
			glove.transform.Translate(new Vector3(0f, -0.01f, 0f));
			glove.transform.Rotate(desiredAngle);
			glove.transform.parent = wrist;
			wrist = splashGloves.Parent.CachedTransform.Find("b_Root/b_Spine01/b_Spine02/b_R_Clavicle/b_R_UpperArm/b_R_Elbow/b_R_Wrist");
			splashGloves.Right = wrist;
			position = wrist.position;
			desiredAngle = new Vector3(0f, 45f, 180f);
			glove = (GameObject)UnityEngine.Object.Instantiate(splashGloves.Parent.SplashGlovePrefab, position, wrist.rotation);
			splashGloves.Parent.SplashGlovesInst_R = glove;
			splashGloves.anim1len = splashGloves.Parent.AnimStateManager.GetState("wep_sg_attack1").hold * splashGloves.Parent.animation["wep_sg_attack1"].length;
			splashGloves.anim2len = splashGloves.Parent.AnimStateManager.GetState("wep_sg_attack2").hold * splashGloves.Parent.animation["wep_sg_attack2"].length;
			splashGloves.anim3len = splashGloves.Parent.AnimStateManager.GetState("wep_sg_attack3").hold * splashGloves.Parent.animation["wep_sg_attack3"].length;
			glove.transform.Translate(new Vector3(0f, 0.01f, 0f));
			glove.transform.Rotate(desiredAngle);
			glove.transform.parent = wrist;
			splashGloves.Equip();
			// Debug mode raises ammo after Equip has already run with the normal 30.
			if (Weapon.DebugMode)
			{
				splashGloves.StartingAmo = 9999;
				splashGloves.InternalAmo = 9999;
				splashGloves.MaxAmo = 9999;
			}
			// Runs last so the HUD shows the final ammo, including debug values.
			splashGloves.Parent.HUD.UpdateAmo();
		}
	}

	/// <summary>
	/// True once 0.2 s have passed beyond the current step's length; e.g. with anim1len 0.6 the
	/// player may move 0.8 s after step 1 began, and before any attack the wait is 0.2 s.
	/// </summary>
	public bool CanMove()
	{
		float duration = 0f;
		if (attackNumber == 1)
		{
			duration = anim1len;
		}
		if (attackNumber == 2)
		{
			duration = anim2len;
		}
		if (attackNumber == 3)
		{
			duration = anim3len;
		}
		return Time.time - Parent.lastAttackTime > duration + 0.2f;
	}

	/// <summary>
	/// Fixed movement amount per combo step: 0 for step 1, 0.7 for step 2, 0.25 for step 3, and 0
	/// when no step is set.
	/// </summary>
	public float ShouldMove()
	{
		if (attackNumber == 1)
		{
			return 0f;
		}
		if (attackNumber == 2)
		{
			return 0.7f;
		}
		if (attackNumber == 3)
		{
			return 0.25f;
		}
		return 0f;
	}

	/// <summary>
	/// Spawns the swing trail at the hand's pose and parents it to the hand so it follows the
	/// swing.
	/// </summary>
	private GameObject MakeTrail(ref Transform At)
	{
		GameObject trail = ParticleManager.InstantiateParticle(KZ_ParticleManager.Particles.sg_attack1_trail);
		trail.transform.position = At.position;
		trail.transform.rotation = At.rotation;
		trail.transform.Translate(new Vector3(0f, 0f, 0f));
		trail.transform.Rotate(new Vector3(0f, 0f, 0f));
		trail.transform.parent = At;
		return trail;
	}

	/// <summary>
	/// Called with the step's animation length, so a trail lasts exactly one swing.
	/// </summary>
	private IEnumerator DestroyTrail(GameObject Trail, float t)
	{
		yield return new WaitForSeconds(t);
		UnityEngine.Object.Destroy(Trail);
	}

	/// <summary>
	/// Returns true and advances the combo only once the previous step's animation has finished.
	/// Example with anim1len 0.5 after step 1: pressing at 0.3 s returns false; at 0.7 s moves to
	/// step 2; at 1.2 s is past the 0.5 s grace, so the combo restarts at step 1. Step 3 wraps to
	/// 1.
	/// </summary>
	protected bool AnimationSynch()
	{
		float duration = 0f;
		if (attackNumber == 1)
		{
			duration = anim1len;
		}
		if (attackNumber == 2)
		{
			duration = anim2len;
		}
		if (attackNumber == 3)
		{
			duration = anim3len;
		}
		if (Time.time - Parent.lastAttackTime > duration)
		{
			attackNumber++;
			if (attackNumber > 3)
			{
				attackNumber = 1;
			}
			if (Time.time - Parent.lastAttackTime > duration + 0.5f)
			{
				attackNumber = 1;
			}
			// Restarting the timer here makes the next press measure from the start of this step.
			Parent.lastAttackTime = Time.time;
			if (attackNumber == 1)
			{
				Parent.AnimController.attack = AnimController.eAttack.ATTACK1;
				KZ_AudioManager.PlaySound(Parent.Sound_SplashGloves1, Parent.CachedTransform);
				// Steps 1 and 3 trail the right hand, step 2 the left.
				StartCoroutine(DestroyTrail(MakeTrail(ref Right), anim1len));
			}
			if (attackNumber == 2)
			{
				Parent.AnimController.attack = AnimController.eAttack.ATTACK2;
				KZ_AudioManager.PlaySound(Parent.Sound_SplashGloves2, Parent.CachedTransform);
				StartCoroutine(DestroyTrail(MakeTrail(ref Left), anim2len));
			}
			if (attackNumber == 3)
			{
				Parent.AnimController.attack = AnimController.eAttack.ATTACK3;
				KZ_AudioManager.PlaySound(Parent.Sound_SplashGloves3, Parent.CachedTransform);
				StartCoroutine(DestroyTrail(MakeTrail(ref Right), anim3len));
			}
			return true;
		}
		return false;
	}

	/// <summary>
	/// Starts the hurricane visuals and sound; the spin sound is queued to begin when the start
	/// clip ends.
	/// </summary>
	protected void SpecialAnimationSynch()
	{
		Parent.AnimController.skillType = AnimController.eSkillType.HURRICANESTART;
		KZ_AudioManager.PlaySound(Parent.Sound_HurricaneStart, Parent.CachedTransform);
		KZ_AudioManager.PlaySoundWithDelay(Parent.Sound_HurricaneSpin, Parent.CachedTransform, Parent.Sound_HurricaneStart.length);
		// HurricaneUpdate grows the cone from this moment.
		SpecialAttackStart = Time.time;
		Cone = ParticleManager.InstantiateParticle(KZ_ParticleManager.Particles.sg_hurricane_cone);
		Cone.transform.position = Parent.CachedTransform.position;
		Cone.transform.rotation = Parent.CachedTransform.rotation;
		Cone.transform.Translate(new Vector3(0f, 0f, 0f));
		Cone.transform.Rotate(new Vector3(0f, 0f, 0f));
		Cone.transform.parent = Parent.CachedTransform;
		Cone.transform.localScale = new Vector3(CurrentScale, CurrentScale, CurrentScale);
		StartCoroutine(StopHurricaneAnimation());
		StartCoroutine(AddParticlestoSpecial());
		// Started by name because StopHurricaneAnimation stops it with
		// StopCoroutine("HurricaneDamage"), which in Unity only stops coroutines started by name.
		StartCoroutine("HurricaneDamage");
	}

	/// <summary>
	/// After WhirlwindLength, adds a drip effect and three swipes at fixed offsets in the root
	/// bone's local space; the name suffixes tell the three swipes apart.
	/// </summary>
	private IEnumerator AddParticlestoSpecial()
	{
		yield return new WaitForSeconds(WhirlwindLength);
		Drips = ParticleManager.InstantiateParticle(KZ_ParticleManager.Particles.sg_hurricane_drips);
		Drips.transform.position = root_bone.position;
		Drips.transform.rotation = root_bone.rotation;
		Drips.transform.Translate(new Vector3(-0.4f, -0.633f, -0.52f));
		Drips.transform.Rotate(new Vector3(0f, 0f, 0f));
		Drips.transform.parent = root_bone;
		Swipe1 = ParticleManager.InstantiateParticle(KZ_ParticleManager.Particles.sg_hurricane_swipe);
		Swipe1.name += "_1";
		Swipe1.transform.position = root_bone.position;
		Swipe1.transform.rotation = root_bone.rotation;
		Swipe1.transform.Translate(new Vector3(-0.55f, 0.372f, -0.76f));
		Swipe1.transform.Rotate(new Vector3(0f, 0f, 0f));
		Swipe1.transform.parent = root_bone;
		Swipe2 = ParticleManager.InstantiateParticle(KZ_ParticleManager.Particles.sg_hurricane_swipe);
		Swipe2.name += "_2";
		Swipe2.transform.position = root_bone.position;
		Swipe2.transform.rotation = root_bone.rotation;
		Swipe2.transform.Translate(new Vector3(-0.045f, -0.6f, 0f));
		Swipe2.transform.Rotate(new Vector3(0f, 0f, 0f));
		Swipe2.transform.parent = root_bone;
		Swipe3 = ParticleManager.InstantiateParticle(KZ_ParticleManager.Particles.sg_hurricane_swipe);
		Swipe3.name += "_3";
		Swipe3.transform.position = root_bone.position;
		Swipe3.transform.rotation = root_bone.rotation;
		Swipe3.transform.Translate(new Vector3(0.455f, 0.3f, 0.313f));
		Swipe3.transform.Rotate(new Vector3(0f, 0f, 0f));
		Swipe3.transform.parent = root_bone;
	}

	public void Attack()
	{
		Attack(true);
	}

	/// <summary>
	/// Plays the impact sound 0.2 s after a hit, at the target's position captured when it was hit.
	/// </summary>
	private IEnumerator DellayAttackSound(Vector3 pos)
	{
		yield return new WaitForSeconds(0.2f);
		KZ_AudioManager.PlaySound(Game.player.Sound_SplashglovesImpact, pos);
	}

	/// <summary>
	/// With animSynch false the combo timing check is skipped and the hit test runs at once.
	/// </summary>
	public void Attack(bool animSynch)
	{
		if (CurrentAmo <= 0)
		{
			return;
		}
		if (animSynch && !AnimationSynch())
		{
			return;
		}
		CharacterController controller = Parent.GetController();
		List<GameObject> list = new List<GameObject>();
		list.AddRange(GameObject.FindGameObjectsWithTag(EnemyCollisionTag));
		list.AddRange(GameObject.FindGameObjectsWithTag(DestructibleTag));
		foreach (GameObject item in list)
		{
			Vector3 direction = Parent.CachedTransform.position - item.transform.position;
			// Squared distance is compared to AttackDistance squared plus the controller radius;
			// e.g. AttackDistance 2 and radius 0.5 give 4.5, a reach of about 2.12. The angle test
			// uses the vector from the target to the player.
			if (LengthSquared(direction) <= AttackDistance * AttackDistance + controller.radius && DotProduct(Parent.CachedTransform.forward, direction) < HalfCosAngle)
			{
				// DamageEnemy ignores a null AI, so destructibles go through both calls.
				DamageEnemy(item.GetComponent<AIController>());
				DamageObject(item.GetComponent<DestructibleObject>(), Parent.CachedTransform.position);
				// No hit particle is played on an AI_WelkGuardElite that is blocking.
				if (ParticleManager && (!item.GetComponent<AIController>() || item.GetComponent<AIController>().GetType().ToString() != "AI_WelkGuardElite" || !item.GetComponent<AI_WelkGuardElite>().Blocking))
				{
					ParticleManager.PlayMeleeHitParticle(base.gameObject, item, KZ_ParticleManager.Particles.sg_damage_1);
				}
				if (item.tag == "Enemy")
				{
					// Only objects tagged "Enemy" give skill energy and reset LastHitTime.
					CurrentSkillEnergy += RequiredSkillEnergy * SkillGain;
					LastHitTime = Time.time;
				}
				// Each target hit costs one ammo, so one swing can spend several.
				CurrentAmo--;
			}
		}
	}

	/// <summary>
	/// Hits every tagged target within range once, records hit times for HurricaneUpdate, then
	/// starts the hurricane effects.
	/// </summary>
	public void ChargeAttack()
	{
		CharacterController controller = Parent.GetController();
		HurricaneObjects = new List<GameObject>();
		HurricaneHitTime = new List<float>();
		HurricaneObjects.AddRange(GameObject.FindGameObjectsWithTag(EnemyCollisionTag));
		HurricaneObjects.AddRange(GameObject.FindGameObjectsWithTag(DestructibleTag));
		int damage = Damage;
		// ApplyDamage receives the Damage field, so it is set to 6 for the loop and restored
		// afterwards.
		Damage = 6;
		foreach (GameObject HurricaneObject in HurricaneObjects)
		{
			if (HurricaneObject == null)
			{
				continue;
			}
			AIController ai = HurricaneObject.GetComponent<AIController>();
			DestructibleObject destructibleObject = null;
			Transform target = null;
			if (ai != null)
			{
				target = ai.CachedTransform;
			}
			else
			{
				destructibleObject = HurricaneObject.GetComponent<DestructibleObject>();
				if (destructibleObject != null)
				{
					target = destructibleObject.CachedTransform;
				}
			}
			if (target == null)
			{
				continue;
			}
			Vector3 direction = Parent.CachedTransform.position - target.position;
			// The range is fixed at 1.5, squared and added to the controller radius, independent
			// of AttackDistance.
			if (LengthSquared(direction) <= 1.5f * 1.5f + controller.radius)
			{
				HurricaneHitTime.Add(Time.time);
				if (ai != null)
				{
					if (ai.GetType().ToString() == "AI_WelkGuardElite")
					{
						// Clearing Blocking lets the hurricane break a guard, and it also lets the
						// hit particle below play.
						HurricaneObject.GetComponent<AI_WelkGuardElite>().Blocking = false;
					}
					DamageEnemy(ai, Damage);
					ai.Knockback(Parent.CachedTransform.position, 1.65f, 7f);
				}
				DamageObject(destructibleObject, Parent.CachedTransform.position);
				if (ParticleManager && (!HurricaneObject.GetComponent<AIController>() || ai.GetType().ToString() != "AI_WelkGuardElite" || !HurricaneObject.GetComponent<AI_WelkGuardElite>().Blocking))
				{
					ParticleManager.PlayMeleeHitParticle(base.gameObject, HurricaneObject, KZ_ParticleManager.Particles.sg_damage_1);
				}
			}
			else
			{
				HurricaneHitTime.Add(0f);
			}
		}
		Damage = damage;
		// Runs after Damage is restored, so the effects start with normal stats.
		SpecialAnimationSynch();
	}

	/// <summary>
	/// Runs about every 0.0375 s while the hurricane lasts, hitting each target in range at most
	/// once per 0.5 s, then growing the cone.
	/// </summary>
	public void HurricaneUpdate()
	{
		CharacterController characterController = Parent.GetController();
		int damage = Damage;
		Damage = 6;
		int index = 0;
		foreach (GameObject HurricaneObject in HurricaneObjects)
		{
			if (HurricaneObject == null)
			{
				index++;
				continue;
			}
			Transform target = null;
			AIController ai = HurricaneObject.GetComponent<AIController>();
			DestructibleObject destructibleObject = null;
			if (ai != null)
			{
				target = ai.CachedTransform;
			}
			else
			{
				destructibleObject = HurricaneObject.GetComponent<DestructibleObject>();
				if (destructibleObject != null)
				{
					target = destructibleObject.CachedTransform;
				}
			}
			if (target == null)
			{
				continue;
			}
			Vector3 direction = Parent.CachedTransform.position - target.position;
			if (LengthSquared(direction) <= 1.5f * 1.5f + characterController.radius)
			{
				// Example: a target hit at t=10.0 is skipped on every tick until more than 0.5 s
				// have passed, so it is next hit on the first tick after 10.5.
				if (Time.time - HurricaneHitTime[index] <= 0.5f)
				{
					index++;
					continue;
				}
				HurricaneHitTime[index] = Time.time;
				if (ai != null)
				{
					if (ai.GetType().ToString() == "AI_WelkGuardElite")
					{
						HurricaneObject.GetComponent<AI_WelkGuardElite>().Blocking = false;
					}
					DamageEnemy(ai, Damage);
					ai.Knockback(Parent.CachedTransform.position, 1.65f, 7f);
				}
				DamageObject(destructibleObject, Parent.CachedTransform.position);
				if (ParticleManager && (!HurricaneObject.GetComponent<AIController>() || ai.GetType().ToString() != "AI_WelkGuardElite" || !HurricaneObject.GetComponent<AI_WelkGuardElite>().Blocking))
				{
					ParticleManager.PlayMeleeHitParticle(base.gameObject, HurricaneObject, KZ_ParticleManager.Particles.sg_damage_1);
				}
			}
			index++;
		}
		Damage = damage;
		// Cone scale follows elapsed time: 0.175 s in gives 0.175 / 0.35 = 0.5 of TargetScale, and
		// after 0.35 s it stays at full size.
		float elapsed = Mathf.Min(WhirlwindLength, Time.time - SpecialAttackStart);
		if (elapsed <= 0f)
		{
			// A zero elapsed time becomes 0.01, giving a scale of about 0.029 rather than zero.
			elapsed = 0.01f;
		}
		CurrentScale = TargetScale * (elapsed / WhirlwindLength);
		// Cone is null after StopHurricaneAnimation has run.
		if (Cone != null)
		{
			Cone.transform.localScale = new Vector3(CurrentScale, CurrentScale, CurrentScale);
		}
	}

	/// <summary>
	/// After 4 s, plays the end animation and sound, clears the special flag, stops the damage loop
	/// and destroys the particle objects; the fields are nulled so HurricaneUpdate skips the cone.
	/// </summary>
	private IEnumerator StopHurricaneAnimation()
	{
		yield return new WaitForSeconds(4f);
		Parent.AnimController.skillType = AnimController.eSkillType.HURRICANEEND;
		KZ_AudioManager.PlaySound(Parent.Sound_HurricaneStop, Parent.CachedTransform);
		GlobalRegistry.CurrentAttackIsSpecial = false;
		StopCoroutine("HurricaneDamage");
		UnityEngine.Object.Destroy(Cone);
		UnityEngine.Object.Destroy(Drips);
		UnityEngine.Object.Destroy(Swipe1);
		UnityEngine.Object.Destroy(Swipe2);
		UnityEngine.Object.Destroy(Swipe3);
		Cone = null;
		Drips = null;
		Swipe1 = null;
		Swipe2 = null;
		Swipe3 = null;
	}

	/// <summary>
	/// Repeats until stopped by name, about 26.7 ticks per second.
	/// </summary>
	private IEnumerator HurricaneDamage()
	{
		while (true)
		{
			HurricaneUpdate();
			yield return new WaitForSeconds(0.0375f);
		}
	}

	/// <summary>
	/// Does nothing without ammo; otherwise hides the other weapon models, shows both gloves and
	/// makes this the parent's current weapon.
	/// </summary>
	public void Equip()
	{
		if (CurrentAmo <= 0)
		{
			return;
		}
		if (Parent.BoxingStaffInst)
		{
            Parent.BoxingStaffInst.SetActiveRecursively(false);
		}
		if (Parent.BoxingstaffTrail)
		{
            Parent.BoxingstaffTrail.SetActiveRecursively(false);
		}
		if (Parent.HeatraygunInst)
		{
            Parent.HeatraygunInst.SetActiveRecursively(false);
		}
		if (Parent.GakBlasterInst)
		{
            Parent.GakBlasterInst.SetActiveRecursively(false);
		}
		if (Parent.SplashGlovesInst_L)
		{
            Parent.SplashGlovesInst_L.SetActiveRecursively(true);
		}
		if (Parent.SplashGlovesInst_R)
		{
            Parent.SplashGlovesInst_R.SetActiveRecursively(true);
		}
		Parent.AnimController.weaponType = AnimController.eWeaponType.SPLASHGLOVES;
		if (Parent.CurrentWeapon != null)
		{
			// Skill energy is taken from the old weapon before the switch below, so it carries
			// over; re-equipping the gloves copies their own value.
			CurrentSkillEnergy = Parent.CurrentWeapon.CurrentSkillEnergy;
		}
		else
		{
			CurrentSkillEnergy = 0f;
		}
		Parent.CurrentWeapon = Parent.SplashGloves;
		// Switching weapons resets the combo count.
		Parent.CurrentComboCount = 0;
		Parent.HUD.UpdateAmo();
		Parent.HUD.HideReticule();
	}

	protected void DamageEnemy(AIController ai)
	{
		DamageEnemy(ai, 1);
	}

	/// <summary>
	/// Skips a null or destroyed AI; otherwise starts the delayed impact sound at the AI's position
	/// and applies the Damage field, passing the parent's game object.
	/// </summary>
	protected void DamageEnemy(AIController ai, int amt)
	{
		if (ai)
		{
			StartCoroutine(DellayAttackSound(ai.CachedTransform.position));
			ai.ApplyDamage(Damage, Parent.gameObject);
		}
	}
}
