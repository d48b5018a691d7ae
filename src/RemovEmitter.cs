/*
 * After DestroyTime seconds, removes any KZ_ParticleEmitter component and stops the legacy
 * ParticleEmitter emitting, leaving the game object and existing particles in place.
 */
using UnityEngine;
using System.Collections;

public class RemovEmitter : MonoBehaviour
{
	public float DestroyTime = 0;

	void Start()
	{
		KZ_ParticleEmitter pEmiter = this.gameObject.GetComponent<KZ_ParticleEmitter>();

		if(pEmiter != null)
		{
			Destroy(pEmiter, DestroyTime);
		}

		StartCoroutine(WaitForSeconds(DestroyTime));
	}

	IEnumerator WaitForSeconds(float s)
	{
		yield return new WaitForSeconds(s);

		ParticleEmitter pEmiter = this.gameObject.GetComponent<ParticleEmitter>();

		if(pEmiter != null)
		{
			pEmiter.emit = false;
		}
	}
}
