/*
 * Plays a critter's splat death. StartDeath turns off its AI, animation control and state manager
 * and plays the death clip. Update then flings the body backward under gravity through the
 * CharacterController that StartDeath fetched. The first qualifying collision leaves a splat
 * decal, hides the mesh, runs the AI's loot, sound and particles, and destroys the critter.
 */
using UnityEngine;

//This script loads the death animation for critters
//and then 'splats' them up a wall and makes a mess.

public class CritterDeath : ExtendedBehaviour {

	float flyBackSpeed = 0.1f;
	float startTime;
	float gravity = 10;
	float velocity;

	CharacterController controller;
	
	public GameObject splatPrefab;
	public AudioClip SplatSound;
	GameObject spawnedSplat;

	bool hasCollided;
	
	string critterType;
	
	AI_MuckCritter normComponent;
	AI_SpasticMuckCritter spasticComponent;

	//If an animation event is not used, we can use this function
	//to set all the vars appropriately to trigger the critter
	//death.
	
	public void StartDeath() {
		
		normComponent = gameObject.GetComponent<AI_MuckCritter>();
		spasticComponent = gameObject.GetComponent<AI_SpasticMuckCritter>();
		
		controller = GetComponent<CharacterController>();

		// Layer 10 together with StopAll makes the death clip override whatever the animation
		// components were playing.
		animation["death_splat2"].layer=10;
		animation.Play("death_splat2", PlayMode.StopAll);

		if (normComponent) {
			normComponent.enabled = false;
		}
		
		if (spasticComponent) {
			spasticComponent.enabled = false;
		}

		if (gameObject.GetComponent<AnimController>())
		gameObject.GetComponent<AnimController>().enabled = false;
		
		if (gameObject.GetComponent<AnimStateManager>())
		gameObject.GetComponent<AnimStateManager>().enabled = false;

		startTime = Time.time;		
		// Both arguments are ints, so Random.Range excludes 3 and the upward velocity always
		// starts at 2; with gravity 10 it turns downward after 0.2 seconds.
		velocity = Random.Range(2,3);

	}
	
	void Update() {
		Vector3 dir = -transform.forward;
		velocity -= gravity * Time.deltaTime;
		dir.y = velocity;
		controller.Move(dir * flyBackSpeed);
	}

	void OnControllerColliderHit(ControllerColliderHit hit) {
		// Hits on layer 13, any hit after the first, and hits within 0.1 seconds of startTime are
		// ignored.
		if (!hasCollided && enabled && hit.collider.gameObject.layer != 13 && Time.time - startTime > 0.1f) {
			
			//Spawn a little blood splat.
			spawnedSplat = (GameObject)Instantiate(splatPrefab, hit.point, Quaternion.identity);
			spawnedSplat.transform.rotation = Quaternion.FromToRotation(Vector3.up, hit.normal);
			spawnedSplat.transform.Rotate(0, Random.Range(-180, 180), 0);
			Projector p = spawnedSplat.GetComponentInChildren<Projector>();
			// The projector's far plane reaches 50 units past the hit point, so the decal covers
			// the struck surface.
			p.farClipPlane = Vector3.Distance(p.gameObject.transform.position, hit.point) + 50;
			hasCollided = true;

			gameObject.GetComponentInChildren<SkinnedMeshRenderer>().enabled = false;
			
			// HasDied keeps loot, death sound and particles from repeating if the AI has already
			// marked itself dead.
			if (normComponent && !normComponent.HasDied) {
				normComponent.HasDied = true;
				normComponent.DropLoot();	
				
				normComponent.PlayAudioClip(normComponent.A_Death);
				normComponent.ParticleManager.PlayParticle(normComponent.CachedTransform.position, KZ_ParticleManager.Particles.killShot);
			}

			if (spasticComponent && !spasticComponent.HasDied) {
				spasticComponent.HasDied = true;
				spasticComponent.DropLoot();
                spasticComponent.PlayAudioClip(spasticComponent.A_Death);
                spasticComponent.ParticleManager.PlayParticle(spasticComponent.CachedTransform.position, KZ_ParticleManager.Particles.killShot);
			}
			
			KZ_AudioManager.PlaySound(SplatSound, CachedTransform.position);

			Destroy(gameObject);
		}		
	}
}
