using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts a level of the example afresh, as the program does, for each test: the engine, and the
/// game's static state that one run of the program plays once.
/// </summary>
public abstract class LevelTest
{
	protected LevelTest()
	{
		EngineHost.Reset();
		UnityEngine.Random.seed = 1;
		Levels.Register();
		MenuDisplay.current_menu = "none";
		MenuDisplay.switchFrame = false;
		WeaponBoxingStaff.Initialized = false;
		WeaponGakBlaster.Initialized = false;
		WeaponHeatray.Initialized = false;
		WeaponSplashGloves.Initialized = false;
		if (PickupManager.Initialized)
		{
			PickupManager.Shutdown();
		}
		Game.okToPlayTutorial = false;
		HintDisplay.HintDisplayed = false;
		NewWeaponDisplay.newWeaponDisplayActive = false;
		KZSpriteCamera.bShowContinueScreen = false;
		GlobalRegistry.CurrentAttackIsSpecial = false;
		GlobalRegistry.PlayerInvincible = false;
		GlobalRegistry.FreezePlayerInput = false;
		GlobalRegistry.TotalCrystalsCollected = 0;
		GlobalRegistry.HideHud = false;
		ComMessage.messagePlaying = false;
		Game.cinematicPlaying = false;
		Game.haltSpawning = false;
		Game.GamePaused = false;
		Game.loadingScreenActive = false;
		KZ_AudioManager.CinematicPlaying = false;
		typeof(NewWeaponDisplay).GetField("activate", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, false);
		MoveArrowDisplay.SectorTwoWaypoint = null;
		MoveArrowDisplay.SectorFiveWaypoint = null;
		Sector5.HydrantsDefeated = 0;
		Sector5.SetHydrantRemoveTimer = false;
		LoadLevelInBackground.progress = 0f;
		Levels.GameSettings.Clear();
	}

	protected static void Load(string level)
	{
		EngineHost.LoadLevel(level);
	}

	protected static void Play(string script)
	{
		InputScript.Run(script);
		Assert.Empty(EngineHost.Exceptions);
	}

	/// <summary>The value of the owner's private field of that name.</summary>
	protected static object Field(object owner, string name)
	{
		return owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);
	}

	/// <summary>The vector laid flat on the ground.</summary>
	protected static Vector3 Flat(Vector3 v)
	{
		return new Vector3(v.x, 0f, v.z);
	}

	/// <summary>Loads the level, if one is named, and plays the script; gives back what a player would have seen printed.</summary>
	protected static string Printed(string script, string level = null)
	{
		TextWriter console = Console.Out;
		StringWriter printed = new StringWriter();
		Console.SetOut(printed);
		try
		{
			if (level != null)
			{
				Load(level);
			}
			Play(script);
		}
		finally
		{
			Console.SetOut(console);
		}
		return printed.ToString();
	}
}
