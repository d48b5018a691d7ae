/*
 * Clicks through the MainMenu level's menus and checks MenuDisplay.CurrentMenu, GlobalRegistry
 * settings and the engine state they drive. The constructor, which xUnit runs before each test,
 * loads MainMenu and plays ten frames. Each step constant clicks one point and gives two frames
 * for the menu to change. The constants are joined into scripts, so Options has to come before
 * Controls, Audio, Video or Back, which click points on the options screen.
 */
using System;
using UnityEngine;
using Xunit;

/// <summary>
/// The menus of the MainMenu level, clicked where they draw their buttons on the 800x400 screen
/// (script coordinates: origin at the bottom left).
/// </summary>
public class MenuTests : LevelTest
{
	const string Options = "click 204 140\nframes 2\n";
	const string Controls = "click 400 239\nframes 2\n";
	const string Audio = "click 400 204\nframes 2\n";
	const string Video = "click 400 169\nframes 2\n";
	const string Back = "click 400 134\nframes 2\n";

	public MenuTests()
	{
		Load("MainMenu");
		Play("frames 10");
	}

	[Fact]
	public void VisitPrintsTheSiteUrl()
	{
		MenuButton visit = (MenuButton)Field(Camera.main.GetComponent<MainMenu>(), "VisitButton");
		Assert.Equal(MainMenu.LinkBtn, visit.TexturePosition);
		Play("mouse 206 80\nframes 1");
		// Hovering swaps the button's texture to its rollover version.
		Assert.Equal(MainMenu.LinkBtnOver, visit.TexturePosition);
		Assert.Contains("[url] http://www.game-site.example/", Printed("click 206 80\nframes 1"));
		// The visit link opens no menu.
		Assert.Equal("none", MenuDisplay.CurrentMenu);
	}

	[Fact]
	public void OptionsOpensTheHubWhoseButtonsOpenEachScreenAndGoBack()
	{
		Play(Options);
		Assert.Equal("options", MenuDisplay.CurrentMenu);
		foreach (string[] screen in new string[][] { new[] { Controls, "controls" }, new[] { Audio, "audio" }, new[] { Video, "video" } })
		{
			Play(screen[0]);
			Assert.Equal(screen[1], MenuDisplay.CurrentMenu);
			Play("tap Escape\nframes 2");
			Assert.Equal("options", MenuDisplay.CurrentMenu);
		}
		Play(Back);
		Assert.Equal("none", MenuDisplay.CurrentMenu);
	}

	[Fact]
	public void AudioSlidersAndMuteSetTheVolumesAndCancelRestoresThem()
	{
		// The current values are saved so they can be compared after Cancel.
		float master = GlobalRegistry.MasterVolume, music = GlobalRegistry.MusicVolume, effects = GlobalRegistry.SoundFxVolume, mute = GlobalRegistry.MuteSounds;
		Play(Options + Audio);
		// Dragging from x 260 to 316 on one row moves a slider.
		Play("mouse 260 266\npress Mouse0\nframes 1\nmouse 316 266\nframes 1\nrelease Mouse0\nframes 1");
		Play("click 490 200\nclick 403 132\nclick 254 92\nframes 1");
		Assert.Equal(0.25f, GlobalRegistry.MasterVolume, 3);
		Assert.Equal(0.75f, GlobalRegistry.MusicVolume, 3);
		Assert.Equal(0.5f, GlobalRegistry.SoundFxVolume, 3);
		// A MuteSounds of 0 goes with IsMuted being true: 0 is the ticked state, as the later
		// check of mute == 0f against IsMuted confirms.
		Assert.Equal(0f, GlobalRegistry.MuteSounds);
		// The audio manager picks up the new volumes while the screen is still open.
		Assert.Equal(GlobalRegistry.MasterVolume, KZ_AudioManager.MasterVolume);
		Assert.Equal(GlobalRegistry.MusicVolume, KZ_AudioManager.MusicVolume);
		Assert.Equal(GlobalRegistry.SoundFxVolume, KZ_AudioManager.SFXVolume);
		Assert.True(KZ_AudioManager.IsMuted);
		// Cancel returns to options and puts back every saved value, both in GlobalRegistry and in
		// the audio manager.
		Play("click 446 64\nframes 1");
		Assert.Equal("options", MenuDisplay.CurrentMenu);
		Assert.Equal(master, GlobalRegistry.MasterVolume);
		Assert.Equal(music, GlobalRegistry.MusicVolume);
		Assert.Equal(effects, GlobalRegistry.SoundFxVolume);
		Assert.Equal(mute, GlobalRegistry.MuteSounds);
		Assert.Equal(mute == 0f, KZ_AudioManager.IsMuted);
		Assert.Equal(master, KZ_AudioManager.MasterVolume);
	}

