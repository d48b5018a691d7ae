using System;
using UnityEngine;
using Xunit;

/// <summary>Coroutines, Instantiate and Destroy as the game's components rely on them.</summary>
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
		Assert.True(first == null);
		Assert.Equal(1, Effects());
	}

	[Fact]
	public void InstantiateCopiesTheHierarchyWithReferencesIntoTheCopy()
	{
		GameObject pair = null;
		EngineHost.Build(() =>
		{
			pair = EngineHost.Prefab(new GameObject("Pair"));
			GameObject leader = new GameObject("Leader");
			leader.transform.parent = pair.transform;
			GameObject follower = new GameObject("Follower");
			follower.transform.parent = pair.transform;
			follower.AddComponent("Parent_Transform_Only");
			follower.SendMessage("SetOwner", leader);
		});
		GameObject copy = (GameObject)UnityEngine.Object.Instantiate(pair, new Vector3(10f, 0f, 0f), Quaternion.identity);
		copy.transform.Find("Leader").position = new Vector3(10f, 0f, 5f);
		Play("frames 1");
		Assert.Equal(new Vector3(10f, 0f, 5f), copy.transform.Find("Follower").position);
		Assert.Equal(Vector3.zero, pair.transform.Find("Follower").position);
		Assert.Null(GameObject.Find("Pair"));
	}

	[Fact]
	public void DestroyTakesEffectAtTheEndOfTheFrame()
	{
		Load("ParticleTester");
		GameObject tester = GameObject.Find("ParticleTester");
		UnityEngine.Object.Destroy(tester);
		Assert.True(tester != null);
		Play("frames 1");
		Assert.True(tester == null);
		Play("seconds 1");
		Assert.Equal(0, Effects());
	}
}
