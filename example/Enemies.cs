// The game level's enemies and allies as prefabs, one for each AIController subclass: controller,
// animation clips of its table, bones, body, stun bone, loot table and its own prefab fields with
// their projectiles and effects; the sectors' spawners that release them; and GameLost, the level
// that losing every life loads. Blank placeholder assets only.
using System.Collections.Generic;
using UnityEngine;

public static partial class Levels
{
	/// <summary>The prefabs built for the level being built, by AIController subclass.</summary>
	static Dictionary<string, GameObject> enemies = new Dictionary<string, GameObject>();

	/// <summary>The prefab of an AIController subclass of the game, such as "AI_MuckCritter", built once for the level being built.</summary>
	public static GameObject Enemy(string aiClass)
	{
		// Each prefab is built on its first request and then reused, so every controller, grenade
		// and boss that asks for the same class shares one prefab; GameLevel clears the dictionary
		// before each build of the level.
		GameObject prefab;
		if (!enemies.TryGetValue(aiClass, out prefab))
		{
			// BuildEnemy may call Enemy for other classes: the commander asks for the guard, the
			// general for the bruiser, and the general's grenade for both critters. Those calls
			// fill the dictionary before this one returns, and an unknown class throws here and
			// leaves nothing stored.
			prefab = BuildEnemy(aiClass);
			// The entry is written only after the build has finished.
			enemies[aiClass] = prefab;
		}
		return prefab;
	}

	/// <summary>An effect that stays until the code that made it removes it.</summary>
	static GameObject Held(string name)
	{
		// Unlike Effect, no DestroyObject is added, so each instance lives until something removes
		// it.
		return EngineHost.Prefab(new GameObject(name));
	}

