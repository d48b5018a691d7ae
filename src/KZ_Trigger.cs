using UnityEngine;

/// <summary>
/// Fires its action the first time the main character enters this object's trigger, and never again
/// once the action reports success.
/// </summary>
public class KZ_Trigger : ExtendedBehaviour
{
	public float			size;
	public TriggerType		triggerType;
	public GameObject		triggerObject;

	bool					triggerActivated;

	public enum TriggerType
	{
		SPAWNER,
		CUTSCENE
	}

	/// <summary>
	/// The collider is added to the object passed in, not necessarily to this one; a size of zero
	/// or less falls back to a unit cube.
	/// </summary>
	public void Initialize( GameObject triggerObject )
	{
		BoxCollider		res;

		res = triggerObject.AddComponent< BoxCollider >();
		res.isTrigger = true;
		res.center = new Vector3( 0.0f, 0.0f, 0.0f );
		if ( this.size > 0.0f )
		{
			res.size = new Vector3( this.size, this.size, this.size );
		}
		else
		{
			res.size = new Vector3( 1.0f, 1.0f, 1.0f );
		}
	}

	void OnTriggerEnter( Collider c )
    {
		if ( !this.triggerActivated )
		{
			KZMainCharacter		co;
		
			co = c.gameObject.GetComponent< KZMainCharacter >();
			if ( co == null )
			{
				return;	
			}

			// A failed activation leaves the trigger armed, so a later entry retries it.
			if ( this.ActivateTrigger() )
			{
				this.triggerActivated = true;
			}
		}
    }

	bool ActivateTrigger()
	{
		bool	activated = false;
		switch ( this.triggerType )
		{
		case TriggerType.SPAWNER:
			{
				// Requires a SpawnFactory on this same object; its Activate result decides whether
				// the trigger is spent.
				if ( this.gameObject.GetComponent< SpawnFactory >().Activate() )
				{
					activated = true;
				}
			}
			break;
		// CUTSCENE never reports success, so such a trigger stays armed.
		case TriggerType.CUTSCENE:
			break;
		default:
			break;
		}
		return activated;
	}
}
