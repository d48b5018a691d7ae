using UnityEngine;

/*  This particle shooter spins out particles into a firebeam in the direction of a designated target. Designed for the shooter:) */
// Requires a particle emitter component attached to the gameObject that "owns this script."
public class KZ_Particle_Shooter : ExtendedBehaviour
{

	// "DEPENDENCIES"

	// This transform is the spell target for KZ_Spell_Manager.
	// Particle manager will make this spell shoot out in the direction of its spell target.
	public Transform firebeamTarget;


	// Variables

	private float angle; // angle at which particles fans out
	private float angleStep; // incremental increases on angle
	private float scalarX; // particle position controls after "spin" transformation
	private float scalarY; // particle position controls after "spin" transformation
	private float radius; // "radius" of a single circular frame within the firebeam
	private float halfDots; // particles closest to owner (weird equation = sine)
	private float doubleDots; // particles closest to target (weird equation = sine)
	private float timer; // Time of particle creation
	private float clock; // Timer
	private float spacing; // amount of units between successive particles
	
	// Particle array
	private Particle[] particles;
	
	// Inspector variables
	public float dots = 100;  // How many "holders" will we have, aka particle amount.
	public float scale = 1;  // Size control
	public float rotations = 10.0f; // how many rotations that the "spin" will have over its duration
	public float speed = 0.5f;  // how fast the "spin" will be
	public float burst = 4; // Particle lifeline duration, in seconds, LESS THAN 1 seconds glitches the shit OUT
	
		
	private void Awake(){
		timer = Time.time;
	}

	/// <summary>
	/// Emits all particles once, then positions them by hand every frame.
	/// </summary>
	private void Start() {
		
		particleEmitter.emit = false;
		particleEmitter.Emit((int)dots);
		particles = particleEmitter.particles;

		particleEmitter.minEnergy = burst;
		particleEmitter.maxEnergy = burst;

		spacing = 1f/dots;
		// Angle per particle, e.g. 10 rotations over 100 dots gives 36 degrees, converted to
		// radians.
		angle = rotations * 360/(dots);
		angle *= Mathf.Deg2Rad;
		radius = scale * 0.1f;
		halfDots = dots * 0.5f;
	}
	
	private void Update() {
		
		/* For all particles */
		for ( int i=0; i < particles.Length; i++ ) {

			// Face target
			transform.LookAt(firebeamTarget);
			
			// Keeps track of new position.
			Vector3 position = Vector3.Lerp(transform.position, firebeamTarget.position, spacing * i);
			
			// Keeps track of new spin rotations.
			Vector3 spin = new Vector3(Mathf.Cos(angle * i + angleStep), Mathf.Sin (angle * i + angleStep), 0);
			
			// "Local to world space." Uses transform.right/up to do the translation.
			// This allows "spin" to be rotated with a radius of "radius."
			if ( i <= halfDots ) { // Spin Position control
				// The spin radius grows from zero at the owner to full at the middle particle and
				// shrinks back to zero at the target, e.g. i 25 of 100 gives half the radius.
				spin.x *= i/halfDots;
				spin.y *= i/halfDots;
			} 
			if ( i > halfDots ) { // Spin Position control
				spin.x *= 2 - i/halfDots;
				spin.y *= 2 - i/halfDots;
			}
			position += transform.right * spin.x * radius; // Transform local to world
			position += transform.up * spin.y * radius; // Transform local to world
			
			// Apply to particles.
			particles[i].position = position;
			
		}
		
		// Note: angleStep is a changing coefficient in actual code and needs to be in sync with the particle update cycle.
		
		angleStep -= speed;
		
		// angleStep falls by speed every frame and wraps by whole turns so the cosine and sine
		// inputs stay bounded and the spin goes on without a jump.
		if ( angleStep <= -angle * rotations ) {
			angleStep %= Mathf.PI * 2;
		}
		
		/* For all particles */
		for ( int i=0; i < particles.Length; i++ ) {
			// remove particles when they reach their lifeline.
			if ((Time.time - timer) > burst + i*0.001f) {
 				// Each particle's death is offset by 1 ms per index so the beam disappears from
 				// owner to target.
 				particles[i].energy = 0;
			}
		}
		
		// Update particles in the system.
		// Time.timeScale to optimize performance when game is paused.
		if ( Time.timeScale > 0.1 ) {
			// Writing back is skipped when time is nearly stopped, such as when paused.
			particleEmitter.particles = particles; 
		}
		
	}
	
}