	static GameObject BuildEnemy(string aiClass)
	{
		// Each case starts from Creature, which sets the shared defaults, and then overwrites or
		// adds the class's own fields. Any field set here after Creature, such as AggroRange or
		// the tag, wins over its default.
		switch (aiClass)
		{
			case "AI_MuckCritter":
				AI_MuckCritter critter = Creature<AI_MuckCritter>("MuckCritter", "MuckCritter", 8, "death_splat2");
				// Transform.Find returns null for a missing path, and .gameObject would then
				// throw. Each path in these cases must therefore be a chain that Creature's Bones
				// calls made: b_Prop and b_R_Foot under b_Root, and b_Head, b_L_Hand and b_R_Hand
				// under b_Root/b_Spine01.
				critter.MuckTossHandJoint = critter.transform.Find("b_Root/b_Spine01/b_R_Hand").gameObject;
				// Shot has already added MuckBallController to the ball, so the GetComponent calls
				// below find it.
				critter.SludgeBallPrefab = Shot<MuckBallController>("MuckBall");
				critter.SludgeBallPrefab.GetComponent<MuckBallController>().ImpactPrefab = Effect("MuckBallImpact");
				// Fills the ball script's still empty public AudioClip fields with half-second
				// silent clips named after those fields.
				Clips(critter.SludgeBallPrefab.GetComponent<MuckBallController>(), 0.5f);
				// Runs after Creature, so the death component lands on the finished critter
				// prefab.
				Splat(critter.gameObject);
				return critter.gameObject;
			case "AI_SpasticMuckCritter":
				// The extra "death_splat2" joins "run" and "spawn" among the clip names that
				// Creature adds beside its table's own.
				AI_SpasticMuckCritter spastic = Creature<AI_SpasticMuckCritter>("SpasticMuckCritter", "SpasticCritter", 8, "death_splat2");
				spastic.SpineBone = spastic.transform.Find("b_Root/b_Spine01").gameObject;
				spastic.JawBone = spastic.transform.Find("b_Root/b_Spine01/b_Head").gameObject;
				spastic.DashPrefab = Held("SpasticDash");
				spastic.PukePrefab = Held("SpasticPuke");
				Splat(spastic.gameObject);
				return spastic.gameObject;
			case "AI_MuckmanBruiser":
				// No extra clip names are passed, so Creature adds only "run", "spawn" and the
				// MuckMan table's animations.
				AI_MuckmanBruiser bruiser = Creature<AI_MuckmanBruiser>("MuckmanBruiser", "MuckMan", 10);
				bruiser.RoarEffect = Held("BruiserRoar");
				bruiser.PunchTrail = Held("BruiserPunchTrail");
				bruiser.PunchBurst = Effect("BruiserPunchBurst");
				bruiser.LeftHandBone = bruiser.transform.Find("b_Root/b_Spine01/b_L_Hand").gameObject;
				bruiser.RightHandBone = bruiser.transform.Find("b_Root/b_Spine01/b_R_Hand").gameObject;
				// The foot bone hangs straight off b_Root, not under b_Spine01, which matches the
				// chain that Bones builds in Creature.
				bruiser.FootBone = bruiser.transform.Find("b_Root/b_R_Foot").gameObject;
				return bruiser.gameObject;
			case "AI_MuckmanSludgeSlinger":
				AI_MuckmanSludgeSlinger slinger = Creature<AI_MuckmanSludgeSlinger>("MuckmanSludgeSlinger", "SludgeSlinger", 12);
				slinger.SludgeTossHandJoint = slinger.transform.Find("b_Root/b_Spine01/b_R_Hand").gameObject;
				slinger.PunchTrail = Held("SlingerPunchTrail");
				slinger.PunchBurst = Effect("SlingerPunchBurst");
				slinger.LeftHandBone = slinger.transform.Find("b_Root/b_Spine01/b_L_Hand").gameObject;
				// Both fields point at the one right-hand object.
				slinger.RightHandBone = slinger.SludgeTossHandJoint;
				slinger.SludgeBallPrefab = Shot<SludgeBallController>("SludgeBall");
				slinger.SludgeBallPrefab.GetComponent<SludgeBallController>().ImpactPrefab = Effect("SludgeBallImpact");
				Clips(slinger.SludgeBallPrefab.GetComponent<SludgeBallController>(), 0.5f);
				return slinger.gameObject;
			case "AI_WelkGuard":
				AI_WelkGuard guard = Creature<AI_WelkGuard>("WelkGuard", "WelkGuard", 14);
				guard.BatonTrail = Held("BatonTrail");
				guard.ChargeImpact = Effect("ChargeImpact");
				guard.ChargeUp = Effect("ChargeUp");
				guard.SwingImpact = Effect("SwingImpact");
				guard.SwingPuff = Effect("SwingPuff");
				guard.ActionBone = guard.transform.Find("b_Root/b_Spine01/b_R_Hand").gameObject;
				return guard.gameObject;
			case "AI_WelkGuardElite":
				AI_WelkGuardElite elite = Creature<AI_WelkGuardElite>("WelkGuardElite", "WelkElite", 18);
				elite.BatonHit = Effect("BatonHit");
				elite.BatonTrail = Held("BatonerangTrail");
				elite.SmackTrail = Held("SmackTrail");
				elite.Deflection = Effect("Deflection");
				elite.ActionBone = elite.transform.Find("b_Root/b_Spine01/b_R_Hand").gameObject;
				return elite.gameObject;
			case "AI_WelkCommander":
				// The commander's 60 health and the general's 120 below stand far above the 8 to
				// 30 of every other class.
				AI_WelkCommander commander = Creature<AI_WelkCommander>("WelkCommander", "WelkCommander", 60, "hit2");
				// The ring prefab gets only its ButtBounceRing script: no DestroyObject, no
				// collider and no clips.
				commander.GroundPoundRingPrefab = EngineHost.Prefab(new GameObject("GroundPoundRing"));
				commander.GroundPoundRingPrefab.AddComponent<ButtBounceRing>();
				commander.DonutTossDonutPrefab = Donut();
				commander.BellyBumpPrefab = Effect("BellyBump");
				commander.BellyBone = commander.transform.Find("b_Root/b_Spine01").gameObject;
				commander.HealthBarMaterial = EngineHost.BlankMaterial("CommanderHealthBar", 1024, 1024);
				// Returns the same guard prefab that the sector controllers spawn; if it is not
				// built yet, it is built now, inside this build.
				commander.WelkGuardPrefab = Enemy("AI_WelkGuard");
				return commander.gameObject;
			case "AI_GeneralMuckington":
				AI_GeneralMuckington general = Creature<AI_GeneralMuckington>("GeneralMuckington", "GeneralMuckington", 120);
				general.TripleStompRingPrefab = EngineHost.Prefab(new GameObject("TripleStompRing"));
				general.TripleStompRingPrefab.AddComponent<TripleStompRingController>();
				// Grenade calls Enemy for both critter classes, so building the general also
				// builds them.
				general.MuckCritterGrenadePrefab = Grenade();
				general.MuckingtonGroundPound = Effect("MuckingtonGroundPound");
				general.HealthBarMaterial = EngineHost.BlankMaterial("GeneralHealthBar", 1024, 1024);
				general.MuckmanPrefab = Enemy("AI_MuckmanBruiser");
				general.TossHandJoint = general.transform.Find("b_Root/b_Spine01/b_R_Hand").gameObject;
				// Replaces the 25 that Creature set, so it must come after the Creature call to
				// take effect.
				general.AggroRange = 1000f;
				return general.gameObject;
			case "AI_Citizen":
				AI_Citizen citizen = Creature<AI_Citizen>("Citizen", "BipedShared", 30);
				// Overwrites the "Enemy" tag that Creature gave, so citizens keep layer 9 but
				// carry the Neutral tag.
				citizen.gameObject.tag = "Neutral";
				// Two colour pairs, for body and skin, in RGBA from 0 to 1: the zombie look and
				// the normal look, the latter plain white.
				citizen.ZombieRGB = new Color(0.5f, 0.6f, 0.4f, 1f);
				citizen.ZombieRGBSkin = new Color(0.4f, 0.6f, 0.3f, 1f);
				citizen.NormalRGB = Color.white;
				citizen.NormalRGBSkin = Color.white;
				return citizen.gameObject;
			case "AI_Guardian":
				AI_Guardian guardian = Creature<AI_Guardian>("Guardian", "BipedShared", 20);
				// The guardian and the soldier below are tagged Friendly like the player while
				// still on layer 9.
				guardian.gameObject.tag = "Friendly";
				guardian.RespawnTime = 10f;
				return guardian.gameObject;
			case "AI_UndergroundSoldier":
				AI_UndergroundSoldier soldier = Creature<AI_UndergroundSoldier>("UndergroundSoldier", "BipedShared", 20);
				soldier.gameObject.tag = "Friendly";
				// Soldiers carry the boxing staff weapon type of AnimController.
				soldier.WeaponType = AnimController.eWeaponType.BOXINGSTAFF;
				return soldier.gameObject;
			default:
				// Reached for any class without a case, including misspelt names; the message
				// names the requested class.
				throw new System.ArgumentException("no AIController subclass " + aiClass);
		}
	}

