/*
 * Arranges a fixed set of legacy particles into a rotating spiral that runs from this transform to
 * firebeamTarget, then lets the particles die out after about four seconds. StartIt must run
 * first: it emits 100 particles once and precomputes the spiral constants. Update does nothing
 * while firebeamTarget is zero and otherwise repositions every particle each frame. KillMe ends
 * the beam early.
 */
using UnityEngine;

public class HeatrayParticles : ExtendedBehaviour
{
	public Vector3 firebeamTarget = Vector3.zero;

	private float dots = 100;
	private float scale = 3.3f;
	private float rotations = 10;
	private float speed = 0.5f;
	private float angle;
	private float angleStep;
	private float scalarX, scalarY;
	private float radius;
	private float halfDots;
	private float doubleDots;
	private float clock;
	private float spacing;
	
	private Particle[] particles;

	// Use this for initialization
	public void StartIt() 
	{
		clock = Time.time;
		this.particleEmitter.emit = false;
		
		this.particleEmitter.Emit((int)dots);
		particles = this.particleEmitter.particles;
		spacing = 1f / dots;
		
		// 360 * 10 / 100 = 36 degrees per particle, converted to radians, so the 100 particles
		// make 10 full turns along the beam.
		angle = rotations * 360f / dots;
		angle *= 0.017453292f;
		
		radius = scale * 0.1f;
		
		halfDots = dots * 0.5f;
	}
	
	// Update is called once per frame
	void Update ()
	{	
		if(firebeamTarget == Vector3.zero) return;
		
		for(var i = 0; i < particles.Length; i++)
		{
			this.transform.LookAt(firebeamTarget);
			
			Vector3 point = Vector3.Lerp(this.transform.position, firebeamTarget, spacing * i);
			Vector3 v = new Vector3(Mathf.Cos(angle * i + angleStep), Mathf.Sin(angle * i + angleStep), 0f);
			
			// The spiral radius grows linearly to its full value at the middle particle and then
			// shrinks back. For example, i = 0 gets none, while i = 25 and i = 75 both get half.
			if (i <= halfDots)
			{
				v.x *= i / halfDots;
				v.y *= i / halfDots;
			}
			if (i > halfDots)
			{
				v.x *= 2f - i / halfDots;
				v.y *= 2f - i / halfDots;
			}
			
			point += this.transform.right * v.x * radius;
			point += this.transform.up * v.y * radius;
        	
			particles[i].position = point;
		}
	
		angleStep += -speed;
		
		// -angle * rotations is about -2π, so once the phase has turned a full circle it is
		// wrapped back into one turn.
		if(angleStep <= -angle * rotations)
		{
			angleStep %= Mathf.PI * 2;
		}
        		
		this.particleEmitter.particles = particles;
		
		for(var i = 0; i < particles.Length; i++)
		{
			// Particles die in a stagger, index 0 after 4 s and index 99 after about 4.2 s, so the
			// beam fades from this end toward the target.
			if (Time.time - clock > 4 + (i * 0.002f))
			{
				particles[i].energy = 0;
			}
		}
		
		
        this.particleEmitter.particles = particles;
	}
	
	public void KillMe()
	{
		clock = Time.time - 4;
		
		// clock was set four seconds back, as if the beam had run its time, so every particle
		// dies in this call and Update keeps them dead.
		for(var i = 0; i < particles.Length; i++)
		{
			if (Time.time - clock > (i * 0.001f))
			{
				particles[i].energy = 0;
			}
		}
		
		this.particleEmitter.particles = particles;
	}
}
