using System;
using UnityEngine;
using Xunit;

/// <summary>
/// The sectors of the example's game level played through their objectives, from the start of the
/// sector that the level's Game settings name, and the props that break on the way.
/// </summary>
public class SectorTests : LevelTest
{
	/// <summary>Plays the intro movie into the game level set to start at the sector, until its loading screen has closed.</summary>
	static KZMainCharacter Begin(string sector)
	{
		Levels.GameSettings.Add("StartSector=" + sector);
		Load("IntroVideo");
		Play("seconds 11");
		return Game.player;
	}

	[Fact]
	public void StaffKnocksTheCrateIntoTheChestAndBothBreakDroppingACrystalAndHealth()
	{
		KZMainCharacter player = Begin("ONE");
		int hurt = player.Health -= 10;
		Play("press W\nseconds 1.3\nrelease W\ntap Mouse0\nseconds 0.6\ntap Mouse0\nseconds 0.6\ntap Mouse0\nseconds 3");
		Assert.Null(GameObject.Find("Sector1/Crate"));
		Assert.Null(GameObject.Find("Sector1/Chest"));
		Assert.True(player.Points > 0);
		Assert.True(player.Health > hurt);
	}

	[Fact]
	public void TheKeyFromTheStrongboxesEndsSectorTwo()
	{
		Begin("TWO");
		Assert.Equal(Sector2.SectorState.COLLECT_KEY, Game.sector2.CurrentState);
		Play("press W\nseconds 1.2\nrelease W\ntap Mouse0\nseconds 0.6\ntap Mouse0\nseconds 0.6\ntap Mouse0\nseconds 4.5");
		Play("press W\nseconds 0.3\nrelease W\npress A\nseconds 0.4\nrelease A\npress D\nseconds 0.8\nrelease D\npress S\nseconds 0.35\nrelease S\npress A\nseconds 0.8\nrelease A\nframes 1");
		Assert.True(Game.sector2.KeyCollected);
		Assert.True(HintDisplay.HintDisplayed);
	}
}