	/// <summary>
	/// A character on layer 9 tagged Enemy: controller, the clips that its table in GlobalRegistry
	/// names (and those the code plays by name), bones, a skinned body, and the AI with its table,
	/// health, stun bone, silent clips and the manager's loot pool.
	/// </summary>
	static T Creature<T>(string name, string table, int health, params string[] clips) where T : AIController
	{
		// The prefab takes its name from the first argument, while the second names the
		// GlobalRegistry table used for clips and animation states.
		GameObject creature = EngineHost.Prefab(new GameObject(name));
		creature.tag = "Enemy";
		// Layer 9 is the same layer that GameLevel gives the player.
		creature.layer = 9;
		// Lifts the CharacterController's centre one unit above the pivot.
		creature.AddComponent<CharacterController>().center = new Vector3(0f, 1f, 0f);

		// Example: Creature("MuckCritter", "MuckCritter", 8, "death_splat2") gives
		// {"death_splat2", "run", "spawn"} here. TableClips then adds each animation name found in
		// GlobalRegistry.MuckCritter, skipping any name already present.
		List<string> names = new List<string>(clips);
		names.Add("run");
		names.Add("spawn");
		// The table must name a public static string field of GlobalRegistry, because TableClips
		// reads it by reflection, and GetField returns null for a missing field.
		TableClips(creature, table, names.ToArray());
		// Bones reuses existing children, so the five calls yield one b_Root and one b_Spine01
		// with all five leaves under them.
		Bones(creature, "b_Root/b_Prop");
		Bones(creature, "b_Root/b_R_Foot");
		Bones(creature, "b_Root/b_Spine01/b_Head");
		Bones(creature, "b_Root/b_Spine01/b_L_Hand");
		Bones(creature, "b_Root/b_Spine01/b_R_Hand");
		// The blank 512 by 512 body material takes the prefab's name.
		Child(creature, "Body").AddComponent<SkinnedMeshRenderer>().material = EngineHost.BlankMaterial(name, 512, 512);

		creature.AddComponent<AnimController>();
		// The AnimStateManager and the AI both get the same table name as their state file path.
		creature.AddComponent<AnimStateManager>().AnimStatesFilePath = table;
		// Clips runs on T itself, so the subclass's public AudioClip fields, inherited ones
		// included, get one-second silent clips.
		T ai = Clips(creature.AddComponent<T>(), 1f);
		ai.AnimStateFilePath = table;
		ai.Health = health;
		// Shared defaults are aggro at 25 units and chase at 1.5; the general's case raises aggro
		// afterwards.
		ai.AggroRange = 25f;
		ai.ChaseDistance = 1.5f;
		// The head bone that Bones created above carries the stun particles.
		ai.StunParticleBone = creature.transform.Find("b_Root/b_Spine01/b_Head").gameObject;
		// An empty loot table rather than null.
		ai.LootTable = new GameObject[0];
		return ai;
	}

