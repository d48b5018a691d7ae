/*
 * A ground shockwave that grows outward after Activate and destroys itself 3 seconds later. Each
 * frame it widens by 12 units per second and tests every Friendly- and Enemy-tagged object other
 * than Owner. A hit needs the object to lie inside the band between Radius minus Thickness and
 * Radius, and within 1 unit of the ring's height. HitTargets records each object hit, so a target
 * is hit at most once per ring.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ButtBounceRing : ExtendedBehaviour
{
	[HideInInspector] public bool IsActive;
	[HideInInspector] public GameObject Owner;
	
	private float Radius;
	public float Thickness = 3.0f;
	
	private List<GameObject> HitTargets;
	
	private void Awake()
	{
		// Tagging itself "SceneObjects" keeps the ring out of its own Friendly and Enemy searches.
		gameObject.tag = "SceneObjects";
		HitTargets = new List<GameObject>();	
		CachedTransform = transform;
	}
	
	public void Activate()
	{
		IsActive = true;
		StartCoroutine( Die() );
		
		KZCamera CameraController = Camera.mainCamera.GetComponent<KZCamera>();
		if( CameraController != null )
		{
			// Activation also shakes the main camera when it has a KZCamera.
			CameraController.ShakeCamera(1.0f, 0.2f, 0.96f );
		}
	}
	
	private void Update()
	{
		if(IsActive)
		{
			// Example: after 0.5 seconds the radius is 6 and the band with the default thickness
			// spans 3 to 6. At the 3-second lifetime it reaches about 36.
			Radius += 12.0f * Time.deltaTime;
			CheckForHits();	
		}
	}
	
	private void OnDrawGizmos()
	{
	
		if(IsActive)
		{
			float RadiusInteria = Radius - Thickness;
			
			if( RadiusInteria > 0 )
			{
				Gizmos.DrawWireSphere(gameObject.transform.position, RadiusInteria);
			}
			
			Gizmos.DrawWireSphere(gameObject.transform.position, Radius);
		}
	}
	
	private void CheckForHits()
	{
		GameObject[] Targets = GameObject.FindGameObjectsWithTag("Friendly");
		if( Targets.Length > 0 )
		{
			foreach( GameObject t in Targets )
			{
				if( t != Owner )
				{
					TestHit( t );
				}
			}
		}
		
		Targets = GameObject.FindGameObjectsWithTag("Enemy");
		if( Targets.Length > 0 )
		{
			foreach( GameObject t in Targets )
			{
				if( t != Owner )
				{
					TestHit( t );
				}
			}
		}
	}
	
	private void TestHit( GameObject t )
	{
		if( HitTargets.Contains( t ) )
		{
			return;	
		}
		
		float RadiusInteria = Radius - Thickness;
		float d = Vector3.Distance( CachedTransform.position, t.transform.position );
		// While Radius is below Thickness the inner edge is negative, so anything closer than
		// Radius is inside the band.
		if( d < Radius && d > RadiusInteria )
		{
			if( (CachedTransform.position.y - 1.0f) < t.transform.position.y )
			{
				if( (CachedTransform.position.y + 1.0f) > t.transform.position.y )
				{
					KZMainCharacter pcc = t.GetComponent<KZMainCharacter>();
					if( pcc != null )
					{
						// Players lose 3 health and are knocked back. AI targets are only knocked
						// down here, with no damage.
						pcc.Health -= 3;
						pcc.Knockback(CachedTransform.position, 1.0f );
					}
					
					AIController ai = t.GetComponent<AIController>();
					if( ai != null )
					{
						ai.Knockdown(1.0f, 9.0f);
					}
					
					HitTargets.Add( t );
				}
			}
		}
	}
	
	private IEnumerator Die()
	{
		yield return new WaitForSeconds(3.0f);
		// The object may already be gone when the wait ends.
		if( gameObject )
		{
			Destroy (gameObject );
		}
	}
}
