/*
 * Adds a beam weapon to the player and spawns its shots. On the first call, Init attaches and
 * configures the component, links it to the KZMainCharacter and parents the gun model to the prop
 * bone; later calls just re-equip it. Attack fires one Heatray beam behind a half-second animation
 * gate and an ammo check, aimed at AutoTarget or straight ahead. ChargeAttack gathers on-screen
 * enemies within 20 units and fires double-damage curved beams whose count and spread depend on
 * how many were found. Each beam has its fields set before GoodToGo is called.
 */
using UnityEngine;
using System.Collections.Generic;

public class WeaponHeatray : Weapon
{
	//***********
	//public variables
	//***********
    public GameObject				ProjectilePrefab;
    /// <summary>
    /// Prefab for the charged beams; Attack uses ProjectilePrefab and ChargeAttack uses only this
    /// one.
    /// </summary>
    public GameObject				Projectile2Prefab;
    protected GameObject			autoTarget;
    public float 					AutoTargetYOffset;
	
    public GameObject AutoTarget
    {
        get { return autoTarget; }
        set { autoTarget = value; }
    }
	//***********
	//private variables
	//***********
    private GameObject[]		    PossibleTargets;
    private List<GameObject>    	FinalTargetList;
	
    /// <summary>
    /// Static, so it is shared by every instance; once true, Init only re-equips the component
    /// already on the Player.
    /// </summary>
    public static bool Initialized = false;
	
	void Start()
	{
		BaseStart();
		ObjectType = ObjectTypes.HEAT_RAY;
	}
	
	public static void Init()
	{
        GameObject player = GameObject.Find("Player");		
        if (Initialized == true)
        {
            WeaponHeatray hr =  player.GetComponent<WeaponHeatray>();
            hr.Equip();
            return;
        }
        
		Initialized = true;
        player.AddComponent<WeaponHeatray>();
        WeaponHeatray heatRay = player.GetComponent<WeaponHeatray>();
		// A fresh gun holds 30 of a possible 60 shots and has a 1.5-second cooldown.
		heatRay.StartingAmo 				= 30;
		heatRay.MaxAmo						= 60;
		heatRay.Damage 						= 4;
		heatRay.AttackRadious 				= 1;
		heatRay.AttackDistance 				= 20.0f;
		heatRay.CooldownTime 				= 1.5f;
		heatRay.EnergyGainPrecentPerHit 	= 5.0f;
		heatRay.InternalAmo 				= heatRay.StartingAmo;
		heatRay.InternalSkillEnergy			= 0.0f;
		heatRay.EnergyDrainStartTime 		= 8.0f;
		heatRay.SkillDrainPrecentPerSecond		= 10.0f;
		heatRay.RequiredSkillEnergy				= 100.0f;
		// 1 / 100 = 0.01, kept so the required energy can be multiplied rather than divided.
		heatRay.RequiredSkillEnergyReciprical 	= 1.0f / heatRay.RequiredSkillEnergy;
		
		heatRay.Parent 						= player.GetComponent<KZMainCharacter>();
        heatRay.ParticleManager             = heatRay.Parent.ParticleManager;
        heatRay.ProjectilePrefab            = heatRay.Parent.HeatrayProjectilePrefab;
        heatRay.Projectile2Prefab           = heatRay.Parent.HeatraySpecialPrefab;
        heatRay.Parent.HeatrayGun		    = heatRay;
		
		//spawn the heatray gun prefab and attach it the bone
        Transform  bonePropTransform    = heatRay.Parent.CachedTransform.Find("b_Root/b_Prop");
        Vector3    bonePropPos          = bonePropTransform.position;
        Vector3    desiredAngle         = new Vector3(352, 140, 239);
        GameObject heatRayGunInst = (GameObject)GameObject.Instantiate(heatRay.Parent.HeatrayGunPrefab, bonePropPos, bonePropTransform.rotation);
        heatRay.Parent.HeatraygunInst = heatRayGunInst;
        heatRayGunInst.layer = LayerMask.NameToLayer("NoProjectileCollision");

        // Translate and Rotate act in local space, so the offset and fixed angle are taken
        // relative to the bone; parenting afterward keeps that world pose and makes the gun follow
        // the bone.
        heatRayGunInst.transform.Translate(new Vector3(.055f, -.096f, -.29f));
        heatRayGunInst.transform.Rotate(desiredAngle);
        heatRayGunInst.transform.parent = bonePropTransform;
        
		
		// Equip only needs ammo above zero, which the 30 starting shots meet; the debug override
		// and a second HUD refresh come after it.
		heatRay.Equip();	
        if (DebugMode)
        {
            heatRay.StartingAmo = 9999;
            heatRay.InternalAmo = 9999;
            heatRay.MaxAmo = 9999;
        }
        heatRay.Parent.HUD.UpdateAmo();
	}
	
