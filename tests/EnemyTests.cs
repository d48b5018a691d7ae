/*
 * Plays scripted input through the game level and small test scenes, then checks what the enemies
 * did: that they spawn, chase, hurt the player and die dropping crystals and loot, throw their
 * named projectiles, pause between smacks, and that a lost last life leads to GameLost and back to
 * MainMenu. Most tests load GameLevel and play 10.5 s first, then Place an enemy eight units ahead
 * of the player. Seen polls the scene for a spawned clone by name. Tests that only watch an attack
 * set GlobalRegistry.PlayerInvincible so the player survives.
 */
using System;
using UnityEngine;
using Xunit;

/// <summary>
/// The game level's enemies, from the spawners that the player walks into: they chase, attack and
/// die, their specials fly, and losing every life ends the game.
/// </summary>
public class EnemyTests : LevelTest
{
	/// <summary>Loads the game level, waits out the loading screen and walks into sector one's spawn trigger.</summary>
	static KZMainCharacter WalkIntoSectorOne()
	{
		Load("GameLevel");
		Play("seconds 10.5\npress W\nseconds 1.5\nrelease W");
		return Game.player;
	}

	static int Alive(Type type)
	{
		// Each object found is cast to AIController, so the type passed must derive from it or the
		// cast throws.
		return Array.FindAll(UnityEngine.Object.FindObjectsOfType(type), o => !((AIController)o).HasDied).Length;
	}

	[Fact]
	public void SpawnedEnemiesChaseAndHitThePlayerAndDieFromTheStaffDroppingCrystals()
	{
		KZMainCharacter player = WalkIntoSectorOne();
		Play("seconds 5");
		Assert.True(Alive(typeof(AI_MuckCritter)) > 0);
		Assert.True(Alive(typeof(AI_MuckmanBruiser)) > 0);
		Assert.True(player.Health < player.MaxHealth);

		// 25 taps 0.2 s apart keep the player attacking for about 5 s.
		for (int i = 0; i < 25; i++)
		{
			Play("tap Mouse0\nseconds 0.2");
		}
		Play("seconds 2");
		Assert.True(GlobalRegistry.TotalCrystalsCollected > 0);
		// FindObjectsOfType still returns bruisers that have died, which is what lets this find
		// one with HasDied set.
		Assert.Contains(UnityEngine.Object.FindObjectsOfType(typeof(AI_MuckmanBruiser)), o => ((AIController)o).HasDied);
	}

	/// <summary>Beside the game level: a muck critter finds its way round a wall to the citizen it chases.</summary>
	[Fact]
	public void CritterChasesItsTargetAroundAWall()
	{
		Load("PathAroundWall");
		AIController critter = GameObject.Find("Critter").GetComponent<AIController>();
		Play("seconds 4");
		Vector3 at = critter.transform.position;
		// Math.Abs accepts the critter on either side of the wall.
		Assert.InRange(Math.Abs(at.x), 5f, 8f);
		Assert.InRange(at.z, 5f, 9f);
		Assert.False(critter.LOSD);
	}

	static GameObject Place(string aiClass, KZMainCharacter player)
	{
		GameObject enemy = (GameObject)UnityEngine.Object.Instantiate(Levels.Enemy(aiClass));
		// The spawn point is eight units along the player's facing, not along world forward.
		enemy.transform.position = player.transform.position + player.transform.forward * 8f;
		return enemy;
	}

	/// <summary>Plays until an object of that name is in the scene, for at most the given seconds.</summary>
	static bool Seen(string name, float seconds)
	{
		// t grows by 0.1 for every six frames played, so the limit is in seconds only at 60 frames
		// a second. For a limit of 3 that is about 30 polls, about 180 frames.
		for (float t = 0f; t < seconds; t += 0.1f)
		{
			Play("frames 6");
			if (GameObject.Find(name) != null)
			{
				return true;
			}
		}
		return false;
	}

	[Fact]
	public void EachEnemyThrowsItsProjectilesAndStompsItsRings()
	{
		Load("GameLevel");
		Play("seconds 10.5");
		KZMainCharacter player = Game.player;
		GlobalRegistry.PlayerInvincible = true;
		// A fixed seed makes the random draws repeat from run to run.
		UnityEngine.Random.seed = 3;

		GameObject critter = Place("AI_MuckCritter", player);
		Assert.True(Seen("MuckBall(Clone)", 3f));
		Assert.True(Seen("MuckBallImpact(Clone)", 3f));
		// Each enemy is destroyed before the next is placed, so the projectiles seen afterwards
		// come from the enemy that is in the scene.
		UnityEngine.Object.Destroy(critter);

		GameObject slinger = Place("AI_MuckmanSludgeSlinger", player);
		Assert.True(Seen("SludgeBall(Clone)", 3f));
		Assert.True(Seen("SludgeBallImpact(Clone)", 4f));
		Assert.NotNull(player.GetComponent<StatusEffect_Gooed>());
		UnityEngine.Object.Destroy(slinger);

		GameObject commander = Place("AI_WelkCommander", player);
		Assert.True(Seen("Donut(Clone)", 8f));
		Assert.True(Seen("DonutCrumbs(Clone)", 6f));
		Assert.True(Seen("GroundPoundRing(Clone)", 12f));
		UnityEngine.Object.Destroy(commander);

		AI_GeneralMuckington general = Place("AI_GeneralMuckington", player).GetComponent<AI_GeneralMuckington>();
		Assert.True(Seen("MuckCritterGrenade(Clone)", 30f));
		Play("seconds 6");
		Assert.NotEmpty(general.SpawnedCritters);
		Assert.True(Seen("TripleStompRing(Clone)", 30f));
	}

