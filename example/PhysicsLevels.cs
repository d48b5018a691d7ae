// Levels for the physics that the game's components rest on.
using UnityEngine;

public static partial class Levels
{
	/// <summary>The layer table: the engine's default layer, and numbers as the code's literals show them.</summary>
	static void Layers()
	{
		EngineHost.SetLayer("Default", 0);
		EngineHost.SetLayer("Ground", 8);
		EngineHost.SetLayer("Scenery", 10);
		EngineHost.SetLayer("DestructibleObject", 11);
		EngineHost.SetLayer("Spawners", 12);
		EngineHost.SetLayer("NoProjectileCollision", 13);
		EngineHost.SetLayer("DestructiblePieces", 14);
		EngineHost.SetLayer("Pickups", 15);
	}

	static GameObject Block(string name, string layer, Vector3 position, Vector3 size)
	{
		GameObject block = new GameObject(name);
		block.layer = LayerMask.NameToLayer(layer);
		block.transform.position = position;
		block.AddComponent<BoxCollider>().size = size;
		return block;
	}

	/// <summary>
	/// The prototype controller PCController, followed by JakesSimpleCam, dropped onto a floor; ahead
	/// of it a spawn trigger and then a wall.
	/// </summary>
	static void Controllers()
	{
		GameObject pc = new GameObject("Player");
		pc.transform.position = new Vector3(0f, 3f, 0f);
		Animation animation = pc.AddComponent<Animation>();
		animation.AddClip(EngineHost.Clip("idle", 1f), "idle");
		animation.AddClip(EngineHost.Clip("run", 0.8f), "run");
		pc.AddComponent<CharacterController>().center = new Vector3(0f, 1f, 0f);
		pc.AddComponent<PCController>().Speed = 5f;
		MainCamera("Main Camera").AddComponent<JakesSimpleCam>().player = pc;
		Block("Floor", "Ground", new Vector3(0f, -0.5f, 0f), new Vector3(40f, 1f, 40f));
		Block("Wall", "Scenery", new Vector3(0f, 2f, 8f), new Vector3(40f, 4f, 1f));
		GameObject trigger = Block("SpawnTrigger", "Spawners", new Vector3(0f, 1f, 4f), new Vector3(6f, 2f, 1f));
		trigger.collider.isTrigger = true;
		SpawnTrigger spawn = trigger.AddComponent<SpawnTrigger>();
		spawn.Spawners = new GameObject[0];
		spawn.ActivateSector = Game.Sector.TWO;
	}

	static Crate Crate(string name, string layer, Vector3 position)
	{
		GameObject crate = Block(name, layer, position, Vector3.one);
		crate.AddComponent<Rigidbody>();
		Crate component = crate.AddComponent<Crate>();
		component.hitPoints = 20;
		component.destructionParticleEffects = new GameObject[0];
		return component;
	}

	/// <summary>A barrel among crates on a floor, one crate held above it, and a drop above a shelf.</summary>
	static void Props()
	{
		Block("Floor", "Ground", new Vector3(0f, -0.5f, 0f), new Vector3(80f, 1f, 80f));
		Barrel barrel = Block("Barrel", "DestructibleObject", new Vector3(0f, 0.5f, 0f), Vector3.one).AddComponent<Barrel>();
		barrel.hitPoints = 1;
		barrel.destructionParticleEffects = new GameObject[0];
		Crate("Crate", "DestructibleObject", new Vector3(3f, 2f, 0f));
		Crate("Crate on Default", "Default", new Vector3(-3f, 0.5f, 0f));
		Crate("Far Crate", "DestructibleObject", new Vector3(0f, 0.5f, 8f));
		Block("Shelf", "Default", new Vector3(10f, 2f, 10f), new Vector3(2f, 0.2f, 2f));
		GameObject drop = new GameObject("Drop");
		drop.transform.position = new Vector3(10f, 4f, 10f);
		drop.AddComponent<DropableMover>().collisionMask = (1 << LayerMask.NameToLayer("Ground")) | (1 << LayerMask.NameToLayer("Scenery"));
	}

	static GameObject Creature(string name, string tag, Vector3 position, string[] clips)
	{
		GameObject creature = new GameObject(name);
		creature.tag = tag;
		creature.transform.position = position;
		Animation animation = creature.AddComponent<Animation>();
		foreach (string clip in clips)
		{
			animation.AddClip(EngineHost.Clip(clip, 1f), clip);
		}
		creature.AddComponent<CharacterController>().center = new Vector3(0f, 1f, 0f);
		return creature;
	}

	/// <summary>A muck critter and, across a floor, a citizen held still that it chases: a wall stands between them, or a ring of walls around the citizen.</summary>
	static void Chase(bool walledIn)
	{
		Block("Floor", "Ground", new Vector3(0f, -0.5f, 0f), new Vector3(60f, 1f, 60f));
		GameObject critter = Creature("Critter", "Enemy", Vector3.zero, new string[] { "combat_idle", "dazed", "death", "hit", "melee_attack1", "range_attack1", "run", "walk", "stumble", "knockdown", "recovery" });
		AI_MuckCritter ai = critter.AddComponent<AI_MuckCritter>();
		ai.AnimStateFilePath = "MuckCritter";
		ai.AggroRange = 40f;
		ai.ChaseDistance = 3f;
		ai.MuckTossRange = 0f;
		Creature("Citizen", "Friendly", new Vector3(0f, 0f, 12f), new string[] { "idle", "walk", "run" }).AddComponent<AIController>().ActionState = AIController.ActionStates.REMOTE;
		if (walledIn)
		{
			Block("Ring West", "Scenery", new Vector3(-3f, 1.5f, 12f), new Vector3(1f, 3f, 7f));
			Block("Ring East", "Scenery", new Vector3(3f, 1.5f, 12f), new Vector3(1f, 3f, 7f));
			Block("Ring South", "Scenery", new Vector3(0f, 1.5f, 9f), new Vector3(7f, 3f, 1f));
			Block("Gate", "Scenery", new Vector3(0f, 1.5f, 15f), new Vector3(7f, 3f, 1f));
		}
		else
		{
			Block("Wall", "Scenery", new Vector3(0f, 1.5f, 6f), new Vector3(10f, 3f, 1f));
		}
	}

	static void PathAroundWall()
	{
		Chase(false);
	}

	static void PathWalledIn()
	{
		Chase(true);
	}
}
