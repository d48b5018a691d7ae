/*
 * Turns a Particles enum value into the matching prefab assigned on this component, and spawns a
 * copy at a point, at the midpoint between two objects, attached to a parent, or bare for the
 * caller to place. Every spawn method looks the prefab up through GetParticlePrefab and does
 * nothing, or returns null, when that prefab field is unassigned. No code here destroys the
 * spawned instances, so their lifetime is up to the prefab or the caller.
 */
using UnityEngine;

public class KZ_ParticleManager : ExtendedBehaviour
{
	private const int Limit_BoxingStaffHitImpact1 = 1;
	private const int Limit_GooedGas= 1;
	private const int Limit_PlayerHitFX = 1;
	private const int Limit_BoxingStaffGenericImpact=1;
	private const int Limit_BoxingStaffBrainbash=1;
	private const int Limit_BoxingStaffLevel1=1;
	private const int Limit_Killshot=1;
	private const int Limit_Stun=1;
	private const int Limit_BoxingstaffBrainbashRing=1;
	private const int Limit_BoxingstaffBrainbashTrail=1;
	private const int Limit_GakBlasterMuzzleFlash=1;
	private const int Limit_HeatrayMuzzleFlash=1;
	private const int Limit_HeatrayLevelOneImpact=1;
	private const int Limit_HeatrayLevelOneDamage=1;
	private const int Limit_BoxingstaffLevel1Trail=1;
	private const int Limit_SplashGlovesAttack1Trail=1;
	private const int Limit_SplashGlovesHurricaneCone=1;
	private const int Limit_SplashGlovesHurricaneDrips=1;
	private const int Limit_SplashGlovesHutticaneSwipe=1;
	private const int Limit_SplashGlovesDamage1=1;
	private const int Limit_Deflection=1;
	private const int Limit_GakBlasterDamage1=1;
	private const int Limit_GakBlasterImpact=1;
	private const int Limit_GuardianHitOne=1;
	private const int Limit_GuardianHitTwo=1;

	
	public GameObject bs_hit_impact1_fx;
	public GameObject GooedGas;
	public GameObject player_hit_fx;
	public GameObject boxingstaff_generic_impact;
	public GameObject boxingstaff_brainbash; 
	public GameObject boxingstaff_level1;
	public GameObject killShot;
	public GameObject Stun;
	public GameObject boxingstaff_brainbash_ring;
	public GameObject boxingstaff_brainbash_trail;
	public GameObject gak_Blaster_muzzle_flash;
	public GameObject heatray_muzzle_flash;
	public GameObject heatray_level1_impact;
	public GameObject heatray_level1_damage;
	public GameObject boxingstaff_level1_trail;
	public GameObject sg_attack1_trail;
	public GameObject sg_hurricane_cone;
	public GameObject sg_hurricane_drips;
	public GameObject sg_hurricane_swipe;
	public GameObject sg_damage_1;
	public GameObject deflection;
	public GameObject gak_blaster_damage_1;
	public GameObject gak_blaster_impact;
	public GameObject GuardianHit_1;
	public GameObject GuardianHit_2;
	public GameObject gak_blaster_loaf_damage_1;
	public GameObject gak_blaster_loaf_impact;
	public GameObject heatray_firebeam_muzzle_flash;
	public GameObject heatray_firebeam_impact;
	public GameObject heatray_firebeam_damage;
	public GameObject gak_blaster_loaf_muzzle_flash;
	
	/// <summary>
	/// Values start at 1, and GooedGas is 3, with later members counting up from there. The member
	/// order differs from the field order, so only the switch in GetParticlePrefab ties a member to
	/// its field. Zero is not a member and maps to no prefab.
	/// </summary>
	public enum Particles
	{
		//SIMPLE IMPACTS
		bs_hit_impact1_fx = 1,
		player_hit_fx = 2,
		
		GooedGas,
		
		boxingstaff_generic_impact,
		boxingstaff_brainbash,
		boxingstaff_level1,
		killShot,
		boxingstaff_brainbash_ring,
		boxingstaff_brainbash_trail,
		Stun,
		
		gak_Blaster_muzzle_flash,
		
		heatray_muzzle_flash,
		heatray_level1_impact,
		heatray_level1_damage,
		
		boxingstaff_level1_trail,
		
		sg_attack1_trail,
		sg_hurricane_cone,
		sg_hurricane_drips,
		sg_hurricane_swipe,
		sg_damage_1,
		
		deflection,
		
		gak_blaster_damage_1,
		gak_blaster_impact,
		
		GuardianHit_1,
		GuardianHit_2,
		
		gak_blaster_loaf_damage_1,
		gak_blaster_loaf_impact,
		
