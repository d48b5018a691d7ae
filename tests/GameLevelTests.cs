/*
 * Drives GameLevel through scripted input and checks movement, the camera, jumps, weapons,
 * tutorials, the pause menu and pickups. Begin adds Game settings before loading, because
 * LevelTest's constructor clears Levels.GameSettings for each test. It then plays until the
 * opening loading screen has closed and hands back Game.player. Each test alternates Play scripts
 * with assertions on the player, the camera, static flags of Game, HintDisplay, ComMessage and
 * MenuDisplay, or on what Printed captured.
 */
using System;
using UnityEngine;
using Xunit;

/// <summary>
/// The game level of the example, reached from the main menu or loaded as the program does with
/// the level's Game settings, and played through its input.
/// </summary>
public class GameLevelTests : LevelTest
{
	/// <summary>The game's statics as a new run of the program has them.</summary>
	/// <summary>Loads the game level and plays until its opening loading screen has closed.</summary>
	static KZMainCharacter Begin(params string[] settings)
	{
		// Settings go in before Load so the level starts with them; the Clear in LevelTest's
		// constructor keeps them out of the next test.
		Levels.GameSettings.AddRange(settings);
		Load("GameLevel");
		Play("seconds 10.5");
		return Game.player;
	}

	[Fact]
	public void PlayOnTheMainMenuShowsTheIntroMovieThenStartsSectorOne()
	{
		// The click comes after thirty frames of the menu. Space, tapped 2.5 seconds later, skips
		// the intro movie, and the last second gives GameLevel time to load, as the three [level]
		// lines show.
		string printed = Printed("frames 30\nclick 204 190\nseconds 2.5\ntap Space\nseconds 1", "MainMenu");
		// Only the lines printed on each level load are kept; Trim drops the carriage return that
		// Split on '\n' leaves when Environment.NewLine is two characters.
		string[] levels = Array.FindAll(printed.Split('\n'), line => line.StartsWith("[level]"));
		Assert.Equal(new[] { "[level] MainMenu", "[level] IntroVideo", "[level] GameLevel" }, Array.ConvertAll(levels, line => line.Trim()));
		Assert.Equal(Game.Sector.ONE, Game.currentSector);
		Assert.Same(Game.player.BoxingStaff, Game.player.CurrentWeapon);
	}

	[Fact]
	public void AMovieWithADelayStartsOnceAndSpaceSkipsItTwoSecondsIn()
	{
		Load("IntroVideo");
		// A one-second delay plus the two seconds before Space may skip makes three seconds, so
		// Space at 3.5 seconds lands after both.
		GameObject.Find("FullScreenMovie").GetComponent<FullScreenMovie>().videoDelay = 1f;
		Assert.Contains("[level] GameLevel", Printed("seconds 3.5\ntap Space\nseconds 1"));
	}

	[Fact]
	public void TheOutroWaitsBehindTheLoadingScreenUntilItsMovieIsListedThenPlays()
	{
		Load("OutroVideo");
		Play("frames 2");
		// Two frames in, the outro is held behind the loading screen.
		Assert.True(Game.loadingScreenActive);
		// The game level's stream has come in, so the cutscene loader goes on to the next movies.
		LoadLevelInBackground.progress = 1f;
		Assert.Contains("[level] GameWon", Printed("seconds 2.5\ntap Space\nseconds 1"));
	}

	[Fact]
	public void KeysWalkAndStrafeAlongTheCameraThatTheMouseTurns()
	{
		KZMainCharacter player = Begin();
		Transform camera = Camera.main.transform;
		Vector3 start = player.transform.position;
		// The frame after release lets the position be read once movement has stopped.
		Play("press W\nseconds 1\nrelease W\nframes 1");
		Vector3 walked = Flat(player.transform.position - start);
		// About seven units in one second are expected. Flattening the vector leaves any vertical
		// drift out of the check.
		Assert.InRange(walked.magnitude, 6.5f, 7.5f);
		Assert.InRange(Vector3.Angle(walked, Flat(camera.forward)), 0f, 3f);

		float yaw = camera.eulerAngles.y;
		Play("axis Mouse X 1\nseconds 1\naxis Mouse X 0\nframes 1");
		// Adding 360 before the remainder keeps the turn positive across the wrap. For example, a
		// yaw of 350 turning to 55 gives (55 − 350 + 360) % 360 = 65, inside 60 to 75.
		Assert.InRange((camera.eulerAngles.y - yaw + 360f) % 360f, 60f, 75f);

		start = player.transform.position;
		Play("press D\nseconds 0.5\nrelease D\nframes 1");
		// After the turn, D must move the player along the camera's new right vector, within 3
		// degrees.
		Assert.InRange(Vector3.Angle(Flat(player.transform.position - start), Flat(camera.right)), 0f, 3f);
	}

