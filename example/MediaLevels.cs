// Small levels that show animation and particles on the game's own components.
using UnityEngine;

public static partial class Levels
{
	/// <summary>A character whose AnimController and AnimStateManager play the shared biped states on blank clips, and a critter that plays the muck critter's.</summary>
	static void AnimatedCharacter()
	{
		MainCamera("Main Camera");
		GameObject character = new GameObject("Character");
		Animation animation = character.AddComponent<Animation>();
		animation.clip = EngineHost.Clip("idle", 1f);
		animation.AddClip(animation.clip, "idle");
		animation.AddClip(EngineHost.Clip("hit", 0.5f), "hit");
		animation.AddClip(EngineHost.Clip("strafe_left", 1f), "strafe_left");
		character.AddComponent<AnimController>();
		character.AddComponent<AnimStateManager>();
		GameObject critter = new GameObject("Critter");
		Animation clips = critter.AddComponent<Animation>();
		foreach (string clip in new string[] { "combat_idle", "walk", "run" })
		{
			clips.AddClip(EngineHost.Clip(clip, 1f), clip);
		}
		critter.AddComponent<AnimController>();
		critter.AddComponent<AnimStateManager>().AnimStatesFilePath = "MuckCritter";
	}

	/// <summary>A spark effect that RemovEmitter stops after half a second; its animator removes it when the sparks are spent.</summary>
	static void Sparks()
	{
		MainCamera("Main Camera");
		GameObject sparks = new GameObject("Sparks");
		EllipsoidParticleEmitter emitter = sparks.AddComponent<EllipsoidParticleEmitter>();
		emitter.minEnergy = emitter.maxEnergy = 0.5f;
		emitter.minEmission = emitter.maxEmission = 20f;
		emitter.rndVelocity = Vector3.one;
		sparks.AddComponent<ParticleAnimator>().autodestruct = true;
		sparks.AddComponent<RemovEmitter>().DestroyTime = 0.5f;
	}
}
