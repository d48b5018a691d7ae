// The movie levels: a camera, the cutscene loader with the placeholder movies shipped beside the
// program (each holds its length in seconds), and the full-screen movie that plays one of them and
// loads the next level.
using System;
using System.IO;
using UnityEngine;

public static partial class Levels
{
	/// <summary>The cutscenes by index: 0 the intro, 1 to 6 those the sectors play, 7 the outro.</summary>
	static string[] Cinematics()
	{
		string[] urls = new string[8];
		for (int i = 0; i < urls.Length; i++)
		{
			urls[i] = "file://" + Path.Combine(AppContext.BaseDirectory, "Movies", "Cinematic" + i + ".ogv");
		}
		return urls;
	}

	static void MovieLevel(int videoIndex, string next)
	{
		MainCamera("Main Camera");
		new GameObject("CutsceneManager").AddComponent<CutsceneManager>().cinematicsUrls = Cinematics();
		FullScreenMovie movie = new GameObject("FullScreenMovie").AddComponent<FullScreenMovie>();
		movie.ingame = false;
		movie.videoIndex = videoIndex;
		movie.mAudio = EngineHost.SilentClip("Cinematic" + videoIndex, 1f);
		movie.loadLevelOnComplete = next;
	}

	static void IntroVideo()
	{
		MovieLevel(0, "GameLevel");
	}

	static void OutroVideo()
	{
		MovieLevel(7, "GameWon");
	}
}
