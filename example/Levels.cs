// The levels that the code loads by name, built in code as the engine would load them: objects,
// components, field values and blank placeholder assets; no game logic.
using UnityEngine;

public static partial class Levels
{
	public static void Register()
	{
		Materials();
		Layers();
		EngineHost.RegisterLevel("MainMenu", MainMenu);
		EngineHost.RegisterLevel("ParticleTester", ParticleTester);
		EngineHost.RegisterLevel("MuckingtonTest", MuckingtonTest);
		EngineHost.RegisterLevel("ProgramTest", ProgramTest);
		EngineHost.RegisterLevel("JakesController", JakesController);
		EngineHost.RegisterLevel("EventSystem", EventSystem);
		EngineHost.RegisterLevel("ParticleEffects", ParticleEffects);
		EngineHost.RegisterLevel("LegacyParticles", LegacyParticles);
		EngineHost.RegisterLevel("SceneHelpers", SceneHelpers);
		EngineHost.RegisterLevel("SurfaceHelpers", SurfaceHelpers);
		EngineHost.RegisterLevel("Triggers", Triggers);
		EngineHost.RegisterLevel("AssetBundles", AssetBundles);
		EngineHost.RegisterLevel("AnimatedCharacter", AnimatedCharacter);
		EngineHost.RegisterLevel("Sparks", Sparks);
		EngineHost.RegisterLevel("Controllers", Controllers);
		EngineHost.RegisterLevel("Props", Props);
		EngineHost.RegisterLevel("PathAroundWall", PathAroundWall);
		EngineHost.RegisterLevel("PathWalledIn", PathWalledIn);
		EngineHost.RegisterLevel("IntroVideo", IntroVideo);
		EngineHost.RegisterLevel("GameLevel", GameLevel);
		EngineHost.RegisterLevel("OutroVideo", OutroVideo);
		EngineHost.RegisterLevel("GameLost", GameLost);
		EngineHost.RegisterLevel("GameWon", GameWon);
	}

	/// <summary>The materials that the code loads from Resources, there from the start, blank at the size of the atlas it indexes.</summary>
	static void Materials()
	{
		EngineHost.AddResource("Materials/MainMenu", EngineHost.BlankMaterial("MainMenu", 1024, 512));
		foreach (string name in new string[] { "UberMaterial", "NewWeaponDisplayBackground", "HUDMaterial", "LoadingBackground", "GameOvermaterial" })
		{
			EngineHost.AddResource("Materials/" + name, EngineHost.BlankMaterial(name, 1024, 1024));
		}
	}

	static GameObject MainCamera(string name)
	{
		GameObject camera = new GameObject(name, typeof(Camera), typeof(AudioSource), typeof(AudioListener));
		camera.tag = "MainCamera";
		return camera;
	}

	static void MainMenu()
	{
		GameObject camera = MainCamera("Main Camera");
		camera.AddComponent<MainMenu>().Sound_ButtonClick = EngineHost.SilentClip("ButtonClick", 0.2f);
		camera.AddComponent<KZSpriteCamera>();
		camera.AddComponent<SetupPostEffects>();
		camera.AddComponent<BloomAndFlares>();
		camera.AddComponent<Vignetting>();
		camera.AddComponent<ColorCorrectionCurves>();
	}
}
