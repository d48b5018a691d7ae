/*
 * Moves a thrown muck ball toward an aim point once released and deals splash damage when it
 * touches something that does not share its owner's tag. The thrower sets Owner, Target,
 * TargetVector, Damage and Speed while holding the ball, then calls Activate. Activate starts
 * physics and a two-second lifetime that Update checks. While active, a trigger either pops the
 * ball, damaging what is within one unit, or destroys it with an impact effect.
 */
using UnityEngine;

public class MuckBallController : ExtendedBehaviour 
{
	[HideInInspector]
	public GameObject 		Target;
	[HideInInspector]
	public GameObject 		Owner;
	[HideInInspector]
	public Vector3 			TargetVector;

	public GameObject		ImpactPrefab;
	public AudioClip		A_Splat;

	public float 			Speed				= 20.0f;
	public int 				Damage 				= 2;
	
	private float 			KillTimer 			= 0.0f;
	private bool 			Active 				= false;
	
	private void Awake()
	{
		CachedTransform = this.transform;
	}

	public void Activate()
	{
		Active 		= true;
		KillTimer 	= Time.time;
		
		// dir points from the aim point to the ball, so the negative scale pushes the ball toward
		// the aim. A ball at the origin aimed at (10,0,0) with Speed 20 gets a force of
		// (2000,0,0).
		Vector3 	dir 		= CachedTransform.position - TargetVector;
		
		dir.Normalize();
		rigidbody.isKinematic 	= false;
		rigidbody.useGravity 	= false;
		
		rigidbody.AddForce(dir * Speed * -100.0f);
	}

	private void Update()
	{
		if(Active)
		{
			if(Time.time - KillTimer > 2.0f)
			{
				Destroy(this.gameObject);
			}
		}
	}
	
	private void Pop()
	{
		bool hitTarget = false;

		int layerMask = 512;
		layerMask |= 8192;
		
		// Combines two layers; anything inside the one-unit sphere whose tag differs from the
		// owner's is damaged.
		Collider[] colliders = Physics.OverlapSphere(CachedTransform.position, 1.0f, layerMask);
		foreach(Collider c in colliders)
		{
			if(c.gameObject.tag != Owner.tag)
			{
				KZMainCharacter pcc = c.gameObject.GetComponent<KZMainCharacter>();
				if(pcc)
				{
					pcc.Health -= Damage;
				}
				
				AIController ai = c.gameObject.GetComponent<AIController>();
				if(ai)
				{
					ai.ApplyDamage(Damage, Owner);
					ai.Knockdown(1.0f, 1.0f);
				}
				hitTarget = true;
			}
		}
		 
		// Destructibles on a separate layer take damage large enough to break them.
		colliders = Physics.OverlapSphere(CachedTransform.position, 1.0f, 2048);
		foreach(Collider c in colliders)
		{
			if(c.gameObject.tag != Owner.tag)
			{
				DestructibleObject go = c.gameObject.GetComponent<DestructibleObject>();
				if(go)
				{
					go.ApplyDamage(100000, c.gameObject.transform.position);
				}
				hitTarget = true;
			}
		}
			
		// If nothing was hit, the ball keeps flying.
		if(hitTarget)
		{
			Impact();
		}
	}
	
	private void OnTriggerEnter(Collider c)
	{
		if(Active)
		{
			if(Owner != null)
			{
				if(c.gameObject.tag != Owner.tag)
				{
					Pop();
				}			
			}
			else
			{
				Impact();
			}
			
			// Plays on every trigger while active, including colliders that share the owner's tag.
			KZ_AudioManager.PlaySound(A_Splat, CachedTransform.position);
		}	
	}
	
	private void Impact()
	{
		GameObject go = (GameObject)Instantiate(ImpactPrefab);
		go.transform.position = CachedTransform.position;
		Destroy(this.gameObject); 
	}
}