	[Fact]
	public void AWallAtThePlayersShoulderPullsTheCameraInToItNotPastIt()
	{
		KZMainCharacter player = Begin();
		// He walks north up to the level's wall, turns it to his right and looks down.
		Play("axis Mouse X 4\nframes 38\naxis Mouse X 0\npress W\nseconds 8\nrelease W\naxis Mouse X -4\nframes 20\naxis Mouse X 0\naxis Mouse Y -1\nseconds 1\naxis Mouse Y 0\nframes 1");
		Transform camera = Camera.main.transform;
		// The pivot is the player's position plus closeOffset turned by the camera's yaw alone. A
		// dot product near zero with the camera's forward means the camera sits at the pivot along
		// its view, neither behind it nor past it.
		Vector3 pivot = player.transform.position + Quaternion.Euler(0f, camera.eulerAngles.y, 0f) * camera.GetComponent<KZCamera>().closeOffset;
		Assert.InRange(Vector3.Dot(camera.position - pivot, camera.forward), -0.01f, 0.01f);
	}

	[Fact]
	public void SpaceJumpsAndAgainInTheAirDoubleJumps()
	{
		KZMainCharacter player = Begin();
		float y = player.transform.position.y;
		Play("tap Space\nframes 4");
		Assert.True(player.transform.position.y > y + 0.3f);
		// Four frames after Space the player is more than 0.3 units higher and the animation
		// controller reports MIDAIR.
		Assert.Equal(AnimController.eJumpState.MIDAIR, player.AnimController.jumpState);
		Play("tap Space");
		// The second tap, made in the air, shows as the staff's jump flip state.
		Assert.Equal("wep_bs_jump_flip", player.AnimStateManager.CurrentState.name);
	}

	[Fact]
	public void StrafeKeyTappedTwiceDashesAtTwoAndAHalfTimesWalkingSpeed()
	{
		KZMainCharacter player = Begin();
		// A tap and then a press of D make the double tap; the press holds the key so the dash
		// carries on.
		Play("tap D\npress D\nframes 1");
		Assert.Equal("wep_bs_dash_right", player.AnimStateManager.CurrentState.name);
		Vector3 start = player.transform.position;
		Play("seconds 0.4\nrelease D");
		Vector3 dashed = Flat(player.transform.position - start);
		// Walking covers about seven units a second, so two and a half times that is 17.5 units a
		// second. Over 0.4 seconds that is 7 units, inside 6 to 7.5.
		Assert.InRange(dashed.magnitude, 6f, 7.5f);
		Assert.InRange(Vector3.Angle(dashed, Flat(Camera.main.transform.right)), 0f, 3f);
	}

	[Fact]
	public void RunningForwardAGakBlasterShotAndTheLandingPlayOnTheUpperBody()
	{
		KZMainCharacter player = Begin("StartWithGakblaster");
		Play("press W\nframes 10\npress Mouse0\nframes 1");
		// While the player runs, the shot plays only on the upper body, as
		// playingUpperBodyAnimation reports, and the run carries on below.
		Assert.Equal("wep_gb_run_attack_UB", player.AnimStateManager.playingUpperBodyAnimation);
		Play("release Mouse0\nseconds 0.5\ntap Space\nframes 10\ntap Space\nseconds 1.2");
		// After a jump, a double jump and a landing with W still held, the upper-body landing clip
		// is enabled and the base state is back to running.
		Assert.True(player.animation["wep_gb_run_land_UB"].enabled);
		Assert.Equal("wep_gb_run", player.AnimStateManager.CurrentState.name);
	}

	[Fact]
	public void LeftClickStandingSwingsTheStaffFinisher()
	{
		KZMainCharacter player = Begin();
		Play("tap Mouse0");
		Assert.Equal("wep_bs_attack4", player.AnimStateManager.CurrentState.name);
		// The staff's trail is switched on for the swing.
		Assert.True(player.BoxingstaffTrail.active);
	}