    /// <summary>
    /// The 0.5-second gate reads Parent.lastAttackTime on the character; a passing call restarts
    /// the window and starts the attack animation.
    /// </summary>
    protected bool AnimationSynch()
    {
        if (Time.time - Parent.lastAttackTime > 0.5)
        {
            Parent.lastAttackTime = Time.time;
            Parent.AnimController.attack = AnimController.eAttack.ATTACK1;
            return (true);
        }
		
        return (false);
    }
    
	
	
	public void Attack()
	{
        //make sure our animation is synched up with the desired attack
        if (!AnimationSynch())
        {
            return;
        }
        // Checked after the gate, so an empty press still animates and restarts the window; the
        // sound and the shot happen only with ammo.
        if (CurrentAmo == 0)
            return;
		
		KZ_AudioManager .PlaySound(Parent.Sound_HeatrayAttack, Parent.CachedTransform);

			CharacterController controller = Parent.GetController();
		LastHitTime = Time.time;
		--CurrentAmo;
		
		GameObject heatray;
		Heatray rey;
        {
			Vector3 origin = Parent.CachedTransform.position;
			origin.y += controller.height * 0.5f;
            // Unlike the charged beams, this one comes from ProjectilePrefab, spawned at half the
            // controller height.
            heatray =  (GameObject)GameObject.Instantiate(ProjectilePrefab, origin, Quaternion.identity);
            rey = heatray.GetComponent<Heatray>();
			
            heatray.layer = LayerMask.NameToLayer("NoProjectileCollision");

            // Flash spot: 0.62 along the horizontal part of forward, 0.34 along the horizontal
            // part of right, and 0.93 up; facing +z from the world origin gives (0.34, 0.93,
            // 0.62).
            Vector3 pos = Parent.CachedTransform.forward;
            pos.z *= 0.62f;
            pos.x *= 0.62f;
            pos += Parent.CachedTransform.position;

            Vector3 offset = Parent.CachedTransform.right;
            offset.z *= 0.34f;
            offset.x *= 0.34f;
            pos += offset;
            pos.y += 0.93f;

            GameObject.Instantiate(ParticleManager.heatray_muzzle_flash, pos, Quaternion.identity);
        }

        rey.Origin  = Parent.CachedTransform.position;
        rey.Origin.y += controller.height * 0.5f;
        rey.Damage = Damage;
        // With a target, the beam aims at its position plus AutoTargetYOffset and also receives
        // the offset itself; otherwise it aims 20 units (AttackDistance) ahead of the origin.
        if (AutoTarget != null)
        {
            rey.Destination = AutoTarget.transform.position;
            rey.Destination.y += AutoTargetYOffset;
            rey.AutoTargetYOffset = AutoTargetYOffset;
            rey.AutoTarget = AutoTarget;
        }
        else
        {
            rey.Destination = rey.Origin + Parent.CachedTransform.forward * AttackDistance ;
        }

		// Called last, after origin, destination, damage and target are set.
		rey.GoodToGo();
	}
	
