// The game level that the intro movie loads: ground and walls, the player with its rig, clips and
// weapon prefabs, the configured camera with the HUD, the effect and pickup managers, and the Game
// object with its tutorials, sectors and objective arrow. Enemies, spawners and each sector's own
// objects belong to the level's sector data. Blank placeholder assets only.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Text.RegularExpressions;
using UnityEngine;

public static partial class Levels
{
	/// <summary>Values of the Game component's fields, as the level's data holds them: "Name" sets a flag, "Name=Value" any field.</summary>
	public static List<string> GameSettings = new List<string>();

	/// <summary>The effects that the weapons keep, move and remove themselves; the others remove themselves.</summary>
	static readonly string[] HeldEffects = { "boxingstaff_level1_trail", "boxingstaff_brainbash_trail", "sg_attack1_trail", "sg_hurricane_cone", "sg_hurricane_drips", "sg_hurricane_swipe" };

	static GameObject Child(GameObject parent, string name)
	{
		GameObject child = new GameObject(name);
		child.transform.parent = parent.transform;
		return child;
	}

	/// <summary>A chain of children along a path such as "b_Root/b_Spine01", reusing those already there.</summary>
	static void Bones(GameObject root, string path)
	{
		Transform parent = root.transform;
		foreach (string name in path.Split('/'))
		{
			Transform bone = parent.Find(name);
			parent = bone != null ? bone : Child(parent.gameObject, name).transform;
		}
	}

	static GameObject Box(GameObject parent, string name, string layer, Vector3 position, Vector3 size)
	{
		GameObject box = Block(name, layer, position, size);
		box.transform.parent = parent.transform;
		return box;
	}

	/// <summary>Gives each empty clip field of the component a silent clip named after the field.</summary>
	static T Clips<T>(T component, float length) where T : Component
	{
		foreach (FieldInfo field in typeof(T).GetFields(BindingFlags.Public | BindingFlags.Instance))
		{
			if (field.FieldType == typeof(AudioClip) && field.GetValue(component) == null)
			{
				field.SetValue(component, EngineHost.SilentClip(field.Name, length));
			}
		}
		return component;
	}

	static Material Uber()
	{
		return (Material)Resources.Load("Materials/UberMaterial");
	}

	static GameObject Model(string name)
	{
		GameObject model = EngineHost.Prefab(new GameObject(name));
		model.AddComponent<MeshRenderer>().material = EngineHost.BlankMaterial(name, 256, 256);
		return model;
	}

	/// <summary>A blank effect that removes itself after a second.</summary>
	static GameObject Effect(string name)
	{
		GameObject effect = EngineHost.Prefab(new GameObject(name));
		effect.AddComponent<DestroyObject>().DestroyTime = 1f;
		return effect;
	}

	/// <summary>A shot with its script, a trigger sphere and a kinematic rigidbody, so that it meets what it flies into.</summary>
	static GameObject Shot<T>(string name) where T : Component
	{
		GameObject shot = EngineHost.Prefab(new GameObject(name));
		shot.AddComponent<T>();
		SphereCollider sphere = shot.AddComponent<SphereCollider>();
		sphere.isTrigger = true;
		sphere.radius = 0.3f;
		shot.AddComponent<Rigidbody>().isKinematic = true;
		return shot;
	}

	/// <summary>A pooled pickup: crystals fall and bounce on a solid sphere, the others sit in a trigger box.</summary>
	static GameObject PickupItem(string name, Pickup.PickupType type, int amount)
	{
		GameObject item = EngineHost.Prefab(new GameObject(name));
		item.layer = LayerMask.NameToLayer("Pickups");
		item.AddComponent<MeshRenderer>().material = Uber();
		if (type == Pickup.PickupType.RedCrystal)
		{
			item.AddComponent<SphereCollider>().radius = 0.2f;
			item.AddComponent<Rigidbody>();
		}
		else
		{
			item.AddComponent<BoxCollider>().isTrigger = true;
		}
		Pickup pickup = item.AddComponent<Pickup>();
		pickup.pickupType = type;
		pickup.amount = amount;
		pickup.sound = EngineHost.SilentClip(name, 0.5f);
		pickup.pickupEffect = Effect(name + "Effect");
		return item;
	}

