using UnityEngine;

// Note!  The "force" from the particle animator component will not have the same impact as it would with say a rigidbody when
// using it with the gravity force.  This is because it is multiplied by the force field.  This is by design as opposed to being
// a bug but i don't talk about these kids of things.

// You will need a particle emitter attached that is emit = false and "one shot" or "autodestruct" depending on version...
public class KZ_ParticleGravity : ExtendedBehaviour {
	public Vector3 gravity;
	
	// particle array
	Particle[] particleArray;
	// animator
	ParticleAnimator myAnimator;
	
	private void Start() {
		myAnimator = GetComponent<ParticleAnimator>();
	}
	
	/// <summary>
	/// Gravity and the animator's force are added to velocity every frame, so their effect scales
	/// with frame rate.
	/// </summary>
	private void Update(){
		// get all particles in animation
		particleArray = particleEmitter.particles;
		
		// go through particles
		for (int i=0;i < particleArray.Length; i++){	
			// add velocity and force to particles
			particleArray[i].velocity += gravity;
			// Requires a ParticleAnimator on the same object; Start leaves myAnimator null
			// otherwise.
			particleArray[i].velocity += myAnimator.force;
			
		}
		// update particles
		particleEmitter.particles = particleArray;
		
	}
}
