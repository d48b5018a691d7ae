// Small levels that hold the game's scene helpers, named after what they test: objects, components,
// field values and blank placeholder assets.
using UnityEngine;

public static partial class Levels
{
	/// <summary>A blank one-unit quad facing up.</summary>
	static Mesh Quad()
	{
		Mesh mesh = new Mesh();
		mesh.vertices = new Vector3[] { new Vector3(-0.5f, 0f, -0.5f), new Vector3(0.5f, 0f, -0.5f), new Vector3(0.5f, 0f, 0.5f), new Vector3(-0.5f, 0f, 0.5f) };
		mesh.normals = new Vector3[] { Vector3.up, Vector3.up, Vector3.up, Vector3.up };
		mesh.uv = new Vector2[] { new Vector2(0f, 0f), new Vector2(1f, 0f), new Vector2(1f, 1f), new Vector2(0f, 1f) };
		mesh.colors = new Color[] { Color.white, Color.white, Color.white, Color.white };
		mesh.triangles = new int[] { 0, 2, 1, 0, 3, 2 };
		mesh.RecalculateBounds();
		return mesh;
	}

	static GameObject QuadObject(string name, Vector3 position)
	{
		GameObject quad = Box(name, position);
		quad.GetComponent<MeshFilter>().mesh = Quad();
		return quad;
	}

	static GameObject TriggerVolume(string name, Vector3 position, Vector3 size)
	{
		GameObject volume = Block(name, "Default", position, size);
		volume.collider.isTrigger = true;
		return volume;
	}

	/// <summary>
	/// Stands in for the game level's player: the object that the game's triggers look for, with
	/// the player's own scripts switched off. Game.player is what the game level's Game sets.
	/// </summary>
	static GameObject Player(Vector3 position)
	{
		GameObject player = new GameObject("Player");
		player.tag = "Player";
		player.transform.position = position;
		player.AddComponent<AnimController>().enabled = false;
		Game.player = player.AddComponent<KZMainCharacter>();
		Game.player.enabled = false;
		return player;
	}

	/// <summary>
	/// Helpers that need no physics: merged meshes, waypoint markers hidden by a script call of an
	/// event graph that also drives a cart, a follower of the cart, a rotating windmill, a rock
	/// placed at random, a billboard, a delayed spawn and the quality buttons.
	/// </summary>
	static void SceneHelpers()
	{
		GameObject camera = MainCamera("Main Camera");
		camera.transform.position = new Vector3(0f, 5f, -10f);
		camera.AddComponent<ChangeQuality>();

		GameObject merged = new GameObject("MergedTiles");
		merged.AddComponent<MeshMerger>().meshFilters = new MeshFilter[0];
		for (int i = 0; i < 2; i++)
		{
			QuadObject("Tile" + i, new Vector3(i, 0f, 0f)).transform.parent = merged.transform;
		}

		GameObject waypoints = new GameObject("Waypoints");
		waypoints.AddComponent<WaypointMeshController>();
		for (int i = 0; i < 3; i++)
		{
			QuadObject("WaypointMarker" + i, new Vector3(4f * i, 0f, 8f)).transform.parent = waypoints.transform;
		}

		GameObject cart = Box("Cart", new Vector3(-6f, 0f, 0f));
		GameObject follower = new GameObject("CartLamp");
		follower.AddComponent("Parent_Transform_Only");
		follower.SendMessage("SetOwner", cart);

		Box("Windmill", new Vector3(0f, 0f, 5f)).AddComponent<ObjectRotator>();

		randomizeTransfoms rock = Box("Rock", new Vector3(3f, 0f, 3f)).AddComponent<randomizeTransfoms>();
		rock.translateMin = -1f;
		rock.translateMax = 1f;
		rock.translateX = true;
		rock.translateZ = true;
		rock.rotateMin = 0f;
		rock.rotateMax = 360f;
		rock.rotationY = true;
		rock.scaleMin = 0f;
		rock.scaleMax = 1f;
		rock.scaleY = true;

		QuadObject("Billboard", new Vector3(0f, 1f, 10f)).AddComponent<KZ_Camera_Facing>();

		SpawnDelayedPrefab delayed = new GameObject("DelayedFirework").AddComponent<SpawnDelayedPrefab>();
		delayed.delay = 1f;
		delayed.prefab = EngineHost.Prefab(new GameObject("Firework"));

		KZ_EventData keepCart = Node(0, "STOREOBJECT", 1);
		keepCart.SetFocusName = "Cart";
		keepCart.TargetObject = cart;
		KZ_EventData keepWaypoints = Node(1, "STOREOBJECT", 2);
		keepWaypoints.SetFocusName = "Waypoints";
		keepWaypoints.TargetObject = waypoints;
		KZ_EventData focusCart = Node(2, "SETFOCUS", 3);
		focusCart.SetFocusName = "Cart";
		KZ_EventData drive = Node(3, "MOVER", 4);
		drive.SpaceType = KZ_EventData.SpaceTypes.WORLD;
		drive.Translate = new Vector3(6f, 0f, 0f);
		drive.Duration = 1f;
		KZ_EventData focusWaypoints = Node(4, "SETFOCUS", 5);
		focusWaypoints.SetFocusName = "Waypoints";
		KZ_EventData hide = Node(5, "SCRIPTCALL");
		hide.ScriptCallFunction = "DebugOff";
		EventGraph("SceneEvents", keepCart, keepWaypoints, focusCart, drive, focusWaypoints, hide);
	}

