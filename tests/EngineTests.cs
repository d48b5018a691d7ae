/*
 * Loads the ParticleTester level and counts live ParticleEffect clones to check that one is
 * spawned every half second and each is destroyed after a delay.
 */
using System;
using UnityEngine;
using Xunit;

/// <summary>Coroutines and Destroy as the game's components rely on them.</summary>
public class EngineTests : LevelTest
{
	static int Effects()
	{
		return Array.FindAll(UnityEngine.Object.FindObjectsOfType(typeof(DestroyObject)), o => o.name == "ParticleEffect(Clone)").Length;
	}

	[Fact]
	public void CoroutineSpawnsEveryHalfSecondAndDelayedDestroyRemovesEach()
	{
		Load("ParticleTester");
		Play("seconds 0.45");
		Assert.Equal(0, Effects());
		Play("seconds 0.1");
		Assert.Equal(1, Effects());
		GameObject first = GameObject.Find("ParticleEffect(Clone)");
		Play("seconds 0.5");
		Assert.Equal(2, Effects());
		Play("seconds 0.2");
		// A destroyed object compares equal to null through Unity's overloaded equality, so this
		// shows the first clone is gone.
		Assert.True(first == null);
		Assert.Equal(1, Effects());
	}
}