	public void ChargeAttack()
	{
		// Candidates are every object tagged Enemy; Camera.main decides visibility and the
		// player's position is the reference for distance.
		FinalTargetList = new List<GameObject>();
		PossibleTargets = GameObject.FindGameObjectsWithTag("Enemy");
		Camera cam 		= Camera.main;
		foreach (GameObject go in PossibleTargets)
		{
			Transform inst = go.transform;
			Vector3 viewPos = cam.WorldToViewportPoint(inst.position);
			// A viewport position inside 0..1 on both x and y, in front of the camera, means the
			// enemy is within the screen rectangle.
			if (viewPos.x >= 0 && viewPos.x <= 1 && viewPos.y >=0 && viewPos.y <= 1 && viewPos.z >0)
			{//its on screen, lets check dist.
				// Dotting the offset with itself gives the squared distance, so 400 is a 20-unit
				// radius, matching AttackDistance; an enemy 15 units away gives 225 and qualifies.
				float distance = DotProduct(Parent.CachedTransform.position - inst.position, Parent.CachedTransform.position - inst.position);
                if (distance < 400.0f)
				    FinalTargetList.Add(go);
			}
		}
        GameObject heatray;
        Heatray    rey;
        // Every charged beam starts at the player's half controller height, while the single
        // firebeam flash uses the same 0.62, 0.34 and 0.93 offsets as Attack.
        Vector3    origin = Parent.CachedTransform.position;
        origin.y += Parent.CharacterController.height * 0.5f;
        Vector3 middle = Parent.CachedTransform.forward;
        middle.z *= .62f;
        middle.x *= .62f;
        middle += Parent.CachedTransform.position;

        Vector3 offset = Parent.CachedTransform.right;
        offset.z *= 0.34f;
        offset.x *= 0.34f;
        middle += offset;
        middle.y += 0.93f;

        GameObject.Instantiate(ParticleManager.heatray_firebeam_muzzle_flash, middle, Quaternion.identity);
        // Beam layout by target count: none gives three beams straight ahead, one gives three
        // beams on that enemy, two gives two beams per enemy, and three or more gives one beam per
        // enemy. Every beam deals Damage * 2, which is 8 with Init's values, and none of these
        // paths changes ammo.
        if (FinalTargetList.Count == 0)
		{
			//no targets, so we fire off straight ahead
			Vector3 okDest = origin + Parent.CachedTransform.forward * 20.0f;
			okDest.y = origin.y;
			heatray =  (GameObject)GameObject.Instantiate(Projectile2Prefab, origin, Quaternion.identity);
	        rey = heatray.GetComponent<Heatray>();
            heatray.layer = LayerMask.NameToLayer("NoProjectileCollision");
	        rey.Origin  = Parent.CachedTransform.position;
	        rey.Origin.y += Parent.CharacterController.height * 0.5f;
	        rey.Destination = okDest;
	        rey.Damage = Damage * 2;
			rey.AutoTarget = null;
			// Each beam's Center starts at the midpoint of origin and destination. This first one
			// is then lifted by half the beam length: from (0,1,0) to (0,1,20) the length is 20,
			// the midpoint is (0,1,10) and Center becomes (0,11,10).
			Vector3 distance = (rey.Destination - rey.Origin);
			float length = Mathf.Sqrt(distance.x*distance.x + distance.y*distance.y + distance.z*distance.z);
			rey.Center = rey.Origin + (distance * 0.5f);
        	rey.Center.y = rey.Origin.y + length * 0.5f;
			rey.GoodToGo();
			
	        heatray =  (GameObject)GameObject.Instantiate(Projectile2Prefab, origin, Quaternion.identity);
	        rey = heatray.GetComponent<Heatray>();
	        heatray.layer = LayerMask.NameToLayer("NoProjectileCollision");
	        rey.Origin  = Parent.CachedTransform.position;
	        rey.Origin.y += Parent.CharacterController.height * 0.5f;
	        rey.Destination = okDest;
	        rey.Damage = Damage * 2;
			rey.AutoTarget = null;
			distance = (rey.Destination - rey.Origin);
			length = Mathf.Sqrt(distance.x*distance.x + distance.y*distance.y + distance.z*distance.z);
	        rey.Center = rey.Origin + (distance * 0.5f);
	        // The other two beams shift Center along world x instead of y, by plus and minus half
	        // the length; in the example above Center.x becomes 10 here and -10 in the next beam.
	        rey.Center.x = rey.Origin.x + length * 0.5f;
			rey.GoodToGo();
			
			//final one
			heatray =  (GameObject)GameObject.Instantiate(Projectile2Prefab, origin, Quaternion.identity);
	        rey = heatray.GetComponent<Heatray>();
	        heatray.layer = LayerMask.NameToLayer("NoProjectileCollision");
	        rey.Origin  = Parent.CachedTransform.position;
	        rey.Origin.y += Parent.CharacterController.height * 0.5f;
	        rey.Destination = okDest;
	        rey.Damage = Damage * 2;
			rey.AutoTarget = null;
			distance = (rey.Destination - rey.Origin);
			length = Mathf.Sqrt(distance.x*distance.x + distance.y*distance.y + distance.z*distance.z);
	        rey.Center = rey.Origin + (distance * 0.5f);
	        rey.Center.x = rey.Origin.x + length * -0.5f;
			rey.GoodToGo();
		}
		else if (FinalTargetList.Count == 1)
		{
			// The lone target must carry a CharacterController; half its height raises the aim
			// point to the body's middle and is passed on as AutoTargetYOffset.
			Transform huehue = FinalTargetList[0].transform;
			float avgHueHueHeight = FinalTargetList[0].GetComponent<CharacterController>().height * 0.5f;
			heatray =  (GameObject)GameObject.Instantiate(Projectile2Prefab, origin, Quaternion.identity);
	        rey = heatray.GetComponent<Heatray>();
	        heatray.layer = LayerMask.NameToLayer("NoProjectileCollision");
	        rey.Origin  = Parent.CachedTransform.position;
	        rey.Origin.y += Parent.CharacterController.height * 0.5f;
	        rey.Destination = new Vector3(huehue.position.x,huehue.position.y + avgHueHueHeight, huehue.position.z);
	        rey.Damage = Damage * 2;
			// Setting AutoTarget hands the enemy object to the beam; the three beams use the same
			// upward, +x and -x Center shifts as the no-target case.
			rey.AutoTarget = FinalTargetList[0];
			rey.AutoTargetYOffset = avgHueHueHeight;
			Vector3 distance = (rey.Destination - rey.Origin);
			float length = Mathf.Sqrt(distance.x*distance.x + distance.y*distance.y + distance.z*distance.z);
	        rey.Center = rey.Origin + (distance * 0.5f);
	        rey.Center.y = rey.Origin.y + length * 0.5f;
			rey.GoodToGo();

			heatray =  (GameObject)GameObject.Instantiate(Projectile2Prefab, origin, Quaternion.identity);
	        rey = heatray.GetComponent<Heatray>();
	        heatray.layer = LayerMask.NameToLayer("NoProjectileCollision");
	        rey.Origin  = Parent.CachedTransform.position;
	        rey.Origin.y += Parent.CharacterController.height * 0.5f;
	        rey.Destination = new Vector3(huehue.position.x,huehue.position.y + avgHueHueHeight, huehue.position.z);
	        rey.Damage = Damage * 2;
			rey.AutoTarget = FinalTargetList[0];
			rey.AutoTargetYOffset = avgHueHueHeight;
			distance = (rey.Destination - rey.Origin);
			length = Mathf.Sqrt(distance.x*distance.x + distance.y*distance.y + distance.z*distance.z);
	        rey.Center = rey.Origin + (distance * 0.5f);
	        rey.Center.x = rey.Origin.x + length * 0.5f;
			rey.GoodToGo();			

			heatray =  (GameObject)GameObject.Instantiate(Projectile2Prefab, origin, Quaternion.identity);
	        rey = heatray.GetComponent<Heatray>();
	        heatray.layer = LayerMask.NameToLayer("NoProjectileCollision");
	        rey.Origin  = Parent.CachedTransform.position;
	        rey.Origin.y += Parent.CharacterController.height * 0.5f;
	        rey.Destination = new Vector3(huehue.position.x,huehue.position.y + avgHueHueHeight, huehue.position.z);
	        rey.Damage = Damage * 2;
			rey.AutoTarget = FinalTargetList[0];
			rey.AutoTargetYOffset = avgHueHueHeight;
			distance = (rey.Destination - rey.Origin);
			length = Mathf.Sqrt(distance.x*distance.x + distance.y*distance.y + distance.z*distance.z);
	        rey.Center = rey.Origin + (distance * 0.5f);
	        rey.Center.x = rey.Origin.x + length * -0.5f;
			rey.GoodToGo();					
		}
		else if (FinalTargetList.Count == 2)
		{
			// With two targets the upward arc is dropped: each enemy gets a +x and a -x beam, so
			// four beams fire in total.
			Transform huehue = FinalTargetList[0].transform;
			float avgHueHueHeight = FinalTargetList[0].GetComponent<CharacterController>().height * 0.5f;
			heatray =  (GameObject)GameObject.Instantiate(Projectile2Prefab, origin, Quaternion.identity);
	        rey = heatray.GetComponent<Heatray>();
	        heatray.layer = LayerMask.NameToLayer("NoProjectileCollision");
	        rey.Origin  = Parent.CachedTransform.position;
	        rey.Origin.y += Parent.CharacterController.height * 0.5f;
	        rey.Destination = new Vector3(huehue.position.x,huehue.position.y + avgHueHueHeight, huehue.position.z);
	        rey.Damage = Damage * 2;
			rey.AutoTarget = FinalTargetList[0];
			rey.AutoTargetYOffset = avgHueHueHeight;
			Vector3 distance = (rey.Destination - rey.Origin);
			float length = Mathf.Sqrt(distance.x*distance.x + distance.y*distance.y + distance.z*distance.z);
	        rey.Center = rey.Origin + (distance * 0.5f);
	        rey.Center.x = rey.Origin.x + length * 0.5f;
			rey.GoodToGo();

			heatray =  (GameObject)GameObject.Instantiate(Projectile2Prefab, origin, Quaternion.identity);
	        rey = heatray.GetComponent<Heatray>();
	        heatray.layer = LayerMask.NameToLayer("NoProjectileCollision");
	        rey.Origin  = Parent.CachedTransform.position;
	        rey.Origin.y += Parent.CharacterController.height * 0.5f;
	        rey.Destination = new Vector3(huehue.position.x,huehue.position.y + avgHueHueHeight, huehue.position.z);
	        rey.Damage = Damage * 2;
			rey.AutoTarget = FinalTargetList[0];
			rey.AutoTargetYOffset = avgHueHueHeight;
			distance = (rey.Destination - rey.Origin);
			length = Mathf.Sqrt(distance.x*distance.x + distance.y*distance.y + distance.z*distance.z);
	        rey.Center = rey.Origin + (distance * 0.5f);
	        rey.Center.x = rey.Origin.x + length * -0.5f;
			rey.GoodToGo();	
			
			// Switches to the second enemy, which also needs a CharacterController.
			huehue = FinalTargetList[1].transform;
			avgHueHueHeight = FinalTargetList[1].GetComponent<CharacterController>().height * 0.5f;
        	
			heatray =  (GameObject)GameObject.Instantiate(Projectile2Prefab, origin, Quaternion.identity);
	        rey = heatray.GetComponent<Heatray>();
	        heatray.layer = LayerMask.NameToLayer("NoProjectileCollision");
	        rey.Origin  = Parent.CachedTransform.position;
	        rey.Origin.y += Parent.CharacterController.height * 0.5f;
	        rey.Destination = new Vector3(huehue.position.x,huehue.position.y + avgHueHueHeight, huehue.position.z);
	        rey.Damage = Damage * 2;
			rey.AutoTarget = FinalTargetList[1];
			rey.AutoTargetYOffset = avgHueHueHeight;
			distance = (rey.Destination - rey.Origin);
			length = Mathf.Sqrt(distance.x*distance.x + distance.y*distance.y + distance.z*distance.z);
	        rey.Center = rey.Origin + (distance * 0.5f);
	        rey.Center.x = rey.Origin.x + length * 0.5f;
			rey.GoodToGo();			

			heatray =  (GameObject)GameObject.Instantiate(Projectile2Prefab, origin, Quaternion.identity);
	        rey = heatray.GetComponent<Heatray>();
	        heatray.layer = LayerMask.NameToLayer("NoProjectileCollision");
	        rey.Origin  = Parent.CachedTransform.position;
	        rey.Origin.y += Parent.CharacterController.height * 0.5f;
	        rey.Destination = new Vector3(huehue.position.x,huehue.position.y + avgHueHueHeight, huehue.position.z);
	        rey.Damage = Damage * 2;
			rey.AutoTarget = FinalTargetList[1];
			rey.AutoTargetYOffset = avgHueHueHeight;
			distance = (rey.Destination - rey.Origin);
			length = Mathf.Sqrt(distance.x*distance.x + distance.y*distance.y + distance.z*distance.z);
	        rey.Center = rey.Origin + (distance * 0.5f);
	        rey.Center.x = rey.Origin.x + length * -0.5f;
			rey.GoodToGo();					
			
		}
		else
		{
			// Three or more targets get one beam each, first lifted by half its length like the
			// upward arcs above, then pushed sideways away from the enemy's side of the character.
			foreach (GameObject huehue in FinalTargetList)
			{
				Transform tHuehue = huehue.transform;
				float avgHueHueHeight = huehue.GetComponent<CharacterController>().height * 0.5f;
				heatray =  (GameObject)GameObject.Instantiate(Projectile2Prefab, origin, Quaternion.identity);
		        rey = heatray.GetComponent<Heatray>();
	        	heatray.layer = LayerMask.NameToLayer("NoProjectileCollision");
		        rey.Origin  = Parent.CachedTransform.position;
		        rey.Origin.y += Parent.CharacterController.height * 0.5f;
		        rey.Destination = new Vector3(tHuehue.position.x,tHuehue.position.y + avgHueHueHeight, tHuehue.position.z);
		        rey.Damage = Damage * 2;
				rey.AutoTarget = huehue;
				rey.AutoTargetYOffset = avgHueHueHeight;
				
				Vector3 distance = (rey.Destination - rey.Origin);
				float length = Mathf.Sqrt(distance.x*distance.x + distance.y*distance.y + distance.z*distance.z);
		        rey.Center = rey.Origin + (distance * 0.5f);
		        rey.Center.y = rey.Origin.y + length * 0.5f;
		        // A non-negative dot product means the enemy is on or to the right of the
		        // character. In that case the arc center moves to the character's left, half the
		        // beam's length beside the origin.
		        if (DotProduct(Parent.CachedTransform.right, huehue.transform.position - Parent.CachedTransform.position) >= 0.0f)
		        {
		        	// Example with right = (1,0,0), origin x 0, the enemy at x 6 and length 20:
		        	// the midpoint gives Center.x 3, the dot term is -3, adding -10 gives -13, and
		        	// Center.x ends at -10.
		        	rey.Center += Parent.CachedTransform.right * (DotProduct(Parent.CachedTransform.right, rey.Origin - rey.Center) + length * -0.5f);
		        }
		        else
		        {
		        	// Mirrored case for an enemy on the left: the same sum with plus half the
		        	// length puts Center half the length to the character's right.
		        	rey.Center += Parent.CachedTransform.right * (DotProduct(Parent.CachedTransform.right, rey.Origin - rey.Center) + length * 0.5f);
		        }
				rey.GoodToGo();
			}
		}
	}
	
