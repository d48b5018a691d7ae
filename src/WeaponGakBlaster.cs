/*
 * Adds a mortar-firing weapon to the player and fires its shells. On the first call, the static
 * Init attaches and configures this component on the Player, links it to the KZMainCharacter and
 * parents the weapon model to the prop bone; later calls just re-equip it. Attack fires a normal
 * shell behind a half-second animation gate and an ammo check, while ChargeAttack fires the
 * special shell without either. Equip swaps the visible model and carries skill energy over from
 * the previous weapon.
 */
using UnityEngine;
using System.Collections.Generic;

public class WeaponGakBlaster : Weapon
{
    protected GameObject[]			LoadObjects;
    public GameObject				ProjectilePrefab;
    public GameObject				SuperProjectilePrefab;
    protected List<GameObject>		GakBlasterObjects;
    protected Transform				MuzzleFlash;
    /// <summary>
    /// When set, shots aim at this object's position raised by AutoTargetYOffset instead of
    /// straight ahead.
    /// </summary>
    protected GameObject			autoTarget;
    public float 					AutoTargetYOffset;
	
    public GameObject AutoTarget
    {
        get { return autoTarget; }
        set { autoTarget = value; }
    }
	
    /// <summary>
    /// Static, so it is shared by every instance; once true, Init only re-equips the existing
    /// component.
    /// </summary>
    public static bool Initialized = false;
	
	void Start()
	{
		BaseStart();
		ObjectType = ObjectTypes.GAK_BLASTER;
	}
	
	public static void Init()
	{
        GameObject player = GameObject.Find("Player");		
        if (Initialized == true)
        {
            WeaponGakBlaster gb =  player.GetComponent<WeaponGakBlaster>();
            gb.Equip();
            return;
        }
        
		Initialized = true;
        player.AddComponent<WeaponGakBlaster>();
        WeaponGakBlaster gakBlaster = player.GetComponent<WeaponGakBlaster>();
		// A fresh weapon holds 10 of a possible 20 shells.
		gakBlaster.StartingAmo 				= 10;
		gakBlaster.MaxAmo					= 20;
		gakBlaster.Damage 					= 4;
		gakBlaster.AttackRadious 			= 1;
		gakBlaster.AttackDistance 			= 20.0f;
		gakBlaster.CooldownTime 			= 2.0f;
		gakBlaster.EnergyGainPrecentPerHit  = 5.0f;
		gakBlaster.InternalAmo 				= gakBlaster.StartingAmo;
		gakBlaster.InternalSkillEnergy		= 0.0f;
		gakBlaster.EnergyDrainStartTime 	= 8.0f;
		gakBlaster.SkillDrainPrecentPerSecond		 = 10.0f;
		gakBlaster.RequiredSkillEnergy				 = 100.0f;
		// 1 / 100 = 0.01, stored so the required energy can be multiplied rather than divided.
		gakBlaster.RequiredSkillEnergyReciprical 	 = 1.0f / gakBlaster.RequiredSkillEnergy;
		
		gakBlaster.Parent 					= player.GetComponent<KZMainCharacter>();
        gakBlaster.ParticleManager          = gakBlaster.Parent.ParticleManager;
        gakBlaster.ProjectilePrefab         = gakBlaster.Parent.GakblasterProjectilePrefab;
        gakBlaster.SuperProjectilePrefab    = gakBlaster.Parent.GakBlasterSpecialPrefab;
		
        gakBlaster.Parent.GakBlaster	    = gakBlaster;
        gakBlaster.autoTarget               = null;
		
		//spawn the gakBlasterPrefab and attach it the bone
        Transform  bonePropTransform    = gakBlaster.Parent.CachedTransform.Find("b_Root/b_Prop");
        Vector3    bonePropPos          = bonePropTransform.position;
        Vector3    desiredAngle         = new Vector3(85, 37, 164);
        GameObject gakBlasterPrefabInst = (GameObject)GameObject.Instantiate(gakBlaster.Parent.GakBlasterPrefab, bonePropPos, bonePropTransform.rotation);
        gakBlaster.Parent.GakBlasterInst = gakBlasterPrefabInst;

        // Translate and Rotate act in local space, so the offset and angle are relative to the
        // bone; parenting afterward keeps that pose and makes the model follow the bone.
        gakBlasterPrefabInst.transform.Translate(new Vector3(-.01f, -.01f, -.04f));
        gakBlasterPrefabInst.transform.Rotate(desiredAngle);
        gakBlasterPrefabInst.transform.parent = bonePropTransform;
        
		
		// Equip needs ammo above zero, which the starting 10 meet; the debug values are written
		// after it, so the HUD is refreshed once more below.
		gakBlaster.Equip();	
        if (DebugMode)
        {
            gakBlaster.StartingAmo = 9999;
            gakBlaster.InternalAmo = 9999;
            gakBlaster.MaxAmo = 9999;
        }
        gakBlaster.Parent.HUD.UpdateAmo();
	}
	
    /// <summary>
    /// The gate reads Parent.lastAttackTime on the character; a passing call restarts the
    /// 0.5-second window and starts the attack animation.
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
    
    protected void SpecialAnimationSynch()
    {
        Parent.AnimController.skillType = AnimController.eSkillType.THELOAF;
    }	
	
	
	public void Attack()
	{
        //make sure our animation is synched up with the desired attack
        if (!AnimationSynch())
        {
            return;
        }

        // Checked after the gate, so an empty press still animates and restarts the window.
        if (CurrentAmo == 0)
            return;
			
		Attack(false);
	}
			
