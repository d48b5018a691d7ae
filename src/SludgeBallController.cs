/*
 * A projectile that is launched toward TargetVector and destroys itself after 2 seconds or on its
 * first contact with any collider other than its owner. When the collider has a hostile tag
 * different from Owner's, the impact first damages and slows everything in a 2-unit sphere on
 * layers 9 and 13 that does not share Owner's tag. Target is never read here.
 */
using UnityEngine;

public class SludgeBallController : ExtendedBehaviour
{
	/// <summary>
	/// Owner's tag decides who counts as hostile. When Owner is missing or destroyed, any contact
	/// ends the ball with no damage.
	/// </summary>
	[HideInInspector] public GameObject Target;
	[HideInInspector] public GameObject Owner;
	[HideInInspector] public Vector3 TargetVector;
	
	public GameObject ImpactPrefab;
	public AudioClip A_Impact;
	
	public float Speed = 20.0f;
	public int Damage = 2;
	
	private float KillTimer;
	private bool Active = false;
	
	private void Awake()
	{
		CachedTransform = transform;
	}
	
	public void Activate()
	{
		Active = true;
		KillTimer = Time.time;
		// The direction points from the target back to the ball, and the -100 factor reverses it,
		// so the force pushes toward TargetVector with a size of Speed times 100.
		Vector3 dir = CachedTransform.position - TargetVector;
		dir.Normalize();
		rigidbody.isKinematic = false;
		rigidbody.useGravity = false;
		rigidbody.AddForce(dir * Speed * -100.0f);
	}
	
	private void Update()
	{	
		if(Active)
		{
			// Lifetime is measured from Activate, and an inactive ball never expires.
			if( Time.time - KillTimer > 2.0f )
			{
				Destroy(gameObject);
			}
		}
	}
	
	private void HitTarget()
	{
		int layerMask = 1 << 9;
		layerMask |= 1 << 13;
		Collider[] hitColliders = Physics.OverlapSphere(CachedTransform.position, 2.0f, layerMask);
		
		foreach( Collider col in hitColliders )
		{
			// Same-tag colliders are skipped. The caller has already checked that Owner exists.
			if( col.gameObject.tag != Owner.tag )
			{
				KZMainCharacter pcc = col.gameObject.GetComponent<KZMainCharacter>();
				if( pcc != null )
				{
					StatusEffect_Gooed gooed = col.gameObject.GetComponent<StatusEffect_Gooed>();
					if( gooed == null )
					{
						gooed = col.gameObject.AddComponent<StatusEffect_Gooed>();
					}
					
					// An existing slow is refreshed rather than stacked, which restarts its
					// 3-second timer.
					gooed.KillTimer = Time.time;
					pcc.Health -= Damage;
				}
				
				AIController ai = col.gameObject.GetComponent<AIController>();
				if( ai != null )
				{
					StatusEffect_Gooed gooed = col.gameObject.GetComponent<StatusEffect_Gooed>();
					if( gooed == null )
					{
						gooed = col.gameObject.AddComponent<StatusEffect_Gooed>();
					}
					
					gooed.KillTimer = Time.time;
					ai.ApplyDamage(Damage, Owner);
				}
			}
		}
	}
	
	private void OnTriggerEnter(Collider c)
	{
		if(Active)
		{
			if(Owner)
			{
				if(c.gameObject != Owner)
				{
					if( c.gameObject.tag != Owner.tag )
					{
						if( c.gameObject.tag == "Enemy"
						 || c.gameObject.tag == "Friendly"
						 || c.gameObject.tag == "DestructibleObject" )
						{
							HitTarget();
						}
					}
					
					// Impact runs for any non-owner contact, hostile or not.
					Impact();
				}
			}
			else
			{
				Impact();
			}
		}
	}
	
	private void Impact()
	{
		KZ_AudioManager.PlaySound( A_Impact, CachedTransform.position );

		GameObject o = (GameObject)Instantiate( ImpactPrefab );
		o.transform.position = CachedTransform.position;
		
		Destroy(gameObject);
	}
}
