/*
 * Shared base for player weapons. It holds ammo, damage and skill-energy state, exposes clamped
 * properties that push changes to the owning character's HUD, and drains skill energy in Update.
 * Subclasses set the protected tuning fields, then call BaseStart to derive the cached cosines and
 * the drain and gain rates, and set Parent, which CurrentAmo and Update rely on.
 */
using UnityEngine;

public class Weapon : ExtendedBehaviour {
	public static bool DebugMode = false;
	
	protected string DestructibleTag = "DestructibleObject";
	protected string IgnoreCollisionLayer = "IgnoreWhenHit";
	protected string EnemyCollisionTag = "Enemy";
	
	public float RequiredSkillEnergy;
	public float RequiredSkillEnergyReciprical;
	
	/// <summary>
	/// Run this only after the tuning fields are set. With the boxing staff's 10 and 5, SkillDrain
	/// is 0.1 and SkillGain is 0.2. bblen is 40% of the brainbash clip, so the GameObject needs an
	/// Animation component that has that clip.
	/// </summary>
	public void BaseStart() {
		CosAngle = Mathf.Cos(AttackRadious);
		HalfCosAngle = Mathf.Cos(AttackRadious*0.5f);
		LastHitTime = 0.0f;
		
		SkillDrain = 1.0f/(SkillDrainPrecentPerSecond);
		SkillGain = 1.0f/EnergyGainPrecentPerHit;
		ParticleManager = GameObject.Find("ParticleManager").GetComponent<KZ_ParticleManager>();
		
		bblen = gameObject.GetComponent<Animation>()["wep_bs_brainbash"].length;
		bblen *= 0.4f;
	}
	
	//EnergyDrain stuff can be found in the Update() function
	//EnergyDrainStartTime is the time that must pass after the last hit before the energy begins to drain.
	protected float SkillDrainPrecentPerSecond;
	protected float EnergyGainPrecentPerHit;
	protected float CooldownTime;
	protected float AttackDistance;
	protected float AttackRadious;
	protected float EnergyDrainStartTime;
	
	
	public int MaxAmo;
	protected int StartingAmo;
	public int Damage;
	public int SpecialDamage;
	
	protected float InternalSkillEnergy;
	protected int InternalAmo;
	
	protected KZ_ParticleManager ParticleManager;
	
	public int CurrentAmo {
		get {
			return InternalAmo;
		}
		// Clamps the value to 0..MaxAmo. Reaching zero while a boxing staff exists sets
		// LastFrameWeaponSwitch, and every set refreshes the HUD, so Parent must already be
		// assigned.
		set {
			InternalAmo = value > MaxAmo ? MaxAmo : value;
			if( InternalAmo < 0 )
				InternalAmo = 0;
			
			if( InternalAmo == 0 && Parent.BoxingStaff != null ) {
				Parent.LastFrameWeaponSwitch = true;
			}
			Parent.HUD.UpdateAmo();
		}
	}
	
	protected float CosAngle;
	protected float HalfCosAngle;
	public float LastHitTime;
	protected float SkillDrain;
	public float SkillGain;
	
	protected KZMainCharacter Parent;
	void Update(){
		// Drain starts only after EnergyDrainStartTime seconds without a hit, and the combo count
		// resets at that point. A bar at exactly RequiredSkillEnergy does not drain. Drain per
		// second is RequiredSkillEnergy * SkillDrain, e.g. 100 * 0.1 = 10, which empties a full
		// bar in ten seconds.
		if( CurrentSkillEnergy > 0.0f && Time.time - LastHitTime >= EnergyDrainStartTime ) {
			Parent.CurrentComboCount = 0;
			
			if( CurrentSkillEnergy == RequiredSkillEnergy )
				return;
			
			CurrentSkillEnergy -= RequiredSkillEnergy * SkillDrain * Time.deltaTime;
			
			if( CurrentSkillEnergy < 0.0f )
				CurrentSkillEnergy = 0.0f;
		}
	}
		
	public float CurrentSkillEnergy {
		get {
			return InternalSkillEnergy;
		}
		set {
			InternalSkillEnergy = ( value > RequiredSkillEnergy ) ? RequiredSkillEnergy : value;
			if( Parent != null ) 
				Parent.HUD.UpdateEnergy();
		}
	}
		
	protected void DamageObject(DestructibleObject o, Vector3 impactPoint) {
		if(o) {
			o.ApplyDamage(Damage, impactPoint);
		}
	}
	
	public float bblen;

	protected float LengthSquared(Vector3 v1) {
		return v1.x*v1.x + v1.y*v1.y + v1.z*v1.z;
	}
	
	protected float DotProduct(Vector3 v1, Vector3 v2) {
		return v1.x*v2.x + v1.y*v2.y + v1.z*v2.z;
	}
	
	public void SetParent(KZMainCharacter p) {
		if( p != null ) {
			Parent = p;
		}
	}
}