	/// <summary>The critter's death that splats it against what it flies into, off until the death starts it.</summary>
	static void Splat(GameObject critter)
	{
		// Its empty AudioClip fields get half-second silent clips.
		CritterDeath death = Clips(critter.AddComponent<CritterDeath>(), 0.5f);
		// Added disabled, so the death script stays inactive on the living critter.
		death.enabled = false;
		// The splat is an Effect, so it removes itself after one second.
		death.splatPrefab = Effect("CritterSplat");
		// The Decal child carries a Projector on the splat prefab.
		Child(death.splatPrefab, "Decal").AddComponent<Projector>();
	}

	/// <summary>The commander's donut: a solid sphere on a rigidbody that meets what it flies into.</summary>
	static GameObject Donut()
	{
		GameObject donut = EngineHost.Prefab(new GameObject("Donut"));
		// Tagged SceneObjects, like the grenade.
		donut.tag = "SceneObjects";
		// A solid, non-trigger sphere, unlike the trigger spheres that Shot makes.
		donut.AddComponent<SphereCollider>().radius = 0.3f;
		// A non-kinematic body with mass 0.1, so the physics engine moves it.
		donut.AddComponent<Rigidbody>().mass = 0.1f;
		DonutTossDonutController controller = Clips(donut.AddComponent<DonutTossDonutController>(), 0.5f);
		// The crumbs effect removes itself after one second.
		controller.ImpactPrefab = Effect("DonutCrumbs");
		return donut;
	}

	/// <summary>The general's pod of critters, held kinematic in his hand until he throws it.</summary>
	static GameObject Grenade()
	{
		GameObject pod = EngineHost.Prefab(new GameObject("MuckCritterGrenade"));
		pod.tag = "SceneObjects";
		pod.AddComponent<SphereCollider>().radius = 0.4f;
		Rigidbody body = pod.AddComponent<Rigidbody>();
		// Kinematic, so the physics engine does not move the pod until the flag is cleared; its
		// mass is 20.
		body.isKinematic = true;
		body.mass = 20f;
		MuckCritterGrenadeController controller = pod.AddComponent<MuckCritterGrenadeController>();
		// These are the same cached critter prefabs that the spawn controllers hold.
		controller.MuckCritterPrefab = Enemy("AI_MuckCritter");
		controller.SpasticCritterPrefab = Enemy("AI_SpasticMuckCritter");
		controller.ExplosionEffect = Effect("CritterGrenadeExplosion");
		return pod;
	}

