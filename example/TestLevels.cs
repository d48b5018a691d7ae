// Small levels that hold the game's own test components, named after what they test.
using UnityEngine;

public static partial class Levels
{
	/// <summary>ParticleTester spawns its particle prefab every half second; each effect removes itself.</summary>
	static void ParticleTester()
	{
		MainCamera("Main Camera");
		GameObject effect = EngineHost.Prefab(new GameObject("ParticleEffect"));
		effect.AddComponent<DestroyObject>().DestroyTime = 0.7f;
		new GameObject("ParticleTester").AddComponent<ParticleTester>().ParticlePrefab = effect;
	}
}