	[Fact]
	public void NumberKeysSwitchWeaponsThatFireTheirShotsAndSpecials()
	{
		KZMainCharacter player = Begin("StartWithGakblaster", "StartWithHeatray", "StartWithSplashgloves");
		// With three starting weapons added, the Splash Gloves, the last setting, are the ones in
		// hand.
		Assert.Same(player.SplashGloves, player.CurrentWeapon);

		Play("tap Alpha2\ntap Mouse0");
		Assert.Same(player.GakBlaster, player.CurrentWeapon);
		Assert.NotNull(GameObject.Find("Mortar(Clone)"));
		// One shot leaves nine in the blaster's count.
		Assert.Equal(9, player.GakBlaster.CurrentAmo);
		// Filling skill energy to the required amount lets the right-click special fire at once
		// instead of being earned in play.
		player.GakBlaster.CurrentSkillEnergy = player.GakBlaster.RequiredSkillEnergy;
		Play("seconds 1\ntap Mouse1");
		Assert.NotNull(GameObject.Find("SuperMortar(Clone)"));

		Play("seconds 1\ntap Alpha4\ntap Mouse0");
		Assert.Same(player.HeatrayGun, player.CurrentWeapon);
		Assert.NotNull(GameObject.Find("Heatray(Clone)"));
		player.HeatrayGun.CurrentSkillEnergy = player.HeatrayGun.RequiredSkillEnergy;
		Play("seconds 1\ntap Mouse1");
		// The heatray special is counted as Heatray components named HeatraySpecial(Clone); three
		// are expected.
		Assert.Equal(3, Array.FindAll(UnityEngine.Object.FindObjectsOfType(typeof(Heatray)), o => o.name == "HeatraySpecial(Clone)").Length);

		Play("seconds 1\ntap Alpha3\ntap Mouse0");
		Assert.Same(player.SplashGloves, player.CurrentWeapon);
		Assert.Equal("wep_sg_attack4", player.AnimStateManager.CurrentState.name);
		player.SplashGloves.CurrentSkillEnergy = player.SplashGloves.RequiredSkillEnergy;
		Play("seconds 1\ntap Mouse1\nseconds 0.5");
		Assert.NotNull(GameObject.Find("sg_hurricane_cone(Clone)"));

		Play("seconds 5\ntap Alpha1");
		// Alpha1 brings back the staff, the weapon the main-menu test finds in hand at the start.
		Assert.Same(player.BoxingStaff, player.CurrentWeapon);
	}

	[Fact]
	public void OpeningHintRadioMessageAndControlTutorialFollowTheLoadingScreen()
	{
		Begin("StartWithGakblaster");
		// Two seconds after Begin the opening hint is up; four seconds later it has given way to
		// the radio message.
		Play("seconds 2");
		Assert.True(HintDisplay.HintDisplayed);
		Play("seconds 4");
		Assert.False(HintDisplay.HintDisplayed);
		Assert.True(ComMessage.messagePlaying);
		// Escape, thirty seconds and Escape again get past the radio message, and the last ten
		// seconds bring up the control tutorial.
		Play("tap Escape\nseconds 30\ntap Escape\nframes 2\nseconds 10");
		Assert.False(ComMessage.messagePlaying);
		Assert.True(Game.tutorial.tutorialPlaying);
		ControlTutorial control = Game.tutorial.GetComponent<ControlTutorial>();
		// Field reads private members of the tutorial; at this point its move-keys sprite must
		// show the A-key texture.
		Assert.Equal(Field(control, "aKey_Texture"), ((KZSprite)Field(control, "moveKeys")).TexturePosition);
	}

