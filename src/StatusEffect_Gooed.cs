/*
 * A temporary slow added to a character by the sludge ball. On creation it takes half of the walk
 * speed from a KZMainCharacter, or half of the speed from an AIController, and attaches a gas
 * particle. It restores the same amount and removes itself once 3 seconds pass without KillTimer
 * being refreshed. When a player's health reaches zero it removes itself without giving the speed
 * back.
 */
using UnityEngine;

public class StatusEffect_Gooed : ExtendedBehaviour
{
	/// <summary>
	/// The adder must set this right after AddComponent. Left at 0, the effect ends on its first
	/// Update.
	/// </summary>
	public float KillTimer;
	
	/// <summary>
	/// The exact speed removed, so restoring adds back the same value. For example, a walk speed of
	/// 6 becomes 3 and later returns to 6.
	/// </summary>
	private float Amount;
	private GameObject Particle;
	private KZMainCharacter pcc;
	private AIController ai;
	
	private void Awake()
	{
		CachedTransform = transform;
		pcc = gameObject.GetComponent<KZMainCharacter>();
		ai = gameObject.GetComponent<AIController>();

		if( pcc != null )
		{
			Amount = pcc.WalkSpeed * 0.5f;
			pcc.WalkSpeed -= Amount;
		}

		if( ai != null )
		{
			Amount = ai.Speed * 0.5f;
			ai.Speed -= Amount;
		}
		
		GameObject particleGO = GameObject.FindGameObjectWithTag("ParticleManager").GetComponent<KZ_ParticleManager>().GooedGas;
		Particle = (GameObject)Instantiate( particleGO );
		Particle.transform.position = CachedTransform.position + new Vector3( 0.0f, 0.5f, 0.0f );
		Particle.transform.parent = CachedTransform;
	}
	
	private void Update()
	{
		if( pcc != null )
		{
			if( pcc.Health <= 0 )
			{
				if(Particle)
				{
					Destroy( Particle );
				}
				
				Destroy(this);
				return;
			}
		}
		
		// Every refresh of KillTimer pushes the end back to 3 seconds after that refresh.
		if( Time.time - KillTimer < 3.0f)
		{
			return;
		}
		
		if( pcc != null )
		{
			pcc.WalkSpeed += Amount;
		}
		
		if( ai != null )
		{
			ai.Speed += Amount;
		}
		
		if(Particle)
		{
			Destroy( Particle );
		}
		
		Destroy(this);
	}
}