	[Fact]
	public void WithMuteTickedTheGameIsSilent()
	{
		try
		{
			// After mute is ticked and applied, Back leaves options, the next click starts the
			// intro and Space skips to GameLevel.
			string printed = Printed(Options + Audio + "click 254 92\nclick 359 64\nframes 2\n" + Back + "click 204 190\nseconds 2.5\ntap Space\nseconds 3");
			Assert.Equal("GameLevel", Application.loadedLevelName);
			// Only output from the intro on is checked, since clicks made before the mute was
			// applied may print sounds.
			Assert.DoesNotContain("[sound]", printed.Substring(printed.IndexOf("[level] IntroVideo")));
		}
		finally
		{
			// LevelTest's constructor does not reset MuteSounds, so the finally sets it back to 1,
			// the unticked value, whatever the outcome.
			GlobalRegistry.MuteSounds = 1f;
		}
	}

	[Fact]
	public void VideoRowsSetTheQualityAndCancelRestoresIt()
	{
		Play(Options + Video);
		// The first click after the screen opens is ignored.
		Play("click 400 255\nclick 400 255\nframes 1");
		Assert.Equal("low", GlobalRegistry.VideoQuality);
		Assert.Equal(QualityLevel.Fastest, QualitySettings.currentLevel);
		Assert.Equal(10f, QualitySettings.shadowDistance);
		Assert.Equal(RenderingPath.Forward, Camera.main.renderingPath);
		// Pressing on one row and releasing on another changes nothing.
		Play("press Mouse0\nframes 1\nmouse 400 135\nframes 2\nrelease Mouse0\nframes 1");
		Assert.Equal("low", GlobalRegistry.VideoQuality);
		// Applying, reopening Video and then the doubled click on the bottom row set veryhigh.
		Play("click 355 59\nframes 2" + "\n" + Video + "click 400 135\nclick 400 135\nframes 1");
		Assert.Equal("veryhigh", GlobalRegistry.VideoQuality);
		Assert.Equal(QualityLevel.Fantastic, QualitySettings.currentLevel);
		Assert.Equal(50f, QualitySettings.shadowDistance);
		Assert.Equal(RenderingPath.DeferredLighting, Camera.main.renderingPath);
		// Cancel reverts to low, the quality applied before the screen was last opened.
		Play("click 445 59\nframes 1");
		Assert.Equal("options", MenuDisplay.CurrentMenu);
		Assert.Equal("low", GlobalRegistry.VideoQuality);
		Assert.Equal(QualityLevel.Fastest, QualitySettings.currentLevel);
		Assert.Equal(RenderingPath.Forward, Camera.main.renderingPath);
	}

	[Fact]
	public void AHeldClickOpensTheVideoScreenWithNoRowAndTheFirstHeldClickOnARowSelectsIt()
	{
		const string Held = "press Mouse0\nframes 5\nrelease Mouse0\nframes 1\n";
		string quality = GlobalRegistry.VideoQuality;
		// Held clicks open options and then video without picking a row as the screen opens. The
		// first held click on a row then selects it, whereas tapped clicks need two.
		Play("mouse 204 140\n" + Held + "mouse 400 169\n" + Held);
		Assert.Equal("video", MenuDisplay.CurrentMenu);
		Assert.Equal(quality, GlobalRegistry.VideoQuality);
		Play("mouse 400 215\n" + Held);
		Assert.Equal("medium", GlobalRegistry.VideoQuality);
		Assert.Equal(QualityLevel.Simple, QualitySettings.currentLevel);
	}