		heatray_firebeam_muzzle_flash,
		heatray_firebeam_impact,
		heatray_firebeam_damage,
		
		gak_blaster_loaf_muzzle_flash
		
	};
	
	public void PlayParticle(Vector3 pos, Particles type)
	{
		GameObject obj = GetParticlePrefab(type);
		if (obj)
		{
			// The copy keeps the prefab's rotation and is moved to pos in world space.
			GameObject newObj = (GameObject)Instantiate(obj);
			newObj.transform.position=pos ;
		}
	}
	
	public void PlayMeleeHitParticle(GameObject caster, GameObject target, Particles type)
	{
		GameObject obj = GetParticlePrefab(type);
		if (obj)
		{
			
			// Halfway between caster and target: a caster at (0,0,0) and a target at (4,0,2) give
			// (2,0,1). The point is then raised by half the caster collider's height, so a
			// 2-unit-tall collider lifts it to y = 1. The caster must have a collider.
			Vector3 midPoint = (target.transform.position - caster.transform.position) * 0.5f + caster.transform.position;
			midPoint.y += caster.collider.bounds.size.y * 0.5f;
			GameObject newObj = (GameObject)Instantiate(obj);
			newObj.transform.position=midPoint;
		}
	}
		
	public void AttachParticle(GameObject parent, Particles type)
	{
		GameObject obj = GetParticlePrefab(type);
		if (obj)
		{
			GameObject newObj = (GameObject) Instantiate(obj);
			// Positioned before parenting, so the effect starts at the parent's origin and then
			// moves with the parent.
			newObj.transform.position = parent.transform.position ;	
			newObj.transform.parent = parent.transform;
		}
	}
	
	public GameObject InstantiateParticle(Particles type)
	{
		GameObject obj = GetParticlePrefab(type);
		if(obj)
		{
		// The copy keeps the prefab's own position; the caller places it.
		GameObject newObj = (GameObject) Instantiate(obj);
		return newObj;
		}
		return null;
	}
	
	private GameObject GetParticlePrefab(Particles type)
	{
		// Each member returns the field of the same name. An unassigned field, or a value outside
		// the enum, yields null, which every caller treats as "spawn nothing".
		switch (type)
		{
		case Particles.bs_hit_impact1_fx:
			return bs_hit_impact1_fx;
		case Particles.player_hit_fx:
			return player_hit_fx;
		case Particles.GooedGas:
			return GooedGas;
		case Particles.boxingstaff_generic_impact:
			return boxingstaff_generic_impact;
		case Particles.boxingstaff_brainbash:
			return boxingstaff_brainbash;
		case Particles.boxingstaff_level1:
			return boxingstaff_level1;
		case Particles.killShot:
			return killShot;
		case Particles.Stun:
			return Stun;
		case Particles.boxingstaff_brainbash_trail:
			return boxingstaff_brainbash_trail;
		case Particles.boxingstaff_brainbash_ring:
			return boxingstaff_brainbash_ring;
		case Particles.gak_Blaster_muzzle_flash:
			return gak_Blaster_muzzle_flash;
		case Particles.heatray_muzzle_flash:
			return heatray_muzzle_flash;
		case Particles.heatray_level1_impact:
			return heatray_level1_impact;
		case Particles.heatray_level1_damage:
			return heatray_level1_damage;
		case Particles.boxingstaff_level1_trail:
			return boxingstaff_level1_trail;
		case Particles.sg_attack1_trail:
			return sg_attack1_trail;
		case Particles.sg_hurricane_cone:
			return sg_hurricane_cone;
		case Particles.sg_hurricane_drips:
			return sg_hurricane_drips;
		case Particles.sg_hurricane_swipe:
			return sg_hurricane_swipe;
		case Particles.sg_damage_1:
			return sg_damage_1;
		case Particles.deflection:
			return deflection;
		case Particles.gak_blaster_damage_1:
			return gak_blaster_damage_1;
		case Particles.gak_blaster_impact:
			return gak_blaster_impact;
		case Particles.GuardianHit_1:
			return GuardianHit_1;
		case Particles.GuardianHit_2:
			return GuardianHit_2;
		case Particles.gak_blaster_loaf_damage_1:
			return gak_blaster_loaf_damage_1;
		case Particles.gak_blaster_loaf_impact:
			return gak_blaster_loaf_impact;
		case Particles.heatray_firebeam_muzzle_flash:
			return heatray_firebeam_muzzle_flash;
		case Particles.heatray_firebeam_impact:
			return heatray_firebeam_impact;
		case Particles.heatray_firebeam_damage:
			return heatray_firebeam_damage;
		case Particles.gak_blaster_loaf_muzzle_flash:
			return gak_blaster_loaf_muzzle_flash;
		}
		return null;
	}
}