	public void Equip()
	{
		// Refuses to equip with no ammo, leaving the current weapon untouched.
		if (CurrentAmo <= 0)
			return;
		// Hides the other weapon models and shows the gun; each is tested first because only
		// spawned models exist.
		if (Parent.BoxingStaffInst)
            Parent.BoxingStaffInst.SetActiveRecursively(false);

        if (Parent.BoxingstaffTrail)
            Parent.BoxingstaffTrail.SetActiveRecursively(false);

        if (Parent.HeatraygunInst)
            Parent.HeatraygunInst.SetActiveRecursively(true);

        if (Parent.GakBlasterInst)
            Parent.GakBlasterInst.SetActiveRecursively(false);

        if (Parent.SplashGlovesInst_L)
            Parent.SplashGlovesInst_L.SetActiveRecursively(false);
        if (Parent.SplashGlovesInst_R)
            Parent.SplashGlovesInst_R.SetActiveRecursively(false);
		
		Parent.AnimController.weaponType = AnimController.eWeaponType.HEATRAY;
        // Skill energy is copied from the outgoing weapon before CurrentWeapon changes below;
        // reversing the order would copy this weapon's own value.
        if (Parent.CurrentWeapon != null)
        {
            CurrentSkillEnergy = Parent.CurrentWeapon.CurrentSkillEnergy;
        }
        else
        {
            CurrentSkillEnergy = 0;
        }
		Parent.CurrentWeapon = Parent.HeatrayGun;
        // Switching resets the combo count, then refreshes the ammo display and hides the
        // reticule.
        Parent.CurrentComboCount = 0;
        Parent.HUD.UpdateAmo();
        Parent.HUD.HideReticule();
	}
	
	protected void DamageEnemy(AIController ai)
	{
		DamageEnemy(ai, 1);
	}	
	
	protected void DamageEnemy(AIController ai, int amt)
	{
        // Unity's bool test skips null and destroyed components; the amount applied is this
        // weapon's Damage, with the player's GameObject passed along.
        if (ai)
        {
            ai.ApplyDamage(Damage, Parent.gameObject);
        }
	}
}