	/// <summary>
	/// The spawners of the sectors that fight: a controller for each sector with a prefab for each
	/// enemy type, its factories at their spawn sources with a "SpawnerWaypoint" ahead of each,
	/// roaming waypoints, and the spawn triggers that the player walks into; set on the sectors.
	/// </summary>
	static void Spawners(GameObject game)
	{
		// The root object under which every controller, roaming waypoint and trigger of this
		// method is placed.
		GameObject spawners = new GameObject("Spawners");

		// Sector one's controller is given 5 as maxSpawnedUnits.
		SpawnFactoryController one = Controller(spawners, "Sector1Spawners", game, 5);
		// Three roaming points for sector one; the first of them also sets the facing of each
		// factory that uses this array.
		GameObject[] roamOne = Roaming(spawners, new Vector3(35f, 0f, 134f), new Vector3(47f, 0f, 134f), new Vector3(41f, 0f, 127f));
		// Example: roamOne[0] at (35,0,134) minus (30,0,126) is (5,0,8), which normalises to about
		// (0.53,0,0.85). The source faces that way, and the SpawnerWaypoint lands near
		// (31.6,0,128.5); 6 and 3 are maxAmount and maxActive.
		GameObject critters = Factory(one, "Sector1Critters", SpawnFactory.EnemyType.MuckCritter, SpawnFactory.SpawnSource.Sewer, new Vector3(30f, 0f, 126f), 6, 3, roamOne);
		GameObject bruisers = Factory(one, "Sector1Bruisers", SpawnFactory.EnemyType.Bruiser, SpawnFactory.SpawnSource.Door, new Vector3(52f, 0f, 126f), 4, 2, roamOne);
		// Finds the Sector1 that GameLevel adds before it calls Spawners; called earlier, this
		// would return null and the next line would throw.
		Sector1 sector1 = game.GetComponentInChildren<Sector1>();
		sector1.SectorFactorController = one;
		// One trigger box, 44 by 2 by 1 and centred at (41,1,137), activates both factories.
		sector1.SectorSpawnTriggers = new SpawnTrigger[] { Trigger(spawners, "SpawnTrigger1", new Vector3(41f, 1f, 137f), new Vector3(44f, 2f, 1f), critters, bruisers) };

		SpawnFactoryController two = Controller(spawners, "Sector2Spawners", game, 8);
		GameObject[] roamTwo = Roaming(spawners, new Vector3(-5f, 0f, 78f), new Vector3(6f, 0f, 66f), new Vector3(8f, 0f, 80f));
		GameObject guards = Factory(two, "Sector2Guards", SpawnFactory.EnemyType.Guard, SpawnFactory.SpawnSource.WelkVan, new Vector3(-12f, 0f, 84f), 4, 2, roamTwo);
		GameObject slingers = Factory(two, "Sector2Slingers", SpawnFactory.EnemyType.SludgeSlinger, SpawnFactory.SpawnSource.Sewer, new Vector3(12f, 0f, 60f), 4, 2, roamTwo);
		// SpawnSource.None gets no names from SourceClips, so its source object holds an empty
		// Animation.
		GameObject soldiers = Factory(two, "Sector2Soldiers", SpawnFactory.EnemyType.UnderGroundSoldier, SpawnFactory.SpawnSource.None, new Vector3(-9f, 0f, 70f), 2, 2, roamTwo);
		GameObject citizens = Factory(two, "Sector2Citizens", SpawnFactory.EnemyType.Citizen, SpawnFactory.SpawnSource.None, new Vector3(9f, 0f, 86f), 3, 3, roamTwo);
		Sector2 sector2 = game.GetComponentInChildren<Sector2>();
		// Sector two takes an array of controllers rather than a single controller field.
		sector2.SectorFactorControllers = new SpawnFactoryController[] { two };
		// A single 30 by 2 by 30 box releases all four sector-two factories.
		sector2.SectorSpawnTriggers = new SpawnTrigger[] { Trigger(spawners, "SpawnTrigger2", new Vector3(0f, 1f, 71f), new Vector3(30f, 2f, 30f), soldiers, citizens, guards, slingers) };

		SpawnFactoryController four = Controller(spawners, "Sector4Spawners", game, 10);
		GameObject[] roamFour = Roaming(spawners, new Vector3(-95f, 0f, 32f), new Vector3(-80f, 0f, 32f), new Vector3(-88f, 0f, 40f));
		GameObject waveGuards = Factory(four, "Wave1_1", SpawnFactory.EnemyType.Guard, SpawnFactory.SpawnSource.WelkVan, new Vector3(-97f, 0f, 38f), 4, 2, roamFour);
		GameObject waveCritters = Factory(four, "Wave1_2", SpawnFactory.EnemyType.MuckCritter, SpawnFactory.SpawnSource.Sewer, new Vector3(-78f, 0f, 38f), 4, 2, roamFour);
		Sector4 sector4 = game.GetComponentInChildren<Sector4>();
		sector4.SectorFactorController = four;
		sector4.SectorSpawnTriggers = new SpawnTrigger[] { Trigger(spawners, "SpawnTrigger4", new Vector3(-87f, 1f, 28f), new Vector3(16f, 2f, 16f), waveGuards, waveCritters) };
		// The wave-two factories, the commander and the helpers belong to the same controller but
		// sit in no trigger built here; they are only stored on Sector4.
		sector4.Wave2_1 = Factory(four, "Wave2_1", SpawnFactory.EnemyType.SludgeSlinger, SpawnFactory.SpawnSource.Sewer, new Vector3(-100f, 0f, 30f), 3, 2, roamFour);
		sector4.Wave2_2 = Factory(four, "Wave2_2", SpawnFactory.EnemyType.GuardElite, SpawnFactory.SpawnSource.Door, new Vector3(-74f, 0f, 30f), 2, 2, roamFour);
		// GetComponent takes the SpawnFactory off the factory object, because this field holds the
		// component.
		sector4.CommanderSpawner = Factory(four, "CommanderSpawner", SpawnFactory.EnemyType.WelkCommander, SpawnFactory.SpawnSource.None, new Vector3(-113f, 0f, 31f), 1, 1, roamFour).GetComponent<SpawnFactory>();
		sector4.CommanderHelp_1 = Factory(four, "CommanderHelp_1", SpawnFactory.EnemyType.Guard, SpawnFactory.SpawnSource.None, new Vector3(-110f, 0f, 40f), 2, 2, roamFour);
		sector4.CommanderHelp_2 = Factory(four, "CommanderHelp_2", SpawnFactory.EnemyType.Guard, SpawnFactory.SpawnSource.None, new Vector3(-110f, 0f, 26f), 2, 2, roamFour);
		// Only the two helper factories get aggressiveAI.
		sector4.CommanderHelp_1.GetComponent<SpawnFactory>().aggressiveAI = true;
		sector4.CommanderHelp_2.GetComponent<SpawnFactory>().aggressiveAI = true;

		SpawnFactoryController five = Controller(spawners, "Sector5Spawners", game, 8);
		GameObject[] roamFive = Roaming(spawners, new Vector3(-55f, 0f, -50f), new Vector3(-68f, 0f, -62f), new Vector3(-58f, 0f, -66f));
		Sector5 sector5 = game.GetComponentInChildren<Sector5>();
		sector5.SectorFactorControllers = new SpawnFactoryController[] { five };
		// Each Sewer is a sewer factory with 30 spawns, 2 active at once and 5 seconds between
		// spawns; the number only makes its name unique.
		sector5.SewerSpawnerOne = Sewer(five, 1, SpawnFactory.EnemyType.MuckCritter, new Vector3(-48f, 0f, -44f), roamFive);
		sector5.SewerSpawnerTwo = Sewer(five, 2, SpawnFactory.EnemyType.SludgeSlinger, new Vector3(-44f, 0f, -60f), roamFive);
		sector5.SewerSpawnerThree = Sewer(five, 3, SpawnFactory.EnemyType.SpasticCritter, new Vector3(-55f, 0f, -72f), roamFive);
		sector5.SewerSpawnerFour = Sewer(five, 4, SpawnFactory.EnemyType.MuckCritter, new Vector3(-72f, 0f, -70f), roamFive);
		sector5.SewerSpawnerFive = Sewer(five, 5, SpawnFactory.EnemyType.Bruiser, new Vector3(-76f, 0f, -48f), roamFive);
		// The box is 8 high and centred at y = -2, so it spans y -6 to 2; it lists the objects of
		// all five sewer factories.
		sector5.SectorSpawnTriggers = new SpawnTrigger[] { Trigger(spawners, "SpawnTrigger5", new Vector3(-62f, -2f, -55f), new Vector3(16f, 8f, 16f),
			sector5.SewerSpawnerOne.gameObject, sector5.SewerSpawnerTwo.gameObject, sector5.SewerSpawnerThree.gameObject, sector5.SewerSpawnerFour.gameObject, sector5.SewerSpawnerFive.gameObject) };
	}

