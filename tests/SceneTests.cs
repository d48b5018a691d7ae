/*
 * Groups level tests whose components print what a player would see, read back through Printed.
 * PrintingLevelTest adds Named, which finds every object of one name, where GameObject.Find
 * returns just one. The classes below each load a level and check event graphs, spawned
 * characters, particles, scene helpers, asset bundle loading, and surface or trigger helpers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Levels whose jobs print what a player would see: the test reads standard output.</summary>
public abstract class PrintingLevelTest : LevelTest
{
	protected static GameObject[] Named(string name)
	{
		// Every Transform in the scene is checked, so all objects with the name are found, which
		// lets tests count clones.
		List<GameObject> found = new List<GameObject>();
		foreach (Transform t in UnityEngine.Object.FindObjectsOfType(typeof(Transform)))
		{
			if (t.name == name)
			{
				found.Add(t.gameObject);
			}
		}
		return found.ToArray();
	}
}

public class EventSystemTests : PrintingLevelTest
{
	[Fact]
	public void EventGraphMovesTintsAndSpawnsItsFocusObjectsThenCompletes()
	{
		Load("EventSystem");
		GameObject crate = GameObject.Find("Crate");
		// Nothing is printed in the first half second, while the crate is partly moved and tinted.
		Assert.Equal("", Printed("seconds 0.5"));
		Assert.InRange(crate.transform.position.z, 1.8f, 2.2f);
		Assert.InRange(crate.renderer.material.color.g, 0.4f, 0.6f);

		// At 1.8 seconds the sound is printed, and the crate has its final place, colour, turn and
		// scale, runs its Open clip and has spawned sparks.
		Assert.Equal("[sound] CrateOpen" + Environment.NewLine, Printed("seconds 1.3"));
		Assert.Equal(new Vector3(0f, 0f, 4f), crate.transform.position);
		Assert.Equal(Color.red, crate.renderer.material.color);
		Assert.Equal(90f, crate.transform.eulerAngles.y, 3);
		Assert.Equal(new Vector3(2f, 2f, 2f), crate.transform.localScale);
		Assert.True(crate.animation["Open"].enabled);
		Assert.NotEmpty(Named("Spark(Clone)"));

		Play("seconds 0.5");
		// The blob is spawned as a child of the crate, so it is looked up under the crate.
		Transform blob = crate.transform.Find("MuckBlob(Clone)");
		Assert.InRange(blob.position.y, 1.5f, 2.5f);
		Assert.Equal(4f, blob.position.z, 3);
		// The completion line comes once the blob has risen to 3 units, by which time the sparks
		// are gone.
		Assert.Equal("Event System Completed!" + Environment.NewLine, Printed("seconds 0.5"));
		Assert.Equal(new Vector3(0f, 3f, 4f), blob.position);
		Assert.Empty(Named("Spark(Clone)"));
	}
}

public class TestComponentTests : PrintingLevelTest
{
	[Fact]
	public void ProgramSpawnsEachCharacterItIsCalledForAtTheWaypoints()
	{
		Load("ProgramTest");
		Play("frames 2");
		Transform characters = GameObject.Find("Characters").transform;
		// Thirteen children are expected, the Player among them.
		Assert.Equal(13, characters.Cast<Transform>().Count());
		Vector3[] waypoints = Array.ConvertAll(GameObject.FindGameObjectsWithTag("waypoint"), w => w.transform.position);
		foreach (Transform character in characters)
		{
			if (character.name == "Player")
			{
				// The Player is only checked for layer 9; every other character must stand on a
				// waypoint.
				Assert.Equal(9, character.gameObject.layer);
				continue;
			}
			Assert.Contains(character.position, waypoints);
			// Characters with these four name prefixes are tagged Friendly, and every other
			// spawned character Enemy.
			bool friend = character.name.StartsWith("Roland") || character.name.StartsWith("Jessie") || character.name.StartsWith("Takoda") || character.name.StartsWith("UndergroundSoldier");
			Assert.Equal(friend ? "Friendly" : "Enemy", character.tag);
		}
		Assert.NotNull(characters.Find("WelkCommander(Clone)"));
		Assert.NotNull(characters.Find("GeneralMuckington(Clone)"));
	}

	[Fact]
	public void MuckingtonTestDropsACanisterEveryTenSecondsOverItsArena()
	{
		Load("MuckingtonTest");
		// The count is zero at 9.9 seconds, one at 10.1 and two at 20.1.
		Play("seconds 9.9");
		Assert.Empty(Named("WaterCanister(Clone)"));
		Play("seconds 0.2");
		GameObject canister = GameObject.Find("WaterCanister(Clone)");
		// Canisters appear 14.4 units up, inside the arena's x and z range.
		Assert.Equal(14.4f, canister.transform.position.y, 3);
		Assert.InRange(canister.transform.position.x, -4.8f, 39.7f);
		Assert.InRange(canister.transform.position.z, 73.8f, 118f);
		Play("seconds 10");
		Assert.Equal(2, Named("WaterCanister(Clone)").Length);
	}
}

public class ParticleEffectTests : PrintingLevelTest
{
	static GameObject[] Particles(string emitter)
	{
		// An emitter's particles are children of an object named after the emitter with
		// Instances_ID appended.
		return GameObject.Find(emitter + "Instances_ID").transform.Cast<Transform>().Select(t => t.gameObject).ToArray();
	}

	[Fact]
	public void EmitterSpawnsAgesAndKillsParticlesThatLeaveAnEffectAndFollowTheAttractor()
	{
		Load("ParticleEffects");
		Play("seconds 0.45");
		GameObject[] drops = Particles("MuckSpray");
		Assert.InRange(drops.Length, 6, 10);
		Assert.All(drops, d => Assert.Equal("KZParticle", d.tag));
		Assert.Contains(drops, d => d.transform.localScale.x < 0.9f);
		Assert.Contains(drops, d => d.transform.position.x > 0.5f);
		GameObject first = drops[0];
		Play("seconds 0.1");
		// The first drop has died by 0.55 seconds and left a Puff effect named with the emitter's
		// suffix.
		Assert.True(first == null);
		Assert.NotEmpty(Named("Puff(Clone)_MuckSpray"));
		Play("seconds 0.4");
		Assert.InRange(Particles("MuckSpray").Length, 6, 12);
	}

	[Fact]
	public void RemovedEmitterStopsAndOneShotEmitterRemovesItself()
	{
		Load("ParticleEffects");
		Play("seconds 0.3");
		// Burst emits five particles and then removes itself and its instances object. The
		// Fountain emitter component is later removed and its particles are gone.
		Assert.Equal(5, Particles("Burst").Length);
		Assert.All(Particles("Fountain"), d => Assert.Equal(Color.blue, d.renderer.material.color));
		Play("seconds 0.3");
		Assert.Null(GameObject.Find("Burst"));
		Assert.Null(GameObject.Find("BurstInstances_ID"));
		Play("seconds 1");
		Assert.Null(GameObject.Find("Fountain").GetComponent<KZ_ParticleEmitter>());
		Assert.Empty(Particles("Fountain"));
	}

	[Fact]
	public void RigidParticlesAreThrownAlongTheirTurnedEmittersFacing()
	{
		Load("ParticleEffects");
		Play("seconds 0.3");
		Transform pebble = Particles("Pebbles")[0].transform;
		Assert.InRange(pebble.position.x, 0.5f, 1.5f);
		// The pebble lands at x between 0.5 and 1.5 and at z 4, along the turned emitter's facing.
		Assert.Equal(4f, pebble.position.z, 3);
	}

	[Fact]
	public void FlareFadesAndDimsWithCameraDistance()
	{
		Load("ParticleEffects");
		LensFlare flare = GameObject.Find("StreetLightFlare").GetComponent<LensFlare>();
		Play("seconds 0.5");
		// With Time.time at 0.5, SmoothStep(1, 0, 0.25) is 1 − (3·0.25² − 2·0.25³) = 0.84375, so
		// the brightness is 0.34375. At two seconds the step reaches 0, which gives −0.5.
		Assert.Equal(Mathf.SmoothStep(1f, 0f, Time.time / 2f) - 0.5f, flare.brightness, 3);
		Play("seconds 1.5");
		Assert.Equal(-0.5f, flare.brightness, 3);
		Play("seconds 1");
		Assert.InRange(flare.brightness, -0.1f, 0.1f);
	}

	[Fact]
	public void LegacyParticlesFallAreDrawnInAndLineTheFirebeamUntilItBurnsOut()
	{
		Load("LegacyParticles");
		Play("seconds 0.5");
		Particle[] drips = GameObject.Find("GooDrips").particleEmitter.particles;
		Assert.Contains(drips, p => p.velocity.y < -5f);
		// Each value is the dot product of a particle's velocity with the vector to (4, 3, 0).
		// None negative means no swirl particle moves away from that point, and at least one moves
		// toward it.
		float[] pull = Array.ConvertAll(GameObject.Find("GooSwirl").particleEmitter.particles, p => Vector3.Dot(p.velocity, new Vector3(4f, 3f, 0f) - p.position));
		Assert.All(pull, d => Assert.True(d >= 0f));
		Assert.Contains(pull, d => d > 0f);
		ParticleEmitter beam = GameObject.Find("Firebeam").particleEmitter;
		Assert.Equal(20, beam.particles.Length);
		// The eleventh of the twenty beam particles lies within 0.11 of (−2, 0, 4).
		Assert.True(Vector3.Distance(new Vector3(-2f, 0f, 4f), beam.particles[10].position) <= 0.11f);
		Play("seconds 0.6");
		// By 1.1 seconds the beam has burnt out.
		Assert.Empty(beam.particles);
	}

	[Fact]
	public void ParticleManagerSpawnsTheEffectItNames()
	{
		Load("ParticleEffects");
		KZ_ParticleManager manager = GameObject.FindGameObjectWithTag("ParticleManager").GetComponent<KZ_ParticleManager>();
		GameObject caster = GameObject.Find("MuckSpray");
		// Each call names an effect from the Particles enum. The spawned clone carries that name
		// and is placed at the given point, parented to the caster or handed back.
		manager.PlayParticle(new Vector3(1f, 2f, 3f), KZ_ParticleManager.Particles.killShot);
		manager.AttachParticle(caster, KZ_ParticleManager.Particles.Stun);
		GameObject gas = manager.InstantiateParticle(KZ_ParticleManager.Particles.sg_damage_1);
		Assert.Equal("bs_hit_impact1_fx(Clone)", manager.InstantiateParticle(KZ_ParticleManager.Particles.bs_hit_impact1_fx).name);
		Play("frames 1");
		Assert.Equal(new Vector3(1f, 2f, 3f), GameObject.Find("killShot(Clone)").transform.position);
		Assert.Equal(caster.transform, GameObject.Find("Stun(Clone)").transform.parent);
		Assert.Equal("sg_damage_1(Clone)", gas.name);
	}
}

public class SceneHelperTests : PrintingLevelTest
{
	[Fact]
	public void MeshMergerJoinsTheChildMeshesIntoOne()
	{
		Load("SceneHelpers");
		// MeshMerger prints 8 on its first frame.
		Assert.Equal("8" + Environment.NewLine, Printed("frames 1"));
		Mesh merged = GameObject.Find("MergedTiles").GetComponent<MeshFilter>().mesh;
		// Each tile's indices are offset by the vertices before it, so the second tile's 0, 2, 1
		// becomes 4, 6, 5.
		Assert.Equal(new int[] { 0, 2, 1, 0, 3, 2, 4, 6, 5, 4, 7, 6 }, merged.triangles);
		// Vertex 5 is in the second tile, so its bone is index 1, which is Tile1's transform.
		Assert.Equal(1, merged.boneWeights[5].boneIndex0);
		Assert.Equal(GameObject.Find("Tile1").transform, GameObject.Find("MergedTiles").GetComponent<SkinnedMeshRenderer>().bones[1]);
		// The source tile's own renderer is turned off.
		Assert.False(GameObject.Find("Tile1").renderer.enabled);
	}

	[Fact]
	public void EventGraphDrivesTheCartAndHidesTheWaypointMarkers()
	{
		Load("SceneHelpers");
		Play("seconds 0.5");
		Assert.NotNull(GameObject.Find("WaypointMarker0"));
		Assert.InRange(GameObject.Find("CartLamp").transform.position.x, -3.5f, -2.5f);
		Play("seconds 1");
		Assert.Equal(Vector3.zero, GameObject.Find("CartLamp").transform.position);
		Assert.Null(GameObject.Find("WaypointMarker0"));
		WaypointMeshController waypoints = GameObject.Find("Waypoints").GetComponent<WaypointMeshController>();
		// Turning DebugMode off and back on brings the markers back after the event graph hid
		// them.
		waypoints.DebugMode = false;
		Play("frames 1");
		waypoints.DebugMode = true;
		Play("frames 1");
		Assert.NotNull(GameObject.Find("WaypointMarker0"));
	}

	[Fact]
	public void HelpersTurnPlaceFaceAndSpawn()
	{
		Load("SceneHelpers");
		Play("seconds 1.2");
		Assert.Equal(54f, GameObject.Find("Windmill").transform.eulerAngles.y, 1);
		Transform rock = GameObject.Find("Rock").transform;
		Assert.InRange(rock.position.x, 2f, 4f);
		Assert.InRange(rock.localScale.y, 1f, 2f);
		Assert.Equal(1f, rock.localScale.x);
		Transform billboard = GameObject.Find("Billboard").transform;
		Assert.True(Vector3.Angle(billboard.forward, Camera.main.transform.position - billboard.position) < 0.1f);
		Assert.NotNull(GameObject.Find("Firework(Clone)"));
		Assert.Null(GameObject.Find("DelayedFirework"));
		// Facing the camera away stops the windmill: its yaw a second later matches the frame
		// after the camera turned.
		Camera.main.transform.Rotate(0f, 180f, 0f);
		Play("frames 1");
		float outOfView = GameObject.Find("Windmill").transform.eulerAngles.y;
		Play("seconds 1");
		Assert.Equal(outOfView, GameObject.Find("Windmill").transform.eulerAngles.y);
	}

	[Fact]
	public void QualityButtonsStepTheLevelAndStopAtTheBottom()
	{
		Load("SceneHelpers");
		// Six presses down bottom out at Fastest.
		for (int i = 0; i < 6; i++)
		{
			Play("click 425 355");
		}
		Assert.Equal(QualityLevel.Fastest, QualitySettings.currentLevel);
		Play("click 425 385");
		Assert.Equal(QualityLevel.Fast, QualitySettings.currentLevel);
		// From Fast, two steps up pass through Simple to Good, following the order of Unity's
		// QualityLevel enum.
		Play("click 425 385\nclick 425 385");
		Assert.Equal(QualityLevel.Good, QualitySettings.currentLevel);
	}
}

public class AssetBundleTests : PrintingLevelTest
{
	[Fact]
	public void LoaderInstantiatesEachBundlesMainAssetBehindTheLoadingScreen()
	{
		Load("AssetBundles");
		// Within three frames the loader reports the bundles, instantiates each main asset at the
		// origin and removes itself. The loading screen stays up until the next five seconds close
		// it and remove its component.
		string printed = Printed("frames 3");
		Assert.Contains("Buildings Loaded", printed);
		Assert.Contains("Props Loaded", printed);
		foreach (string bundle in new string[] { "Buildings", "Props", "Decals" })
		{
			Assert.Equal(Vector3.zero, GameObject.Find(bundle + "(Clone)").transform.position);
		}
		Assert.Null(GameObject.Find("AssetBundleLoader"));
		Assert.True(Game.loadingScreenActive);
		Play("seconds 5");
		Assert.False(Game.loadingScreenActive);
		Assert.Null(Camera.main.GetComponent<LoadingScreen>());
	}

	[Fact]
	public void WithNoBundlePastTheThresholdTheLoadingScreenClosesAfterTheLast()
	{
		Load("AssetBundles");
		// A requiredIndex of 10 lies past all three bundles, so the screen closes only after the
		// last one.
		GameObject.Find("AssetBundleLoader").GetComponent<AssetBundleLoader>().requiredIndex = 10;
		Play("frames 3\nseconds 5.5");
		Assert.Null(GameObject.Find("AssetBundleLoader"));
		Assert.False(Game.loadingScreenActive);
	}
}

public class PhysicsHelperTests : PrintingLevelTest
{
	[Fact]
	public void HelpersAlignDropAndCrackAgainstTheSurfaces()
	{
		Load("SurfaceHelpers");
		Play("seconds 0.5");
		Transform sign = GameObject.Find("Sign").transform;
		// The sign is turned to face out from the wall and parented to it.
		Assert.True(sign.up == Vector3.forward);
		Assert.Equal("Wall", sign.parent.name);
		GameObject pickup = GameObject.Find("Pickup");
		Assert.False(pickup.GetComponent<DropableMover>().enabled);
		Assert.InRange(pickup.transform.position.y, 0.25f, 0.5f);
		GameObject[] cracks = Named("Crack(Clone)");
		Assert.Equal(3, cracks.Length);
		// Three cracks lie at y −0.4; a second later they are gone, together with their spawner
		// component.
		Assert.All(cracks, c => Assert.Equal(-0.4f, c.transform.position.y, 3));
		Transform shadow = GameObject.Find("BlobShadow").transform;
		// The blob shadow ends at (−5, 3, 0), facing straight down.
		Assert.Equal(new Vector3(-5f, 3f, 0f), shadow.position);
		Assert.True(shadow.forward == Vector3.down);
		Play("seconds 1");
		Assert.Empty(Named("Crack(Clone)"));
		Assert.Null(GameObject.Find("CrackSpawner").GetComponent<SpawnCracks>());
	}

	[Fact]
	public void FallingPlayerSetsOffEventHintSplashAndSpawnerTriggers()
	{
		Load("Triggers");
		// Within 1.6 seconds the falling player sets off each trigger. The event graph completes,
		// and the ambush trigger spawns at (2, 0, 2) and removes itself. A hint shows, a splash
		// appears and the spawn door opens. 3.6 seconds later the hint is gone and the door is
		// closing.
		Assert.Equal("Event System Completed!" + Environment.NewLine, Printed("seconds 1.6"));
		Assert.Null(GameObject.Find("AmbushTrigger"));
		Assert.Equal(new Vector3(2f, 0f, 2f), GameObject.Find("Ambusher(Clone)").transform.position);
		Assert.True(HintDisplay.HintDisplayed);
		Assert.NotEmpty(Named("WaterSplash(Clone)"));
		Animation door = GameObject.Find("SpawnDoor").animation;
		Assert.True(door["open"].enabled);
		Play("seconds 3.6");
		Assert.False(HintDisplay.HintDisplayed);
		Assert.True(door["close"].enabled);
	}
}
