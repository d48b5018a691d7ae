// Stand-in for the engine's legacy particles: emitters keep their particles, which nothing draws.
namespace UnityEngine
{
	public struct Particle
	{
		public Vector3 position;

		public Vector3 velocity;

		public float energy;

		public float startEnergy;

		public float size;

		public float rotation;

		public float angularVelocity;

		public Color color;
	}

	public class ParticleEmitter : Component
	{
		internal Particle[] particleList = new Particle[0];

		public bool emit = true;

		public bool enabled = true;

		public float minSize = 0.1f;

		public float maxSize = 0.1f;

		public float minEnergy = 3f;

		public float maxEnergy = 3f;

		public float minEmission = 50f;

		public float maxEmission = 50f;

		public float emitterVelocityScale = 0.05f;

		public Vector3 worldVelocity;

		public Vector3 localVelocity;

		public Vector3 rndVelocity;

		public bool useWorldSpace = true;

		public Particle[] particles
		{
			get { return (Particle[])particleList.Clone(); }
			set { particleList = (Particle[])value.Clone(); }
		}

		public int particleCount
		{
			get { return particleList.Length; }
		}

		public void Emit()
		{
		}

		public void Emit(int count)
		{
		}

		public void Emit(Vector3 pos, Vector3 velocity, float size, float energy, Color color)
		{
		}

		public void ClearParticles()
		{
			particleList = new Particle[0];
		}

		/// <summary>Emits, ages and moves the particles of every emitter by a frame.</summary>
		internal static void Step(float deltaTime)
		{
		}
	}

	public sealed class EllipsoidParticleEmitter : ParticleEmitter
	{
		public Vector3 ellipsoid = Vector3.one;
	}

	public sealed class ParticleAnimator : Component
	{
		public Vector3 force;

		public Vector3 rndForce;

		public bool autodestruct;

		public bool doesAnimateColor = true;

		public Vector3 worldRotationAxis;

		public Vector3 localRotationAxis;

		public float sizeGrow;

		public float damping = 1f;
	}

	public class ParticleRenderer : Renderer
	{
	}
}
