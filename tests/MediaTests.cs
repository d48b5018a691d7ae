/*
 * Loads small levels to check the animation, audio and particle behaviour the game's components
 * depend on. Character and Playing are lookups: the first gets the Character object's Animation,
 * the second every AudioSource still playing. Each test sets something in motion, plays time
 * through Play and asserts on clip states, blend weights, the audio pool or emitter particles.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using Xunit;

/// <summary>Animation states, sounds and particles as the game's components rely on them.</summary>
public class MediaTests : LevelTest
{
	static Animation Character()
	{
		return GameObject.Find("Character").animation;
	}

	static AudioSource[] Playing()
	{
		return Array.FindAll((AudioSource[])UnityEngine.Object.FindObjectsOfType(typeof(AudioSource)), a => a.isPlaying);
	}

	[Fact]
	public void AHitPlaysOnceAndRewinds()
	{
		Load("AnimatedCharacter");
		Play("frames 10");
		Animation animation = Character();
		animation.GetComponent<AnimController>().action = AnimController.eAction.HIT;
		Play("seconds 0.3");
		Assert.True(animation["hit"].enabled);
		Play("seconds 0.3");
		Assert.False(animation["hit"].enabled);
		// Once the hit clip ends it is disabled and its time rewound to zero, and the state
		// manager has gone back to idle.
		Assert.Equal(0f, animation["hit"].time);
		Assert.Equal("idle", animation.GetComponent<AnimStateManager>().CurrentState.name);
	}

	[Fact]
	public void ACritterMovedAtTwoThirdsOfItsWalkingSpeedBlendsTwoThirdsWalkOneThirdIdle()
	{
		Load("AnimatedCharacter");
		Transform critter = GameObject.Find("Critter").transform;
		for (int i = 0; i < 60; i++)
		{
			// One sixtieth of a unit per frame for sixty frames moves the critter one unit in all;
			// the walk and idle weights then follow from that speed.
			critter.position += Vector3.forward / 60f;
			Play("frames 1");
		}
		Assert.InRange(critter.animation["walk"].weight, 0.6f, 0.7f);
		Assert.InRange(critter.animation["combat_idle"].weight, 0.3f, 0.4f);
	}

	[Fact]
	public void StateTablesLoadWithAPointWhateverTheCulture()
	{
		CultureInfo culture = CultureInfo.CurrentCulture;
		// French formatting writes decimals with a comma, so a state table read by the current
		// culture would misread 0.3. The finally restores the culture for later tests.
		CultureInfo.CurrentCulture = new CultureInfo("fr-FR");
		try
		{
			Load("AnimatedCharacter");
			Play("frames 2");
		}
		finally
		{
			CultureInfo.CurrentCulture = culture;
		}
		Assert.Equal(0.3f, GameObject.Find("Character").GetComponent<AnimStateManager>().CurrentState.blend);
	}

	[Fact]
	public void MenuClickSoundIsHeardOnceForItsLength()
	{
		string output = Printed("frames 30\nmouse 204 130\npress Mouse0\nframes 1", "MainMenu");
		Assert.Single(output.Split('\n'), line => line.Trim() == "[sound] ButtonClick");
		// The single click leaves exactly one source playing, and it has stopped 0.3 seconds
		// later.
		Assert.Single(Playing());
		Play("seconds 0.3");
		Assert.Empty(Playing());
	}

	[Fact]
	public void AOneShotSoundPlaysOutAtItsPitchAndItsSourceGoesBackToThePoolOnce()
	{
		Load("AnimatedCharacter");
		AudioClip clip = EngineHost.SilentClip("Thud", 0.5f);
		// At a pitch of 0.5, the 0.5-second silent clip takes a full second to play, so it must
		// still be playing at 0.6 seconds.
		AudioSource low = KZ_AudioManager.PlaySound(clip, Vector3.zero, false, 1f, 0.5f);
		Play("seconds 0.6");
		Assert.True(low.isPlaying);
		// Returned early, as an enemy's animator does when its state changes.
		AudioSource cut = KZ_AudioManager.PlaySound(clip, Vector3.zero);
		KZ_AudioManager.RequeueAudioSource(cut);
		Assert.False(cut.isPlaying);
		Play("seconds 1");
		// Single with a predicate passes only if cut sits in the pool queue exactly once, so the
		// early return and the clip's own end do not both enqueue it.
		Assert.Single((Queue<AudioSource>)Field(KZ_AudioManager.GetAudioManager(), "AudioQueue"), source => source == cut);
	}

	[Fact]
	public void SparksStopEmittingAndGoOnceTheirParticlesHaveSpentTheirEnergy()
	{
		Load("Sparks");
		GameObject sparks = GameObject.Find("Sparks");
		Play("seconds 0.4");
		Assert.NotEmpty(sparks.particleEmitter.particles);
		Play("seconds 0.5");
		Assert.False(sparks.particleEmitter.emit);
		Assert.NotEmpty(sparks.particleEmitter.particles);
		Play("seconds 0.2");
		// Unity's overloaded equality makes a destroyed object equal null, so this shows the
		// sparks object was removed.
		Assert.True(sparks == null);
	}
}
