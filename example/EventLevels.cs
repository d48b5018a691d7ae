// Small levels that hold scripted event graphs: KZ_EventSystem with its nodes laid out as data.
using UnityEngine;

public static partial class Levels
{
	static KZ_EventData Node(int id, string type, params int[] connections)
	{
		KZ_EventData node = new KZ_EventData();
		node.ID = id;
		node.Name = type;
		node.StringType = type;
		node.Connections.AddRange(connections);
		return node;
	}

	/// <summary>An object holding an event graph that starts at its first node.</summary>
	static KZ_EventSystem EventGraph(string name, params KZ_EventData[] nodes)
	{
		KZ_EventSystem graph = new GameObject(name).AddComponent<KZ_EventSystem>();
		graph.EventSystemData = new KZ_EventSystemData();
		graph.EventSystemData.Name = name;
		graph.EventsIndex = new int[nodes.Length];
		for (int i = 0; i < nodes.Length; i++)
		{
			graph.EventsIndex[i] = nodes[i].ID;
		}
		graph.EventsData = nodes;
		graph.InitialEvents = new int[] { nodes[0].ID };
		graph.Activators = new int[0];
		return graph;
	}

	static GameObject Box(string name, Vector3 position)
	{
		GameObject box = new GameObject(name, typeof(MeshFilter), typeof(MeshRenderer));
		box.renderer.material = EngineHost.BlankMaterial(name, 64, 64);
		box.transform.position = position;
		return box;
	}

	/// <summary>
	/// A crate that the graph stores and focuses, moves while it tints it, turns, grows and opens
	/// with a sound; then a blob spawned and attached on top, a spark spawned while a delay runs and
	/// destroyed after it, and the blob raised smoothly.
	/// </summary>
	static void EventSystem()
	{
		MainCamera("Main Camera").transform.position = new Vector3(0f, 5f, -10f);
		GameObject crate = Box("Crate", Vector3.zero);
		crate.AddComponent<Animation>().AddClip(EngineHost.Clip("Open", 1f), "Open");
		GameObject blob = EngineHost.Prefab(Box("MuckBlob", Vector3.zero));
		GameObject spark = EngineHost.Prefab(new GameObject("Spark"));

		KZ_EventData store = Node(0, "STOREOBJECT", 1);
		store.SetFocusName = "Crate";
		store.TargetObject = crate;
		KZ_EventData focus = Node(1, "SETFOCUS", 2);
		focus.SetFocusName = "Crate";
		KZ_EventData move = Node(3, "MOVER", 5);
		move.SpaceType = KZ_EventData.SpaceTypes.WORLD;
		move.Translate = new Vector3(0f, 0f, 4f);
		move.Duration = 1f;
		KZ_EventData tint = Node(4, "TINTER");
		tint.TintColor = Color.red;
		tint.Duration = 1f;
		KZ_EventData turn = Node(5, "ROTATOR", 6);
		turn.Translate = new Vector3(0f, 90f, 0f);
		turn.Duration = 0.5f;
		KZ_EventData grow = Node(6, "SCALER", 7);
		grow.Translate = Vector3.one;
		KZ_EventData open = Node(7, "ANIMATOR", 8);
		open.Animation = "Open";
		KZ_EventData sound = Node(8, "AUDIO", 9);
		sound.AudioClipTarget = EngineHost.SilentClip("CrateOpen", 0.5f);
		KZ_EventData spawnBlob = Node(9, "INSTANTIATE", 10);
		spawnBlob.TargetObject = blob;
		KZ_EventData keepBlob = Node(10, "STOREFOCUS", 11);
		keepBlob.SetFocusName = "Blob";
		KZ_EventData attach = Node(11, "ATTACH", 17);
		attach.TargetObject = crate;
		attach.Translate = Vector3.up;
		KZ_EventData spawnSpark = Node(12, "INSTANTIATE");
		spawnSpark.TargetObject = spark;
		KZ_EventData wait = Node(13, "DELAY", 14);
		wait.Duration = 0.5f;
		KZ_EventData backToBlob = Node(15, "SETFOCUS", 16);
		backToBlob.SetFocusName = "Blob";
		KZ_EventData raise = Node(16, "MOVER");
		raise.SpaceType = KZ_EventData.SpaceTypes.WORLD;
		raise.InterpolationType = KZ_EventData.InterpolationTypes.SMOOTH;
		raise.Translate = new Vector3(0f, 2f, 0f);
		raise.Duration = 0.5f;

		EventGraph("CrateEvents", store, focus, Node(2, "CONDUIT", 3, 4), move, tint, turn, grow, open, sound,
			spawnBlob, keepBlob, attach, Node(17, "CONDUIT", 13, 12), spawnSpark, wait, Node(14, "DESTROY", 15), backToBlob, raise);
	}
}
