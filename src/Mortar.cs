/*
 * Flies a lobbed projectile along a quadratic Bezier arc from Origin to Destination, or to
 * AutoTarget's current position. On its first trigger contact that passes its filters, it deals
 * direct damage plus a splash of the same damage to nearby enemies and destructibles, then
 * destroys itself. GoodToGo must be called after Origin and Destination are set, because it builds
 * the raised control point and the travel time that LateUpdate scales the path by. Effects go
 * through the player's particle manager, and a direct hit on an AIController adds GakBlaster skill
 * energy.
 */
using UnityEngine;
using System.Collections.Generic;

public class Mortar : ExtendedBehaviour
{
	/// <summary>
	/// Travel time for a shot of MaxDistance length; the projectile is destroyed at twice this
	/// value.
	/// </summary>
	protected float MaxTravelTime = 1;
	protected float MaxDistance = 20;

	protected Transform ObjectToMove;
	protected KZ_ParticleManager ParticleManager;
	protected GameObject Player;

	public GameObject AutoTarget;

	public Vector3 Origin;
	public Vector3 Destination;
	/// <summary>
	/// Bezier control point, built only by GoodToGo.
	/// </summary>
	protected Vector3 Center;

	public int Damage;
	public GameObject IgnoreObject;

	protected float CurrentTravelTime;
	protected float CurrentDistance;

	public bool DontGiveEnergy = false;

	public static int SpawnersLayer = 12;
	public static int NoProjectileCollisionLayer = 13;
	public static int DestructiblePiecesLayer = 14;
	public static int PickupsLayer = 15;

	private float CurrentTime = 0;

	void Start()
	{
		ParticleManager = Game.player.ParticleManager;
		Player = Game.player.gameObject;
		ObjectToMove = this.gameObject.GetComponent<Transform>();
	}

	public void GoodToGo()
	{
		Vector3 Difference = Destination - Origin;

		float Distance = Mathf.Sqrt(Difference.x * Difference.x + Difference.y * Difference.y + Difference.z * Difference.z);
		// The control point is the horizontal midpoint, raised above Origin by half the distance.
		// Example: Origin (0,0,0) and Destination (10,0,0) give Center (5,5,0), and the curve's
		// peak at t = 0.5 is 0.5 * 5 = 2.5 units high.
		Center = Origin + Difference * 0.5f;
		Center.y = Origin.y + Distance * 0.5f;

		// Unlike Heatray, the distance is not clamped: 10 units gives 10 / 20 * 1 = 0.5 s.
		// CurrentDistance ends up equal to the raw distance.
		CurrentDistance = Distance / MaxDistance;
		CurrentTravelTime = CurrentDistance * MaxTravelTime;
		CurrentDistance = CurrentDistance * MaxDistance;
	}

    private Vector3 GetQuadraticCoordinates(float t)
    {
        if (AutoTarget != null)
        {
            // With AutoTarget, the arc's end point follows the target's position every frame, with
            // no height offset.
            return Mathf.Pow(1 - t, 2) * Origin + 2 * t * (1 - t) * Center + Mathf.Pow(t, 2) * AutoTarget.transform.position;
        }
        else
        {
            return Mathf.Pow(1 - t, 2) * Origin + 2 * t * (1 - t) * Center + Mathf.Pow(t, 2) * Destination;
        }
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject == Player.gameObject) return;

        if (other.gameObject.layer == SpawnersLayer) return;

        if (other.gameObject.layer == NoProjectileCollisionLayer) return;

        if (other.gameObject.layer == DestructiblePiecesLayer) return;
        
        if (other.gameObject.layer == PickupsLayer) return;

        if (other.gameObject == IgnoreObject) return;

        // True means no impact particle has played yet. Each branch clears it when it plays one,
        // so the fallback below runs only if none did.
        bool HasPlayedEffect = true;

        AIController actor = other.gameObject.GetComponent<AIController>();

