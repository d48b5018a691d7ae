using UnityEngine;

/// <summary>
/// Drops items and makes them bounce around (then activates pickup mode)
/// </summary>
public class DropableMover : ExtendedBehaviour
{
	
	public float	gravity	=	9.8f;
	public LayerMask	collisionMask;
	
	private Vector3 position;
	private Vector3	velocity	=	Vector3.zero;
	
	void Update ()
	{
		// Drop items over time
		velocity.y	-=	gravity * Time.deltaTime;

		Vector3	movementStep	=	velocity * Time.deltaTime;
		float	moveDistance	=	movementStep.magnitude;
		if (Physics.Raycast (position, movementStep, moveDistance, collisionMask))
		{
			// Movement stops at the first hit along the step. The item stays where it was and does
			// not move again.
			enabled = false;
		}
		else
		{
			position	+=	movementStep;
			// The item is drawn 0.75 above the simulated point, while raycasts use the point
			// without the offset.
			transform.position	=	new Vector3(position.x, position.y + 0.75f, position.z);
		}
	}
	
	public void	Bounce(Vector3 force)
	{
		// The simulation restarts from the current transform position with the given force as the
		// initial velocity.
		position        =	transform.position;
		velocity        =	force;
	}
}
