/*
 * Fire hydrant destructible. Damage plays a hit animation. Breaking plays the explode animation,
 * after the hit clip if the hydrant had not been hit before, then spawns a water stream and a
 * water model under the hydrant. If Awake found a sewer spawner for SewerNumber, breaking halts
 * that spawner and, once the water model's clip ends, puts sewer water under the spawner's source
 * object. Every break also reports a defeated hydrant to Sector5.
 */
using UnityEngine;
using System.Collections;

public class FireHydrant : DestructibleObject
{
	
	public GameObject WaterStream;	
	public GameObject WaterSplash;
	public GameObject WaterModel;
	public GameObject SewerWater;
	public int SewerNumber;
	
	[HideInInspector] public Vector3 SplashPosition;
	
	private bool hit = false;
	
	GameObject Watertube;
	GameObject Splash;
	
	SpawnFactory SewerSpawner;
	
	GameObject Tubewater;
	AudioSource BreakingSound;
	
	public override void Break(Vector3 impactPos)
	{
		// The looping break sound is kept so OnDisable can destroy it; the base class skips its
		// own break sound for hydrants.
		BreakingSound = KZ_AudioManager.PlaySound(breakSound, CachedTransform.position, true);

		if (SewerSpawner != null)
		{
			SewerSpawner.HaltSpawning = true;
		}
		
		// If the first damage already breaks the hydrant, the hit clip plays in full before
		// explode starts.
		if(!hit)
		{
			animation.Play ("hit");
			hit = true;
			StartCoroutine(PlayExplode(animation.GetClip("hit").length));
		}
		else
		{
			animation.Play("explode");
			StartCoroutine(ActivateWaterStream(0.2f));
		}
		Sector5.AddHydrantDefeated();
	}
	
	public override void Damaged(Vector3 impactPos, int damageDone, int currentHitPoints)
	{
		if(!hit)
		{
			animation.Play ("hit");
			hit = true;
		}	
	}
	
	IEnumerator	RemoveSound()
	{
		yield return new WaitForSeconds(10f);
		KZ_AudioManager.RequeueAudioSource(BreakingSound);
	}
	
	IEnumerator	PlayExplode(float length)
	{
		yield return new WaitForSeconds(length);
		animation.Play("explode");
		StartCoroutine(ActivateWaterStream(0.2f));
		
	}
	
	IEnumerator	PlayWaterRise()
	{
		// The sewer water appears only after the tube model's "Take 001" clip length has passed.
		yield return new WaitForSeconds(Watertube.animation.GetClip("Take 001").length);
		
		Tubewater = Instantiate( SewerWater ) as GameObject;
		Tubewater.transform.parent = SewerSpawner.spawnSourceObject;
		Tubewater.transform.localPosition = new Vector3( 0, 0, 0 );
	}
		
	
	IEnumerator	ActivateWaterStream(float length)
	{
		yield return new WaitForSeconds(length);
		// The splash point lies 5 units ahead of the hydrant; ActivateWaterSplash places the
		// splash there.
		SplashPosition = CachedTransform.position + CachedTransform.forward * 5;
		
		GameObject Stream = Instantiate( WaterStream ) as GameObject;
		Stream.transform.parent = CachedTransform;
		Stream.transform.localPosition = new Vector3( 0, 0.7f, 0.25f );
		Stream.transform.localEulerAngles = new Vector3( 0, 9f, 0 );

		Watertube = Instantiate( WaterModel ) as GameObject;
		Watertube.transform.parent = CachedTransform;
		Watertube.transform.localPosition = new Vector3( -0.02636f, 0.01221f, 0.00651f );
		Watertube.transform.localEulerAngles = new Vector3( 0, 8.8529f, 0 );
		
		
		if( SewerSpawner != null )
		{
			StartCoroutine( PlayWaterRise() );
		}
	}
	
	IEnumerator	ActivateWaterSplash(float length)
	{
		yield return new WaitForSeconds(length);
		Splash = Instantiate( WaterSplash ) as GameObject;
		Splash.transform.position = SplashPosition;
		Splash.transform.parent = CachedTransform;
	}
	
	void Awake()
	{
		// Awake runs before any damage, so SewerSpawner is set, or null, before Break reads it.
		SewerSpawner = Game.sector5.GetSewerSpawner(SewerNumber);
	}
	
	void OnDisable()
	{
		// Disabling the hydrant removes its looping sound and any sewer water it created.
		Destroy(BreakingSound);
		Destroy(Tubewater);
	}
}