        if (actor)
        {
            actor.ApplyDamage(Damage, Player);

			// The impact particle is skipped when the target is exactly an AI_WelkGuardElite that
			// is Blocking; the damage, the damage particle and the energy gain still apply.
			if ((other.gameObject.GetComponent<AIController>() == null) || (actor.GetType().ToString() != "AI_WelkGuardElite") || (!other.gameObject.GetComponent<AI_WelkGuardElite>().Blocking))
			{
				if (HasPlayedEffect)
				{
				    ParticleManager.PlayParticle(actor.CachedTransform.position, KZ_ParticleManager.Particles.gak_blaster_impact);
					HasPlayedEffect = false;
				}
			}
			
			ParticleManager.PlayParticle(CachedTransform.position, KZ_ParticleManager.Particles.gak_blaster_damage_1);
            
            KZMainCharacter s = Player.GetComponent<KZMainCharacter>();
            s.GakBlaster.CurrentSkillEnergy += (s.GakBlaster.RequiredSkillEnergy * s.GakBlaster.SkillGain);
        }

        // This check is independent of the actor branch, so an object carrying both components
        // takes damage twice.
        DestructibleObject Object = other.gameObject.GetComponent<DestructibleObject>();

        if (Object)
        {
            Object.ApplyDamage(Damage, CachedTransform.position);

            if (HasPlayedEffect)
            {
                ParticleManager.PlayParticle(Object.CachedTransform.position, KZ_ParticleManager.Particles.gak_blaster_impact);
                HasPlayedEffect = false;
            }
        }

        // Reached with the flag still set when neither component was hit, or when a blocking elite
        // had no DestructibleObject. The impact sound plays only on this path.
        if (HasPlayedEffect)
        {
            HasPlayedEffect = false;

            ParticleManager.PlayParticle(CachedTransform.position, KZ_ParticleManager.Particles.gak_blaster_impact);
            KZ_AudioManager.PlaySound(Game.player.Sound_GakblasterImpact, this.CachedTransform.position);
        }

        GameObject[] targets;
        // Splash: every object tagged Enemy or DestructibleObject within 3 units (squared distance
        // at most 9) takes the full Damage again. Each object has one tag, so none appears twice
        // in the list.
        targets = GameObject.FindGameObjectsWithTag("Enemy");
        var targets2 = GameObject.FindGameObjectsWithTag("DestructibleObject");

        var list = new List<GameObject>();

        list.AddRange(targets);
        list.AddRange(targets2);

        foreach (GameObject target in list)
        {
            // The directly hit object is skipped, so the splash does not damage it again.
            if (target.gameObject == other.gameObject)
                continue;

            if (target.gameObject == Player.gameObject)
                continue;

            if (target.gameObject.layer == 8) //always ignore Actor
                continue;

            if (target.gameObject.layer == 10) //always ignore Projectile
                continue;

            if (target.gameObject.layer == 12) //always ignore Spawner
                continue;

            if (target.gameObject.layer == 13) //always ignore NoProjectileCollision
                continue;

            if (target.gameObject.layer == 14) //always ignore Destructible
                continue;

            Vector3 Dist = target.transform.position - this.gameObject.transform.position;

            if ((Dist.x * Dist.x + Dist.y * Dist.y + Dist.z * Dist.z) <= 9.0f)
            {
                // actor and Object are reused here. Splash targets get a damage particle but no
                // impact particle, and they give no skill energy.
                actor = target.gameObject.GetComponent<AIController>();

                if (actor)
                {
                    actor.ApplyDamage(Damage, Player);
                    ParticleManager.PlayParticle(actor.CachedTransform.position, KZ_ParticleManager.Particles.gak_blaster_damage_1);
                }

                Object = target.gameObject.GetComponent<DestructibleObject>();

                if (Object)
                {
                    Object.ApplyDamage(Damage, this.gameObject.transform.position);
                }
            }
        }
        
        // This impact particle plays on every contact, in addition to any played above.
        ParticleManager.PlayParticle(CachedTransform.position, KZ_ParticleManager.Particles.gak_blaster_impact);
        Destroy(this.gameObject);
    }

	void LateUpdate()
	{
		CurrentTime += Time.deltaTime;

		// t passes 1 at the destination, and the arc then continues downward past it until contact
		// or the lifetime ends; in the 10-unit example, t reaches 4 at 2 s. A shot over 40 units
		// has a travel time above 2 s, so it is destroyed before t reaches 1.
		if (CurrentTime >= MaxTravelTime * 2)
		{
			Destroy(this.gameObject);
		}
		else
		{
			ObjectToMove.position = GetQuadraticCoordinates(CurrentTime / CurrentTravelTime);
		}
    }
}