	[Fact]
	public void TheGeneralsCritterGrenadeHurtsThePlayerInItsBurst()
	{
		Load("GameLevel");
		Play("seconds 10.5");
		KZMainCharacter player = Game.player;
		GlobalRegistry.PlayerInvincible = true;
		Place("AI_GeneralMuckington", player);
		Assert.True(Seen("MuckCritterGrenade(Clone)", 30f));
		// Invincibility ends only once the grenade is out, so health is read just before its burst
		// and earlier hits cannot pass the check.
		GlobalRegistry.PlayerInvincible = false;
		Play("press S\nseconds 0.4\nrelease S");
		int health = player.Health;
		Assert.True(Seen("CritterGrenadeExplosion(Clone)", 6f));
		Assert.True(player.Health < health);
	}

	[Fact]
	public void MainMenuOnTheContinueScreenLeavesTheNextGamesAmmoShown()
	{
		KZMainCharacter player = WalkIntoSectorOne();
		// Two health points let the spawned enemies bring up the continue screen quickly. The loop
		// gives up when Time.time reaches 40 s.
		player.Health = 2;
		while (!KZSpriteCamera.bShowContinueScreen && Time.time < 40f)
		{
			Play("seconds 0.25");
		}
		Assert.True(KZSpriteCamera.bShowContinueScreen);
		Play("click 471 141\nframes 30\nclick 204 190\nseconds 2.5\ntap Space\nseconds 11");
		// The ammo sprite is checked three times, half a second apart, so it must stay shown and
		// not just appear once.
		for (int i = 0; i < 3; i++)
		{
			Play("seconds 0.5");
			Assert.True(Game.player.HUD.Sprite_CurrentAmo != null && KZSpriteCollection.Contains(Game.player.HUD.Sprite_CurrentAmo[0]));
		}
	}

	[Fact]
	public void WithNoRoamingWaypointsAnEnemyOutOfReachOfThePlayerStandsWhereItIs()
	{
		Load("GameLevel");
		Play("seconds 10.5");
		GameObject bruiser = Place("AI_MuckmanBruiser", Game.player);
		// Overrides the position set by Place: forty units along world forward. 'at' keeps the
		// assigned point for the comparison.
		Vector3 at = bruiser.transform.position = Game.player.transform.position + Vector3.forward * 40f;
		Play("seconds 3");
		Assert.True(Vector3.Distance(Flat(at), Flat(bruiser.transform.position)) < 1f);
	}

	[Fact]
	public void AGuardBesideThePlayerSmacksOnlyOnceInItsSmackDelay()
	{
		Load("GameLevel");
		Play("seconds 10.5");
		GlobalRegistry.PlayerInvincible = true;
		AI_WelkGuard guard = Place("AI_WelkGuard", Game.player).GetComponent<AI_WelkGuard>();
		// Its baton charge, drawn at random, would knock the player out of smacking reach.
		guard.BatonChargeDelay = float.MaxValue;
		// The starting values make the first gap large. A first smack at 2 s gives 2 − (−10) = 12,
		// so shortest stays min(10, 12) = 10.
		float last = -10f, shortest = 10f;
		int smacks = 0;
		for (int i = 0; i < 600; i++)
		{
			// A frame counts as a smack when the text it prints contains A_MeleeAttack.
			if (Printed("frames 1").Contains("A_MeleeAttack"))
			{
				smacks++;
				shortest = Math.Min(shortest, Time.time - last);
				last = Time.time;
			}
		}
		Assert.True(smacks > 2);
		Assert.True(shortest >= guard.SmackDelay);
	}

	[Fact]
	public void AnEnemysLootFromItsTableDropsAtItsCorpse()
	{
		Load("GameLevel");
		Play("seconds 10.5");
		GlobalRegistry.PlayerInvincible = true;
		AIController bruiser = Place("AI_MuckmanBruiser", Game.player).GetComponent<AIController>();
		bruiser.LootTable = new GameObject[] { EngineHost.Prefab(new GameObject("Loot")) };
		// At most 60 taps, about 12 s of attacking. If the bruiser has not died by then, no loot
		// is found and the Find below returns null, so the test fails.
		for (int i = 0; i < 60 && !bruiser.HasDied; i++)
		{
			Play("tap Mouse0\nseconds 0.2");
		}
		Play("seconds 2");
		// The loot only has to land within ten units of where the bruiser lies.
		Assert.True(Vector3.Distance(Flat(bruiser.transform.position), Flat(GameObject.Find("Loot(Clone)").transform.position)) < 10f);
	}

	[Fact]
	public void LosingTheLastLifeLoadsGameLostWhoseButtonReturnsToTheMainMenu()
	{
		KZMainCharacter player = WalkIntoSectorOne();
		player.NumLifes = 1;
		player.Health = 2;
		// With one life and two health points, twelve seconds among the spawned enemies end the
		// game.
		Play("seconds 12");
		Assert.Equal("GameLost", Application.loadedLevelName);
		Assert.True(Camera.main.audio.isPlaying);
		Play("click 300 110\nframes 2");
		Assert.Equal("MainMenu", Application.loadedLevelName);
	}
}
