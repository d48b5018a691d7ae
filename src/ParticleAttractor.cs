/*
 * Pulls the particles of this object's legacy emitter toward a target each frame. The target is a
 * followed transform, a fixed world position or this object's own position, each plus an offset.
 * Particles within falloff distance have their velocity pushed toward the target, and every
 * particle then receives the animator's force.
 */
using UnityEngine;

public class ParticleAttractor : ExtendedBehaviour
{
	public bool useObject = false;
	public Transform attractorObject;
	public bool useWorldPosition = false;
	public Vector3 worldPosition;
	public Vector3 attractorOffset = new Vector3(0,0,0);
	public float strength;
	public float drag;
	public float falloff;
	
	private Transform myTransform;
	private Vector3 targetPosition;
	private Vector3 direction;
	private Particle[] particleArray;
	private ParticleAnimator myAnimator;
	
	void Start()
	{
		myAnimator = GetComponent<ParticleAnimator>();
	}
	
	void Update()
	{
		if(useObject)
		{
			if(attractorObject != null)
			{
				targetPosition = attractorObject.position + attractorOffset;
			}
		}
		else
		{
			if(useWorldPosition)
			{
				targetPosition = worldPosition + attractorOffset;
			}
			else
			{
				targetPosition = transform.position + attractorOffset;
			}
		}
		
		#region Poor Attempt at Attraction
		particleArray = particleEmitter.particles;
		
		float sqrX; float sqrY; float sqrZ; float distance;
		
		for (int i = 0; i < particleArray.Length; i++)
		{
			sqrX = particleArray[i].position.x - targetPosition.x;
			sqrY = particleArray[i].position.y - targetPosition.y;
			sqrZ = particleArray[i].position.z - targetPosition.z;
			
			direction = targetPosition - particleArray[i].position;
			
			distance = (float)System.Math.Sqrt(sqrX * sqrX + sqrY * sqrY + sqrZ * sqrZ);

			if (distance < this.falloff)
			{
				// Velocity plus direction times strength is scaled by 1 − drag and by ten times
				// the frame time. With drag 0.1 at 0.02 s per frame, the factor is 0.9 × 0.2 =
				// 0.18.
				particleArray[i].velocity = (particleArray[i].velocity + direction * this.strength) * (1 - this.drag) * (Time.deltaTime * 10);
			}
			particleArray[i].velocity += this.myAnimator.force;
		}
		
		particleEmitter.particles = particleArray;
		#endregion
	}
}
