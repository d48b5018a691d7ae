/*
 * Expands a damaging shock ring outward from where it was placed, hitting each tagged character
 * once as the ring's band passes over it. Activate starts the expansion, a camera shake and a
 * three-second self-destruct. Update then grows Radius and tests every "Friendly" and "Enemy"
 * object except Owner. HitTargets keeps a target from being hit twice.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class TripleStompRingController : ExtendedBehaviour
{
	[HideInInspector]
	public bool					IsActive;
	[HideInInspector]
	public GameObject			Owner;

	public float				Thickness = 3.0f;

	private float				Radius;
	private List<GameObject>	HitTargets;
	
	private void Awake()
	{
		// Retagged so its own searches for "Friendly" and "Enemy" do not return it.
		this.gameObject.tag = "SceneObjects";

		HitTargets = new List<GameObject>();
		CachedTransform = this.transform;
	}
	
	public void Activate()
	{
		IsActive = true;
		StartCoroutine(Die());
		
		KZCamera c = Camera.mainCamera.GetComponent<KZCamera>();
		if(c)
		{
			c.ShakeCamera(1.0f, 0.2f, 0.96f);
		}
	}
	
	private void Update()
	{
		if(IsActive)
		{
			// Grows 9.5 units per second from zero, so it reaches about 28.5 before Die removes
			// it.
			Radius += (Time.deltaTime * 9.5f);
			CheckForHits();
		}
	}
	
	private void OnDrawGizmos()
	{
		if(IsActive)
		{
			float tmp = Radius - Thickness;
			if(tmp > 0.0f)
			{
				Gizmos.DrawWireSphere(gameObject.transform.position, tmp);
			}
			Gizmos.DrawWireSphere(gameObject.transform.position, Radius);
		}
	}
	
	private void CheckForHits()
	{
		GameObject[] objs = GameObject.FindGameObjectsWithTag("Friendly");
		if(objs.Length > 0)
		{
			foreach(GameObject obj in objs)
			{
				if(obj != Owner)
				{
					TestHit(obj);
				}	
			}
		}
		
		objs = GameObject.FindGameObjectsWithTag("Enemy");
		if(objs.Length > 0)
		{
			foreach(GameObject obj in objs)
			{
				if(obj != Owner)
				{
					TestHit(obj);
				}	
			}
		}
	}
	
	private void TestHit(GameObject t)
	{
		if(HitTargets.Contains(t))
		{
			return;
		}
		
		float minRadius = Radius - Thickness;
		float d = Vector3.Distance(CachedTransform.position, t.transform.position);
	
		// Hits only inside the band; after one second with Thickness 3, that is between 6.5 and
		// 9.5 units.
		if(d < Radius && d > minRadius)
		{
			// Targets more than one unit above or below the centre are skipped here. They can
			// still be hit later while the band covers them.
			if(CachedTransform.position.y - 1.0f < t.transform.position.y)
			{
				if(CachedTransform.position.y + 1.0f > t.transform.position.y)
				{
					KZMainCharacter pcc = t.GetComponent<KZMainCharacter>();
					if(pcc)
					{
						pcc.Health -= 3;
						pcc.Knockback(CachedTransform.position, 1.0f);
					}
					
					AIController ai = t.GetComponent<AIController>();
					if(ai)
					{
						// AI targets are knocked down but take no damage here; only player
						// characters lose health.
						ai.Knockdown(1.0f, 9.0f);
					}
					HitTargets.Add(t);
				}
			}
		}
	}
	
	private IEnumerator Die()
	{
		yield return new WaitForSeconds(3.0f);
		if(gameObject)
		{
			GameObject.Destroy(gameObject);
		}
	}
}
