// Small levels that hold the game's own test components, named after what they test.
using UnityEngine;

public static partial class Levels
{
	/// <summary>ParticleTester spawns its particle prefab every half second; each effect removes itself.</summary>
	static void ParticleTester()
	{
		MainCamera("Main Camera");
		GameObject effect = EngineHost.Prefab(new GameObject("ParticleEffect"));
		effect.AddComponent<DestroyObject>().DestroyTime = 0.7f;
		new GameObject("ParticleTester").AddComponent<ParticleTester>().ParticlePrefab = effect;
	}

	/// <summary>MuckingtonTest drops a canister prefab every ten seconds over its arena.</summary>
	static void MuckingtonTest()
	{
		MainCamera("Main Camera");
		MuckingtonTest test = new GameObject("MuckingtonTest").AddComponent<MuckingtonTest>();
		test.CanisterPrefab = EngineHost.Prefab(new GameObject("WaterCanister"));
		test.MuckmanPrefab = EngineHost.Prefab(new GameObject("MuckmanBruiser"));
		test.CritterPrefab = EngineHost.Prefab(new GameObject("MuckCritter"));
		test.SpasticCritterPrefab = EngineHost.Prefab(new GameObject("SpasticMuckCritter"));
	}

	/// <summary>
	/// Program's spawners, called by an event graph's script calls on the Program object: the player
	/// from its prefab, and each character at one of the level's waypoints.
	/// </summary>
	static void ProgramTest()
	{
		MainCamera("Main Camera");
		GameObject program = new GameObject("Program");
		Program spawner = program.AddComponent<Program>();
		spawner.Characters = new GameObject("Characters");
		spawner.Biped = EngineHost.Prefab(new GameObject("Biped"));
		spawner.MuckmanBruiser = EngineHost.Prefab(new GameObject("MuckmanBruiser"));
		spawner.MuckmanSludgeSlinger = EngineHost.Prefab(new GameObject("MuckmanSludgeSlinger"));
		spawner.MuckCritter = EngineHost.Prefab(new GameObject("MuckCritter"));
		spawner.SpasticMuckCritter = EngineHost.Prefab(new GameObject("SpasticMuckCritter"));
		spawner.WelkGuard = EngineHost.Prefab(new GameObject("WelkGuard"));
		spawner.WelkGuardElite = EngineHost.Prefab(new GameObject("WelkGuardElite"));
		spawner.WelkCommander = EngineHost.Prefab(new GameObject("WelkCommander"));
		spawner.GeneralMuckington = EngineHost.Prefab(new GameObject("GeneralMuckington"));
		spawner.UndergroundSoldier = EngineHost.Prefab(new GameObject("UndergroundSoldier"));
		spawner.Roland = EngineHost.Prefab(new GameObject("Roland"));
		spawner.Takoda = EngineHost.Prefab(new GameObject("Takoda"));
		spawner.Jessie = EngineHost.Prefab(new GameObject("Jessie"));
		for (int i = 0; i < 3; i++)
		{
			GameObject waypoint = new GameObject("Waypoint" + i);
			waypoint.tag = "waypoint";
			waypoint.transform.position = new Vector3(10f * i, 0f, 20f);
		}

		string[] calls = { "AddPlayer", "Spawner", "Create_MuckmanSludgeSlinger", "Create_MuckmanBruiser", "Create_MuckCritter",
			"Create_SpasticMuckCritter", "Create_WelkGuard", "Create_WelkGuardElite", "Create_GeneralMuckington",
			"Create_UndergroundSoldier", "Create_Roland", "Create_Jessie", "Create_Takoda" };
		KZ_EventData[] nodes = new KZ_EventData[calls.Length];
		for (int i = 0; i < calls.Length; i++)
		{
			nodes[i] = i + 1 < calls.Length ? Node(i, "SCRIPTCALL", i + 1) : Node(i, "SCRIPTCALL");
			nodes[i].ScriptCallFunction = calls[i];
		}
		EventGraph("SpawnEvents", nodes).FocusObject = program;
	}

	/// <summary>The prototype JakesCharacterController with its animation rig on a floor, trailed by JakesSimpleCam.</summary>
	static void JakesController()
	{
		Block("Floor", "Ground", new Vector3(0f, -0.5f, 0f), new Vector3(40f, 1f, 40f));
		GameObject jake = new GameObject("Jake");
		jake.AddComponent<CharacterController>().center = new Vector3(0f, 1f, 0f);
		TableClips(jake, "BipedShared");
		jake.AddComponent<AnimController>();
		jake.AddComponent<AnimStateManager>().AnimStatesFilePath = "BipedShared";
		jake.AddComponent<JakesCharacterController>();
		MainCamera("Main Camera").AddComponent<JakesSimpleCam>().player = jake;
	}
}
