using UnityEngine;
using System.Collections;

/// <summary>
/// Thrown projectile: spent by the first tagged hit, or by the Die timer after five seconds,
/// whichever comes first.
/// </summary>
public class DonutTossDonutController : ExtendedBehaviour
{
	// Use this for initialization
	void Awake()
	{
		CachedTransform = transform;
		// Continuous dynamic detection keeps a fast throw from tunnelling through thin colliders
		// between physics steps.
		CachedRigidBody.collisionDetectionMode = CollisionDetectionMode.ContinuousDynamic;
	}
	
	//==========
	// Activate: This object has begun moving
	//==========
	public void Activate(GameObject o)
	{
		// Owner is stored but not read by anything in this class.
		Owner = o;
		
		// Initialize where we are colliding with so we don't start collision from the player
		LastCollision = o;
		
		// Start Dieying in 5 seconds
		StartCoroutine(Die());
		
		// Flies straight until its first collision, which turns gravity back on.
		rigidbody.useGravity = false;
	}
	
	//==========
	// HitTarget: Hit colliding entities
	//==========
	void HitTarget()
	{
		// Search for things to collide with
		int BlockMask = (1 << 9); // KZCharacter
		BlockMask |= (1 << 13); // AI
		// One 2 unit sphere checks both layer 9 and layer 13, so one impact can hit several
		// characters at once.
		Collider[] c = Physics.OverlapSphere(CachedTransform.position, 2f, BlockMask);
		foreach(Collider o in c)
		{
			KZMainCharacter pcc = o.gameObject.GetComponent<KZMainCharacter>();
			if(pcc)
			{
				// Parried?
				if(pcc.IsAttacking() && (pcc.CurrentWeapon == pcc.BoxingStaff || pcc.CurrentWeapon == pcc.SplashGloves))
				{
					// TimesCollided is never read in this class, so this count has no effect on
					// the projectile.
					TimesCollided -= 2;
					rigidbody.AddForceAtPosition(o.gameObject.transform.forward*150f, o.gameObject.transform.position);
					rigidbody.AddForce(new Vector3(0,20,0));
					
					// Play a swing / block effect
					GameObject.FindGameObjectWithTag("ParticleManager").GetComponent<KZ_ParticleManager>().PlayMeleeHitParticle(o.gameObject, this.gameObject, KZ_ParticleManager.Particles.deflection);

					// A parry returns before any damage and before Crumble, so the donut stays
					// alive and is sent back along the parrier's facing.
					return;
				}
				
				// Hurt our target
				pcc.Health -= 3;
				
				// Knockback pushes away from the donut's position, not from the thrower.
				pcc.Knockback(CachedTransform.position, 2f);
			}
			
			//
			// AI
			AIController AI = o.gameObject.GetComponent<AIController>();
			if(AI)
			{
				// Super mega stun if it's an elite
				AI_WelkCommander ais = o.gameObject.GetComponent<AI_WelkCommander>();
				if(ais)
				{
					// AI_WelkCommander gets the heavier Stun; every other AIController gets the
					// lighter Knockdown.
					AI.Stun(5f, 11f);
				}
				// Just ouchies
				else
				{
					AI.Knockdown(1f, 7f);
				}
			}
		}
		
		// Breakables
		c = Physics.OverlapSphere(CachedTransform.position, 2f, 1 << 11);
		foreach(Collider o in c)
		{
			DestructibleObject d = o.gameObject.GetComponent<DestructibleObject>();
			if(d)
			{
				// 100000 damage is meant to break any destructible on the first hit.
				d.ApplyDamage(100000, o.gameObject.transform.position);
			}
		}
		
		// Crumble into pieces
		Crumble();
	}
	
	//==========
	// OnCollisionEnter: Collision Callback
	//==========
	void OnCollisionEnter(Collision c)
	{
		// Did we hit the same thing again?
		if(c.gameObject == LastCollision)
			return;
		// Storing the last object hit keeps resting contact with one object from counting twice;
		// it starts as the thrower, so the launch itself cannot trigger a hit.
		LastCollision = c.gameObject;
		
		// Did we hit an enemy or a player?
		if(c.collider.gameObject.tag == "Enemy" || c.collider.gameObject.tag == "Friendly" || c.collider.gameObject.tag == "DestructibleObject")
		{
			HitTarget();
		}
		
		rigidbody.useGravity = true;
	}
	
	//==========
	// Crumble: fade out and die (fancily)
	//==========
	void Crumble()
	{
		KZ_AudioManager.PlaySound(A_Splat, CachedTransform.position);
		
		// Instantiate an impact type object at our position
		GameObject o = (GameObject)Instantiate(ImpactPrefab);
		o.transform.position = CachedTransform.position;
		
		// Destroy ourselves
		Destroy(gameObject);
	}
	
	//==========
	// Die: self destruct
	//==========
	IEnumerator Die() {
		yield return new WaitForSeconds(5);
		// Crumble may already have destroyed the object; the check stops a second Crumble.
		if(gameObject)
			Crumble();
	}
	
	// Privates
	private int TimesCollided = 0;
	
	// Problem saw AIs colliding repeatedly with the thing
	private GameObject LastCollision = null;
	
	// Publics
	[HideInInspector]
	public GameObject Owner = null;
	
	public GameObject ImpactPrefab;
	
	public AudioClip A_Splat;
}
