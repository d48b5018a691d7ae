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
	/// Plays on while the spawned enemies fall one at a time, as the code fells them with Die, until
	/// the sector's objective is met; one at a time, as a player's blows would, so that the crystals
	/// that each drops go back to their pool before it runs dry. Gives back what was printed.
	/// </summary>
	static string DefeatEnemiesUntil(Func<bool> met)
	{
		string printed = "";
		for (int i = 0; i < 60 && !met(); i++)
		{
			printed += Printed("seconds 1.5");
			GameObject[] enemies = GameObject.FindGameObjectsWithTag("Enemy");
			if (enemies.Length > 0)
			{
				enemies[0].GetComponent<AIController>().Die();
			}
		}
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
		Play("seconds 5\ntap Return\nseconds 0.5\npress W\nseconds 3\nrelease W");
		Assert.Equal(4.5f, Vector3.Distance(new Vector3(41f, 2f, 120f), Game.sector1.ExitGate.transform.position), 1);
		Assert.Equal(Game.Sector.TWO, Game.currentSector);
		Play("seconds 2");
		Assert.True(ComMessage.messagePlaying);
		Assert.Equal(ComMessage.MessageSource.WEDGE, typeof(ComMessage).GetField("source", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Game.cinematicComUnit));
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
		DefeatEnemiesUntil(() => Game.currentSector != Game.Sector.FOUR);
		Assert.Equal(Game.Sector.FIVE, Game.currentSector);
		Play("seconds 2.5\ntap Space\nseconds 1");
		Assert.NotNull(player.HeatrayGun);
		Assert.True(NewWeaponDisplay.newWeaponDisplayActive);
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
		Play("press S\nseconds 1.2\nrelease S\nseconds 3\ntap Space\nseconds 1.5");
		Assert.Equal(Game.Sector.EIGHT, Game.currentSector);
		Assert.Equal(Sector8.SectorState.START_BATTLE, Game.sector8.CurrentState);
		Assert.True(HintDisplay.HintDisplayed);
		Assert.NotNull(GameObject.Find("GeneralMuckington(Clone)"));
	}

	[Fact]
	public void TheGeneralsDefeatPlaysTheLastMovieThenTheOutroAndGameWonShowsCrystalsAndTime()
	{
		Begin("EIGHT");
		Assert.Equal(Sector8.SectorState.START_BATTLE, Game.sector8.CurrentState);
		GameObject.Find("GeneralMuckington(Clone)").GetComponent<AIController>().Die();
		string[] printed = Printed("seconds 2.5\ntap Space\nseconds 3\ntap Space\nseconds 1").Split(Environment.NewLine);
		Assert.Contains("[sound] MuckingtonDefeat", printed);
		Assert.Equal(new[] { "[level] OutroVideo", "[level] GameWon" }, Array.FindAll(printed, line => line.StartsWith("[level]")));
		GameWon won = Camera.main.GetComponent<GameWon>();
		FieldInfo time = typeof(GameWon).GetField("CompletionTime", BindingFlags.NonPublic | BindingFlags.Instance);
		FieldInfo crystals = typeof(GameWon).GetField("CrystalsCollected", BindingFlags.NonPublic | BindingFlags.Instance);
		Assert.Equal("00:10".Length, ((List<KZSprite>)time.GetValue(won)).Count);
		Assert.Equal(GlobalRegistry.TotalCrystalsCollected.ToString().Length, ((List<KZSprite>)crystals.GetValue(won)).Count);
	}
}
