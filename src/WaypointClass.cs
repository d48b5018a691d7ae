/*
 * Waypoint marker holding an Inspector-hidden flag for whether it is occupied.
 */
using UnityEngine;

public class WaypointClass:ExtendedBehaviour {
	[HideInInspector]
	public bool occupied;  
	
}