	/// <summary>A controller with a prefab for each enemy type; the soldiers and the citizens share one each.</summary>
	static SpawnFactoryController Controller(GameObject parent, string name, GameObject game, int maxSpawnedUnits)
	{
		// The controller's object is a child of the Spawners root.
		SpawnFactoryController controller = Child(parent, name).AddComponent<SpawnFactoryController>();
		controller.Game = game;
		controller.maxSpawnedUnits = maxSpawnedUnits;
		// Each controller gets the same cached prefabs, so all four sectors' controllers share
		// them.
		controller.Bruiser = Enemy("AI_MuckmanBruiser");
		controller.SludgeSlinger = Enemy("AI_MuckmanSludgeSlinger");
		controller.MuckCritter = Enemy("AI_MuckCritter");
		controller.SpasticCritter = Enemy("AI_SpasticMuckCritter");
		controller.Guard = Enemy("AI_WelkGuard");
		controller.GuardElite = Enemy("AI_WelkGuardElite");
		controller.GeneralMuckington = Enemy("AI_GeneralMuckington");
		controller.WelkCommander = Enemy("AI_WelkCommander");
		// Chained assignment: all four soldier slots hold the one soldier prefab.
		controller.UnderGroundSoldier1 = controller.UnderGroundSoldier2 = controller.UnderGroundSoldier3 = controller.UnderGroundSoldier4 = Enemy("AI_UndergroundSoldier");
		// The three named guardian slots share the one guardian prefab, as the ten citizen slots
		// below share the one citizen prefab.
		controller.Jessie = controller.Roland = controller.Takoda = Enemy("AI_Guardian");
		controller.Citizen1 = controller.Citizen2 = controller.Citizen3 = controller.Citizen4 = controller.Citizen5 = Enemy("AI_Citizen");
		controller.Citizen6 = controller.Citizen7 = controller.Citizen8 = controller.Citizen9 = controller.Citizen10 = Enemy("AI_Citizen");
		controller.SpawnFactoryObject = Model("SpawnFactory");
		controller.RoamingWaypoint = Model("RoamingWaypoint");
		// Starts empty so that Factory can copy and extend it.
		controller.FactoryList = new SpawnFactory[0];
		return controller;
	}

