// The game level's enemies and allies as prefabs, one for each AIController subclass: controller,
// animation clips of its table, bones, body, stun bone, loot table and its own prefab fields with
// their projectiles and effects. Blank placeholder assets only.
using System.Collections.Generic;
using System.Reflection;
using System.Text.RegularExpressions;
using UnityEngine;

public static partial class Levels
{
	/// <summary>The prefabs built for the level being built, by AIController subclass.</summary>
	static Dictionary<string, GameObject> enemies = new Dictionary<string, GameObject>();

	/// <summary>The prefab of an AIController subclass of the game, such as "AI_MuckCritter", built once for the level being built.</summary>
	static GameObject Enemy(string aiClass)
	{
		GameObject prefab;
		if (!enemies.TryGetValue(aiClass, out prefab))
		{
			prefab = BuildEnemy(aiClass);
			enemies[aiClass] = prefab;
		}
		return prefab;
	}

	/// <summary>An effect that stays until the code that made it removes it.</summary>
	static GameObject Held(string name)
	{
		return EngineHost.Prefab(new GameObject(name));
	}

	static GameObject BuildEnemy(string aiClass)
	{
		switch (aiClass)
		{
			case "AI_MuckCritter":
				AI_MuckCritter critter = Creature<AI_MuckCritter>("MuckCritter", "MuckCritter", "death_splat2");
				critter.MuckTossHandJoint = critter.transform.Find("b_Root/b_Spine01/b_R_Hand").gameObject;
				critter.SludgeBallPrefab = Shot<MuckBallController>("MuckBall");
				critter.SludgeBallPrefab.GetComponent<MuckBallController>().ImpactPrefab = Effect("MuckBallImpact");
				Clips(critter.SludgeBallPrefab.GetComponent<MuckBallController>(), 0.5f);
				Splat(critter.gameObject);
				return critter.gameObject;
			case "AI_SpasticMuckCritter":
				AI_SpasticMuckCritter spastic = Creature<AI_SpasticMuckCritter>("SpasticMuckCritter", "SpasticCritter", "death_splat2");
				spastic.SpineBone = spastic.transform.Find("b_Root/b_Spine01").gameObject;
				spastic.JawBone = spastic.transform.Find("b_Root/b_Spine01/b_Head").gameObject;
				spastic.DashPrefab = Held("SpasticDash");
				spastic.PukePrefab = Held("SpasticPuke");
				Splat(spastic.gameObject);
				return spastic.gameObject;
			case "AI_MuckmanBruiser":
				AI_MuckmanBruiser bruiser = Creature<AI_MuckmanBruiser>("MuckmanBruiser", "MuckMan");
				bruiser.RoarEffect = Held("BruiserRoar");
				bruiser.PunchTrail = Held("BruiserPunchTrail");
				bruiser.PunchBurst = Effect("BruiserPunchBurst");
				bruiser.LeftHandBone = bruiser.transform.Find("b_Root/b_Spine01/b_L_Hand").gameObject;
				bruiser.RightHandBone = bruiser.transform.Find("b_Root/b_Spine01/b_R_Hand").gameObject;
				bruiser.FootBone = bruiser.transform.Find("b_Root/b_R_Foot").gameObject;
				return bruiser.gameObject;
			case "AI_MuckmanSludgeSlinger":
				AI_MuckmanSludgeSlinger slinger = Creature<AI_MuckmanSludgeSlinger>("MuckmanSludgeSlinger", "SludgeSlinger");
				slinger.SludgeTossHandJoint = slinger.transform.Find("b_Root/b_Spine01/b_R_Hand").gameObject;
				slinger.PunchTrail = Held("SlingerPunchTrail");
				slinger.PunchBurst = Effect("SlingerPunchBurst");
				slinger.LeftHandBone = slinger.transform.Find("b_Root/b_Spine01/b_L_Hand").gameObject;
				slinger.RightHandBone = slinger.SludgeTossHandJoint;
				slinger.SludgeBallPrefab = Shot<SludgeBallController>("SludgeBall");
				slinger.SludgeBallPrefab.GetComponent<SludgeBallController>().ImpactPrefab = Effect("SludgeBallImpact");
				Clips(slinger.SludgeBallPrefab.GetComponent<SludgeBallController>(), 0.5f);
				return slinger.gameObject;
			case "AI_WelkGuard":
				AI_WelkGuard guard = Creature<AI_WelkGuard>("WelkGuard", "WelkGuard");
				guard.BatonTrail = Held("BatonTrail");
				guard.ChargeImpact = Effect("ChargeImpact");
				guard.ChargeUp = Effect("ChargeUp");
				guard.SwingImpact = Effect("SwingImpact");
				guard.SwingPuff = Effect("SwingPuff");
				guard.ActionBone = guard.transform.Find("b_Root/b_Spine01/b_R_Hand").gameObject;
				return guard.gameObject;
			case "AI_WelkGuardElite":
				AI_WelkGuardElite elite = Creature<AI_WelkGuardElite>("WelkGuardElite", "WelkElite");
				elite.BatonHit = Effect("BatonHit");
				elite.BatonTrail = Held("BatonerangTrail");
				elite.SmackTrail = Held("SmackTrail");
				elite.Deflection = Effect("Deflection");
				elite.ActionBone = elite.transform.Find("b_Root/b_Spine01/b_R_Hand").gameObject;
				return elite.gameObject;
			case "AI_WelkCommander":
				AI_WelkCommander commander = Creature<AI_WelkCommander>("WelkCommander", "WelkCommander", "hit2");
				commander.Health = 100;
				commander.GroundPoundRingPrefab = EngineHost.Prefab(new GameObject("GroundPoundRing"));
				commander.GroundPoundRingPrefab.AddComponent<ButtBounceRing>();
				commander.DonutTossDonutPrefab = Donut();
				commander.BellyBumpPrefab = Effect("BellyBump");
				commander.BellyBone = commander.transform.Find("b_Root/b_Spine01").gameObject;
				commander.HealthBarMaterial = EngineHost.BlankMaterial("CommanderHealthBar", 1024, 1024);
				commander.WelkGuardPrefab = Enemy("AI_WelkGuard");
				return commander.gameObject;
			case "AI_GeneralMuckington":
				AI_GeneralMuckington general = Creature<AI_GeneralMuckington>("GeneralMuckington", "GeneralMuckington");
				general.Health = 200;
				general.TripleStompRingPrefab = EngineHost.Prefab(new GameObject("TripleStompRing"));
				general.TripleStompRingPrefab.AddComponent<TripleStompRingController>();
				general.MuckCritterGrenadePrefab = Grenade();
				general.MuckingtonGroundPound = Effect("MuckingtonGroundPound");
				general.HealthBarMaterial = EngineHost.BlankMaterial("GeneralHealthBar", 1024, 1024);
				general.MuckmanPrefab = Enemy("AI_MuckmanBruiser");
				general.TossHandJoint = general.transform.Find("b_Root/b_Spine01/b_R_Hand").gameObject;
				return general.gameObject;
			case "AI_Citizen":
				AI_Citizen citizen = Creature<AI_Citizen>("Citizen", "BipedShared");
				citizen.gameObject.tag = "Neutral";
				citizen.ZombieRGB = new Color(0.5f, 0.6f, 0.4f, 1f);
				citizen.ZombieRGBSkin = new Color(0.4f, 0.6f, 0.3f, 1f);
				citizen.NormalRGB = Color.white;
				citizen.NormalRGBSkin = Color.white;
				return citizen.gameObject;
			case "AI_Guardian":
				AI_Guardian guardian = Creature<AI_Guardian>("Guardian", "BipedShared");
				guardian.gameObject.tag = "Friendly";
				guardian.RespawnTime = 10f;
				return guardian.gameObject;
			case "AI_UndergroundSoldier":
				AI_UndergroundSoldier soldier = Creature<AI_UndergroundSoldier>("UndergroundSoldier", "BipedShared");
				soldier.gameObject.tag = "Friendly";
				soldier.WeaponType = AnimController.eWeaponType.BOXINGSTAFF;
				return soldier.gameObject;
			default:
				throw new System.ArgumentException("no AIController subclass " + aiClass);
		}
	}

