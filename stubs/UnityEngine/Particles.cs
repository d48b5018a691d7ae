// Stand-in for the engine's legacy particles: an emitter emits, ages and moves its particles in the
// frame, a ParticleAnimator pushes them and removes the spent effect; nothing draws them.
using System.Collections.Generic;

namespace UnityEngine
{
	public struct Particle
	{
		public Vector3 position;

		public Vector3 velocity;

		public float energy;
	}

	public class ParticleEmitter : Component
	{
		internal Particle[] particleList = new Particle[0];

		internal float owed;

		internal bool emitted;

		public bool emit = true;

		public float minEnergy = 3f;

		public float maxEnergy = 3f;

		/// <summary>Particles a second while emit is on.</summary>
		public float minEmission = 50f;

		public float maxEmission = 50f;

		public Vector3 rndVelocity;

		/// <summary>A copy; setting it replaces the particles, and those with no energy left die in the next frame.</summary>
		public Particle[] particles
		{
			get { return (Particle[])particleList.Clone(); }
			set { particleList = (Particle[])value.Clone(); }
		}

		public void Emit(int count)
		{
			if (count <= 0)
			{
				return;
			}
			Particle[] list = new Particle[particleList.Length + count];
			particleList.CopyTo(list, 0);
			for (int i = particleList.Length; i < list.Length; i++)
			{
				Particle p = new Particle();
				p.position = Origin();
				p.velocity = Vector3.Scale(rndVelocity, new Vector3(Random.Range(-1f, 1f), Random.Range(-1f, 1f), Random.Range(-1f, 1f)));
				p.energy = Random.Range(minEnergy, maxEnergy);
				list[i] = p;
			}
			particleList = list;
			emitted = true;
		}

		/// <summary>Where a new particle starts.</summary>
		internal virtual Vector3 Origin()
		{
			return transform.position;
		}

		internal void Advance(float deltaTime)
		{
			ParticleAnimator animator = gameObject.GetComponent<ParticleAnimator>();
			List<Particle> alive = new List<Particle>(particleList.Length);
			foreach (Particle particle in particleList)
			{
				Particle p = particle;
				p.energy -= deltaTime;
				if (p.energy <= 0f)
				{
					continue;
				}
				if (animator != null)
				{
					p.velocity += animator.force * deltaTime;
				}
				p.position += p.velocity * deltaTime;
				alive.Add(p);
			}
			particleList = alive.ToArray();
			if (emit)
			{
				owed += Random.Range(minEmission, maxEmission) * deltaTime;
				int count = (int)owed;
				owed -= count;
				Emit(count);
			}
			if (animator != null && animator.autodestruct && emitted && particleList.Length == 0)
			{
				Object.Destroy(gameObject);
			}
		}
	}

	public sealed class EllipsoidParticleEmitter : ParticleEmitter
	{
		/// <summary>Particles start within a sphere one unit across around the emitter.</summary>
		internal override Vector3 Origin()
		{
			return base.Origin() + transform.TransformDirection(Random.insideUnitSphere * 0.5f);
		}
	}

	public sealed class ParticleAnimator : Component
	{
		/// <summary>Added to the particles' velocity every second.</summary>
		public Vector3 force;

		/// <summary>Destroys the object once the emitter has emitted and no particle is left.</summary>
		public bool autodestruct;
	}

	public class ParticleRenderer : Renderer
	{
	}
}
