using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using Xunit;

/// <summary>
/// The sectors of the example's game level played through their objectives, from the start of the
/// sector that the level's Game settings name, and the props that break on the way.
/// </summary>
public class SectorTests : LevelTest
{
	/// <summary>Plays the intro movie, skipped after 2 s, into the game level set to start at the sector, until its loading screen has closed.</summary>
	static KZMainCharacter Begin(string sector)
	{
		Levels.GameSettings.Add("StartSector=" + sector);
		Load("IntroVideo");
		Play("seconds 2.5\ntap Space\nseconds 10.5");
		return Game.player;
	}

	/// <summary>
	/// A player's step of a fight: turns the camera towards the point (the mouse at 4 turns it about
	/// 4.5 degrees a frame), walks up to within reach of it, swings or fires the weapon if asked and
	/// plays a quarter second; gives back what was printed.
	/// </summary>
	static string Fight(Vector3 point, float reach, bool attack)
	{
		Vector3 forward = Camera.main.transform.forward, to = point - Game.player.transform.position;
		forward.y = to.y = 0f;
		string script = "axis Mouse X " + 4f * Mathf.Sign(Vector3.Cross(forward, to).y) + "\nframes " + (int)(Vector3.Angle(forward, to) / 4.455f) + "\naxis Mouse X 0\n";
		if (to.magnitude > reach)
		{
			script += "press W\nseconds " + Mathf.Min(0.5f, (to.magnitude - reach) / 7f + 0.05f) + "\nrelease W\n";
		}
		return Printed(script + (attack ? "tap Mouse0\n" : "") + "seconds 0.25");
	}

	/// <summary>The object of the tag with a T nearest the point, or null; an enemy that has died is passed over.</summary>
	static GameObject Nearest<T>(string tag, Vector3 point) where T : Component
	{
		GameObject nearest = null;
		foreach (GameObject found in GameObject.FindGameObjectsWithTag(tag))
		{
			AIController ai = found.GetComponent<AIController>();
			if (found.GetComponent<T>() != null && (ai == null || !ai.HasDied) && (nearest == null || Vector3.Distance(found.transform.position, point) < Vector3.Distance(nearest.transform.position, point)))
			{
				nearest = found;
			}
		}
		return nearest;
	}

	/// <summary>
	/// Fights as a player would until the sector's objective is met: turns to the nearest living
	/// enemy, walks up to it and swings the current weapon. The player is kept from dying, which a
	/// player would do by dodging and picking up health. Gives back what was printed.
	/// </summary>
	static string DefeatEnemiesUntil(Func<bool> met)
	{
		string printed = "";
		GlobalRegistry.PlayerInvincible = true;
		for (int i = 0; i < 600 && !met(); i++)
		{
			GameObject enemy = Nearest<AIController>("Enemy", Game.player.transform.position);
			printed += enemy != null ? Fight(enemy.transform.position, 2.5f, true) : Printed("seconds 0.25");
		}
		GlobalRegistry.PlayerInvincible = false;
		return printed;
	}

	[Fact]
	public void TenDefeatedEnemiesGiveTheGakBlasterAndOpenTheExitWhoseMovieShowsWedgesMessageUntilSpaceSkipsIt()
	{
		KZMainCharacter player = Begin("ONE");
		Play("press W\nseconds 1.5\nrelease W");
		DefeatEnemiesUntil(() => Game.sector1.CurrentState == Sector1.SectorState.WAIT_FOR_EXIT);
		Assert.NotNull(player.GakBlaster);
		Assert.True(NewWeaponDisplay.newWeaponDisplayActive);
		Assert.True(Game.sector1.invisibleWall.collider.isTrigger);
		Play("seconds 5\ntap Return\nseconds 0.5");
		Fight(player.transform.position + Vector3.back, 100f, false);
		Play("press W\nseconds 3\nrelease W");
		Assert.Equal(4.5f, Vector3.Distance(new Vector3(41f, 2f, 120f), Game.sector1.ExitGate.transform.position), 1);
		Assert.Equal(Game.Sector.TWO, Game.currentSector);
		Play("seconds 2");
		Assert.True(ComMessage.messagePlaying);
		Assert.Equal(ComMessage.MessageSource.WEDGE, Field(Game.cinematicComUnit, "source"));
		Play("tap Space\nframes 2");
		Assert.False(Game.cinematicPlaying);
		Assert.True(HintDisplay.HintDisplayed);
	}

