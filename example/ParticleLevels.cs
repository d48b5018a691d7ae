// Small levels that hold the game's particle effects, named after what they test.
using System.Reflection;
using UnityEngine;

public static partial class Levels
{
	/// <summary>
	/// Every array field starts empty, and the levels fill in only the arrays they use; the one
	/// particle prefab passed in is the only entry in Prefabs.
	/// </summary>
	static KZ_ParticleEmitter Emitter(string name, Vector3 position, GameObject particle)
	{
		GameObject go = new GameObject(name);
		go.transform.position = position;
		KZ_ParticleEmitter emitter = go.AddComponent<KZ_ParticleEmitter>();
		emitter.Prefabs = new GameObject[] { particle };
		emitter.ScaleAnimation = new Vector3[0];
		emitter.ColorAnimation = new Color[0];
		emitter.RandomInitialColorSet = new Color[0];
		emitter.EmitOnDeathPrefabs = new GameObject[0];
		return emitter;
	}

	/// <summary>
	/// Prefab particles: a spray that emits, scales, fades and ages droplets which leave a puff,
	/// pulled by an attractor; a fountain whose emitter is removed after a second; a one-shot burst;
	/// rigid pebbles thrown along their turned emitter's facing; a flare that fades with camera falloff; and the particle manager with an effect for each of
	/// its names.
	/// </summary>
	static void ParticleEffects()
	{
		MainCamera("Main Camera").transform.position = new Vector3(0f, 2f, -10f);
		// All four emitters below share this one droplet prefab.
		GameObject droplet = EngineHost.Prefab(QuadObject("Droplet", Vector3.zero));
		GameObject puff = EngineHost.Prefab(new GameObject("Puff"));
		// Each spray droplet leaves this puff when it dies, and the puff removes itself 0.2
		// seconds later.
		puff.AddComponent<DestroyObject>().DestroyTime = 0.2f;

		// Each min/max pair is set to equal values, so the spray's rate, amount and lifespan are
		// fixed rather than random.
		KZ_ParticleEmitter spray = Emitter("MuckSpray", new Vector3(0f, 2f, 0f), droplet);
		spray.MinEmissionRate = 0.1f;
		spray.MaxEmissionRate = 0.1f;
		spray.MinEmissionAmount = 2;
		spray.MaxEmissionAmount = 2;
		spray.MinLifespan = 0.5f;
		spray.MaxLifespan = 0.5f;
		spray.InitialWorldVelocity = new Vector3(0f, 2f, 0f);
		// Droplets start moving up at 2 and are pulled down by a force of 4.
		spray.WorldForce = new Vector3(0f, -4f, 0f);
		spray.MaxEmissionRadius = new Vector3(0.5f, 0f, 0.5f);
		// Over its life a droplet shrinks from full to half size and fades from white to clear.
		spray.ScaleAnimation = new Vector3[] { Vector3.one, new Vector3(0.5f, 0.5f, 0.5f) };
		spray.ColorAnimation = new Color[] { Color.white, Color.clear };
		spray.EmitOnDeathPrefabs = new GameObject[] { puff };

		KZ_ParticleAttractor attractor = new GameObject("SprayAttractor").AddComponent<KZ_ParticleAttractor>();
		attractor.transform.position = new Vector3(5f, 2f, 0f);
		// The attractor acts only on the systems listed here, so it pulls the spray from 5 units
		// along +x and leaves the other emitters alone.
		attractor.EffectedSystems = new GameObject[] { spray.gameObject };
		attractor.AttractorStrength = 2f;

		KZ_ParticleEmitter fountain = Emitter("Fountain", new Vector3(-4f, 0f, 0f), droplet);
		fountain.MinEmissionRate = 0.2f;
		fountain.MaxEmissionRate = 0.2f;
		fountain.MinLifespan = 0.4f;
		fountain.MaxLifespan = 0.4f;
		fountain.InitialLocalVelocity = new Vector3(0f, 0f, 3f);
		fountain.UseVertexColors = false;
		fountain.RandomInitialColorSet = new Color[] { Color.blue };
		// RemovEmitter removes the fountain's emitter after one second.
		fountain.gameObject.AddComponent<RemovEmitter>().DestroyTime = 1f;

		KZ_ParticleEmitter burst = Emitter("Burst", new Vector3(4f, 0f, 0f), droplet);
		// OneShot with the amount fixed at 5 gives one burst of five droplets, each with a random
		// velocity and rotation.
		burst.OneShot = true;
		burst.MinEmissionAmount = 5;
		burst.MaxEmissionAmount = 5;
		burst.MinLifespan = 0.5f;
		burst.MaxLifespan = 0.5f;
		burst.InitialRandomVelocity = Vector3.one;
		burst.RandomizeInitialRotation = true;

		KZ_ParticleEmitter pebbles = Emitter("Pebbles", new Vector3(0f, 2f, 4f), droplet);
		// Turning 90 degrees about y maps local +z to world +x, so the local velocity (0, 0, 3)
		// throws the pebbles along world +x.
		pebbles.transform.rotation = Quaternion.Euler(0f, 90f, 0f);
		pebbles.IsRigid = true;
		pebbles.InitialLocalVelocity = new Vector3(0f, 0f, 3f);

		GameObject flare = new GameObject("StreetLightFlare", typeof(LensFlare));
		flare.transform.position = new Vector3(0f, 2f, 10f);
		SelrolinFlare flicker = flare.AddComponent<SelrolinFlare>();
		flicker.FadeActive = true;
		flicker.FadeSpeed = 2f;
		flicker.FalloffActive = true;
		// The camera sits at (0, 2, -10) and the flare at (0, 2, 10), so they start 20 units
		// apart, exactly the CameraDistanceMaxFallOff value.
		flicker.CameraDistanceMax = 10f;
		flicker.CameraDistanceMaxFallOff = 20f;

		GameObject manager = new GameObject("ParticleManager");
		manager.tag = "ParticleManager";
		KZ_ParticleManager effects = manager.AddComponent<KZ_ParticleManager>();
		// GetFields() with no flags returns every public field, static ones included, and each
		// field of type GameObject gets a blank prefab named after it.
		foreach (FieldInfo field in typeof(KZ_ParticleManager).GetFields())
		{
			if (field.FieldType == typeof(GameObject))
			{
				field.SetValue(effects, EngineHost.Prefab(new GameObject(field.Name)));
			}
		}
	}