	[Fact]
	public void CombatTutorialShowsFightBackThenEachClickThenTheWeaponKeysAndClearsThem()
	{
		Begin("StartWithGakblaster");
		CombatTutorial combat = Game.tutorial.GetComponent<CombatTutorial>();
		// shown reads a private sprite of CombatTutorial by name and asks KZSpriteCollection
		// whether it holds it.
		Func<string, bool> shown = name => KZSpriteCollection.Contains((KZSprite)Field(combat, name));
		// The steps are checked at 24, 27.5, 30.5 and 35.5 seconds after Begin, and the tutorial
		// is over by 40.5.
		Play("seconds 24");
		Assert.True(shown("fightBackDesc"));
		Play("seconds 3.5");
		Assert.True(shown("lMouseClickDesc"));
		Assert.Equal(Field(combat, "lMouseClick_Texture"), ((KZSprite)Field(combat, "lMouseClick")).TexturePosition);
		Play("seconds 3");
		Assert.True(shown("rMouseClickDesc"));
		Assert.Equal(Field(combat, "rMouseClick_Texture"), ((KZSprite)Field(combat, "rMouseClick")).TexturePosition);
		Play("seconds 5");
		Assert.True(shown("weaponScrollDesc") && shown("numKeyDesc"));
		Play("seconds 5");
		Assert.False(Game.tutorial.tutorialPlaying);
		// Ending the tutorial must also remove its last four sprites, not just stop it.
		Assert.False(shown("weaponScroll") || shown("weaponScrollDesc") || shown("numKey") || shown("numKeyDesc"));
	}

	[Fact]
	public void EscapePausesAndTheMenuResumesOrLeavesForTheMainMenu()
	{
		Begin();
		Play("tap Escape\nframes 2");
		Assert.Equal("pause", MenuDisplay.CurrentMenu);
		Assert.True(GlobalRegistry.FreezePlayerInput);
		// The click resumes play: time scale is back to 1 and input is unfrozen.
		Play("click 400 224\nframes 2");
		Assert.Equal("none", MenuDisplay.CurrentMenu);
		Assert.Equal(1f, Time.timeScale);
		Assert.False(GlobalRegistry.FreezePlayerInput);

		Play("mouse 100 100\ntap Escape\nframes 2");
		Assert.Equal("pause", MenuDisplay.CurrentMenu);
		// Escape on the open pause menu prints Resume and the rollover sound. The exact match
		// means nothing else is printed.
		Assert.Equal("Resume" + Environment.NewLine + "[sound] Sound_Rollover" + Environment.NewLine, Printed("tap Escape\nframes 2"));
		Assert.Equal("none", MenuDisplay.CurrentMenu);
		Play("tap Escape\nframes 2");
		Assert.Equal("pause", MenuDisplay.CurrentMenu);
		// Two clicks, each given two frames, take the pause menu back to MainMenu, where the menu
		// state is reset to none.
		Play("click 400 154\nframes 2\nclick 370 149\nframes 2");
		Assert.Equal("MainMenu", Application.loadedLevelName);
		Assert.Equal("none", MenuDisplay.CurrentMenu);
	}

	[Fact]
	public void PickupsFlyToThePlayerAndAddHealthCrystalsAndAmmo()
	{
		Levels.GameSettings.Add("StartWithGakblaster");
		Load("GameLevel");
		Play("seconds 3.5");
		KZMainCharacter player = Game.player;
		player.Health -= 10;
		// The pickups are placed four units ahead of the player so that, by the test's name, they
		// fly to him within the 2.5 seconds played next.
		Vector3 near = player.transform.position + player.transform.forward * 4f;
		PickupManager.GetPickup(Pickup.PickupType.Health, near);
		PickupManager.GetPickup(Pickup.PickupType.RedCrystal, near);
		PickupManager.GetPickup(Pickup.PickupType.ToasterAmmo, near);
		Play("seconds 2.5");
		// Health must read 20 after losing 10 and taking one health pickup.
		Assert.Equal(20, player.Health);
		Assert.Equal(1, player.Points);
		Assert.Equal(15, player.GakBlaster.CurrentAmo);
		// The health bar width is 20/24 of 74 plus one, which is 61.67 + 1 = 62.67, compared to
		// three decimal places.
		Assert.Equal(20f / 24f * 74f + 1f, player.HUD.Sprite_HealthBar.ScreenPosition.width, 3);
		// HUD digits are sprites whose texture positions come from MuckwarsHUD's letter lookups: a
		// small 1 for one crystal, and a large 5 at index 1 for an ammo count of 15.
		Assert.Equal(MuckwarsHUD.GetSmallLetter('1'), player.HUD.Sprite_CrystalCount[0].TexturePosition);
		Assert.Equal(MuckwarsHUD.GetLargeLetter('5'), player.HUD.Sprite_CurrentAmo[1].TexturePosition);
		// No Pickup is left under the container once all three are collected.
		Assert.Empty(Game.PickupContainer.GetComponentsInChildren<Pickup>());
	}
}
