// Each sector's own objects in the game level: its props, triggers, waypoints, clips, the in-game
// movies that close it and sector four's in-engine cinematic; the breakable props with the pieces
// they fly apart into; and the GameWon level that the outro movie loads. Enemies and spawners belong
// to Enemies.cs. Blank placeholder assets only.
using System.Reflection;
using UnityEngine;

public static partial class Levels
{
	/// <summary>Fills the fields of the sector objects under the Game object and lays out what they point at.</summary>
	static void Sectors(GameObject environment, GameObject game)
	{
		Box(environment, "Sector5Ground", "Ground", new Vector3(-100f, -5.55f, -90f), new Vector3(200f, 1f, 220f));
		Box(environment, "Sector8Ground", "Ground", new Vector3(100f, -3.5f, -90f), new Vector3(200f, 1f, 220f));
		// Sector four's fights stand by the main floor's south edge: a railing keeps a knocked-back player on it.
		Box(environment, "Sector4Railing", "Scenery", new Vector3(-100f, 5f, 19.5f), new Vector3(200f, 10f, 1f));
		Transform interactive = environment.transform.Find("InteractiveObjects");

		Sector1 one = game.GetComponentInChildren<Sector1>();
		GameObject wall = Box(environment, "InvisibleWall", "Default", new Vector3(41f, 2f, 124f), new Vector3(44f, 4f, 1f));
		one.invisibleWall = wall.AddComponent<InvisibleWall>();
		one.sectorCloseEventPrefab = Movie("Sector1Close", 1);
		one.GameHintTrigger = HintTrigger(environment, "MuckmenHint", new Vector3(41f, 1f, 128f), HintDisplay.HintType.DEFEAT_MUCKMEN);
		one.SectorInteractiveObjects = EngineHost.Prefab(SectorOneProps());
		SectorOneProps().transform.parent = interactive;

		Box(environment, "StrongboxPenBack", "Scenery", new Vector3(-1.5f, 1f, 61f), new Vector3(8f, 2f, 0.6f));
		Box(environment, "StrongboxPenWest", "Scenery", new Vector3(-5.5f, 1f, 63.5f), new Vector3(0.6f, 2f, 5.6f));
		Box(environment, "StrongboxPenEast", "Scenery", new Vector3(2.5f, 1f, 63.5f), new Vector3(0.6f, 2f, 5.6f));
		Sector2 two = game.GetComponentInChildren<Sector2>();
		two.eventPrefab = Movie("Sector2Close", 2);
		two.SectorInteractiveObjects = EngineHost.Prefab(SectorTwoProps());

		Sector4 four = game.GetComponentInChildren<Sector4>();
		four.Sector4_Cutscene_2 = Cinematic("Sector4_Cutscene_2");
		four.Sector4_Cutscene_3 = Movie("Sector4_Cutscene_3", 4);

		Sector5 five = Clips(game.GetComponentInChildren<Sector5>(), 5f);
		five.gameObject.AddComponent<AudioSource>();
		five.TakodaPrefab = Enemy("AI_UndergroundSoldier");
		five.TakodaWaypoint = Child(environment, "TakodaWaypoint");
		five.TakodaWaypoint.transform.position = new Vector3(-80f, -5f, -75f);
		five.FinalWaypoint = Child(environment, "FinalWaypoint");
		five.FinalWaypoint.transform.position = new Vector3(-66f, -5f, -54f);
		five.FinalCutsceneTrigger = Box(environment, "FinalCutsceneTrigger", "Default", new Vector3(-66f, -3f, -54f), new Vector3(1f, 4f, 6f));
		five.FinalCutsceneTrigger.AddComponent<InvisibleWall>();
		five.Cutscene = Movie("Sector5Close", 5);
		five.GameHintTrigger = HintTrigger(environment, "HydrantHint", new Vector3(-50f, -4f, -62f), HintDisplay.HintType.FIRE_HYDRANT);
		five.DisplayMaterial = EngineHost.BlankMaterial("HydrantTally", 256, 512);
		five.SectorInteractiveObjects = EngineHost.Prefab(SectorFiveProps());

		Sector8 eight = Clips(game.GetComponentInChildren<Sector8>(), 3f);
		eight.WedgeFlybyPrefab = Child(environment, "WedgeFlyby");
		eight.WedgeFlybyPrefab.transform.position = new Vector3(80f, 10f, 12f);
		Animation flyby = eight.WedgeFlybyPrefab.AddComponent<Animation>();
		flyby.clip = EngineHost.Clip("flyby", 5f);
		flyby.AddClip(flyby.clip, "flyby");
		eight.WedgeFlybyCanisterBone = Child(eight.WedgeFlybyPrefab, "b_Canister");
		eight.WedgeFlybyCanisterBone.transform.localPosition = new Vector3(0f, 0f, 4f);
		eight.GeneralMuckingtonPrefab = Enemy("AI_GeneralMuckington");
		eight.MuckmanBruiserPrefab = Enemy("AI_MuckmanBruiser");
		eight.CanisterPrefab = EngineHost.Prefab(Prop<WaterCanister>("WaterCanister", Vector3.zero, true).gameObject);
		eight.MuckingtonDefeatPrefab = Movie("MuckingtonDefeat", 6);
	}

