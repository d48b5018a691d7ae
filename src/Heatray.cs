/*
 * Moves a projectile each frame from Origin toward Destination and handles its first trigger
 * contact that passes its filters. The path is a straight line when Center is zero, and a
 * quadratic Bezier curve through Center otherwise. Origin, Destination, Center and Damage must be
 * set before GoodToGo is called, because GoodToGo fixes the travel time that LateUpdate divides
 * elapsed time by. OnTriggerEnter damages an AIController or DestructibleObject, plays sound and
 * particles through the player's managers, and destroys the projectile; LateUpdate destroys it
 * once its lifetime runs out.
 */
using UnityEngine;

public class Heatray : ExtendedBehaviour
{
	/// <summary>
	/// Lifetime cap in seconds. GoodToGo doubles it for curved shots, and doubles it again on each
	/// further call.
	/// </summary>
	protected float MaxTravelTime = 0.5f;
	/// <summary>
	/// Length that takes the full MaxTravelTime; GoodToGo clamps longer shots to it.
	/// </summary>
	protected float MaxDistance = 20;

	protected Transform ObjectToMove;
	protected KZ_ParticleManager ParticleManager;
	protected GameObject Player;

	public GameObject AutoTarget;
	public float AutoTargetYOffset = 0;

	public Vector3 Origin;
	public Vector3 Destination;
	/// <summary>
	/// Zero selects the straight path, the skill-energy gain on hits and the level-one particles.
	/// Any other value is the Bezier control point and selects the curved path and the firebeam
	/// particle.
	/// </summary>
	public Vector3 Center = Vector3.zero;

	public int Damage;
	protected float CurrentTravelTime;
	protected float CurrentDistance;
	
	public static int SpawnersLayer = 12;
	public static int NoProjectileCollisionLayer = 13;
	public static int DestructiblePiecesLayer = 14;
	public static int PickupsLayer = 15;	

	private float CurrentTime = 0;
	private Vector3 Difference;

	void Start()
	{
		ParticleManager = Game.player.ParticleManager;
		Player = Game.player.gameObject;
		ObjectToMove = this.gameObject.GetComponent<Transform>();
	}

	public void GoodToGo()
	{
        if (Center != Vector3.zero)
        {
            MaxTravelTime = MaxTravelTime * 2;
        }

		Difference = Destination - Origin;

		float Distance = Mathf.Sqrt(Difference.x * Difference.x + Difference.y * Difference.y + Difference.z * Difference.z);

		if (Distance > MaxDistance) Distance = MaxDistance;

		// Example: Origin and Destination 10 units apart with MaxTravelTime 0.5 gives 10 / 20 *
		// 0.5 = 0.25 s to reach the destination; 30 units is clamped to 20 and gives 0.5 s.
		CurrentTravelTime = (Distance / MaxDistance) * MaxTravelTime;
	}

	private Vector3 GetLinearCoordinates(float t)
	{
		// Without AutoTarget the end point is fixed. With AutoTarget it is re-read every frame, so
		// the shot follows a moving target.
		if (AutoTarget == null) return (Origin + Difference * t);

		Vector3 Target = AutoTarget.transform.position;

		Target.y += AutoTargetYOffset;

		return Origin + (Target - Origin) * t;
	}

    private Vector3 GetQuadraticCoordinates(float t)
    {
        if (AutoTarget != null)
        {
            Vector3 Target = AutoTarget.transform.position;

			Target.y += AutoTargetYOffset;

			return Mathf.Pow(1 - t, 2) * Origin + 2 * t * (1 - t) * Center + Mathf.Pow(t, 2) * Target;
        }
        else
        {
            return Mathf.Pow(1 - t, 2) * Origin + 2 * t * (1 - t) * Center + Mathf.Pow(t, 2) * Destination;
        }
    }

    void OnTriggerEnter(Collider other)
    {
        // Contact with the player, with the listed layers or with Friendly-tagged objects is
        // ignored, and the projectile stays alive.
        if (other.gameObject == Player.gameObject) return;

        if (other.gameObject.layer == SpawnersLayer) return;

        if (other.gameObject.layer == NoProjectileCollisionLayer) return;

        if (other.gameObject.layer == DestructiblePiecesLayer) return;

        if (other.gameObject.layer == PickupsLayer) return;


        if (other.gameObject.tag == "Friendly") return;


        AIController actor = other.gameObject.GetComponent<AIController>();


        if (actor)
        {
            actor.ApplyDamage(Damage, Player);

            // Only straight shots refill the weapon's skill energy, by RequiredSkillEnergy times
            // SkillGain per hit.
            if (Center == Vector3.zero)
            {    
                KZMainCharacter s = Player.GetComponent<KZMainCharacter>();
                s.HeatrayGun.CurrentSkillEnergy += (s.HeatrayGun.RequiredSkillEnergy * s.HeatrayGun.SkillGain);
            }
        }
        else
        {
            DestructibleObject Object = other.gameObject.GetComponent<DestructibleObject>();

            if (Object)
            {
                // The exact runtime type name is compared, so subclasses of Crate take the else
                // branch. A crate is damaged at a point one unit back from its position along the
                // player's facing; other destructibles are damaged at the projectile's position.
                if (Object.GetType().ToString() == "Crate")
                {
                    Object.ApplyDamage(Damage, Object.CachedTransform.position - Player.transform.forward);
                }
                else
                {
                    Object.ApplyDamage(Damage, CachedTransform.position);
                }
            }
        }

		KZ_AudioManager.PlaySound(Game.player.Sound_HeatrayImpact, other.gameObject.transform);

		// Particles are skipped only when the hit object is exactly an AI_WelkGuardElite that is
		// Blocking; the impact sound above plays regardless.
		if ((other.gameObject.GetComponent<AIController>() == null) || (actor.GetType().ToString() != "AI_WelkGuardElite") || (!other.gameObject.GetComponent<AI_WelkGuardElite>().Blocking))
		{
			if (Center == Vector3.zero)
			{
				ParticleManager.PlayParticle(CachedTransform.position, KZ_ParticleManager.Particles.heatray_level1_impact);
				
				if (actor != null)
				{
					ParticleManager.PlayParticle(CachedTransform.position, KZ_ParticleManager.Particles.heatray_level1_damage);
				}
			}
			else
			{
				ParticleManager.PlayParticle(CachedTransform.position, KZ_ParticleManager.Particles.heatray_firebeam_damage);
			}
		}

        Destroy(this.gameObject);
    }
    
	void LateUpdate()
    {
        CurrentTime += Time.deltaTime;

        if (CurrentTime >= MaxTravelTime)
        {
            Destroy(this.gameObject);
        }
        else if (Center == Vector3.zero)
        {
            // t is not clamped, so the shot keeps going past the destination until MaxTravelTime.
            // In the 0.25 s example above, t reaches 2 at 0.5 s, which is twice the distance. If
            // GoodToGo has not run, CurrentTravelTime is zero and t is not finite.
            ObjectToMove.position = GetLinearCoordinates(CurrentTime / CurrentTravelTime);
        }
        else
        {
            ObjectToMove.position = GetQuadraticCoordinates(CurrentTime / CurrentTravelTime);
        }
    }
}
