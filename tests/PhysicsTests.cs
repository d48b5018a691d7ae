/*
 * Loads small physics levels and checks character controllers, triggers, blasts, rigid bodies and
 * drops as the game's components use them. Each test either moves a character by key or axis input
 * or calls a component directly. It then plays time and asserts on positions, grounding, hit
 * points or state. Crate finds a named object's Crate component.
 */
using UnityEngine;
using Xunit;

/// <summary>The stand-in physics as the game's components use it.</summary>
public class PhysicsTests : LevelTest
{
	[Fact]
	public void PCControllerWalksForwardWithW()
	{
		Load("Controllers");
		Play("frames 10");
		Transform pc = GameObject.Find("Player").transform;
		float z = pc.position.z;
		Play("press W\nseconds 1");
		// One second of W must carry the player more than four units along z.
		Assert.True(pc.position.z > z + 4f);
	}

	[Fact]
	public void JakesControllerWalksWithTheKeysAndJumps()
	{
		Load("JakesController");
		Play("frames 30\npress W\nseconds 1");
		Transform jake = GameObject.Find("Jake").transform;
		Assert.InRange(jake.position.z, 6.5f, 7.1f);
		Assert.InRange(Camera.main.transform.position.z, 1f, 2.5f);
		Assert.Equal(AnimController.eBasePosture.MOVING, jake.GetComponent<AnimController>().basePosture);
		Play("release W\ntap Space\nframes 10");
		Assert.True(jake.position.y > 0.5f);
		Play("seconds 2");
		Assert.True(jake.GetComponent<CharacterController>().isGrounded);
	}

	[Fact]
	public void JakesControllerWalkingOffTheFloorsEdgeFallsFromRest()
	{
		Load("JakesController");
		// Three seconds of walking take Jake past z 21 and off the floor. By then he has dropped
		// only between 0.2 and 2 units.
		Play("frames 30\npress W\nseconds 3.2");
		Transform jake = GameObject.Find("Jake").transform;
		Assert.True(jake.position.z > 21f);
		Assert.InRange(jake.position.y, -2f, -0.2f);
	}

	[Fact]
	public void SpawnTriggerFiresOnEnteringNotWhileInside()
	{
		// The sector is cleared before loading so that the trigger's change to TWO can be seen.
		Game.currentSector = Game.Sector.NONE;
		Load("Controllers");
		Play("frames 10\naxis Vertical 1\nseconds 0.8\naxis Vertical 0\nframes 2");
		Assert.Equal(Game.Sector.TWO, Game.currentSector);
		Game.currentSector = Game.Sector.NONE;
		// After the reset, standing inside for half a second must not fire the trigger again,
		// while walking out and back in does.
		GameObject.Find("SpawnTrigger").GetComponent<SpawnTrigger>().ResetTrigger();
		Play("seconds 0.5");
		Assert.Equal(Game.Sector.NONE, Game.currentSector);
		Play("axis Vertical -1\nseconds 1.2\naxis Vertical 1\nseconds 1.2");
		Assert.Equal(Game.Sector.TWO, Game.currentSector);
	}

	static Crate Crate(string name)
	{
		return GameObject.Find(name).GetComponent<Crate>();
	}

	[Fact]
	public void BarrelBlastReachesDestructiblesOnItsLayerInRange()
	{
		Load("Props");
		Play("frames 30");
		Barrel barrel = GameObject.Find("Barrel").GetComponent<Barrel>();
		barrel.ApplyDamage(1, barrel.transform.position);
		Play("seconds 0.5");
		// The crate in range on the blast's layer drops from 20 to 12, which is 8 damage; the
		// crates on Default and far away keep 20.
		Assert.Equal(12, Crate("Crate").hitPoints);
		Assert.Equal(20, Crate("Crate on Default").hitPoints);
		Assert.Equal(20, Crate("Far Crate").hitPoints);
	}

	[Fact]
	public void CrateFallsOntoTheFloorAndIsPushedAlongIt()
	{
		Load("Props");
		Play("seconds 1");
		Crate crate = Crate("Crate");
		Assert.InRange(crate.transform.position.y, 0.5f, 0.52f);
		// Damage from a point one unit to its left pushes the crate toward positive x, while it
		// stays on the floor.
		crate.ApplyDamage(5, crate.transform.position + Vector3.left);
		Play("seconds 0.5");
		Assert.InRange(crate.transform.position.x, 6f, 20f);
		Assert.InRange(crate.transform.position.y, 0.5f, 0.52f);
		Play("seconds 5");
		// Within five more seconds the crate is fully at rest.
		Assert.Equal(Vector3.zero, crate.rigidbody.velocity);
	}

	[Fact]
	public void DropFallsPastLayersOutsideItsMaskOntoTheGround()
	{
		Load("Props");
		DropableMover drop = GameObject.Find("Drop").GetComponent<DropableMover>();
		drop.Bounce(Vector3.zero);
		Play("seconds 2");
		// The mover has disabled itself once it landed.
		Assert.False(drop.enabled);
		Assert.InRange(drop.transform.position.y, 0.75f, 0.9f);
	}
}