	static void GameLevel()
	{
		enemies.Clear();
		GameObject environment = new GameObject("Environment");
		Box(environment, "Floor", "Ground", new Vector3(0f, -0.5f, 110f), new Vector3(400f, 1f, 180f));
		Box(environment, "WallNorth", "Scenery", new Vector3(0f, 5f, 200f), new Vector3(400f, 10f, 1f));
		Box(environment, "WallSouth", "Scenery", new Vector3(0f, 5f, -200f), new Vector3(400f, 10f, 1f));
		Box(environment, "WallEast", "Scenery", new Vector3(200f, 5f, 0f), new Vector3(1f, 10f, 400f));
		Box(environment, "WallWest", "Scenery", new Vector3(-200f, 5f, 0f), new Vector3(1f, 10f, 400f));
		GameObject exitGate = Box(environment, "ExitGate", "Scenery", new Vector3(41f, 2f, 120f), new Vector3(8f, 4f, 0.5f));
		Child(Child(environment, "InteractiveObjects"), "Pickups");

		GameObject camera = MainCamera("Configured Camera");
		KZCamera follow = camera.AddComponent<KZCamera>();
		camera.AddComponent<KZSpriteCamera>();
		Clips(camera.AddComponent<MuckwarsHUD>(), 0.2f);
		camera.AddComponent<ComMessage>().spriteSheet = EngineHost.BlankMaterial("ComMessage", 1024, 1024);
		NewWeaponDisplay weaponDisplay = Clips(camera.AddComponent<NewWeaponDisplay>(), 2f);
		weaponDisplay.backgroundMaterial = (Material)Resources.Load("Materials/NewWeaponDisplayBackground");
		weaponDisplay.textMaterial = EngineHost.BlankMaterial("NewWeaponDisplay", 1024, 1024);
		camera.AddComponent<SetupPostEffects>();
		camera.AddComponent<BloomAndFlares>();
		camera.AddComponent<Vignetting>();
		camera.AddComponent<ColorCorrectionCurves>();

		GameObject particles = new GameObject("ParticleManager");
		particles.tag = "ParticleManager";
		KZ_ParticleManager effects = particles.AddComponent<KZ_ParticleManager>();
		foreach (FieldInfo field in typeof(KZ_ParticleManager).GetFields(BindingFlags.Public | BindingFlags.Instance))
		{
			if (field.FieldType == typeof(GameObject))
			{
				field.SetValue(effects, Array.IndexOf(HeldEffects, field.Name) >= 0 ? EngineHost.Prefab(new GameObject(field.Name)) : Effect(field.Name));
			}
		}

		new GameObject("Characters");
		follow.player = PlayerCharacter().transform;

		HintDisplay hints = new GameObject("HintDisplay").AddComponent<HintDisplay>();
		hints.HintMaterial = EngineHost.BlankMaterial("Hints", 1024, 1024);
		hints.HUDMaterial = (Material)Resources.Load("Materials/HUDMaterial");

		GameObject game = new GameObject("Game");
		Settings(Clips(game.AddComponent<Game>(), 30f));
		GameObject tutorials = Child(game, "TutorialController");
		tutorials.AddComponent<TutorialController>().textureSheetMaterial = EngineHost.BlankMaterial("Tutorials", 1024, 1024);
		tutorials.AddComponent<ControlTutorial>();
		tutorials.AddComponent<CombatTutorial>();
		tutorials.AddComponent<HealthTutorial>();
		tutorials.AddComponent<EnergyTutorial>();
		GameObject one = Child(game, "Sector1");
		one.AddComponent<AudioSource>();
		Clips(one.AddComponent<Sector1>(), 6f).ExitGate = exitGate;
		Child(game, "Sector2").AddComponent<Sector2>();
		Child(game, "Sector4").AddComponent<Sector4>();
		Child(game, "Sector5").AddComponent<Sector5>();
		Child(game, "Sector8").AddComponent<Sector8>();
		Spawners(game);
		Sectors(environment, game);
		GameObject arrow = Child(game, "MoveArrowDisplay");
		arrow.AddComponent<MoveArrow>().material = Uber();
		arrow.AddComponent<MoveArrowDisplay>();

		GameObject prefabs = new GameObject("PrefabManager");
		prefabs.tag = "PrefabManager";
		KZ_PrefabManager pickups = prefabs.AddComponent<KZ_PrefabManager>();
		pickups.PickupHealth = PickupItem("PickupHealth", Pickup.PickupType.Health, 6);
		pickups.PickupRedCrystal = PickupItem("PickupRedCrystal", Pickup.PickupType.RedCrystal, 1);
		pickups.PickupAmmoHeatray = PickupItem("PickupAmmoHeatray", Pickup.PickupType.HeatRayAmmo, 10);
		pickups.PickupAmmoSplashGloves = PickupItem("PickupAmmoSplashGloves", Pickup.PickupType.SplashGlovesAmmo, 10);
		pickups.PickupAmmoGakBlaster = PickupItem("PickupAmmoGakBlaster", Pickup.PickupType.ToasterAmmo, 5);
		pickups.BlobShadow = Model("BlobShadow");

		new GameObject("SpawnLoader").AddComponent<SpawnLoader>();
	}

