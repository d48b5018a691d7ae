/*
 * Runs a thrown grenade. Activate, which the boss calls after setting Owner, makes the rigidbody
 * physics-driven and pushes it along the owner's facing; after that the grenade swells each frame
 * and bursts 3 seconds later. The burst damages nearby characters and AIs, destroys destructible
 * objects in range and spawns three critters around it. Each critter is added to the owning boss's
 * SpawnedCritters list, which holds back the next grenade throw until they are gone.
 */
using System;
using UnityEngine;

public class MuckCritterGrenadeController : ExtendedBehaviour
{
	[HideInInspector]
	public GameObject Owner;

	[HideInInspector]
	public Vector3 TargetVector;

	public GameObject MuckCritterPrefab;

	public GameObject SpasticCritterPrefab;

	public GameObject ExplosionEffect;

	private float KillTimer;

	/// <summary>
	/// This force is applied once in Activate, so the resulting speed also depends on the
	/// rigidbody's mass.
	/// </summary>
	private float Speed = 7000f;

	public int Damage = 4;

	private bool Active;

	private void Awake()
	{
		CachedTransform = base.transform;
	}

	public void Activate()
	{
		Active = true;
		// KillTimer starts the 3-second fuse checked in Update.
		KillTimer = Time.time;
		base.rigidbody.isKinematic = false;
		base.rigidbody.AddForce(Owner.transform.forward * Speed);
	}

	private void Update()
	{
		if (Active)
		{
			if (Time.time - KillTimer > 3f)
			{
				Pop();
			}
			else
			{
				// The grenade grows by 0.003 per axis each frame, so its final size depends on
				// frame rate: about 0.54 larger after 3 s at 60 frames per second.
				CachedTransform.localScale += new Vector3(0.003f, 0.003f, 0.003f);
			}
		}
	}

	private void Pop()
	{
		int mask = 512;
		mask |= 8192;
		Collider[] hits = Physics.OverlapSphere(position: CachedTransform.position, radius: 4f, layerMask: mask);
		foreach (Collider hit in hits)
		{
			// Only objects tagged differently from the owner are hit; with the owner gone, all are.
			if (!Owner || hit.gameObject.tag != Owner.tag)
			{
				KZMainCharacter character = hit.gameObject.GetComponent<KZMainCharacter>();
				if (character)
				{
					character.Health -= Damage;
					character.Pushback(CachedTransform.position, 1f);
				}
				AIController ai = hit.gameObject.GetComponent<AIController>();
				if (ai)
				{
					ai.ApplyDamage(Damage, Owner);
				}
			}
		}
		// Destructible objects are hit regardless of their tag.
		hits = Physics.OverlapSphere(position: CachedTransform.position, radius: 4f, layerMask: 2048);
		foreach (Collider hit in hits)
		{
			DestructibleObject destructible = hit.gameObject.GetComponent<DestructibleObject>();
			if (destructible)
			{
				destructible.ApplyDamage(100000, hit.gameObject.transform.position);
			}
		}
		// Critters spawn up to one unit ahead of, behind and to the left of the grenade, with
		// height dropped from each offset.
		Vector3 pos = CachedTransform.forward;
		pos.y = 0f;
		AddCritter(pos);
		AddCritter(-pos);
		pos = CachedTransform.right;
		pos.y = 0f;
		AddCritter(-pos);
		if (ExplosionEffect != null)
		{
			UnityEngine.Object.Instantiate(ExplosionEffect, CachedTransform.position, Quaternion.identity);
		}
		UnityEngine.Object.Destroy(base.gameObject);
	}

	private void AddCritter(Vector3 pos)
	{
		// Critters spawn only while the owner exists and is the boss, so every one is tracked in
		// its list.
		if (Owner)
		{
			AI_GeneralMuckington boss = Owner.GetComponent<AI_GeneralMuckington>();
			if (boss)
			{
				GameObject critter = (GameObject)UnityEngine.Object.Instantiate(MuckCritterPrefab);
				AI_MuckCritter critterAI = critter.GetComponent<AI_MuckCritter>();
				if (critterAI)
				{
					critterAI.RedCrystalDropCount = 0;
					critterAI.AggroRange = 1000f;
					critterAI.CachedTransform.position = CachedTransform.position + pos;
				}
				else
				{
					critter.transform.position = CachedTransform.position + pos;
				}
				boss.SpawnedCritters.Add(critter);
			}
		}
	}

	/// <summary>
	/// Same steps as AddCritter, but using SpasticCritterPrefab and AI_SpasticMuckCritter.
	/// </summary>
	private void AddSpasticCritter(Vector3 pos)
	{
		if (Owner)
		{
			AI_GeneralMuckington boss = Owner.GetComponent<AI_GeneralMuckington>();
			if (boss)
			{
				GameObject critter = (GameObject)UnityEngine.Object.Instantiate(SpasticCritterPrefab);
				AI_SpasticMuckCritter critterAI = critter.GetComponent<AI_SpasticMuckCritter>();
				if (critterAI)
				{
					critterAI.RedCrystalDropCount = 0;
					critterAI.AggroRange = 1000f;
					critterAI.CachedTransform.position = CachedTransform.position + pos;
				}
				else
				{
					critter.transform.position = CachedTransform.position + pos;
				}
				boss.SpawnedCritters.Add(critter);
			}
		}
	}
}