	/// <summary>
	/// Legacy particles: gravity added to an emitter's particles, an attractor pulling another's and a
	/// fire beam laid out towards its target.
	/// </summary>
	static void LegacyParticles()
	{
		MainCamera("Main Camera").transform.position = new Vector3(0f, 2f, -10f);

		GameObject falling = new GameObject("GooDrips", typeof(EllipsoidParticleEmitter), typeof(ParticleAnimator), typeof(ParticleRenderer));
		falling.AddComponent<KZ_ParticleGravity>().gravity = new Vector3(0f, -0.2f, 0f);

		GameObject pulled = new GameObject("GooSwirl", typeof(EllipsoidParticleEmitter), typeof(ParticleAnimator), typeof(ParticleRenderer));
		pulled.transform.position = new Vector3(4f, 0f, 0f);
		ParticleAttractor attractor = pulled.AddComponent<ParticleAttractor>();
		attractor.useWorldPosition = true;
		// The attraction point is 3 units above this emitter.
		attractor.worldPosition = new Vector3(4f, 3f, 0f);
		attractor.strength = 1f;
		attractor.falloff = 10f;

		GameObject target = new GameObject("FirebeamTarget");
		target.transform.position = new Vector3(0f, 0f, 8f);
		GameObject beam = new GameObject("Firebeam", typeof(EllipsoidParticleEmitter), typeof(ParticleAnimator), typeof(ParticleRenderer));
		beam.transform.position = new Vector3(-4f, 0f, 0f);
		KZ_Particle_Shooter shooter = beam.AddComponent<KZ_Particle_Shooter>();
		// The target is 8 units along z from the origin and the beam starts 4 units along -x, so
		// the beam covers about 8.94 units.
		shooter.firebeamTarget = target.transform;
		shooter.dots = 20f;
		shooter.burst = 1f;
	}
}