	/// <summary>An in-game movie: one of the cutscenes that the cutscene loader holds, with its sound.</summary>
	static GameObject Movie(string name, int videoIndex)
	{
		FullScreenMovie movie = EngineHost.Prefab(new GameObject(name)).AddComponent<FullScreenMovie>();
		movie.videoIndex = videoIndex;
		movie.mAudio = EngineHost.SilentClip(name, 1f);
		return movie.gameObject;
	}

	/// <summary>An in-engine cinematic: its own camera, off until the cinematic runs, and its sound.</summary>
	static GameObject Cinematic(string name)
	{
		GameObject cinematic = EngineHost.Prefab(new GameObject(name));
		SetupCinematic setup = cinematic.AddComponent<SetupCinematic>();
		setup.cinematicCamera = Child(cinematic, "CinematicCamera").AddComponent<Camera>();
		setup.cinematicCamera.enabled = false;
		setup.audioc = EngineHost.SilentClip(name, 10f);
		return cinematic;
	}

	static GameObject HintTrigger(GameObject parent, string name, Vector3 position, HintDisplay.HintType type)
	{
		GameObject trigger = Box(parent, name, "Default", position, new Vector3(10f, 2f, 2f));
		trigger.collider.isTrigger = true;
		trigger.AddComponent<ActivateHint>().Type = type;
		return trigger;
	}

	/// <summary>
	/// A breakable prop on the DestructibleObject layer: its collider, a rigidbody when it can be
	/// pushed, the pieces it flies apart into, the effect it leaves and its sounds.
	/// </summary>
	static T Prop<T>(string name, Vector3 position, bool pushed) where T : DestructibleObject
	{
		GameObject prop = new GameObject(name);
		prop.tag = "DestructibleObject";
		prop.layer = LayerMask.NameToLayer("DestructibleObject");
		prop.transform.position = position;
		prop.AddComponent<BoxCollider>();
		if (pushed)
		{
			prop.AddComponent<Rigidbody>();
		}
		for (int i = 0; i < 2; i++)
		{
			GameObject piece = Child(prop, name + "Piece" + i);
			piece.transform.localPosition = new Vector3(0f, 0.25f - 0.5f * i, 0f);
			piece.transform.localScale = new Vector3(1f, 0.5f, 1f);
			piece.AddComponent<MeshRenderer>().material = EngineHost.BlankMaterial(name, 256, 256);
		}
		T component = Clips(prop.AddComponent<T>(), 0.5f);
		FieldInfo effects = typeof(T).GetField("destructionParticleEffects");
		if (effects != null)
		{
			effects.SetValue(component, new GameObject[] { Effect(name + "Break") });
		}
		return component;
	}

	/// <summary>Sector one's crates, chest and barrel: a crate before the chest to the left of the player's way.</summary>
	static GameObject SectorOneProps()
	{
		GameObject props = new GameObject("Sector1");
		Prop<Crate>("Crate", new Vector3(45.6f, 0.5f, 141f), true).transform.parent = props.transform;
		Prop<Chest>("Chest", new Vector3(45.6f, 0.5f, 139.3f), true).transform.parent = props.transform;
		Prop<Crate>("Crate", new Vector3(30f, 0.5f, 140f), true).transform.parent = props.transform;
		Prop<Barrel>("Barrel", new Vector3(52f, 0.5f, 140f), true).transform.parent = props.transform;
		return props;
	}