	/// <summary>
	/// Makes one "RoamingWaypoint" child per position, in order. Factory reads element 0, so each
	/// array passed there must be non-empty.
	/// </summary>
	static GameObject[] Roaming(GameObject parent, params Vector3[] positions)
	{
		GameObject[] waypoints = new GameObject[positions.Length];
		for (int i = 0; i < positions.Length; i++)
		{
			waypoints[i] = Child(parent, "RoamingWaypoint");
			waypoints[i].transform.position = positions[i];
		}
		return waypoints;
	}

	/// <summary>
	/// A factory of the controller at its spawn source, facing the level's centre, with the
	/// "SpawnerWaypoint" that its spawns run to three units ahead.
	/// </summary>
	static GameObject Factory(SpawnFactoryController controller, string name, SpawnFactory.EnemyType type, SpawnFactory.SpawnSource source, Vector3 position, int maxAmount, int maxActive, GameObject[] roaming)
	{
		// The factory object is itself the SpawnFactoryObject set below.
		GameObject factory = Child(controller.gameObject, name);
		factory.transform.position = position;
		SpawnFactory spawner = factory.AddComponent<SpawnFactory>();
		spawner.factoryController = controller;
		spawner.enemyType = type;
		spawner.spawnSource = source;
		spawner.maxAmount = maxAmount;
		spawner.maxActive = maxActive;
		// Two seconds between spawns; Sewer raises this afterwards.
		spawner.timeBetweenSpawns = 2f;
		spawner.RoamingWaypoints = roaming;
		spawner.game = controller.Game;
		spawner.SpawnFactoryObject = factory;

		// The direction from the factory to the first roaming waypoint, flattened to the ground
		// plane and made unit length.
		Vector3 ahead = roaming[0].transform.position - position;
		ahead.y = 0f;
		ahead.Normalize();
		GameObject sourceObject = Child(controller.gameObject, name + "Source");
		sourceObject.transform.position = position;
		// The source object is a separate child at the factory's position that faces that
		// direction.
		sourceObject.transform.rotation = Quaternion.LookRotation(ahead);
		Animation animation = sourceObject.AddComponent<Animation>();
		// Adds one one-second clip for each name that SourceClips returns, stored under that same
		// name.
		foreach (string clip in SourceClips(source))
		{
			animation.AddClip(EngineHost.Clip(clip, 1f), clip);
		}
		spawner.spawnSourceObject = sourceObject.transform;

		GameObject waypoint = Child(controller.gameObject, name + "Waypoint");
		waypoint.tag = "SpawnerWaypoint";
		// The waypoint sits three units along the flattened direction.
		waypoint.transform.position = position + ahead * 3f;

		// Arrays cannot grow, so the list is copied, extended and written back; FactoryList order
		// follows the order of the Factory calls.
		List<SpawnFactory> factories = new List<SpawnFactory>(controller.FactoryList);
		factories.Add(spawner);
		controller.FactoryList = factories.ToArray();
		return factory;
	}

