/*
 * Drives a boss enemy on top of AIController. On each AI tick it first spawns a one-time wave of
 * helpers at the 75, 50 and 25 percent health marks; otherwise it finds a target, follows it and,
 * when no ability is running, picks one of five skills. Each skill is a coroutine that sets
 * USINGSKILL, waits through its timing and checks that state again after every wait, so a stun,
 * knockdown or knockback cancels the rest. A charge is split between the Charge coroutine, which
 * waits while Charging is set, and OnUpdate, which moves the boss through IterateCharge each
 * update. Water-canister hits arm a counter skill, damage taken while stunned is multiplied, and a
 * screen health bar built in OnAwake is resized each late update.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AI_GeneralMuckington : AIController
{
	public int BackhandDamage = 4;

	public int ChargeDamage = 3;

	public float ChargeRange = 10f;

	public float ChargeDelay = 8f;

	/// <summary>
	/// Time the last charge began. A new charge may start once ChargeDelay seconds have passed
	/// since then.
	/// </summary>
	private float ChargeDelayCounter;

	/// <summary>
	/// Time the run itself began after the windup. IterateCharge ends the run 3 seconds later.
	/// </summary>
	private float ChargeStart;

	/// <summary>
	/// Set while the run is under way. Clearing it from any handler ends the wait loop in Charge.
	/// </summary>
	private bool Charging;

	/// <summary>
	/// Cleared by the stun, knockdown and knockback handlers, so the pending rings in TripleStomp
	/// and BiFurious are skipped.
	/// </summary>
	private bool Stomping;

	/// <summary>
	/// Flat unit direction fixed when a charge starts. The boss keeps this heading even if the
	/// target moves.
	/// </summary>
	private Vector3 ChargeTrajectory;

	public float TripleStompDelay = 8f;

	private float TripleStompDelayCounter;

	public GameObject TripleStompRingPrefab;

	public float MuckCritterGrenadeDelay = 8f;

	private float MuckCritterGrenadeDelayCounter;

	public GameObject MuckCritterGrenadePrefab;

	public GameObject MuckingtonGroundPound;

	/// <summary>
	/// True while a skill coroutine is running. ExecuteAITick picks no new skill while it is set.
	/// </summary>
	private bool AbilityActive;

	public Material HealthBarMaterial;

	private KZSprite HealthBar;

	private KZSprite HealthBarI;

	private KZSprite HealthBarBack;

	private KZSprite HealthBarIcon;

	/// <summary>
	/// Texture rect for the HealthBarI layer. It is swapped for the empty HealthBarIHide while the
	/// boss is stunned.
	/// </summary>
	private Rect HealthBarIShow = new Rect(553f, 117f, 284f, 23f);

	private Rect HealthBarIHide = new Rect(0f, 0f, 0f, 0f);

	/// <summary>
	/// Each wave flag is set once, so its guard spawn happens only the first time health drops
	/// below its mark.
	/// </summary>
	private bool FirstWave;

	private bool SecondWave;

	private bool ThirdWave;

	public GameObject MuckmanPrefab;

	/// <summary>
	/// Number of helpers the next CallForHelp run spawns.
	/// </summary>
	private int CallForHelpSpawnCount;

	/// <summary>
	/// Set by a water-canister hit in CustomApplyDamage. OnUpdate clears it whenever the state is
	/// not STUNNED.
	/// </summary>
	[HideInInspector]
	public bool GoBiCurious;

	/// <summary>
	/// Set when a hit lands while GoBiCurious is still on. The next PickSkill then runs BiFurious
	/// instead of a random skill.
	/// </summary>
	private bool GoBiCuriousReady;

	public GameObject TossHandJoint;

	[HideInInspector]
	public List<GameObject> SpawnedCritters = new List<GameObject>();

	/// <summary>
	/// Objects already hit during the current charge, so each one is damaged at most once per run.
	/// </summary>
	private List<GameObject> ChargeTargets = new List<GameObject>();

	/// <summary>
	/// Icon texture rects for four damage stages, chosen in OnLateUpdate by health fraction.
	/// </summary>
	private Rect IconDMGState_1 = new Rect(929f, 18f, 83f, 70f);

	private Rect IconDMGState_2 = new Rect(929f, 108f, 83f, 70f);

	private Rect IconDMGState_3 = new Rect(929f, 202f, 83f, 70f);

	private Rect IconDMGState_4 = new Rect(929f, 288f, 83f, 70f);

	public AudioClip A_Bifurious;

	public AudioClip A_ChargeEnd;

	public AudioClip A_ChargeLoop;

	public AudioClip A_ChargeStart;

	public AudioClip A_CritterBomb;

	public AudioClip A_MeleeAttack1;

	public AudioClip A_MeleeAttack1Hit;

	public AudioClip A_MeleeAttack2;

	public AudioClip A_MeleeAttack2Hit;

	public AudioClip A_TriplePound;

	public override void OnStart()
	{
	}

	public override void OnAwake()
	{
		base.AC.weaponType = AnimController.eWeaponType.MELEE;
		// Backdating the counter by ChargeDelay makes the first charge available at once. The
		// other cooldown counters start at zero instead.
		ChargeDelayCounter = Time.time - ChargeDelay;
		// The bar and its HealthBarI layer share one screen rect 284 wide, which matches the
		// full-health width used in OnLateUpdate.
		HealthBar = new KZSprite(HealthBarMaterial, new Rect(Screen.width * 0.5f - 99f, 39f, 284f, 23f), new Rect(553f, 94f, 284f, 23f));
		HealthBarI = new KZSprite(HealthBarMaterial, new Rect(Screen.width * 0.5f - 99f, 39f, 284f, 23f), HealthBarIShow);
		HealthBarBack = new KZSprite(HealthBarMaterial, new Rect(Screen.width * 0.5f - 185f, 20f, 373f, 88f), new Rect(467f, 4f, 373f, 88f));
		HealthBarIcon = new KZSprite(HealthBarMaterial, new Rect(Screen.width * 0.5f - 178f, 24f, 83f, 70f), IconDMGState_1);
		KZSpriteCollection.AddSprite(HealthBarBack);
		KZSpriteCollection.AddSprite(HealthBarIcon);
		KZSpriteCollection.AddSprite(HealthBarI);
		KZSpriteCollection.AddSprite(HealthBar);
	}

	public override void OnDestroyed()
	{
		KZSpriteCollection.RemoveSprite(HealthBar);
		KZSpriteCollection.RemoveSprite(HealthBarI);
		KZSpriteCollection.RemoveSprite(HealthBarBack);
		KZSpriteCollection.RemoveSprite(HealthBarIcon);
	}

	public override bool OnDeath()
	{
		// Every object tagged Enemy that carries an AIController is told to die, so any enemies
		// still present go down with the boss.
		GameObject[] enemies = GameObject.FindGameObjectsWithTag("Enemy");
		foreach (GameObject enemy in enemies)
		{
			AIController ai = enemy.GetComponent<AIController>();
			if (ai != null)
			{
				ai.Die();
			}
		}
		Charging = false;
		if (Game.sector8.MuckingtonDefeatPrefab != null)
		{
			UnityEngine.Object.Instantiate(Game.sector8.MuckingtonDefeatPrefab);
		}
		return false;
	}

	public override void OnLateUpdate()
	{
		// Example: 60 of 120 health gives a fraction of 0.5 and a width of 142. It also gives icon
		// stage 3, because 0.5 is not above 0.5. Screen and texture widths are cut together, so
		// the bar is cropped rather than squeezed.
		float fraction = (float)Health_Current / (float)Health_Base;
		float width = fraction * 284f;
		Rect screenPosition = HealthBar.ScreenPosition;
		screenPosition.width = width;
		Rect texturePosition = HealthBar.TexturePosition;
		texturePosition.width = width;
		HealthBar.ScreenPosition = screenPosition;
		HealthBar.TexturePosition = texturePosition;
		// Rect is a struct, so reassigning the full-size show or hide rect each frame before
		// trimming its width keeps the trim from building up across frames.
		if (ActionState == ActionStates.STUNNED)
		{
			HealthBarI.TexturePosition = HealthBarIHide;
		}
		else
		{
			HealthBarI.TexturePosition = HealthBarIShow;
		}
		screenPosition = HealthBarI.ScreenPosition;
		screenPosition.width = width;
		texturePosition = HealthBarI.TexturePosition;
		texturePosition.width = width;
		HealthBarI.ScreenPosition = screenPosition;
		HealthBarI.TexturePosition = texturePosition;
		if (fraction > 0.75f)
		{
			HealthBarIcon.TexturePosition = IconDMGState_1;
		}
		else if (fraction > 0.5f)
		{
			HealthBarIcon.TexturePosition = IconDMGState_2;
		}
		else if (fraction > 0.25f)
		{
			HealthBarIcon.TexturePosition = IconDMGState_3;
		}
		else
		{
			HealthBarIcon.TexturePosition = IconDMGState_4;
		}
	}

	public override void OnUpdate()
	{
		// While charging, each update either advances the run or ends it. WallCheck returning
		// false knocks the boss down and stops the run; a lost target stops it without the
		// knockdown.
		if (ActionState == ActionStates.USINGSKILL && Charging)
		{
			if (Target)
			{
				if (WallCheck())
				{
					IterateCharge();
				}
				else
				{
					Knockdown(3f, 11f);
					Charging = false;
				}
			}
			else
			{
				Charging = false;
			}
		}
		if (GoBiCurious && ActionState != ActionStates.STUNNED)
		{
			GoBiCurious = false;
		}
	}

	public override bool OnStun()
	{
		// Stun, knockdown and knockback all clear both flags. The Charge coroutine then leaves its
		// wait loop and pending stomp rings are skipped.
		Stomping = false;
		Charging = false;
		return true;
	}

	public override bool OnKnockdown()
	{
		Stomping = false;
		Charging = false;
		return true;
	}

	public override bool OnRecovery()
	{
		// After recovering, the boss is held from acting for 3.3 seconds.
		PreventActions(3.3f);
		return true;
	}

	public override bool OnKnockback()
	{
		Stomping = false;
		Charging = false;
		return true;
	}

	public override bool CustomModifyHealth(StatFields Field, int Amount)
	{
		// Damage taken while stunned is multiplied by 8 and clamped to the range 0 to Health_Base.
		// For example, -5 becomes -40, and 30 health drops to 0 rather than -10. The method
		// returns true when it applied the change here.
		if (ActionState == ActionStates.STUNNED && Field == StatFields.CURRENT && Amount < 0)
		{
			Health_Current += Amount * 8;
			if (Health_Current > Health_Base)
			{
				Health_Current = Health_Base;
			}
			if (Health_Current < 0)
			{
				Health_Current = 0;
			}
			return true;
		}
		return false;
	}

	public override bool CustomApplyDamage(int Amount, GameObject Source)
	{
		// A hit that lands while GoBiCurious is still set shows a deflection and readies BiFurious
		// for the next skill pick.
		if (GoBiCurious)
		{
			ParticleManager.PlayMeleeHitParticle(base.gameObject, Source, KZ_ParticleManager.Particles.deflection);
			GoBiCuriousReady = true;
		}
		WaterCanister canister = Source.GetComponent<WaterCanister>();
		if (canister)
		{
			GoBiCurious = true;
		}
		// False is returned for canister hits and for positive amounts taken while stunned; every
		// other hit returns true.
		if ((ActionState == ActionStates.STUNNED && Amount > 0) || canister != null)
		{
			return false;
		}
		return true;
	}

	public override bool ExecuteAITick()
	{
		if (CheckEncumberance())
		{
			// Waves are checked from the highest mark down and each returns early. A drop from 80%
			// to 20% in one hit fires the first wave on this tick and the second and third on the
			// following ticks, spawning 1, 2 and 3 helpers.
			if (!FirstWave && (float)Health_Current / (float)Health_Base < 0.75f)
			{
				print("Activating First Guard Wave (75%)");
				FirstWave = true;
				CallForHelpSpawnCount = 1;
				StartCoroutine(CallForHelp());
				return true;
			}
			if (!SecondWave && (float)Health_Current / (float)Health_Base < 0.5f)
			{
				print("Activating Second Guard Wave (50%)");
				SecondWave = true;
				CallForHelpSpawnCount = 2;
				StartCoroutine(CallForHelp());
				return true;
			}
			if (!ThirdWave && (float)Health_Current / (float)Health_Base < 0.25f)
			{
				print("Activating Third Guard Wave (25%)");
				ThirdWave = true;
				CallForHelpSpawnCount = 3;
				StartCoroutine(CallForHelp());
				return true;
			}
			// If CheckEncumberance fails or no target is found, the tick reports false.
			FindTarget();
			if (Target)
			{
				SetActionState(ActionStates.FOLLOW);
				// A skill is picked only when none is running, while the follow state is set on
				// every tick that has a target.
				if (!AbilityActive)
				{
					PickSkill();
				}
				return true;
			}
		}
		return false;
	}

	private void PickSkill()
	{
		if (GoBiCuriousReady)
		{
			GoBiCuriousReady = false;
			GoBiCurious = false;
			StartCoroutine(BiFurious());
		}
		else
		{
			// Integer Random.Range excludes its upper bound, so the roll is 1 to 5: 1 stomp, 2
			// charge, 3 grenade, 4 or 5 backhand. A rolled skill still on cooldown starts nothing
			// this tick.
			int skill = UnityEngine.Random.Range(1, 6);
			if (skill == 1 && Time.time - TripleStompDelayCounter >= TripleStompDelay)
			{
				StartCoroutine(TripleStomp());
			}
			if (skill == 2 && Time.time - ChargeDelayCounter >= ChargeDelay)
			{
				StartCoroutine(Charge());
			}
			if (skill == 3 && Time.time - MuckCritterGrenadeDelayCounter >= MuckCritterGrenadeDelay)
			{
				StartCoroutine(MuckCritterGrenade());
			}
			if (skill > 3)
			{
				StartCoroutine(Backhand());
			}
		}
	}

	private IEnumerator Backhand()
	{
		// The backhand only starts within 4 units of the target. Otherwise the coroutine ends
		// without touching any state, and a later tick picks again.
		float distance = Vector3.Distance(TargetCachedTransform.position, CachedTransform.position);
		if (distance < 4f)
		{
			FacePoint(TargetCachedTransform.position);
			SetActionState(ActionStates.USINGSKILL);
			AC.skillType = AnimController.eSkillType.ABILITY1;
			AbilityActive = true;
			PlayAudioClip(A_MeleeAttack1);
			yield return new WaitForSeconds(0.5f);
			// The hit lands after the 0.5 s windup only if nothing interrupted the skill.
			if (ActionState == ActionStates.USINGSKILL)
			{
				// Objects in these layers take BackhandDamage and a knockback if they are tagged
				// differently from the boss and lie within 90 degrees of its facing. That covers a
				// front half-circle of radius 4.
				int mask = 512;
				mask |= 8192;
				Collider[] hits = Physics.OverlapSphere(position: CachedTransform.position, radius: 4f, layerMask: mask);
				foreach (Collider hit in hits)
				{
					if (hit.gameObject.tag != base.gameObject.tag)
					{
						float angle = Mathf.Abs(Vector3.Angle(hit.gameObject.transform.position - CachedTransform.position, CachedTransform.forward));
						if (!(angle > 90f))
						{
							KZMainCharacter character = hit.gameObject.GetComponent<KZMainCharacter>();
							if (character)
							{
								character.Health -= BackhandDamage;
								character.Knockback(CachedTransform.position, 5f);
							}
							AIController ai = hit.gameObject.GetComponent<AIController>();
							if (ai)
							{
								ai.ApplyDamage(BackhandDamage, base.gameObject);
								ai.Knockback(CachedTransform.position, 5f, 7f);
							}
							PlayAudioClip(A_MeleeAttack1Hit);
							ParticleManager.PlayMeleeHitParticle(base.gameObject, hit.gameObject, KZ_ParticleManager.Particles.player_hit_fx);
						}
					}
				}
				// A second sweep on another layer destroys destructible objects in the same arc
				// with overwhelming damage.
				hits = Physics.OverlapSphere(position: CachedTransform.position, radius: 4f, layerMask: 2048);
				foreach (Collider hit in hits)
				{
					if (!(hit.gameObject.tag != base.gameObject.tag))
					{
						continue;
					}
					Vector3 direction = hit.gameObject.transform.position - CachedTransform.position;
					if (!(Mathf.Abs(Vector3.Angle(direction, CachedTransform.forward)) > 90f))
					{
						DestructibleObject destructible = hit.gameObject.GetComponent<DestructibleObject>();
						if (destructible)
						{
							destructible.ApplyDamage(100000, hit.gameObject.transform.position);
						}
						PlayAudioClip(A_MeleeAttack1Hit);
						ParticleManager.PlayMeleeHitParticle(base.gameObject, hit.gameObject, KZ_ParticleManager.Particles.player_hit_fx);
					}
				}
			}
			yield return new WaitForSeconds(1f);
			// The state returns to IDLE only if it is still USINGSKILL, so a stun set in the
			// meantime is not overwritten. AbilityActive is cleared either way.
			if (ActionState == ActionStates.USINGSKILL)
			{
				ActionState = ActionStates.IDLE;
			}
			AbilityActive = false;
		}
	}

	private IEnumerator Charge()
	{
		float distance = Vector3.Distance(TargetCachedTransform.position, CachedTransform.position);
		// The charge needs the target within ChargeRange and LOSD false. Otherwise nothing happens
		// and the cooldown is not spent.
		if (distance < ChargeRange && !LOSD)
		{
			ChargeTargets.Clear();
			ChargeDelayCounter = Time.time;
			SetActionState(ActionStates.USINGSKILL);
			AC.skillType = AnimController.eSkillType.CHARGESTART;
			// The direction is flattened before normalizing, so the boss charges level even when
			// the target is higher or lower.
			ChargeTrajectory = TargetCachedTransform.position - CachedTransform.position;
			ChargeTrajectory.y = 0f;
			ChargeTrajectory.Normalize();
			Vector3 facing = ChargeTrajectory;
			facing.y = 0f;
			CachedTransform.forward = facing;
			AbilityActive = true;
			PlayAudioClip(A_ChargeStart);
			yield return new WaitForSeconds(1f);
			if (ActionState == ActionStates.USINGSKILL)
			{
				// From here OnUpdate drives the run through IterateCharge. This loop only yields
				// each frame until something clears Charging.
				ChargeStart = Time.time;
				Charging = true;
				PlayAudioClip(A_ChargeLoop);
				Audio.loop = true;
				while (Charging)
				{
					yield return null;
				}
				AC.skillType = AnimController.eSkillType.CHARGEEND;
				Audio.loop = false;
				PlayAudioClip(A_ChargeEnd);
			}
			else
			{
				// If the windup was interrupted, the start animation is cancelled and no run
				// happens, though the cooldown stays spent.
				AC.skillType = AnimController.eSkillType.NONE;
			}
			yield return new WaitForSeconds(0.7f);
			if (ActionState == ActionStates.USINGSKILL)
			{
				ActionState = ActionStates.IDLE;
			}
			AbilityActive = false;
		}
	}

	private void IterateCharge()
	{
		if (ActionState == ActionStates.USINGSKILL)
		{
			Vector3 facing = ChargeTrajectory;
			facing.y = 0f;
			CachedTransform.forward = facing;
			int layerMask = 512;
			layerMask |= 8192;
			Collider[] hits = Physics.OverlapSphere(position: CachedTransform.position, radius: 3f, layerMask: layerMask);
			foreach (Collider hit in hits)
			{
				if (hit.gameObject.tag != base.gameObject.tag)
				{
					Vector3 direction = hit.gameObject.transform.position - CachedTransform.position;
					// ChargeTargets stops an object from being hit on several frames as the boss
					// passes through it.
					if (!(Mathf.Abs(Vector3.Angle(direction, CachedTransform.forward)) > 90f) && !ChargeTargets.Contains(hit.gameObject))
					{
						KZMainCharacter character = hit.gameObject.GetComponent<KZMainCharacter>();
						if (character)
						{
							character.Health -= ChargeDamage;
							character.Knockback(CachedTransform.position, 8f);
						}
						AIController ai = hit.gameObject.GetComponent<AIController>();
						if (ai)
						{
							ai.ApplyDamage(ChargeDamage, base.gameObject);
							// AIs in the PROJECTILE state take damage but are not knocked back.
							if (ai.ActionState != AIController.ActionStates.PROJECTILE)
							{
								ai.Knockback(CachedTransform.position, 8f, 7f);
							}
						}
						ChargeTargets.Add(hit.gameObject);
						ParticleManager.PlayMeleeHitParticle(base.gameObject, hit.gameObject, KZ_ParticleManager.Particles.player_hit_fx);
					}
				}
			}
			hits = Physics.OverlapSphere(position: CachedTransform.position, radius: 3f, layerMask: 2048);
			foreach (Collider hit in hits)
			{
				if (!(hit.gameObject.tag != base.gameObject.tag))
				{
					continue;
				}
				Vector3 direction = hit.gameObject.transform.position - CachedTransform.position;
				if (!(Mathf.Abs(Vector3.Angle(direction, CachedTransform.forward)) > 90f))
				{
					DestructibleObject destructible = hit.gameObject.GetComponent<DestructibleObject>();
					if (destructible)
					{
						destructible.ApplyDamage(100000, hit.gameObject.transform.position);
					}
					ParticleManager.PlayMeleeHitParticle(base.gameObject, hit.gameObject, KZ_ParticleManager.Particles.player_hit_fx);
				}
			}
			// At 20 units per second for up to 3 seconds, a run covers at most 60 units unless a
			// wall or a lost target ends it sooner.
			CC.Move(ChargeTrajectory * 20f * Time.deltaTime);
			if (Time.time - ChargeStart > 3f)
			{
				Charging = false;
			}
		}
	}

	private IEnumerator TripleStomp()
	{
		// The cooldown is stamped at the start, so an interrupted stomp still waits the full
		// TripleStompDelay.
		TripleStompDelayCounter = Time.time;
		SetActionState(ActionStates.USINGSKILL);
		AC.skillType = AnimController.eSkillType.ABILITY3;
		PlayAudioClip(A_TriplePound);
		AbilityActive = true;
		Stomping = true;
		// Rings fall at about 0.6, 2.6 and 4.4 seconds, and the skill ends at 5.1. Each ring needs
		// both USINGSKILL and Stomping still set.
		yield return new WaitForSeconds(0.6f);
		if (ActionState == ActionStates.USINGSKILL && Stomping)
		{
			EmitRing();
		}
		yield return new WaitForSeconds(2f);
		if (ActionState == ActionStates.USINGSKILL && Stomping)
		{
			EmitRing();
		}
		yield return new WaitForSeconds(1.8f);
		if (ActionState == ActionStates.USINGSKILL && Stomping)
		{
			EmitRing();
		}
		yield return new WaitForSeconds(0.7f);
		if (ActionState == ActionStates.USINGSKILL)
		{
			ActionState = ActionStates.IDLE;
		}
		Stomping = false;
		AbilityActive = false;
	}

	private void EmitRing()
	{
		GameObject ring = (GameObject)UnityEngine.Object.Instantiate(TripleStompRingPrefab);
		TripleStompRingController controller = ring.GetComponent<TripleStompRingController>();
		// Position and Owner are set before Activate is called.
		controller.CachedTransform.position = CachedTransform.position;
		controller.Owner = base.gameObject;
		controller.Activate();
		// The ground-pound object spawns 2 units in front of the boss.
		UnityEngine.Object.Instantiate(MuckingtonGroundPound, CachedTransform.position + CachedTransform.forward * 2f, default(Quaternion));
	}

	private IEnumerator MuckCritterGrenade()
	{
		// Destroyed critters compare equal to null in Unity, so this rebuild drops them. A new
		// grenade is thrown only if the list ends up empty.
		List<GameObject> temp = new List<GameObject>();
		foreach (GameObject critter in SpawnedCritters)
		{
			if (critter != null)
			{
				temp.Add(critter);
			}
		}
		SpawnedCritters = temp;
		if (SpawnedCritters.Count == 0)
		{
			if (!LOSD)
			{
				FacePoint(TargetCachedTransform.position);
				MuckCritterGrenadeDelayCounter = Time.time;
				SetActionState(ActionStates.USINGSKILL);
				AC.skillType = AnimController.eSkillType.ABILITY2;
				PlayAudioClip(A_CritterBomb);
				AbilityActive = true;
				if (MuckCritterGrenadePrefab && TossHandJoint)
				{
					GameObject muck = (GameObject)UnityEngine.Object.Instantiate(MuckCritterGrenadePrefab);
					MuckCritterGrenadeController ctrl = muck.GetComponent<MuckCritterGrenadeController>();
					Vector3 pos = TargetCachedTransform.position;
					// The aim point is 2 units above the target.
					pos.y += 2f;
					ctrl.Owner = base.gameObject;
					ctrl.TargetVector = pos;
					// Parented to the hand joint, the grenade follows the hand for 2.1 seconds
					// before release.
					muck.transform.position = TossHandJoint.transform.position;
					muck.transform.parent = TossHandJoint.transform;
					yield return new WaitForSeconds(2.1f);
					// ctrl tests false if the grenade was destroyed in the meantime. If the skill
					// was interrupted, the grenade is removed rather than released.
					if (ctrl)
					{
						if (ActionState == ActionStates.USINGSKILL)
						{
							muck.transform.parent = null;
							ctrl.Activate();
						}
						else
						{
							UnityEngine.Object.Destroy(ctrl.gameObject);
						}
					}
					yield return new WaitForSeconds(1f);
					if (ActionState == ActionStates.USINGSKILL)
					{
						ActionState = ActionStates.IDLE;
					}
					AbilityActive = false;
				}
			}
		}
		else
		{
			print("Cannot Toss Grenade: " + SpawnedCritters.Count + " Active Critters");
		}
	}

	private IEnumerator BiFurious()
	{
		SetActionState(ActionStates.USINGSKILL);
		AC.skillType = AnimController.eSkillType.ABILITY4;
		PlayAudioClip(A_Bifurious);
		AbilityActive = true;
		Stomping = true;
		yield return new WaitForSeconds(0.5f);
		if (ActionState == ActionStates.USINGSKILL)
		{
			// The loop bound Random.Range(1, 3) gives 1 or 2 and is drawn again on each check. The
			// first toss therefore always happens, and a second one about half the time.
			for (int i = 0; i < UnityEngine.Random.Range(1, 3); i++)
			{
				BiFuriousToss();
			}
		}
		// Rings follow at about 1.5, 3.5, 5.5 and 7 seconds, and the skill ends at 8.5.
		yield return new WaitForSeconds(1f);
		if (ActionState == ActionStates.USINGSKILL && Stomping)
		{
			EmitRing();
		}
		yield return new WaitForSeconds(2f);
		if (ActionState == ActionStates.USINGSKILL && Stomping)
		{
			EmitRing();
		}
		yield return new WaitForSeconds(2f);
		if (ActionState == ActionStates.USINGSKILL && Stomping)
		{
			EmitRing();
		}
		yield return new WaitForSeconds(1.5f);
		if (ActionState == ActionStates.USINGSKILL && Stomping)
		{
			EmitRing();
		}
		yield return new WaitForSeconds(1.5f);
		if (ActionState == ActionStates.USINGSKILL)
		{
			ActionState = ActionStates.IDLE;
		}
		Stomping = false;
		AbilityActive = false;
	}

	private void BiFuriousToss()
	{
		if (MuckCritterGrenadePrefab && TossHandJoint)
		{
			GameObject grenade = (GameObject)UnityEngine.Object.Instantiate(MuckCritterGrenadePrefab);
			MuckCritterGrenadeController controller = grenade.GetComponent<MuckCritterGrenadeController>();
			Vector3 position = CachedTransform.position;
			// Grenades start 3 units above the boss.
			position.y += 3f;
			controller.CachedTransform.transform.position = position;
			// The target is rebuilt from scratch: each component is a whole number from -5 to 4,
			// not an offset from the boss.
			position.x = UnityEngine.Random.Range(-5, 5);
			position.y = UnityEngine.Random.Range(-5, 5);
			position.z = UnityEngine.Random.Range(-5, 5);
			controller.Owner = base.gameObject;
			controller.TargetVector = position;
			controller.Activate();
		}
	}

	private IEnumerator CallForHelp()
	{
		// Helpers appear one at a time, 2 seconds apart, at a fixed spawn point. Each drops no red
		// crystals, aggroes from 1000 units and is flagged HitByPlayer. A spawn without an
		// AIController is skipped with no wait.
		for (int i = 0; i < CallForHelpSpawnCount; i++)
		{
			GameObject muckman = (GameObject)UnityEngine.Object.Instantiate(MuckmanPrefab);
			AIController muckmanController = muckman.GetComponent<AIController>();
			if (!(muckmanController == null))
			{
				muckmanController.CachedTransform.position = new Vector3(122f, -3f, 10f);
				muckmanController.CachedTransform.eulerAngles = new Vector3(0f, -80f, 0f);
				muckmanController.RedCrystalDropCount = 0;
				muckmanController.AggroRange = 1000f;
				muckmanController.HitByPlayer = true;
				yield return new WaitForSeconds(2f);
			}
		}
	}
}
