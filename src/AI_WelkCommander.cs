/*
 * A boss controller that draws its own top-of-screen health bar, spawns guard waves at health
 * thresholds and picks among three attacks. OnAwake builds and registers the bar sprites and
 * starts a 5-second timer. OnLateUpdate resizes the bar and swaps the damage icon from the health
 * fraction. Each tick first checks the wave thresholds: crossing 66% and then 33% starts
 * CallForHelp, once each and in that order, and uses up that tick. Otherwise it follows the target
 * and chooses donut toss, ground pound or belly bounce. While whistling for help the boss ignores
 * damage, and while stunned it takes four times the incoming damage.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class AI_WelkCommander : AIController
{	
	/// <summary>
	/// Time.time of the last donut toss. It starts at 0, so the first toss depends only on
	/// Time.time passing DonutTossDelay and on Initted.
	/// </summary>
	private float DonutTossDelayCounter;
	public GameObject GroundPoundRingPrefab;
	public GameObject DonutTossDonutPrefab;
	public GameObject BellyBumpPrefab;
	public GameObject BellyBone;
	
	public Material HealthBarMaterial;
	private KZSprite HealthBar;
	private KZSprite HealthBarBack;
	private KZSprite HealthBarIcon;
	
	/// <summary>
	/// Source rectangles of the four icon states in the bar texture, picked by health quarter.
	/// </summary>
	private Rect IconDMGState_1 = new Rect(841, 18, 83, 70);
	private Rect IconDMGState_2 = new Rect(841, 108, 83, 70);
	private Rect IconDMGState_3 = new Rect(841, 202, 83, 70);
	private Rect IconDMGState_4 = new Rect(841, 288, 83, 70);
	
	private float GroundPoundDelayCounter;
	
	/// <summary>
	/// Each wave flag is set once and never cleared, so each wave is called at most once.
	/// </summary>
	private bool FirstWave;
	private bool SecondWave;
	public GameObject WelkGuardPrefab;
	
	public AudioClip A_BellyBounce;
	public AudioClip A_DonutToss;
	public AudioClip A_GroundPound;
	public AudioClip A_CallForHelp;
	
	public int BellyBounceDamage = 3;
	public float DonutTossDelay = 6.0f;
	public float DonutTossThrowSpeed = 100.0f;
	public float GroundPoundDelay = 8.0f;
	private float InitTimer;
	
	private bool Initted;
	/// <summary>
	/// True only during CallForHelp's 2-second wait, when CustomApplyDamage reports the damage as
	/// handled.
	/// </summary>
	private bool Whisteling;
	
	public override void OnStart()
	{
		
	}
	
	public override void OnAwake()
	{
		AC.weaponType = AnimController.eWeaponType.MELEE;
		
		animation["hit"].weight = 1.0f;
		animation["hit2"].weight = 1.0f;
		
		// Layer 2 with WrapMode.Once lets the hit reactions, played with Mix, blend over the
		// running animation once and then stop.
		animation["hit"].layer = 2;
		animation["hit2"].layer = 2;
		
		animation["hit"].wrapMode = WrapMode.Once;
		animation["hit2"].wrapMode = WrapMode.Once;
		
		// The fill is 284 pixels wide both on screen and in the texture. OnLateUpdate shrinks both
		// widths together, so the bar crops rather than stretches.
		HealthBar = new KZSprite(HealthBarMaterial, new Rect(Screen.width * 0.5f - 99.0f, 39.0f, 284.0f, 23.0f), new Rect(553.0f, 94.0f, 284, 23));
		HealthBarBack = new KZSprite(HealthBarMaterial, new Rect(Screen.width * 0.5f - 185.0f, 20.0f, 373.0f, 88.0f), new Rect(467.0f, 4.0f, 373, 88));
		HealthBarIcon = new KZSprite(HealthBarMaterial, new Rect(Screen.width * 0.5f - 178.0f, 24.0f, 83.0f, 70.0f), IconDMGState_1);
		
		// Sprites added here stay registered until OnDestroyed removes them.
		KZSpriteCollection.AddSprite(HealthBarBack);
		KZSpriteCollection.AddSprite(HealthBarIcon);
		KZSpriteCollection.AddSprite(HealthBar);
		
		// The boss is moved to a fixed world position when it wakes, and the init timer starts at
		// the same moment.
		CachedTransform.position = new Vector3(-115.4805f, 3.534223f, 31.71908f);
		InitTimer = Time.time;
	}
	
	public override bool OnDeath()
	{
		// Every object tagged "Enemy" that has an AIController is killed when the boss dies.
		GameObject[] otherGO = GameObject.FindGameObjectsWithTag("Enemy");
		
		foreach( GameObject o in otherGO )
		{
			AIController ai = o.GetComponent<AIController>();
			if( ai != null )
			{
				ai.Die();
			}
		}
		
		return false;
	}
	
	public override void OnDestroyed()
	{
		KZSpriteCollection.RemoveSprite(HealthBar);
		KZSpriteCollection.RemoveSprite(HealthBarBack);
		KZSpriteCollection.RemoveSprite(HealthBarIcon);	
	}
	
	public override void OnLateUpdate()
	{
		float percent = (float)Health_Current / (float)Health_Base;
		// Example: 30 of 120 health gives 0.25, a width of 71. Because the tests are strict, 0.25
		// selects the fourth icon, not the third.
		float width = percent * 284.0f;
		
		Rect ScreenPos = HealthBar.ScreenPosition;
		ScreenPos.width = width;
		Rect TexPos = HealthBar.TexturePosition;
		TexPos.width = width;
		
		HealthBar.ScreenPosition = ScreenPos;
		HealthBar.TexturePosition = TexPos;
		
		if( percent > 0.75f )
		{
			HealthBarIcon.TexturePosition = IconDMGState_1;
		}
		else if( percent > 0.5f )
		{
			HealthBarIcon.TexturePosition = IconDMGState_2;
		}
		else if( percent > 0.25f )
		{
			HealthBarIcon.TexturePosition = IconDMGState_3;
		}
		else
		{
			HealthBarIcon.TexturePosition = IconDMGState_4;
		}
	}

	public override bool ExecuteAITick()
	{
		if(CheckEncumberance())
		{
			if(!Initted)
			{
				// Initted becomes true 5 seconds after awake. It gates only the donut toss and the
				// ground pound, so the belly bounce is available at once.
				if(( Time.time - InitTimer ) > 5.0f)
				{
					Initted = true;
				}
			}
			
			if(! FirstWave )
			{
				if((float)Health_Current / (float)Health_Base < 0.66f )
				{
					Debug.Log("Activating First Guard Wave (66%)");
					FirstWave = true;
					StartCoroutine( CallForHelp(1) );
					return true;
				}
			}
			else if(! SecondWave )
			{
				if((float)Health_Current / (float)Health_Base < 0.33f )
				{
					Debug.Log("Activating Second Guard Wave (33%)");
					SecondWave = true;
					StartCoroutine( CallForHelp(2) );
					return true;
				}
			}
			
			FindTarget();

			if(Target)
			{
				SetActionState(ActionStates.FOLLOW);
				
				PickSkill();
				
				return true;
			}
		}
		return false;
	}
	
	public override bool CustomModifyHealth( StatFields Field, int Amount )
	{
		// This applies only to health losses while stunned. The loss is multiplied by four and
		// clamped to the range 0 to Health_Base. For example, Amount -5 removes 20. A random hit
		// reaction then plays, and this path alone returns true.
		if(ActionState == ActionStates.STUNNED && (Field == StatFields.CURRENT && Amount < 0))
		{
			Health_Current += ( Amount * 4 );
			
			if( Health_Current > Health_Base )
			{
				Health_Current = Health_Base;
			}
			
			if( Health_Current < 0 )
			{
				Health_Current = 0;
			}
			
			int rand = Random.Range(0,2);
			if(rand == 0)
			{
				animation.Play("hit", AnimationPlayMode.Mix);
			}
			else
			{
				animation.Play("hit2", AnimationPlayMode.Mix);
			}
			
			return true;
		}
		return false;
	}
	
	public override bool CustomApplyDamage(int Amount, GameObject Source)
	{
		if( Whisteling )
		{
			return true;	
		}
		return false;
	}
	
	private void PickSkill()
	{
		// The donut toss comes first whenever its cooldown has passed. The ground pound is next,
		// and the belly bounce is the fallback with no cooldown.
		if((Time.time - DonutTossDelayCounter) > DonutTossDelay && Initted)
		{
			StartCoroutine( DonutToss() );
		}
		else if((Time.time - GroundPoundDelayCounter) > GroundPoundDelay && Initted)
		{
			StartCoroutine( GroundPound() );
		}
		else
		{
			StartCoroutine( BellyBounce() );
		}
	}
	
	private IEnumerator BellyBounce()
	{
		float distance = Vector3.Distance( TargetCachedTransform.position, CachedTransform.position );
		
		// The attack starts within 3.5 units, but the hit is tested after the 0.5-second windup,
		// within 4 units and 55 degrees of facing. The bump effect spawns whether or not anything
		// is hit.
		if( distance < 3.5f )
		{
			FacePoint(TargetCachedTransform.position);
			SetActionState(ActionStates.USINGSKILL);
			
			AC.skillType = AnimController.eSkillType.ABILITY1;	
			PlayAudioClip( A_BellyBounce );
	
			yield return new WaitForSeconds(0.5f);
			
			if( ActionState == ActionStates.USINGSKILL )
			{
				GameObject o = (GameObject)Instantiate(BellyBumpPrefab);
				o.transform.position = BellyBone.transform.position;
				o.transform.rotation = gameObject.transform.rotation;

				distance = Vector3.Distance( TargetCachedTransform.position, CachedTransform.position );
				if( distance < 4.0f )
				{
					Vector3 dir = TargetCachedTransform.position - CachedTransform.position;
					if( Mathf.Abs( Vector3.Angle(dir, CachedTransform.forward) ) < 55.0f )
					{
						KZMainCharacter pcc = Target.GetComponent<KZMainCharacter>();
						if( pcc != null )
						{
							pcc.Health -= BellyBounceDamage;
							// Players are knocked back with one strength argument, while AI
							// targets are knocked back through ApplyDamage with two arguments.
							pcc.Knockback(CachedTransform.position, 5.0f);
						}
						
						AIController ai = Target.GetComponent<AIController>();
						if( ai != null )
						{
							ai.ApplyDamage(BellyBounceDamage, gameObject);
							ai.Knockback(CachedTransform.position, 5.0f, 7.0f);
						}
					}
				}
			}
			
			yield return new WaitForSeconds(1.0f);
			
			if( ActionState == ActionStates.USINGSKILL )
			{
				ActionState = ActionStates.IDLE;
			}
		}
	}
	
	private IEnumerator DonutToss()
	{	
		// With no target or with LOSD set, nothing happens and the cooldown is not stamped.
		if(Target && !LOSD)
		{
			FacePoint(TargetCachedTransform.position);
			DonutTossDelayCounter = Time.time;
			SetActionState(ActionStates.USINGSKILL);
			AC.skillType = AnimController.eSkillType.ABILITY2;
			PlayAudioClip( A_DonutToss );
			yield return new WaitForSeconds(0.6f);
			
			if( DonutTossDonutPrefab && ActionState == ActionStates.USINGSKILL )
			{
				ThrowDonut();
			}
			yield return new WaitForSeconds(0.5f);
			
			if( ActionState == ActionStates.USINGSKILL )
			{
				ActionState = ActionStates.IDLE;
			}
		}
	}
	
	private void ThrowDonut()
	{
		Vector3 pos = CachedTransform.position;
		pos.y += 1.0f;
		// The donut starts 1 unit up and 1.5 units ahead on the horizontal plane, so pitch does
		// not move the spawn point.
		pos.x += CachedTransform.forward.x * 1.5f;
		pos.z += CachedTransform.forward.z * 1.5f;
		
		GameObject Donut = (GameObject)Instantiate(DonutTossDonutPrefab);
		Donut.transform.position = pos;
		// The throw is a single force along facing, scaled by DonutTossThrowSpeed. The prefab must
		// have a rigidbody.
		Donut.rigidbody.AddForce(CachedTransform.forward * DonutTossThrowSpeed);
		
		DonutTossDonutController DonutController = Donut.GetComponent<DonutTossDonutController>();
		if( DonutController != null )
		{
			// The controller is given the boss as its source.
			DonutController.Activate( gameObject );
		}
	}
	
	private IEnumerator GroundPound()
	{
		// There is no range check: the pound goes off wherever the target is, and the ring does
		// the reach test.
		GroundPoundDelayCounter = Time.time;
		SetActionState(ActionStates.USINGSKILL);
		AC.skillType = AnimController.eSkillType.ABILITY3;	
		PlayAudioClip( A_GroundPound );
		yield return new WaitForSeconds(1.0f);
		
		if( ActionState == ActionStates.USINGSKILL )
		{
			EmitRing();
		}
		
		yield return new WaitForSeconds(0.3f);
		
		if( ActionState == ActionStates.USINGSKILL )
		{
			ActionState = ActionStates.IDLE;
		}
	}
	
	private void EmitRing()
	{
		GameObject o = (GameObject)Instantiate( GroundPoundRingPrefab );
		ButtBounceRing ring = o.GetComponent<ButtBounceRing>();
		
		o.transform.position = CachedTransform.position;
		// Owner is set before Activate so the ring skips the boss when it tests for hits.
		ring.Owner = gameObject;
		
		ring.Activate();
	}
	
	private IEnumerator CallForHelp( int WaveNumber )
	{
		Whisteling = true;
		// Whisteling and Invulnerable are both held for the 2-second call, then cleared together.
		Invulnerable = true;
		SetActionState(ActionStates.USINGSKILL);
		AC.skillType = AnimController.eSkillType.ABILITY4;	
		PlayAudioClip( A_CallForHelp );
		yield return new WaitForSeconds(2.0f);
		Whisteling = false;
		Invulnerable = false;
		// The state is forced to IDLE without checking it, unlike the other skill coroutines.
		ActionState = ActionStates.IDLE;
		
		GameObject guard;
		if( WaveNumber == 1 )
		{
			// The guard spawner for each wave comes from the sector object, and the first wave
			// uses CommanderHelp_1.
			guard = Game.sector4.CommanderHelp_1;
		}
		else
		{
			guard = Game.sector4.CommanderHelp_2;	
		}
		
		guard.GetComponent<SpawnFactory>().Activate();
	}
}