	/// <summary>The clips that a spawn source plays as it opens, stays open and closes.</summary>
	static string[] SourceClips(SpawnFactory.SpawnSource source)
	{
		// Case differs between sources ("Open" for Sewer, "open" for Door), and each name is
		// stored exactly as written, so a lookup must use the same case.
		switch (source)
		{
			case SpawnFactory.SpawnSource.Sewer:
				return new string[] { "Open", "Close" };
			case SpawnFactory.SpawnSource.Door:
				return new string[] { "open", "close" };
			// Roof is handled here, but no factory in this file uses it.
			case SpawnFactory.SpawnSource.Roof:
				return new string[] { "RoofAnimationStart", "RoofAnimationIdle", "RoofAnimationEnd" };
			case SpawnFactory.SpawnSource.WelkVan:
				return new string[] { "Open", "OpenIdle", "Close" };
			// None, and any other value, gets no clips.
			default:
				return new string[0];
		}
	}

	/// <summary>A sewer of sector five that keeps sending enemies until its hydrant is broken.</summary>
	static SpawnFactory Sewer(SpawnFactoryController controller, int number, SpawnFactory.EnemyType type, Vector3 position, GameObject[] roaming)
	{
		// Factory sets timeBetweenSpawns to 2, and the next line overrides it to 5 for sewers.
		SpawnFactory sewer = Factory(controller, "SewerSpawner" + number, type, SpawnFactory.SpawnSource.Sewer, position, 30, 2, roaming).GetComponent<SpawnFactory>();
		sewer.timeBetweenSpawns = 5f;
		return sewer;
	}

	/// <summary>A trigger box on the Spawners layer that activates its factories as the player walks in.</summary>
	static SpawnTrigger Trigger(GameObject parent, string name, Vector3 position, Vector3 size, params GameObject[] factories)
	{
		// Box places the block on the Spawners layer under the given parent.
		GameObject box = Box(parent, name, "Spawners", position, size);
		// A trigger, so the player passes through and raises trigger events instead of being
		// blocked.
		box.collider.isTrigger = true;
		SpawnTrigger trigger = box.AddComponent<SpawnTrigger>();
		trigger.Spawners = factories;
		// ActivateSector is set to NONE for every trigger built here.
		trigger.ActivateSector = Game.Sector.NONE;
		return trigger;
	}

	/// <summary>The game-over screen: a camera with GameLost, its music and its button's click.</summary>
	static void GameLost()
	{
		// The clip is assigned through camera.audio, so the object that MainCamera returns must
		// already carry an AudioSource.
		GameObject camera = MainCamera("Main Camera");
		camera.audio.clip = EngineHost.SilentClip("GameLostMusic", 20f);
		// GameLost's empty clip fields get 0.2-second clips; the 20-second music clip sits on the
		// camera's AudioSource instead.
		Clips(camera.AddComponent<GameLost>(), 0.2f);
	}
}
