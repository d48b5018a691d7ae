using System;
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>Animation states, sounds, downloads, movies and particles as the game's components rely on them.</summary>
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
		Assert.True(animation.IsPlaying("hit"));
		Play("seconds 0.3");
		Assert.False(animation.IsPlaying("hit"));
		Assert.Equal(0f, animation["hit"].time);
		Assert.Equal("idle", animation.GetComponent<AnimStateManager>().CurrentState.name);
	}

	[Fact]
	public void StrafeLoopsUntilTheCharacterStopsThenCrossFadesToIdle()
	{
		Load("AnimatedCharacter");
		Animation animation = Character();
		AnimController controller = animation.GetComponent<AnimController>();
		controller.basePosture = AnimController.eBasePosture.MOVING;
		controller.moveDirection = AnimController.eMoveDirection.LEFT;
		Play("seconds 1.5");
		Assert.True(animation.IsPlaying("strafe_left"));
		Assert.True(animation["strafe_left"].normalizedTime > 1f);
		controller.basePosture = AnimController.eBasePosture.IDLE;
		Play("frames 2");
		Assert.True(animation.IsPlaying("idle") && animation.IsPlaying("strafe_left"));
		Play("seconds 0.4");
		Assert.True(animation.IsPlaying("idle"));
		Assert.False(animation.IsPlaying("strafe_left"));
	}

	[Fact]
	public void MenuClickSoundIsHeardOnceForItsLength()
	{
		string output = Printed("frames 30\nmouse 204 130\npress Mouse0\nframes 1", "MainMenu");
		Assert.Single(output.Split('\n'), line => line.Trim() == "[sound] ButtonClick");
		Assert.Single(Playing());
		Play("seconds 0.3");
		Assert.Empty(Playing());
	}

	[Fact]
	public void SoundsEndAfterTheirLengthAtTheirPitchWhileLoopsPlayOnAndResumeAfterPause()
	{
		AudioSource shot = KZ_AudioManager.PlaySoundWithoutRandomPitch(EngineHost.SilentClip("Splat", 1f), Vector3.zero, false, 1f, 2f);
		AudioSource hum = KZ_AudioManager.PlaySoundWithoutRandomPitch(EngineHost.SilentClip("Hum", 1f), Vector3.zero, true, 1f, 1f);
		Play("seconds 0.4");
		Assert.True(shot.isPlaying);
		Play("seconds 0.2");
		Assert.False(shot.isPlaying);
		Play("seconds 2");
		Assert.True(hum.isPlaying);
		KZ_AudioManager.PauseAllSFX(true);
		Play("seconds 1");
		Assert.False(hum.isPlaying);
		KZ_AudioManager.PauseAllSFX(false);
		Assert.True(hum.isPlaying);
	}

	[Fact]
	public void CutsceneLoaderReadsItsFileAndAMissingFileSetsError()
	{
		string file = Path.GetTempFileName();
		File.WriteAllBytes(file, new byte[] { 1, 2, 3 });
		CutsceneManager found = null;
		CutsceneManager missing = null;
		try
		{
			EngineHost.Build(() =>
			{
				found = new GameObject("Cutscenes").AddComponent<CutsceneManager>();
				found.cinematicsUrls = new string[] { "file://" + file };
				missing = new GameObject("MoreCutscenes").AddComponent<CutsceneManager>();
				missing.cinematicsUrls = new string[] { "file://" + file + ".missing" };
			});
		}
		finally
		{
			File.Delete(file);
		}
		Assert.True(found.cinematicsWWW[0].isDone);
		Assert.Null(found.cinematicsWWW[0].error);
		Assert.Equal(new byte[] { 1, 2, 3 }, found.cinematicsWWW[0].bytes);
		Assert.NotNull(missing.cinematicsWWW[0].error);
		Assert.Empty(missing.cinematicsWWW[0].bytes);
	}

	[Fact]
	public void BlankCutsceneStopsAsSoonAsItStarts()
	{
		string file = Path.GetTempFileName();
		FullScreenMovie movie = null;
		EngineHost.Build(() =>
		{
			EngineHost.AddResource("Materials/LoadingBackground", EngineHost.BlankMaterial("LoadingBackground", 1024, 1024));
			new GameObject("Main Camera", typeof(Camera)).tag = "MainCamera";
			new GameObject("Cutscenes").AddComponent<CutsceneManager>().cinematicsUrls = new string[] { "file://" + file };
			movie = new GameObject("Movie").AddComponent<FullScreenMovie>();
			movie.ingame = false;
		});
		File.Delete(file);
		Play("frames 2");
		Assert.True(movie.isPlaying);
		Play("frames 1");
		Assert.True(movie == null);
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
		Assert.True(sparks == null);
	}
}