	[Fact]
	public void StaffKnocksTheCrateIntoTheChestAndBothBreakDroppingACrystalAndHealth()
	{
		KZMainCharacter player = Begin("ONE");
		int hurt = player.Health -= 10;
		Play("press A\nseconds 0.7\nrelease A\npress W\nseconds 0.7\nrelease W\ntap Mouse0\nseconds 0.6\ntap Mouse0\nseconds 0.6\ntap Mouse0\nseconds 3");
		Assert.Null(GameObject.Find("Sector1/Crate"));
		Assert.Null(GameObject.Find("Sector1/Chest"));
		Assert.Equal(1, player.Points);
		Assert.True(player.Health > hurt);
	}

	[Fact]
	public void AKnockedCrateKnocksTheCommanderItHitsBackByItsSpeed()
	{
		Begin("ONE");
		Crate crate = (Crate)Array.Find(UnityEngine.Object.FindObjectsOfType(typeof(Crate)), c => ((Crate)c).transform.position.x > 40f);
		GameObject commander = (GameObject)UnityEngine.Object.Instantiate(Levels.Enemy("AI_WelkCommander"));
		commander.transform.position = crate.transform.position + new Vector3(4f, -0.5f, 0f);
		crate.ApplyDamage(1, crate.transform.position + Vector3.left);
		Play("seconds 1");
		AIController ai = commander.GetComponent<AIController>();
		Assert.True(ai.Health_Current < ai.Health);
		Vector3 knockback = (Vector3)typeof(AIController).GetField("Trajectory", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(ai);
		Assert.InRange(knockback.magnitude, 0.1f, 1.9f);
	}

	[Fact]
	public void AfterAMinuteSectorTwosArrowPointsToTheKeysStrongboxAsTheCameraTurns()
	{
		Transform player = Begin("TWO").transform;
		GlobalRegistry.PlayerInvincible = true;
		// The guards pick their moves by a clock-seeded System.Random, and one that charges at the
		// player by the strongboxes' pen breaks those in its way and can drop the key on him: he
		// waits the minute far from the pen.
		Vector3 away = new Vector3(-60f, 0f, 140f);
		for (int i = 0; i < 100 && Vector3.Distance(player.position, away) > 5f; i++)
		{
			Fight(away, 1f, false);
		}
		Play("seconds 60");
		GameObject strongbox = MoveArrowDisplay.SectorTwoWaypoint;
		Assert.NotNull(strongbox.GetComponent<WelkStrongbox>());
		KZSprite sprite = (KZSprite)Field(Game.moveArrowSystem.GetComponent<MoveArrow>(), "arrowInstance");
		Assert.True(KZSpriteCollection.Contains(sprite));
		// A blow that lands while the camera turns holds the player's input: he turns again until
		// the camera faces the strongbox.
		for (int i = 0; i < 20 && Vector3.Angle(Flat(Camera.main.transform.forward), Flat(strongbox.transform.position - player.position)) > 10f; i++)
		{
			Fight(strongbox.transform.position, 1000f, false);
		}
		Assert.Equal(GlobalRegistry.GetTexturePosition(KeyCode.UpArrow), sprite.TexturePosition);
		Assert.True(sprite.ScreenPosition.yMax < Screen.height / 4);
	}

	[Fact]
	public void TheKeyFromTheStrongboxesEndsSectorTwoAndSectorFourGivesTheSplashGloves()
	{
		KZMainCharacter player = Begin("TWO");
		Assert.Equal(Sector2.SectorState.COLLECT_KEY, Game.sector2.CurrentState);
		Play("press W\nseconds 1.2\nrelease W\ntap Mouse0\nseconds 0.6\ntap Mouse0\nseconds 0.6\ntap Mouse0\nseconds 4.5");
		Play("press W\nseconds 0.3\nrelease W\npress A\nseconds 0.4\nrelease A\npress D\nseconds 0.8\nrelease D\npress S\nseconds 0.35\nrelease S\npress A\nseconds 0.8\nrelease A\nframes 1");
		Assert.True(Game.sector2.KeyCollected);
		Play("seconds 7\ntap Space\nseconds 3");
		Assert.Equal(Game.Sector.FOUR, Game.currentSector);
		Assert.InRange(Vector3.Distance(new Vector3(-87.03f, 0f, 28.09f), player.transform.position), 0f, 0.5f);
		Assert.True(NewWeaponDisplay.newWeaponDisplayActive);
		Assert.NotNull(player.SplashGloves);
	}

	[Fact]
	public void SectorFoursTwoWavesFallTheCommandersIntroIsHeardUntilSpaceAndHisFallGivesSectorFivesHeatray()
	{
		KZMainCharacter player = Begin("FOUR");
		Assert.True(NewWeaponDisplay.newWeaponDisplayActive);
		Play("seconds 3.5\ntap Return\nseconds 0.5");
		string intro = DefeatEnemiesUntil(() => Game.sector4.CurrentState == Sector4.SectorState.COMMANDERINTRO);
		Assert.Contains("[sound] Sector4_Cutscene_2", intro);
		Play("seconds 2.5\ntap Space");
		Assert.False(Game.cinematicPlaying);
		DefeatEnemiesUntil(() => Game.sector4.CurrentState == Sector4.SectorState.COMMANDERBATTLE);
		Assert.True(HintDisplay.HintDisplayed);
		DefeatEnemiesUntil(() => Game.sector4.CurrentState == Sector4.SectorState.SECTOR_COMPLETE);
		Play("seconds 2.5\ntap Space\nseconds 1");
		Assert.Equal(Game.Sector.FIVE, Game.currentSector);
		Assert.NotNull(player.HeatrayGun);
		Assert.True(NewWeaponDisplay.newWeaponDisplayActive);
	}

	[Fact]
	public void ContinueAfterADeathInSectorFoursFirstWaveBringsTheWaveBack()
	{
		Begin("FOUR");
		Play("seconds 3.5\ntap Return");
		while (!KZSpriteCamera.bShowContinueScreen && Time.time < 90f)
		{
			Play("seconds 0.25");
		}
		Assert.True(KZSpriteCamera.bShowContinueScreen);
		Play("click 318 141\nseconds 5");
		Assert.Equal(Sector4.SectorState.FIRSTWAVE, Game.sector4.CurrentState);
		Assert.NotEmpty(UnityEngine.Object.FindObjectsOfType(typeof(AIController)));
	}

	[Fact]
	public void FiveSmashedHydrantsAndTheFinalTriggerEndSectorFiveAndStartTheGeneralsBattle()
	{
		KZMainCharacter player = Begin("FIVE");
		Assert.True(NewWeaponDisplay.newWeaponDisplayActive);
		Play("seconds 3\ntap Return\nseconds 0.5\ntap Alpha1\nseconds 0.5\npress W\nseconds 0.6\nrelease W\ntap Mouse0\nseconds 0.6\ntap Mouse0\nseconds 0.6\ntap Mouse0\nseconds 0.6");
		Assert.Equal(5, Sector5.HydrantsDefeated);
		Play("seconds 16");
		Assert.Equal(Sector5.SectorState.WAIT_FOR_MOVIE, Game.sector5.CurrentState);
		Assert.True(Game.sector5.FinalCutsceneTrigger.collider.isTrigger);
		Assert.Same(Game.sector5.FinalWaypoint, MoveArrowDisplay.SectorFiveWaypoint);
		// The arrow reads the camera's facing and leaves the player's as it was, upright.
		Play("axis Mouse Y -1\nframes 10\naxis Mouse Y 0\nframes 1");
		Assert.Equal(1f, player.transform.up.y, 3);
		Play("axis Mouse Y 1\nframes 10\naxis Mouse Y 0");
		Play("press S\nseconds 1.2\nrelease S\nseconds 3\ntap Space\nseconds 1.5");
		Assert.Equal(Game.Sector.EIGHT, Game.currentSector);
		Assert.Equal(Sector8.SectorState.START_BATTLE, Game.sector8.CurrentState);
		Assert.True(HintDisplay.HintDisplayed);
		Assert.NotNull(GameObject.Find("GeneralMuckington(Clone)"));
	}

	[Fact]
	public void TheStaffBreaksSectorFivesBarrelWhoseBlastKnocksThePlayerBackOnGroundBelowLevelZero()
	{
		KZMainCharacter player = Begin("FIVE");
		Play("seconds 3\ntap Return\nseconds 0.5\ntap Alpha1\nseconds 0.5");
		Barrel barrel = Nearest<Barrel>("DestructibleObject", player.transform.position).GetComponent<Barrel>();
		Vector3 at = barrel.transform.position;
		for (int i = 0; i < 12 && barrel.hitPoints > 0; i++)
		{
			Fight(at, 1.5f, true);
		}
		Play("seconds 1.5");
		Assert.InRange(Vector3.Distance(Flat(player.transform.position), Flat(at)), 4f, 7f);
	}

	[Fact]
	public void TheGeneralsDefeatPlaysTheLastMovieThenTheOutroAndGameWonShowsCrystalsAndTime()
	{
		Levels.GameSettings.Add("StartWithGakblaster");
		Transform player = Begin("EIGHT").transform;
		Assert.Equal(Sector8.SectorState.START_BATTLE, Game.sector8.CurrentState);
		GlobalRegistry.PlayerInvincible = true;
		AIController general = GameObject.Find("GeneralMuckington(Clone)").GetComponent<AIController>();
		// The bruisers that charge first fall to the blaster before they reach the player: they pick
		// their blows by a clock-seeded System.Random, so the fight runs the same each time only
		// without them.
		Play("press W\nseconds 1.2\nrelease W");
		GameObject bruiser;
		while ((bruiser = Nearest<AI_MuckmanBruiser>("Enemy", player.position)) != null && Time.time < 30f)
		{
			Fight(bruiser.transform.position, 100f, Vector3.Distance(bruiser.transform.position, player.position) < 14f);
		}
		// The player keeps a water heater that Wedge dropped between the general and himself, farther
		// off while the general is far from it, and blasts the general when he comes near it: the
		// heater breaks and stuns him. Under Wedge's flyby he waits for the next one. While he is
		// stunned what hits him counts eightfold; should he recover first, the next heater serves.
		string printed = "";
		while (!general.HasDied && Time.time < 240f)
		{
			if (general.ActionState == AIController.ActionStates.STUNNED)
			{
				printed += Fight(general.transform.position, 8f, true);
				continue;
			}
			Vector3 at = general.transform.position, point = new Vector3(80f, -3f, 12f);
			float reach = 1f;
			bool blast = false;
			GameObject heater = Nearest<WaterCanister>("DestructibleObject", at);
			if (heater != null)
			{
				Vector3 near = heater.transform.position;
				point = near + (near - at).normalized * (Vector3.Distance(at, near) > 9f ? 8f : 1.5f);
				reach = 0.5f;
				if (Vector3.Distance(at, near) < 2.7f || Vector3.Distance(player.position, point) < 1f)
				{
					point = at;
					reach = 100f;
					blast = Vector3.Distance(at, near) < 2.7f;
				}
			}
			printed += Fight(point, reach, blast);
		}
		Assert.True(general.HasDied);
		// A movie can be skipped with Space after two seconds of playback: the defeat's, then the outro.
		printed += Printed("seconds 2.5\ntap Space\nseconds 2.5\ntap Space\nseconds 1");
		string[] lines = printed.Split(Environment.NewLine);
		Assert.Contains("[sound] MuckingtonDefeat", lines);
		Assert.Equal(new[] { "[level] OutroVideo", "[level] GameWon" }, Array.FindAll(lines, line => line.StartsWith("[level]")));
		GameWon won = Camera.main.GetComponent<GameWon>();
		Assert.Equal("00:31".Length, ((List<KZSprite>)Field(won, "CompletionTime")).Count);
		Assert.Equal(GlobalRegistry.TotalCrystalsCollected.ToString().Length, ((List<KZSprite>)Field(won, "CrystalsCollected")).Count);
	}
}