	/// <summary>
	/// A character on layer 9 tagged Enemy: controller, the clips that its table in GlobalRegistry
	/// names (and those the code plays by name), bones, a skinned body, and the AI with its table,
	/// stun bone, silent clips and the manager's loot pool.
	/// </summary>
	static T Creature<T>(string name, string table, params string[] clips) where T : AIController
	{
		GameObject creature = EngineHost.Prefab(new GameObject(name));
		creature.tag = "Enemy";
		creature.layer = 9;
		creature.AddComponent<CharacterController>().center = new Vector3(0f, 1f, 0f);

		Animation animation = creature.AddComponent<Animation>();
		string states = (string)typeof(GlobalRegistry).GetField(table, BindingFlags.Public | BindingFlags.Static).GetValue(null);
		List<string> names = new List<string>(clips);
		names.Add("run");
		names.Add("spawn");
		foreach (Match clip in Regex.Matches(states, "animation=\"([^\"]+)\""))
		{
			names.Add(clip.Groups[1].Value);
		}
		foreach (string clip in names)
		{
			if (animation.GetClip(clip) == null)
			{
				animation.AddClip(EngineHost.Clip(clip, 1f), clip);
			}
		}
		Bones(creature, "b_Root/b_Prop");
		Bones(creature, "b_Root/b_R_Foot");
		Bones(creature, "b_Root/b_Spine01/b_Head");
		Bones(creature, "b_Root/b_Spine01/b_L_Hand");
		Bones(creature, "b_Root/b_Spine01/b_R_Hand");
		Child(creature, "Body").AddComponent<SkinnedMeshRenderer>().material = EngineHost.BlankMaterial(name, 512, 512);

		creature.AddComponent<AnimController>();
		creature.AddComponent<AnimStateManager>().AnimStatesFilePath = table;
		T ai = Clips(creature.AddComponent<T>(), 1f);
		ai.AnimStateFilePath = table;
		ai.AggroRange = 25f;
		ai.ChaseDistance = 1.5f;
		ai.StunParticleBone = creature.transform.Find("b_Root/b_Spine01/b_Head").gameObject;
		ai.LootTable = new GameObject[0];
		return ai;
	}