	[Fact]
	public void OnALargerScreenTheVideoRowsAreClickedWhereTheyAreDrawn()
	{
		// At 1000x500 the rows are drawn elsewhere, so these clicks use other coordinates than the
		// 800x400 tests.
		Screen.width = 1000;
		Screen.height = 500;
		try
		{
			Play("click 204 240\nframes 2\nclick 500 219\nframes 2\nclick 500 182\nclick 500 182\nframes 1");
			Assert.Equal("veryhigh", GlobalRegistry.VideoQuality);
			Play("click 500 303\nframes 1");
			Assert.Equal("low", GlobalRegistry.VideoQuality);
		}
		finally
		{
			// Restored in the finally so later tests click on the 800x400 screen.
			Screen.width = 800;
			Screen.height = 400;
		}
	}

	[Fact]
	public void ControlsReassignAppliesCancelKeepsAndDefaultsRestore()
	{
		// The prefix ends in "tap " so that the key name appended to it completes the command.
		const string reassignForward = "click 300 219\nclick 260 52\ntap ";
		string printed = Printed(Options + Controls + reassignForward + "X\nclick 465 52\nframes 2");
		// Split gives one more piece than there are separators: seven pieces mean six [sound]
		// lines.
		Assert.Equal(6, printed.Split("[sound]").Length - 1);
		Assert.Equal("options", MenuDisplay.CurrentMenu);
		Assert.Equal(KeyCode.X, GlobalRegistry.Forward);
		// Reassigning to Y and cancelling keeps X.
		Play(Controls + reassignForward + "Y\nclick 540 52\nframes 2");
		Assert.Equal(KeyCode.X, GlobalRegistry.Forward);
		Play(Controls + reassignForward + "Alpha7");
		// The label for Alpha7 takes a texture lying at or past the right edge of Keymap6.
		Assert.True(((MenuLabel[])Field(MenuDisplay.controls, "KeyLabels"))[0].TexturePosition.x >= MenuAtlasPositions.Keymap6.xMax);
		Play("tap Escape\nframes 2");
		// Escape left the screen without applying Alpha7.
		Assert.Equal(KeyCode.X, GlobalRegistry.Forward);
		// The defaults click and then applying bring back W.
		Play(Controls + "click 335 52\nclick 465 52\nframes 2");
		Assert.Equal(KeyCode.W, GlobalRegistry.Forward);
	}

	[Fact]
	public void AClickBesideEveryButtonChangesNothing()
	{
		// IntroVideo is registered with an empty setup, so a stray click that started the game
		// would not load the movie. The checks below still catch any move off the menu.
		EngineHost.RegisterLevel("IntroVideo", delegate { });
		string printed = Printed("click 160 190\nclick 130 140\nclick 206 50\nframes 2");
		Assert.DoesNotContain("[url]", printed);
		Assert.Equal("none", MenuDisplay.CurrentMenu);
		Play(Options + "click 300 239\nclick 300 204\nclick 300 169\nclick 300 134\nframes 2");
		Assert.Equal("options", MenuDisplay.CurrentMenu);
		Assert.Equal("MainMenu", Application.loadedLevelName);
	}

	[Fact]
	public void AtVeryHighTheEffectsDrawTheMenusAndAtLowTheCameraDoes()
	{
		Play(Options + Video + "click 400 135\nclick 400 135\nframes 2");
		BloomAndFlares bloom = Camera.main.GetComponent<BloomAndFlares>();
		Assert.True(bloom.enabled);
		// Clearing the buffer and drawing one frame shows that it is filled again, both with the
		// effects on at veryhigh and with them off at low.
		MenuDisplay.m_MaterialBuffer = null;
		Play("frames 1");
		Assert.NotNull(MenuDisplay.m_MaterialBuffer);
		Play("click 400 255\nframes 2");
		Assert.False(bloom.enabled);
		Assert.False(Camera.main.GetComponent<Vignetting>().enabled);
		Assert.False(Camera.main.GetComponent<ColorCorrectionCurves>().enabled);
		MenuDisplay.m_MaterialBuffer = null;
		Play("frames 1");
		Assert.NotNull(MenuDisplay.m_MaterialBuffer);
	}
}