	/// <summary>The player at sector one's start: controller, animation clips of its table, bones, body, weapons and shots.</summary>
	static GameObject PlayerCharacter()
	{
		GameObject player = new GameObject("Player");
		player.tag = "Friendly";
		player.layer = 9;
		player.transform.position = new Vector3(41.2508f, 0.04753685f, 147.133f);
		player.transform.eulerAngles = new Vector3(0f, 190.2148f, 0f);
		player.AddComponent<CharacterController>().center = new Vector3(0f, 1f, 0f);

		TableClips(player, "BipedShared");
		Bones(player, "b_Root/b_Prop");
		Bones(player, "b_Root/b_Spine01/b_Spine02/b_L_Clavicle/b_L_UpperArm/b_L_Elbow/b_L_Wrist");
		Bones(player, "b_Root/b_Spine01/b_Spine02/b_R_Clavicle/b_R_UpperArm/b_R_Elbow/b_R_Wrist");
		Child(player, "Body").AddComponent<SkinnedMeshRenderer>().material = EngineHost.BlankMaterial("Body", 512, 512);

		KZMainCharacter character = Clips(player.AddComponent<KZMainCharacter>(), 1f);
		character.RespawnPrefab = Effect("Respawn");
		character.BoxingStaffPrefab = Model("BoxingStaff");
		character.GakBlasterPrefab = Model("GakBlaster");
		character.HeatrayGunPrefab = Model("HeatrayGun");
		character.SplashGlovePrefab = Model("SplashGlove");
		character.GakblasterProjectilePrefab = Shot<Mortar>("Mortar");
		character.GakBlasterSpecialPrefab = Shot<SuperMortar>("SuperMortar");
		character.HeatrayProjectilePrefab = Shot<Heatray>("Heatray");
		character.HeatraySpecialPrefab = Shot<Heatray>("HeatraySpecial");
		player.AddComponent<AnimController>();
		player.AddComponent<AnimStateManager>().AnimStatesFilePath = "BipedShared";
		return player;
	}

	/// <summary>An Animation with a silent clip for each animation that the state table in GlobalRegistry names, and for the other names given.</summary>
	static void TableClips(GameObject owner, string table, params string[] others)
	{
		Animation animation = owner.AddComponent<Animation>();
		string states = (string)typeof(GlobalRegistry).GetField(table, BindingFlags.Public | BindingFlags.Static).GetValue(null);
		List<string> names = new List<string>(others);
		foreach (Match clip in Regex.Matches(states, "animation=\"([^\"]+)\""))
		{
			names.Add(clip.Groups[1].Value);
		}
		foreach (string name in names)
		{
			if (animation.GetClip(name) == null)
			{
				animation.AddClip(EngineHost.Clip(name, 1f), name);
			}
		}
	}

	static void Settings(Game game)
	{
		foreach (string setting in GameSettings)
		{
			string[] pair = setting.Split('=');
			FieldInfo field = typeof(Game).GetField(pair[0]);
			object value = pair.Length == 1 ? true : field.FieldType.IsEnum ? Enum.Parse(field.FieldType, pair[1], true) : Convert.ChangeType(pair[1], field.FieldType, CultureInfo.InvariantCulture);
			field.SetValue(game, value);
		}
	}
}
