using System;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts a level of the example afresh, as the program does, for each test.</summary>
public abstract class LevelTest
{
	protected LevelTest()
	{
		EngineHost.Reset();
		Levels.Register();
		MenuDisplay.current_menu = "none";
		MenuDisplay.switchFrame = false;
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
}

public class MainMenuTests : LevelTest
{
	[Fact]
	public void MainMenuStartsAndRunsFrames()
	{
		Load("MainMenu");
		Play("frames 60");
		Assert.Equal("MainMenu", Application.loadedLevelName);
		Assert.NotNull(Camera.main.GetComponent<MainMenu>());
		Assert.NotNull(MenuDisplay.controls);
	}
}