	/// <summary>Sector two's strongboxes in a row in their pen, one of which the sector gives the key, and a Welk TV.</summary>
	static GameObject SectorTwoProps()
	{
		GameObject props = new GameObject("Sector2");
		GameObject key = EngineHost.Prefab(new GameObject("Key"));
		GameObject pickup = Child(key, "KeyPickup");
		BoxCollider reach = pickup.AddComponent<BoxCollider>();
		reach.isTrigger = true;
		reach.size = new Vector3(2f, 2f, 2f);
		pickup.AddComponent<KeyPickup>();
		pickup.AddComponent<MeshRenderer>().material = Uber();
		GameObject arrow = EngineHost.Prefab(new GameObject("KeyArrow"));
		arrow.AddComponent<LocationArrow>().Arrow = Model("Arrow");
		for (int i = 0; i < 3; i++)
		{
			WelkStrongbox box = Prop<WelkStrongbox>("WelkStrongbox", new Vector3(-3.5f + 2f * i, 0.5f, 62f), true);
			box.transform.parent = props.transform;
			box.KeyPrefab = key;
			box.ArrowPrefab = arrow;
		}

		WelkTV tv = Prop<WelkTV>("WelkTV", new Vector3(10f, 1f, 70f), false);
		tv.transform.parent = props.transform;
		WelkTVScreen screen = Child(tv.gameObject, "Screen").AddComponent<WelkTVScreen>();
		screen.gameObject.AddComponent<MeshRenderer>().material = EngineHost.BlankMaterial("WelkTVScreen", 256, 256);
		screen.renderer.material.mainTexture = new MovieTexture();
		tv.screens = new WelkTVScreen[] { screen };
		tv.crystalSpawnPoint = Child(tv.gameObject, "CrystalSpawnPoint");
		tv.crystalSpawnPoint.transform.localPosition = new Vector3(0f, 0.5f, -1f);
		tv.redCrystal = PickupItem("TVRedCrystal", Pickup.PickupType.RedCrystal, 1);
		return props;
	}

	/// <summary>Sector five's fire hydrants in an arc ahead of the player's start, each over the sewer spawner of its number, and a barrel to their north.</summary>
	static GameObject SectorFiveProps()
	{
		GameObject props = new GameObject("Sector5");
		Prop<Barrel>("Barrel", new Vector3(-55f, -4.55f, -45f), true).transform.parent = props.transform;
		GameObject stream = Effect("WaterStream");
		GameObject splash = Effect("WaterSplash");
		GameObject tube = EngineHost.Prefab(new GameObject("WaterTube"));
		tube.AddComponent<Animation>().AddClip(EngineHost.Clip("Take 001", 1f), "Take 001");
		GameObject sewer = Model("SewerWater");
		Vector3[] places = { new Vector3(-58f, -4.55f, -58.7f), new Vector3(-57f, -4.55f, -58.2f), new Vector3(-56.3f, -4.55f, -57.3f), new Vector3(-56.2f, -4.55f, -56.2f), new Vector3(-56.7f, -4.55f, -55.1f) };
		for (int i = 0; i < 5; i++)
		{
			FireHydrant hydrant = Prop<FireHydrant>("FireHydrant", places[i], false);
			hydrant.transform.parent = props.transform;
			Animation animation = hydrant.gameObject.AddComponent<Animation>();
			animation.AddClip(EngineHost.Clip("hit", 0.5f), "hit");
			animation.AddClip(EngineHost.Clip("explode", 1f), "explode");
			hydrant.WaterStream = stream;
			hydrant.WaterSplash = splash;
			hydrant.WaterModel = tube;
			hydrant.SewerWater = sewer;
			hydrant.SewerNumber = i + 1;
		}
		return props;
	}

	/// <summary>The end screen that the outro movie loads: a camera with GameWon and its music.</summary>
	static void GameWon()
	{
		GameObject camera = MainCamera("Main Camera");
		camera.audio.clip = EngineHost.SilentClip("GameWonTheme", 30f);
		camera.AddComponent<GameWon>().Sound_Button = EngineHost.SilentClip("ButtonClick", 0.2f);
	}
}