	/// <summary>
	/// The charged path (special true) skips both the animation gate and the ammo check. It still
	/// decrements CurrentAmo, which the setter holds at zero.
	/// </summary>
	public void Attack(bool special)
	{
			CharacterController controller = Parent.GetController();
        if (special == true)
            KZ_AudioManager .PlaySound(Parent.Sound_GakBlaster2, Parent.CachedTransform);
        else
            KZ_AudioManager .PlaySound(Parent.Sound_GakBlaster1, Parent.CachedTransform);
		
		LastHitTime = Time.time;
		--CurrentAmo;
		
		GameObject mortarObj;
		Mortar 	   mortar;
        if (special == true)
        {
			Vector3 origin = Parent.CachedTransform.position;
			origin.y += controller.height * 0.5f;
            mortarObj = (GameObject)GameObject.Instantiate(SuperProjectilePrefab, origin, Quaternion.identity);
            // SuperMortar is held in a Mortar variable, so it derives from Mortar and the setup
            // after the branch serves both kinds.
            mortar = mortarObj.GetComponent<SuperMortar >();
			
            // Flash spot: 0.62 along the horizontal part of forward, 0.22 along the horizontal
            // part of right, and 1.0 up; facing +z from the world origin gives (0.22, 1.0, 0.62).
            Vector3 pos = Parent.CachedTransform.forward;
            pos.z *= 0.62f;
            pos.x *= 0.62f;
            pos += Parent.CachedTransform.position;

            Vector3 offset = Parent.CachedTransform.right;
            offset.z *= 0.22f;
            offset.x *= 0.22f;
            pos += offset;
            pos.y += 1.0f;
            GameObject.Instantiate(ParticleManager.gak_blaster_loaf_muzzle_flash, pos, Quaternion.identity);
        }
        else
        {
			Vector3 origin = Parent.CachedTransform.position;
			origin.y += controller.height * 0.5f;			
            mortarObj = (GameObject)GameObject.Instantiate(ProjectilePrefab, origin, Quaternion.identity);
            mortar = mortarObj.GetComponent<Mortar>();

            Vector3 pos = Parent.CachedTransform.forward;
            pos.z *= 0.62f;
            pos.x *= 0.62f;
            pos += Parent.CachedTransform.position;

            Vector3 offset = Parent.CachedTransform.right;
            offset.z *= 0.22f;
            offset.x *= 0.22f;
            pos += offset;
            pos.y += 1.0f;
			
			GameObject.Instantiate(ParticleManager.gak_Blaster_muzzle_flash, pos, Quaternion.identity);
        }


        mortarObj.layer = LayerMask.NameToLayer("NoProjectileCollision");
        mortar.Origin  = Parent.CachedTransform.position;
        mortar.Origin.y += controller.height * 0.5f;
        mortar.Damage = Damage;
        // With a target, the shell aims at its position plus AutoTargetYOffset; otherwise it aims
        // 20 units (AttackDistance) ahead of the origin. GoodToGo is called only after these
        // fields are set.
        if (AutoTarget != null)
        {
            mortar.Destination = AutoTarget.transform.position;
            mortar.Destination.y += AutoTargetYOffset;

            mortar.AutoTarget = AutoTarget;
        }
        else
        {
            mortar.Destination = mortar.Origin + Parent.CachedTransform.forward * AttackDistance;
        }

        mortar.GoodToGo();
		
	}
	
	/// <summary>
	/// Fires the special shell, then sets the skill animation type.
	/// </summary>
	public void ChargeAttack()
	{
		Attack(true);
        SpecialAnimationSynch();
	}	
	
	public void Equip()
	{
		// With no ammo the weapon does not equip and the current weapon stays as it was.
		if (CurrentAmo <= 0)
			return;

        // Hides the other weapon models and shows this one; each is tested first because only
        // spawned models exist.
        if (Parent.BoxingStaffInst)
            Parent.BoxingStaffInst.SetActiveRecursively(false);

        if (Parent.BoxingstaffTrail)
            Parent.BoxingstaffTrail.SetActiveRecursively(false);

        if (Parent.HeatraygunInst)
            Parent.HeatraygunInst.SetActiveRecursively(false);

        if (Parent.GakBlasterInst)
            Parent.GakBlasterInst.SetActiveRecursively(true);

        if (Parent.SplashGlovesInst_L)
            Parent.SplashGlovesInst_L.SetActiveRecursively(false);
        if (Parent.SplashGlovesInst_R)
            Parent.SplashGlovesInst_R.SetActiveRecursively(false);
		
		Parent.AnimController.weaponType = AnimController.eWeaponType.GAKBLASTER;
        // Skill energy is copied from the outgoing weapon before CurrentWeapon is reassigned
        // below; the reverse order would copy this weapon's own value.
        if (Parent.CurrentWeapon != null)
        {
            CurrentSkillEnergy = Parent.CurrentWeapon.CurrentSkillEnergy;
        }
        else
        {
            CurrentSkillEnergy = 0;
        }
		Parent.CurrentWeapon = Parent.GakBlaster;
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
        // Testing it as a bool uses Unity's object test, which also rejects destroyed components. The
        // amt argument is ignored; Damage is always applied.
        if (ai)
        {
            ai.ApplyDamage(Damage, Parent.gameObject);
        }
	}
}