	/// <summary>
	/// Helpers that rest on physics queries: two signs, one above the other, that align to the wall
	/// behind them, a dropped pickup that falls to the ground, cracks laid on the ground and a
	/// barrel's blob shadow.
	/// </summary>
	static void SurfaceHelpers()
	{
		MainCamera("Main Camera").transform.position = new Vector3(0f, 5f, -10f);
		Block("Ground", "Ground", new Vector3(0f, -1f, 0f), new Vector3(40f, 1f, 40f));
		Block("Wall", "Scenery", new Vector3(0f, 5f, -1f), new Vector3(10f, 10f, 1f));

		Block("Lower Sign", "Default", new Vector3(0f, 3f, 0f), Vector3.one).AddComponent<AlignToSurfaceNormal>().Range = 2f;
		Box("Sign", new Vector3(0f, 4f, 0f)).AddComponent<AlignToSurfaceNormal>().Range = 2f;

		Box("Pickup", Vector3.zero).AddComponent<DropableMover>().collisionMask = 1 << LayerMask.NameToLayer("Ground");

		SpawnCracks cracks = new GameObject("CrackSpawner").AddComponent<SpawnCracks>();
		cracks.transform.position = new Vector3(5f, 1f, 0f);
		cracks.prefab = EngineHost.Prefab(QuadObject("Crack", Vector3.zero));
		cracks.numSprites = 3;
		cracks.scale = 0.5f;
		cracks.spriteLifetime = 1f;
		cracks.randomOffset = new Vector3(0.5f, 0f, 0.5f);

		GameObject barrel = Block("Barrel", "Default", new Vector3(-5f, 1f, 0f), new Vector3(1f, 2f, 1f));
		GameObject shadow = QuadObject("BlobShadow", barrel.transform.position);
		shadow.transform.parent = barrel.transform;
		shadow.AddComponent<BlobShadowController>();
	}

	/// <summary>
	/// The player falls through a trigger that spawns an event graph, a hint trigger, a puddle and a
	/// spawner's trigger, which opens the spawner's door, onto a floor.
	/// </summary>
	static void Triggers()
	{
		MainCamera("Main Camera").transform.position = new Vector3(0f, 5f, -15f);
		new GameObject("Characters");
		GameObject player = Player(new Vector3(0f, 12f, 0f));
		player.AddComponent<BoxCollider>();
		player.AddComponent<Rigidbody>();

		KZ_EventData spawnAmbusher = Node(0, "INSTANTIATE", 1);
		spawnAmbusher.TargetObject = EngineHost.Prefab(new GameObject("Ambusher"));
		KZ_EventData leap = Node(1, "MOVER");
		leap.MoveType = KZ_EventData.MoveTypes.SET;
		leap.Translate = new Vector3(2f, 0f, 2f);
		leap.Duration = 0.5f;
		GameObject ambush = EngineHost.Prefab(EventGraph("AmbushEvent", spawnAmbusher, leap).gameObject);
		TriggerVolume("AmbushTrigger", new Vector3(0f, 9f, 0f), new Vector3(4f, 1f, 4f)).AddComponent<SpawnEvent>().eventPrefab = ambush;

		HintDisplay hints = new GameObject("HintDisplay").AddComponent<HintDisplay>();
		hints.HintMaterial = (Material)Resources.Load("Materials/UberMaterial");
		hints.HUDMaterial = (Material)Resources.Load("Materials/HUDMaterial");
		TriggerVolume("HydrantHint", new Vector3(0f, 7f, 0f), new Vector3(4f, 1f, 4f)).AddComponent<ActivateHint>().Type = HintDisplay.HintType.FIRE_HYDRANT;

		GameObject splash = EngineHost.Prefab(new GameObject("WaterSplash"));
		splash.AddComponent<DestroyObject>().DestroyTime = 0.5f;
		TriggerVolume("Puddle", new Vector3(0f, 3f, 0f), new Vector3(4f, 4f, 4f)).AddComponent<WaterSplashArea>().WaterParticle = splash;

		GameObject door = new GameObject("SpawnDoor", typeof(Animation));
		door.animation.AddClip(EngineHost.Clip("open", 1f), "open");
		door.animation.AddClip(EngineHost.Clip("close", 1f), "close");
		Block("Floor", "Ground", new Vector3(0f, -1f, 0f), new Vector3(10f, 1f, 10f));
		GameObject pad = Block("SpawnPad", "Spawners", Vector3.zero, new Vector3(4f, 1f, 4f));
		pad.collider.isTrigger = true;
		SpawnFactory factory = pad.AddComponent<SpawnFactory>();
		factory.spawnSource = SpawnFactory.SpawnSource.Door;
		factory.spawnSourceObject = door.transform;
		factory.RoamingWaypoints = new GameObject[0];
		pad.AddComponent<KZ_Trigger>().triggerType = KZ_Trigger.TriggerType.SPAWNER;
	}

	/// <summary>
	/// The asset bundle loader streams the placeholder bundles shipped beside the data path,
	/// behind a loading screen that pauses the player until the first two are in.
	/// </summary>
	static void AssetBundles()
	{
		MainCamera("Main Camera");
		Player(Vector3.zero);
		AssetBundleLoader loader = new GameObject("AssetBundleLoader").AddComponent<AssetBundleLoader>();
		loader.bundlesUrls = new string[] { "Buildings", "Props", "Decals" };
		loader.requiredIndex = 1;
	}
}
