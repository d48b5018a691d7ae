/*
 * Makes a crate a thrown hazard. Damaged pushes it away from the impact and arms it. Its next
 * collision with an enemy or a DestructibleObject-tagged object hurts that object and breaks the
 * crate. Breaking drops a red crystal before demolition.
 */
using UnityEngine;

public class Crate : DestructibleObject {

	public int damage = 2;
	public GameObject[] destructionParticleEffects;
	private bool destroyOnImpact;
	private Vector3 lastPos;

	void FixedUpdate()
	{
		// Recorded every physics step, so OnCollisionEnter can estimate speed from the distance
		// moved since the last step.
		lastPos = transform.position;
		if(applyGravity)
		{
			foreach(Transform part in transform)
			{
				Rigidbody forceBody = part.GetComponent<Rigidbody>();
				if(forceBody != null)
				{
					forceBody.AddForce(Vector3.down * (progressiveForce + 50) * Time.deltaTime);
				}
			}
			// While applyGravity is set, each child rigidbody is pulled down by a force that grows
			// by 70 every step. The pull on the pieces therefore strengthens the longer they fall.
			progressiveForce += 70;
		}
	}
	
	public override void Break(Vector3 impactPos)
	{
		DropRedCrystal();
		DemolishObject(impactPos);
	}

	public override void Damaged (Vector3 impactPos, int damageDone, int currentHitPoints)
	{
		lastPos = new Vector3(0,0,0);
		Vector3 dir = impactPos - transform.position;
		dir.Normalize();
		
		Rigidbody rb = gameObject.GetComponent<Rigidbody>();
		
		if(rb != null)
		{
			// The push points away from the impact point with a force of 750. destroyOnImpact arms
			// the crate for its next collision that matches the tag test.
			rb.AddForce(-dir * 750);
		}
		destroyOnImpact = true;
		
	}
	
	void OnCollisionEnter(Collision c)
	{
		if(destroyOnImpact)
		{
			if (c.gameObject.tag == "Enemy" || c.gameObject.tag == "DestructibleObject")
			{
				foreach (GameObject part in destructionParticleEffects)
				{
					GameObject.Instantiate(part, this.transform.position, Quaternion.identity);
				}
				destroyOnImpact = false;

				// Speed is the distance since the last physics step divided by the frame time, and
				// knockback is a tenth of it, capped at 2. Moving 0.3 units in 0.02 seconds gives
				// 15, so the knockback is 1.5.
				float crateSpeed = Vector3.Distance(transform.position, lastPos) / Time.deltaTime;
				float knockbackMagnitude = crateSpeed * 0.1f;
				if(knockbackMagnitude > 2.0f)
					knockbackMagnitude = 2.0f;
				
				AIController Enemy = c.gameObject.GetComponent<AIController>();
				if (Enemy)
				{
					AI_GeneralMuckington muck = c.gameObject.GetComponent<AI_GeneralMuckington>();
					AI_WelkCommander welkCommander = c.gameObject.GetComponent<AI_WelkCommander>();
					// Targets with AI_GeneralMuckington or AI_WelkCommander are pushed back. Other
					// enemies are knocked down.
					if(muck == null && welkCommander == null)
					{
						Enemy.Knockdown(1, 7);
					}
					else
					{
						Enemy.Knockback(this.transform.position, knockbackMagnitude, 11);
					}

					Enemy.ApplyDamage(damage, this.gameObject);

				}
				
				KZMainCharacter ernie = c.gameObject.GetComponent<KZMainCharacter>();
				if (ernie)
				{
					ernie.Health -= damage;
					ernie.Knockback(this.transform.position, knockbackMagnitude);
				}
				// Untagging the crate and setting isBroken mean it no longer matches the
				// DestructibleObject tag when other crates hit it.
				Break(c.gameObject.transform.position);
				gameObject.tag = "Untagged";
				isBroken = true;
			}
		}
	}

	
	void DropRedCrystal()
	{
		Vector3 dir = Random.onUnitSphere;
		
		if(dir.y < 0.0f)
			dir.y = -dir.y;
		
		Vector3 pickupPos = CachedTransform.TransformPoint(Vector3.up * 0.1f) + dir * 0.5f;
		GameObject redCrystal = PickupManager.GetPickup(Pickup.PickupType.RedCrystal, pickupPos).gameObject;
		
		if(redCrystal != null)
		{
			Rigidbody rbody = redCrystal.GetComponent<Rigidbody>();
			if(rbody == null)
				rbody = redCrystal.AddComponent<Rigidbody>();
			
			// An upward force of 100 to 300, plus a random sideways part of up to 100 each way,
			// scatters the crystal.
			rbody.AddForce(new Vector3(Random.Range(-100f, 100.1f), Random.Range(100f, 300.1f), Random.Range(-100f, 100.1f)));
			rbody.angularVelocity = new Vector3(Random.Range(0, 360), Random.Range(0, 360), Random.Range(0, 360));
		}
	}
}
