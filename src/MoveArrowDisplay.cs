/*
 * Points a MoveArrow at the current sector's waypoint. Awake makes sure a Seeker and a MoveArrow
 * exist on this object. Display picks the waypoint by sector and shows the arrow. The waypoints
 * and material are static and are not assigned in this class.
 */
using UnityEngine;

/*
 * Generates arrow components (updates position and animations only)
 * */

public class MoveArrowDisplay : ExtendedBehaviour
{
	public static GameObject SectorOneWaypoint = null;
	public static GameObject SectorTwoWaypoint;
	public static GameObject SectorFourWaypoint;
	public static GameObject SectorFiveWaypoint;

	public static Material ArrowMaterial;

	public static bool IsDisplayed = false;

	private Seeker s;
	private MoveArrow ma;


	void Awake()
	{
		s = gameObject.GetComponent<Seeker>();
		if (s == null)
		{
			s = gameObject.AddComponent<Seeker>();
		}

		ma = gameObject.GetComponent<MoveArrow>();
		if (ma == null)
		{
			ma = gameObject.AddComponent<MoveArrow>();
			// The material is applied only when the MoveArrow is added here, so ArrowMaterial must
			// be set before this Awake runs.
			ma.material = ArrowMaterial;
		}
	}

	public void Display()
	{
		if (!IsDisplayed)
		{
			Vector3 destination;

			// EIGHT, NONE and GAME_COMPLETE have no waypoint and fall to the origin, which the
			// check below treats as missing.
			switch (Game.currentSector)
			{
				case Game.Sector.ONE:
					destination = SectorOneWaypoint.transform.position;
					break;
				case Game.Sector.TWO:
				case Game.Sector.THREE:
					destination = SectorTwoWaypoint.transform.position;
					break;
				case Game.Sector.FOUR:
					destination = SectorFourWaypoint.transform.position;
					break;
				case Game.Sector.FIVE:
				case Game.Sector.SIX:
				case Game.Sector.SEVEN:
					destination = SectorFiveWaypoint.transform.position;
					break;
				default:
					destination = new Vector3(0.0f, 0.0f, 0.0f);
					break;
			}

			// A waypoint placed exactly at the world origin is also treated as missing, and no
			// arrow is shown.
			if (destination.x == 0.0f && destination.y == 0.0f && destination.z == 0.0f)
			{
				Debug.Log("No final waypoint found!");
			}
			else
			{
				ma.SetDirectionWaypoint(destination);
				ma.Show();
			}
		}
	}

	public void Hide()
	{
		ma.Hide();
	}

}