	/// <summary>The critter's death that splats it against what it flies into, off until the death starts it.</summary>
	static void Splat(GameObject critter)
	{
		CritterDeath death = Clips(critter.AddComponent<CritterDeath>(), 0.5f);
		death.enabled = false;
		death.splatPrefab = Effect("CritterSplat");
		Child(death.splatPrefab, "Decal").AddComponent<Projector>();
	}

	/// <summary>The commander's donut: a solid sphere on a rigidbody that meets what it flies into.</summary>
	static GameObject Donut()
	{
		GameObject donut = EngineHost.Prefab(new GameObject("Donut"));
		donut.tag = "SceneObjects";
		donut.AddComponent<SphereCollider>().radius = 0.3f;
		donut.AddComponent<Rigidbody>().mass = 0.1f;
		DonutTossDonutController controller = Clips(donut.AddComponent<DonutTossDonutController>(), 0.5f);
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
		body.isKinematic = true;
		body.mass = 20f;
		MuckCritterGrenadeController controller = pod.AddComponent<MuckCritterGrenadeController>();
		controller.MuckCritterPrefab = Enemy("AI_MuckCritter");
		controller.SpasticCritterPrefab = Enemy("AI_SpasticMuckCritter");
		controller.ExplosionEffect = Effect("CritterGrenadeExplosion");
		return pod;
	}
}
