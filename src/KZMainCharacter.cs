/*
 * Drives the player avatar once per frame. Update counts play time, then takes one of these paths:
 * it lets a dead avatar fall, plays out a knockback or pushback, or, when input is not frozen,
 * runs AutoTarget, MoveAvatar, UpdateJump and UpdateStateMachine in that order. The Health and
 * Points setters keep the HUD current, apply the hit-immunity window measured from m_nLastHitTime
 * and grant a life for reaching 100 points. Health reaching zero calls Die, whose DeathSequence
 * coroutine takes a life and then either resets the game into the GameLost level or shows the
 * continue screen; ResumeGame is the public entry that puts the avatar back in its sector. Two
 * GlobalRegistry flags tie this class to the rest of the game: FreezePlayerInput, set during
 * knockback, pushback and death, and CurrentAttackIsSpecial, set by a melee skill, which blocks
 * damage, knockback, jumping and weapon switching.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Random = System.Random;
#pragma warning disable 108

//
// KZMainCharacter
// 
// Controls the player avatar
//


public class KZMainCharacter
    : ExtendedBehaviour
{
    /// <summary>
    /// Strafe direction of the last released strafe key. UpdateStateMachine compares a new press
    /// against it, within TapMoveTime, to detect the double tap that starts a dash.
    /// </summary>
    protected enum TapDirection
    {
        NONE,
        UP,
        DOWN,
        LEFT,
        RIGHT
    }

    /// <summary>
    /// Weapon selector for the DellayAtack coroutine. Only BOXINGSTAFF and SPLASHGLOVES lead to an
    /// attack there.
    /// </summary>
    private enum AttackType
    {
        BOXINGSTAFF,
        GAKBLASTER,
        SPLASHGLOVES,
        HEATRAY
    }

	/// <summary>
	/// Starting and ceiling health. Start fills health to this value, and the Health setter clamps
	/// larger values down, so with 24 a heal to 30 stores 24.
	/// </summary>
	public int MaxHealth				= 24;
	public float ImmunityLength 		= 1.5f; // Duration which player doesn't take damage after hit
	/// <summary>
	/// Walking speed in units per second. MoveAvatar multiplies it by Time.deltaTime, and by a
	/// further 2.5 during a sideways dash, which gives 17.5 with the default of 7.
	/// </summary>
	public float WalkSpeed				= 7.0f;
	/// <summary>
	/// Upward Velocity set by UpdateJump for a takeoff and again for the one boosted double jump.
	/// </summary>
	public float JumpSpeed				= 9.0f;
	/// <summary>
	/// Negative acceleration, used in three ways: MoveAvatar scales it by the time since takeoff
	/// while airborne, DoGravity adds four times it on every call, and death, knockback and
	/// pushback apply a fixed downward nudge of Gravity * deltaTime * 2.
	/// </summary>
	public float Gravity				= -20.0f;
    /// <summary>
    /// Spawned at the avatar's new position by ResumeGame.
    /// </summary>
    public GameObject RespawnPrefab = null;
    /// <summary>
    /// Played through PlayVoiceOver once DeathSequence has waited out most of the death animation.
    /// </summary>
    public AudioClip DeathMusic;

    protected static Random random = new Random();

    /// <summary>
    /// Written together with TapTimeout when a strafe key is released.
    /// </summary>
    protected TapDirection TapDir = TapDirection.NONE;

    /// <summary>
    /// Keeps DamageFlash from running twice at once. A second flash started mid-tint would read the
    /// tinted _FlashColor back as the original and restore the wrong color.
    /// </summary>
    private bool DamageFlashing                 = false;
    /// <summary>
    /// Tint written to the material's _FlashColor for one 0.1 s step of DamageFlash.
    /// </summary>
    private Color FlashColor                    = new Color(1.0f, 0.4f, 0.4f);
    /// <summary>
    /// Value of _FlashColor read when DamageFlash starts and written back when it ends.
    /// </summary>
    private Color OriginalColor                 = Color.white;

    /// <summary>
    /// World-space displacement for the current frame. MoveAvatar rebuilds it on each call before
    /// passing it to CharController.Move.
    /// </summary>
    private Vector3 MoveDirection               = Vector3.zero;
    /// <summary>
    /// Set by KnockbackTimeout and cleared during the push phase of UpdateKnockback.
    /// UpdateKnockback keeps running every frame after the 0.5 s push, and this flag makes the
    /// recovery coroutine start only once per knockback.
    /// </summary>
    private bool kdCoStart                      = false;
    /// <summary>
    /// Turning rate toward the facing target. MoveAvatar lerps by min(1, SmoothTime * deltaTime),
    /// which is about 0.17 of the remaining angle per frame at 60 frames per second.
    /// </summary>
    protected float SmoothTime                  = 10.0f;
    /// <summary>
    /// Current smoothed facing direction. Start seeds it with the avatar's forward so the first
    /// frame does not snap.
    /// </summary>
    private Vector3 SmoothTarget;
    
    /// <summary>
    /// Horizontal push velocity for knockback and pushback. It points away from the source, has a
    /// speed of distance * 5 units per second, and its y is always zeroed.
    /// </summary>
    protected Vector3 Trajectory;
    /// <summary>
    /// Normal of the last steep surface hit while moving downward, or zero. Its x and z are added
    /// to every move so the avatar slides off slopes steeper than 0.45 radians.
    /// </summary>
    private Vector3 hitNormal                   = Vector3.zero;
	/// <summary>
	/// Vertical speed for jumps and for the death fall. UpdateJump sets it to JumpSpeed, and the
	/// gravity terms in MoveAvatar and DoGravity lower it from there.
	/// </summary>
	private float Velocity			            = 0.0f;

    protected int chainStatus                   = 0;
    /// <summary>
    /// Combo flags for the standing fourth and fifth melee attacks. ResetTrip clears them by code:
    /// 4 and 3 for the staff, 1 and 2 for the gloves.
    /// </summary>
    private bool TrippedBoxingStaff4            = false;
    private bool TrippedBoxingStaff5            = false;
    private bool TrippedSplashGloves4           = false;
    private bool TrippedSplashGloves5           = false;

    /// <summary>
    /// Time of the last knockback or pushback. The Health setter, Knockback, Pushback and
    /// FlashAvatar all measure ImmunityLength from it, and the Health setter never updates it
    /// itself.
    /// </summary>
    private float m_nLastHitTime                = 0;
    /// <summary>
    /// Time.time when the current pushback began; UpdatePushback ends the pushback 0.5 s later.
    /// </summary>
    private float PushBackStart                 = 0.0f;

	protected float FootstepCounter		        = 0.0f;
  	/// <summary>
  	/// Time.time of the last jump press that reset Velocity. Airborne gravity in MoveAvatar grows
  	/// with the time elapsed since this moment.
  	/// </summary>
  	private float JumpStart                     = 0.0f;
    /// <summary>
    /// 1 / MaxHealth, set in Start; with the default of 24 that is about 0.0417.
    /// </summary>
    protected float MaxHealthReciprical         = 0.0f;
    /// <summary>
    /// Lengths of the wep_bs_attack4 and wep_bs_attack5 clips, cached in Start.
    /// </summary>
    protected float stilllen                    = 0;
    protected float stilllen2                   = 0.0f;
    /// <summary>
    /// Time.time when a strafe key was last released. A press of the same key within TapMoveTime of
    /// this time starts a dash.
    /// </summary>
    protected float TapTimeout                  = 0.0f;
    /// <summary>
    /// Time a dash began. Start sets it to Time.time + DashLength, so the dash test in
    /// UpdateStateMachine reports a dash until 2 * DashLength seconds after Start, which is one
    /// second with 0.5.
    /// </summary>
    protected float DashStartTime               = 99999.0f;
    protected float DashLength                  = 0.5f;
    /// <summary>
    /// Window in seconds for the second tap of a double-tap dash. With 0.1, a release at 10.00
    /// followed by a press at 10.08 dashes; a press at 10.15 does not.
    /// </summary>
    protected float TapMoveTime                 = 0.1f;
    protected float StartRotate                 = 0.0f;
    /// <summary>
    /// Time.time when the current knockback began; UpdateKnockback pushes the avatar for 0.5 s
    /// after it.
    /// </summary>
    protected float KnockBackStart              = 0.0f;

    /// <summary>
    /// Auto-target range in world units. AutoTarget compares squared distances against these
    /// limits, so with 1 and 15 the candidates lie between 1 and 225 squared units away.
    /// </summary>
    public static float AutoTargetMinDistance   = 1.0f;
    public static float AutoTargetMaxDistance   = 15.0f;
    /// <summary>
    /// Angle in radians; Start stores the cosine of half of it in AutoTargetHalfCos.
    /// </summary>
    public static float AutoTargetAngle         = 0.15f;
    public static float AutoTargetHalfCos;

    /// <summary>
    /// Backing store for Health. Start and Respawn write it directly, which bypasses the setter's
    /// immunity checks, its HUD calls and Die.
    /// </summary>
    private int m_nCurrentHealth                = 0;
    protected int Footsound                     = 0;
	protected int m_nCurrentPoints		        = 0;
    /// <summary>
    /// Backing store for CurrentComboCount.
    /// </summary>
    protected int InternalComboCount            = 0;

    /// <summary>
    /// Jump flags. SingleJump is set on takeoff and SecondJump on the boosted midair jump; both
    /// clear whenever the controller is grounded.
    /// </summary>
    private bool SingleJump                     = false;
    private bool SecondJump                     = false;
    /// <summary>
    /// True from Knockback until KnockbackTimeout finishes. While it is set, Update runs
    /// UpdateKnockback, and further knockbacks and pushbacks are ignored.
    /// </summary>
    private bool KnockedDown                    = false;
    /// <summary>
    /// True from Pushback until UpdatePushback ends the push 0.5 s later. While it is set, another
    /// knockback or pushback is ignored.
    /// </summary>
    private bool Pushed                         = false;
    /// <summary>
    /// Recomputed from DashStartTime each time UpdateStateMachine reaches its dash timer. While it
    /// is true, MoveAvatar ignores the forward and backward keys.
    /// </summary>
    private bool isDashing                      = false;
    /// <summary>
    /// Set by a primary attack in midair with the staff or gloves. On landing, UpdateJump turns it
    /// into a landing smash and clears it. While it is set, a jump press neither resets Velocity
    /// nor double jumps.
    /// </summary>
    protected bool AirAttack                    = false;
    protected bool RotateReverse                = false;

    /// <summary>
    /// Cached by the HeatParticles property on first use.
    /// </summary>
    private HeatrayParticles heatParticles;

    // Sounds
    public AudioClip    Sound_BrainwashedWalk1;
    public AudioClip	Sound_BrainwashedWalk2;
    public AudioClip	Sound_PlayerDeath;
    public AudioClip	Sound_Footfall1;
    public AudioClip	Sound_Footfall2;
    public AudioClip	Sound_Jumpflip;
    public AudioClip	Sound_JumpLanding;
    public AudioClip	Sound_JumpTakeoff;
    public AudioClip	Sound_Knockdown;
    public AudioClip	Sound_Recovery;
    public AudioClip	Sound_Stumble;

    public AudioClip Sound_BoxingStaff1;
    public AudioClip Sound_BoxingStaff2;
    public AudioClip Sound_BoxingStaff3;
    public AudioClip Sound_BoxingStaff4;
    public AudioClip Sound_BoxingStaff5;
    public AudioClip Sound_BrainBash;

    public AudioClip Sound_Brainbash_1;
    public AudioClip Sound_Brainbash_2;

    public AudioClip Sound_BoxingstaffDeath;

    public AudioClip Sound_GakBlaster1;
    public AudioClip Sound_GakBlaster2;
    public AudioClip Sound_GakBlasterDeath;

    public AudioClip Sound_HeatrayAttack;
    public AudioClip Sound_HeatrayDeath;
    public AudioClip Sound_HeatrayStart;
    public AudioClip Sound_HeatrayLoop;
    public AudioClip Sound_HeatrayEnd;

    public AudioClip Sound_SplashGloves1;
    public AudioClip Sound_SplashGloves2;
    public AudioClip Sound_SplashGloves3;

    public AudioClip Sound_HurricaneStart;
    public AudioClip Sound_HurricaneSpin;
    public AudioClip Sound_HurricaneStop;

    public AudioClip Sound_BoxingstaffImpact;
    public AudioClip Sound_BrainbashImpact;
    public AudioClip Sound_SplashglovesImpact;
    public AudioClip Sound_HurricaneImpact;
    public AudioClip Sound_GakblasterImpact;
    public AudioClip Sound_TheLoafImpact;
    public AudioClip Sound_HeatrayImpact;
    public AudioClip Sound_HeatraySpecialImpact;

    // Prefabs
    GameObject BlobShadow;
    public GameObject BoxingStaffPrefab;
    public GameObject GakBlasterPrefab;
    public GameObject HeatrayGunPrefab;
    public GameObject SplashGlovePrefab;
    public GameObject HeatrayProjectilePrefab;
    public GameObject HeatraySpecialPrefab;
    public GameObject GakblasterProjectilePrefab;
    public GameObject GakBlasterSpecialPrefab;
    protected GameObject vignette;
    
    // Weapons
    [HideInInspector] public float lastAttackTime           = 0.0f;
    /// <summary>
    /// Found by scene object name in Start, together with PrefabManager.
    /// </summary>
    [HideInInspector] public KZ_ParticleManager ParticleManager = null;
    [HideInInspector] public KZ_PrefabManager PrefabManager = null;
    /// <summary>
    /// Taken from the main camera in Start. Most setters and methods here call it without a null
    /// check, so it must exist before Health, Points or CurrentWeapon change.
    /// </summary>
    [HideInInspector] public MuckwarsHUD HUD                = null;
    /// <summary>
    /// Lives left. Start sets 3, each crossing of 100 points adds one, and DeathSequence removes
    /// one per death.
    /// </summary>
    [HideInInspector] public int NumLifes                   = 0;
    /// <summary>
    /// When set and no attack is playing, UpdateStateMachine equips the boxing staff, clears this
    /// flag and skips the rest of that pass.
    /// </summary>
    [HideInInspector] public bool LastFrameWeaponSwitch     = false;
    /// <summary>
    /// Half the CharacterController height, set in Start.
    /// </summary>
    [HideInInspector] public float HalfHeight               = 0.0f;

    [HideInInspector] public WeaponBoxingStaff BoxingStaff  = null;
    [HideInInspector] public WeaponSplashGloves SplashGloves= null;
    [HideInInspector] public WeaponGakBlaster GakBlaster    = null;
    [HideInInspector] public WeaponHeatray HeatrayGun       = null;
    
    /// <summary>
    /// Backing store for CurrentWeapon. UpdateStateMachine reads it directly for attacks and
    /// skills, which skips the HUD refresh in the setter.
    /// </summary>
    [HideInInspector] private Weapon TheCurrentWeapon       = null;
    /// <summary>
    /// Enabled while staff swings play; HideTrailAfterSeconds disables it again.
    /// </summary>
    [HideInInspector] public GameObject BoxingstaffTrail;
    
    /// <summary>
    /// Set by Die. Afterwards the Health setter ignores every change and Update only applies
    /// DoGravity.
    /// </summary>
    [HideInInspector] public bool HasDied                   = false;

    [HideInInspector] public GameObject BoxingStaffInst     = null;
    [HideInInspector] public GameObject SplashGlovesInst_L  = null;
    [HideInInspector] public GameObject SplashGlovesInst_R  = null;
    [HideInInspector] public GameObject GakBlasterInst      = null;
    [HideInInspector] public GameObject HeatraygunInst      = null;

    [HideInInspector] public AnimController AnimController = null;
    [HideInInspector] public AnimStateManager AnimStateManager = null;
    
    /// <summary>
    /// Cached in Start; every movement step and the grounded test go through it.
    /// </summary>
    private CharacterController CharController              = null;

    public int Points
    {
        get { return m_nCurrentPoints; }
        set
        {
            // Any rise in points is added to GlobalRegistry.TotalCrystalsCollected. Reaching 100
            // or more grants one life and keeps the excess: from 95, setting 103 adds 8 to the
            // total, leaves 3 points and raises NumLifes by one. Only one life is granted per
            // assignment, so setting 250 leaves 150 points.
            if (value >= 100)
            {
                int amt = value - m_nCurrentPoints;
                GlobalRegistry.TotalCrystalsCollected += amt;
                m_nCurrentPoints = Mathf.Max(0, value - 100);
                NumLifes++;
                HUD.UpdateLives();
                
                HUD.UpdateCrystalCount(true);
                HUD.GainedMoreLife();
            }
            else
            {
                int amt = value - m_nCurrentPoints;

                // A drop in points, such as Respawn setting 0, counts as 0, so the collected total
                // never decreases here.
                if (amt < 0)
                    amt = 0;

                GlobalRegistry.TotalCrystalsCollected += amt;
                m_nCurrentPoints = value;
                // The crystal display is not refreshed while health is 0, which is the case during
                // Respawn because it zeroes health before resetting points.
                if (Health != 0)
                    HUD.UpdateCrystalCount();
            }
        }
    }

    public int Health
    {
        get { return m_nCurrentHealth; }
        set
        {
            // Invincibility discards every change, healing included.
            if (GlobalRegistry.PlayerInvincible)
                return;


            // Once HasDied is set, every change is ignored.
            if (!HasDied)
            {
                // A value of 0 or less zeroes health, refreshes the HUD and calls Die, then falls
                // through. The remaining steps still run, but they can only store 0 again or
                // return.
                if (value <= 0)
                {
                    m_nCurrentHealth = 0;
                    HUD.UpdateHealth();
                    HUD.UpdateCrystalCount();
                    Die();
                }
                

                // Max overflow
                if (value > MaxHealth)
                    value = MaxHealth;

                // Stop during immunity
                if (value < m_nCurrentHealth)
                {
                    // Damage, meaning a value below the current health, is dropped within
                    // ImmunityLength of m_nLastHitTime. Example: after a knockback at 10.0 with
                    // 1.5 s immunity, damage at 11.2 is ignored and damage at 11.6 applies.
                    // Healing skips this check and the next one.
                    if (Time.time - m_nLastHitTime <= ImmunityLength)
                        return;

                    // No damage lands while a special attack is running.
                    if (GlobalRegistry.CurrentAttackIsSpecial)
                        return;

                    if (!DamageFlashing)
                    {
                        // Flash the avatar for immunity period
                        StartCoroutine(DamageFlash());
                    }
                }

                // Clamp to 0 (don't do negatives)
                m_nCurrentHealth = Mathf.Max(0, value);

                // The HUD is refreshed for every accepted change, including heals and the final
                // zero.
                HUD.UpdateHealth();
            }
        }
    }

    /// <summary>
    /// Unity calls this for each collision during CharacterController.Move. Only hits made while
    /// moving mostly downward, with moveDirection.y at or below -0.5, can set hitNormal; every
    /// other hit clears it.
    /// </summary>
    private void OnControllerColliderHit(ControllerColliderHit hit)
    {
        if (hit.moveDirection.y > -0.5f)
        {
            hitNormal = Vector3.zero;
            return;
        }
        hitNormal = hit.normal;

        // Slope angle in radians between the surface normal and straight up. Below 0.45 (about 26
        // degrees) the ground counts as walkable and hitNormal is cleared. A 45 degree slope
        // (0.785) keeps its normal, which then pushes the avatar down the slope.
        float angle = Mathf.Acos(DotProduct(hitNormal, Vector3.up));
        if (angle < 0.45f)
            hitNormal = Vector3.zero;
    }

    private void Start()
    {
        ObjectType = ObjectTypes.MAIN_CHARACTER;
        // Resets the session counters that Points and Update add to.
        GlobalRegistry.TotalCrystalsCollected = 0;
        GlobalRegistry.TotalTimePlayed = 0.0f;
        
        MaxHealthReciprical = 1.0f / MaxHealth;
        
        gameObject.name = "Player";

        // Scene lookups by exact object name. HandleBlobShadows on the next line uses
        // PrefabManager, so these lookups must come first.
        ParticleManager = GameObject.Find("ParticleManager").GetComponent<KZ_ParticleManager>();
        PrefabManager = GameObject.Find("PrefabManager").GetComponent<KZ_PrefabManager>();

        HandleBlobShadows();

        CharController = GetComponent<CharacterController>();
        // Uses the controller's height, so the controller must be fetched first.
        HalfHeight = CharController.height * 0.5f;

        // Find the AnimController
        AnimController = GetComponent<AnimController>();
        // Adds the animation components if the object lacks them, then configures them for a biped
        // player.
        if (AnimController == null)
        {
            AnimController = gameObject.AddComponent<AnimController>();
        }
        AnimController.baseMode = AnimController.eBaseMode.NORMAL;
        AnimController.basePosture  = AnimController.eBasePosture.IDLE;
        AnimController.isBipedRig = true;

        // State manager
        AnimStateManager = GetComponent<AnimStateManager>();
        if (AnimStateManager == null)
        {
            AnimStateManager = gameObject.AddComponent<AnimStateManager>();
        }
        AnimStateManager.AnimStatesFilePath = "BipedShared";
        AnimStateManager.debugMode = false;
        AnimStateManager.isPlayer = true;


        // Health is written directly first. The Health = MaxHealth call below therefore sees no
        // drop and skips the immunity and flash logic.
        m_nCurrentHealth = MaxHealth;
		m_nLastHitTime = 0.0f;

        NumLifes = 3;
        TheCurrentWeapon = null;

        BoxingStaffInst = null;

        SplashGloves = null;

        SplashGlovesInst_L = null;

        SplashGlovesInst_R = null;

        GakBlasterInst = null;
        HeatraygunInst = null;

        // The combo setter tolerates a null HUD, which matters here because HUD is assigned two
        // lines later.
        CurrentComboCount = 0;

        // HUD must be assigned before Health, Points or CurrentWeapon are set, because their
        // setters call it.
        HUD = Camera.main.GetComponent<MuckwarsHUD>();
        HUD.Player = this;

        // Clip lengths read from the legacy Animation component by clip name.
        stilllen = animation["wep_bs_attack4"].length;
        stilllen2 = animation["wep_bs_attack5"].length;

        DashLength = 0.5f;
        DashStartTime = Time.time + DashLength;

        // Runs the setter only for its HUD refresh, since health already equals MaxHealth.
        Health = MaxHealth;

        // cos(0.15 * 0.5) ≈ 0.9972 with the default angle.
        AutoTargetHalfCos = Mathf.Cos(AutoTargetAngle * 0.5f);

        HUD.UpdateAll();
        HUD.UpdateLives();

        // Second call. The shadow exists by now, so on low quality it is re-activated and on any
        // other setting it is hidden.
        HandleBlobShadows();

        SmoothTarget = CachedTransform.forward;

        // DamageFlash tints the material of this renderer.
        CachedRenderer = gameObject.GetComponentInChildren<Renderer>();
        if (CachedRenderer == null)
        {
            CachedRenderer = gameObject.GetComponentInChildren<SkinnedMeshRenderer>();
        }

        StartCoroutine(RefreshHUD());
	}

    /// <summary>
    /// Awake runs before Start has assigned AnimController. With LastFrameWeaponSwitch false,
    /// UpdateStateMachine reaches its null check and returns if AnimController is still unset.
    /// </summary>
    private void Awake()
    {
        UpdateStateMachine();
    }

    /// <summary>
    /// Refreshes the whole HUD every half second in an endless loop, for as long as this behaviour
    /// keeps running its coroutines.
    /// </summary>
    private IEnumerator RefreshHUD()
    {
        while (true)
        {
            yield return new WaitForSeconds(0.5f);
            HUD.UpdateAll();
        }
    }

    /// <summary>
    /// Picks a death sound by equipped weapon, with the splash gloves reusing the generic sound. It
    /// switches the animation to DEATH and leaves the rest to DeathSequence. Because HasDied is set
    /// here, Update skips all input from the next frame on.
    /// </summary>
    public void Die()
    {
        HUD.UpdateHealth();
        HasDied = true;

        if (CurrentWeapon == null)
            KZ_AudioManager.PlaySound(Sound_PlayerDeath, CachedTransform);
        else if (CurrentWeapon == BoxingStaff)
            KZ_AudioManager.PlaySound(Sound_BoxingstaffDeath, CachedTransform);
        else if (CurrentWeapon == GakBlaster)
            KZ_AudioManager.PlaySound(Sound_GakBlasterDeath, CachedTransform);
        else if (CurrentWeapon == SplashGloves)
            KZ_AudioManager.PlaySound(Sound_PlayerDeath, CachedTransform);
        else if (CurrentWeapon == HeatrayGun)
            KZ_AudioManager.PlaySound(Sound_HeatrayDeath, CachedTransform);

        AnimController.action = AnimController.eAction.DEATH;
        StartCoroutine(DeathSequence());
    }

    private IEnumerator DeathSequence()
    {
        // Input is frozen and the camera is pointed at the b_Root child so it follows the falling
        // body. The avatar is nudged down seven times across 1.0 s of 0.2 s waits. The wait on the
        // death clip then subtracts 1.5 s, so lives change about clip length minus 0.5 s after
        // death; with a 3 s clip, that is at 2.5 s.
        CharController.Move(new Vector3(0.0f, Gravity * Time.deltaTime * 2.0f, 0.0f));
        GlobalRegistry.FreezePlayerInput = true;
        Camera.mainCamera.GetComponent<KZCamera>().player = gameObject.transform.FindChild("b_Root");
        

        CharController.Move(new Vector3(0.0f, Gravity * Time.deltaTime * 2.0f, 0.0f));
        yield return new WaitForSeconds(0.2f);
        CharController.Move(new Vector3(0.0f, Gravity * Time.deltaTime * 2.0f, 0.0f));
        yield return new WaitForSeconds(0.2f);
        CharController.Move(new Vector3(0.0f, Gravity * Time.deltaTime * 2.0f, 0.0f));
        yield return new WaitForSeconds(0.2f);
        CharController.Move(new Vector3(0.0f, Gravity * Time.deltaTime * 2.0f, 0.0f));
        yield return new WaitForSeconds(0.2f);
        CharController.Move(new Vector3(0.0f, Gravity * Time.deltaTime * 2.0f, 0.0f));
        yield return new WaitForSeconds(0.2f);
        CharController.Move(new Vector3(0.0f, Gravity * Time.deltaTime * 2.0f, 0.0f));

        yield return new WaitForSeconds(CachedAnimation["wep_bs_death"].length - 1.5f);

        CharController.Move(new Vector3(0.0f, Gravity * Time.deltaTime * 2.0f, 0.0f));

        // Play death music
        KZ_AudioManager.PlayVoiceOver(DeathMusic, 1.0f, true, true);
        // Exactly one life is spent per death.
        NumLifes--;
        HUD.UpdateLives();

        // Are we plum out?
        if (NumLifes <= 0)
        {
            // Out of lives: the static weapon init flags, menu, HUD, pickups, cursor lock, sprites
            // and game state are reset before the GameLost level is loaded.
            WeaponBoxingStaff.Initialized = false;
            WeaponGakBlaster.Initialized = false;
            WeaponHeatray.Initialized = false;
            WeaponSplashGloves.Initialized = false;
            MenuDisplay.ShowMenu("none");
            HUD.Clear();
            PickupManager.Shutdown();
            Screen.lockCursor = false;
            KZSpriteCollection.Clear();
            Game.MasterReset();
            Application.LoadLevel("GameLost");
        }

        // Respawn clears points and skill energy, and it shows the continue screen only while
        // lives remain.
        Respawn();

        HUD.UpdateAll();
    }

    /// <summary>
    /// Landing half of a midair staff attack, called from UpdateJump. It plays the landing smash,
    /// hides the trail after that clip's length and fires a regular staff attack.
    /// </summary>
    private void BoxingStaffAirAttackLand()
    {
        StartCoroutine(HideTrailAfterSeconds(animation["wep_bs_jump_landing_smash"].length));
        AnimController.jumpState = AnimController.eJumpState.LANDINGSMASH;
        BoxingStaff.Attack(false);
    }

    /// <summary>
    /// Landing half of a midair gloves attack: it sets the landing smash and fires a regular gloves
    /// attack, with no trail involved.
    /// </summary>
    private void SplashGlovesAirAttackLand()
    {
        AnimController.jumpState = AnimController.eJumpState.LANDINGSMASH;
        SplashGloves.Attack(false);
    }

    // Flash damage effect
    private IEnumerator DamageFlash()
    {
        // Saves the current _FlashColor, waits 0.1 s, applies the tint for 0.1 s and then restores
        // the saved value.
        DamageFlashing = true;
        OriginalColor = CachedRenderer.material.GetColor("_FlashColor");
        yield return new WaitForSeconds(0.1f);

        // A hit that killed the avatar gets no tint, only the restore.
        if (Health > 0)
        {
            CachedRenderer.material.SetColor("_FlashColor", FlashColor);
        }

        yield return new WaitForSeconds(0.1f);
        CachedRenderer.material.SetColor("_FlashColor", OriginalColor);

        DamageFlashing = false;
    }

    /// <summary>
    /// Blinks every child renderer that has a _Color property, alternating between white and red
    /// every 0.1 s, until ImmunityLength has passed since m_nLastHitTime. It then restores each
    /// saved color.
    /// </summary>
    public IEnumerator FlashAvatar()
    {
        Renderer[] renderers        = gameObject.GetComponentsInChildren<Renderer>();
        List<Renderer> FinalRendererList = new List<Renderer>();
        List<Color> OriginalColors = new List<Color>();
        Color FlashLight            = Color.white;
        Color FlashDark             = Color.red;

        foreach (Renderer r in renderers)
        {
            if ((r != null) && (r.material != null) && (r.material.HasProperty("_Color")))
                FinalRendererList.Add(r);
        }

        foreach (Renderer r in FinalRendererList)
        {
            OriginalColors.Add(r.material.color);
            r.material.color = FlashLight;
        }

        while ((Time.time - m_nLastHitTime) <= ImmunityLength)
        {
            foreach (Renderer r in FinalRendererList)
            {
                if (r == null)
                    continue;

                if (r.material.color == FlashLight)
                    r.material.color = FlashDark;
                else
                    r.material.color = FlashLight;
            }

            yield return new WaitForSeconds(0.1f);
        }

        // Restore original colors
        StopCoroutine("FlashAvatar");
        // OriginalColors was filled in the same order as FinalRendererList, so index i restores
        // the color of renderer i.
        for (int i = 0; i < FinalRendererList.Count; i++)
            FinalRendererList[i].material.color = OriginalColors[i];
    }

    // Called to get the player back up and running after continuing a level
    public void ResumeGame()
    {
        // Each sector group has a fixed spawn point and yaw. The camera is turned to the same yaw,
        // and the sector object for that group is reset. Sectors two and three share sector2,
        // sectors five to seven share sector5, and any other sector, one excepted, uses sector8.
        if (Game.currentSector == Game.Sector.ONE)
        {
            CachedTransform.position = new Vector3(41.2508f, 0.04753685f, 147.133f);
            CachedTransform.GetComponent<AnimStateManager>().ForceState("idle", false);
            CachedTransform.GetComponent<AnimController>().basePosture = AnimController.eBasePosture.IDLE;
            CachedTransform.localEulerAngles = new Vector3(0.0f, 190.2148f, 0.0f);
            Game.camera.ForceRotationChange(190.2148f);
            Game.sector1.ResetSector();
        }
        else if (Game.currentSector == Game.Sector.TWO || Game.currentSector == Game.Sector.THREE)
        {
            CachedTransform.position = new Vector3(0.0f, 0.0f, 71.0f);
            CachedTransform.GetComponent<AnimStateManager>().ForceState("idle", false);
            CachedTransform.GetComponent<AnimController>().basePosture = AnimController.eBasePosture.IDLE;
            CachedTransform.localEulerAngles = new Vector3(0.0f, 278.186f, 0.0f);
            Game.camera.ForceRotationChange(278.186f);
            Game.sector2.ResetSector();
        }
        else if (Game.currentSector == Game.Sector.FOUR)
        {
            CachedTransform.position = new Vector3(-87.03f, 1.0f, 28.09f);
            CachedTransform.GetComponent<AnimStateManager>().ForceState("idle", false);
            CachedTransform.GetComponent<AnimController>().basePosture = AnimController.eBasePosture.IDLE;
            CachedTransform.localEulerAngles = new Vector3(0.0f, 180.532f, 0.0f);
            Game.camera.ForceRotationChange(180.532f);
            Game.sector4.ResetSector();
        }
        else if (Game.currentSector == Game.Sector.FIVE || Game.currentSector == Game.Sector.SIX || Game.currentSector == Game.Sector.SEVEN)
        {
            CachedTransform.position = new Vector3(-62.69f, 3.08f, -43.04f);
            CachedTransform.GetComponent<AnimStateManager>().ForceState("idle", false);
            CachedTransform.GetComponent<AnimController>().basePosture = AnimController.eBasePosture.IDLE;
            CachedTransform.eulerAngles = new Vector3(0.0f, 109.815f, 0.0f);
            Game.camera.ForceRotationChange(109.815f);
            Game.sector5.ResetSector();
        }
        else
        {
            CachedTransform.position = new Vector3(72.21427f, -1.43751f, 14.12116f);
            CachedTransform.GetComponent<AnimStateManager>().ForceState("idle", false);
            CachedTransform.GetComponent<AnimController>().basePosture = AnimController.eBasePosture.IDLE;
            CachedTransform.eulerAngles = new Vector3(0.0f, 88.62585f, 0.0f);
            Game.camera.ForceRotationChange(88.62585f);
            Game.sector8.ResetSector();
        }
        // Spawn effect at the new position, placed after the avatar has moved.
        Instantiate(RespawnPrefab, CachedTransform.position, Quaternion.identity);
        
        // Clears the DEATH action and stops every animation before forcing idle, so no death pose
        // remains.
        AnimController.action = AnimController.eAction.NONE;

        AnimStateManager.ForceState("idle", false);
        AnimStateManager.StopAllAnims();

        // Switch camera back to player
        Camera.mainCamera.GetComponent<KZCamera>().player = transform;

        // Clears the knockback, pushback and invincibility states. FreezePlayerInput and HasDied
        // are left as they are here.
        KnockedDown = false;
        Pushed = false;
        GlobalRegistry.PlayerInvincible = false;
    }


    protected void Respawn()
    {
        // Health is written directly so the setter cannot call Die again. Points = 0 then adds
        // nothing to the crystal total and, because health is 0, skips the crystal HUD refresh.
        m_nCurrentHealth = 0;
        Points = 0;

        // Only the equipped weapon loses its skill energy; the other weapons keep theirs.
        if (CurrentWeapon != null)
            CurrentWeapon.CurrentSkillEnergy = 0;

        // The continue screen appears only while lives remain.
        if (NumLifes > 0)
        {
            KZSpriteCamera.ShowContinueScreen();
        }
    }

    /// <summary>
    /// Waits time seconds, then fires a regular staff or gloves attack with the given synch flag,
    /// unless special is set. The gak blaster and heatray types do nothing after the wait.
    /// </summary>
    private IEnumerator DellayAtack(AttackType type, float time, bool special, bool synch)
    {
        yield return new WaitForSeconds(time);

        if (type == AttackType.BOXINGSTAFF)
        {
            if (!special)
                BoxingStaff.Attack(synch);
        }
        else if (type == AttackType.GAKBLASTER)
        {

        }
        else if (type == AttackType.HEATRAY)
        {

        }
        else if (type == AttackType.SPLASHGLOVES)
        {
            if (!special)
                SplashGloves.Attack(synch);
        }
    }

    /// <summary>
    /// Disables the staff trail after t seconds if a trail is assigned; it fires even if a newer
    /// swing re-enabled the trail meanwhile.
    /// </summary>
    private IEnumerator HideTrailAfterSeconds(float t)
    {
        yield return new WaitForSeconds(t);

        if (BoxingstaffTrail)
        {
            BoxingstaffTrail.SetActiveRecursively(false);
        }
    }

    /// <summary>
    /// Clears one combo flag after t seconds: codes 4 and 3 clear the staff's fourth and fifth
    /// attack flags, codes 1 and 2 clear the gloves' flags, and any other code does nothing.
    /// </summary>
    private IEnumerator ResetTrip(int trip, float t)
    {
        yield return new WaitForSeconds(t);

        if (trip == 4)
            TrippedBoxingStaff4 = false;
        if (trip == 3)
            TrippedBoxingStaff5 = false;

        if (trip == 1)
            TrippedSplashGloves4 = false;
        if (trip == 2)
            TrippedSplashGloves5 = false;


    }

    /// <summary>
    /// Per-frame input handler. It resets posture to IDLE and direction to FORWARD on every pass,
    /// so only keys held this frame set MOVING. Then, in order, it handles weapon switching, midair
    /// attacks, ground attacks, movement and dashes, and weapon skills, returning early whenever
    /// the current state forbids the rest.
    /// </summary>
    private void UpdateStateMachine()
    {
        if (LastFrameWeaponSwitch && AnimController.attack == AnimController.eAttack.NONE)
        {
            // Cancelled last time weapon switch
            BoxingStaff.Equip();
            LastFrameWeaponSwitch = false;
            return;
        }

        if (AnimController == null)
            return;

        // A knocked-down avatar keeps its animation state untouched.
        if (AnimController.action == AnimController.eAction.KNOCKDOWN)
            return;

        AnimController.basePosture = AnimController.eBasePosture.IDLE;
        AnimController.moveDirection = AnimController.eMoveDirection.FORWARD;

        // Frozen input stops everything below. An active special attack does too, except when the
        // splash gloves are equipped.
        if ((GlobalRegistry.FreezePlayerInput) || ((CurrentWeapon != SplashGloves) && GlobalRegistry.CurrentAttackIsSpecial))
            return;

        ScrollWepSwitch();

        // While MIDAIR, only a primary attack with the staff or gloves is handled. It starts
        // MIDAIRSMASH and sets AirAttack so UpdateJump plays the landing smash. Nothing else is
        // read in MIDAIR or MIDAIRSMASH; other airborne states keep the MOVING posture.
        if (AnimController.jumpState == AnimController.eJumpState.MIDAIR)
        {
            if (Input.GetKeyDown(GlobalRegistry.PrimaryAttack) && CurrentWeapon != null)
            {
                if (CurrentWeapon == BoxingStaff || CurrentWeapon == SplashGloves)
                {
                    AnimController.jumpState = AnimController.eJumpState.MIDAIRSMASH;
                    if (CurrentWeapon == BoxingStaff && BoxingstaffTrail)
                    {
                        BoxingstaffTrail.SetActiveRecursively(true);
                    }
                    AirAttack = true;
                    AnimController.basePosture = AnimController.eBasePosture.MOVING;
                }
            }
            return;
        }
        else if (AnimController.jumpState == AnimController.eJumpState.MIDAIRSMASH)
            return;
        else if ((AnimController.jumpState != AnimController.eJumpState.NONE) && (AnimController.jumpState != AnimController.eJumpState.LANDING))
            AnimController.basePosture = AnimController.eBasePosture.MOVING;

        // While an attack animation blocks movement or any menu is open, no attacks, movement or
        // skills are read.
        if (IsAttackingForMovement() || (MenuDisplay.CurrentMenu != "none"))
            return;

        
        // ------ Actions here

        // Attack
        if (Input.GetKeyDown(GlobalRegistry.PrimaryAttack))
        {
            // A special attack blocks new primary attacks.
            if (TheCurrentWeapon == null || GlobalRegistry.CurrentAttackIsSpecial)
                return;
            
            if (TheCurrentWeapon == BoxingStaff && BoxingStaff != null)
            {
                // Standing still or holding back turns a staff press into the two-step combo;
                // holding forward or a strafe key gives a regular attack.
                if (Input.GetKey(GlobalRegistry.Backward) || (!Input.GetKey(GlobalRegistry.Forward) && !Input.GetKey(GlobalRegistry.StrafeRight) && !Input.GetKey(GlobalRegistry.StrafeLeft)))
                {

                    // First step: ATTACK4, with the trail shown, and both the trail and this flag
                    // cleared after 55% of the clip.
                    if (!TrippedBoxingStaff4 && !TrippedBoxingStaff5)
                    {

                        AnimController.attack = AnimController.eAttack.ATTACK4;
                        TrippedBoxingStaff4 = true;

                        KZ_AudioManager.PlaySound(Sound_BoxingStaff1, CachedTransform);
                        if (BoxingstaffTrail)
                        {
                            BoxingstaffTrail.SetActiveRecursively(true);
                        }
                        float t = animation["wep_bs_attack4"].length * 0.55f;
                        StartCoroutine(HideTrailAfterSeconds(t));
                        StartCoroutine(ResetTrip(4, t));
                        BoxingStaff.Attack(false);
                        return;
                    }
                    else if (TrippedBoxingStaff4 && animation["wep_bs_attack4"].normalizedTime >= 0.5f)
                    {
                        // Second step, accepted only while ATTACK4 is flagged and its clip is at
                        // least half played. With a 1 s clip the window is therefore about 0.50 to
                        // 0.55 s after the first press.
                        AnimController.attack = AnimController.eAttack.ATTACK5;
                        TrippedBoxingStaff5 = true;
                        KZ_AudioManager.PlaySound(Sound_BoxingStaff5, CachedTransform);

                        if (BoxingstaffTrail)
                        {
                            BoxingstaffTrail.SetActiveRecursively(true);
                        }
                        float t2 = animation["wep_bs_attack5"].length * 0.5f;
                        StartCoroutine(HideTrailAfterSeconds(t2));
                        StartCoroutine(ResetTrip(3, t2));
                        BoxingStaff.Attack(false);
                        return;
                    }
                    else if(TrippedBoxingStaff4 || TrippedBoxingStaff5)
                    {
                        // Presses between combo steps are swallowed until ResetTrip clears the
                        // flags.
                        return;
                    }
                }
                else
                {
                    BoxingStaff.Attack();
                }
            }
            else if (TheCurrentWeapon == SplashGloves && SplashGloves != null)
            {
                if (Input.GetKey(GlobalRegistry.Backward) || (!Input.GetKey(GlobalRegistry.Forward) && !Input.GetKey(GlobalRegistry.StrafeRight) && !Input.GetKey(GlobalRegistry.StrafeLeft)))
                {
                    // Same two-step combo as the staff, without a trail. ATTACK4 stays flagged for
                    // 87% of its clip and the follow-up opens at 40%, so with a 1 s clip a second
                    // press between about 0.40 and 0.87 s gives ATTACK5.
                    if (!TrippedSplashGloves4 && !TrippedSplashGloves5)
                    {
                        AnimController.attack = AnimController.eAttack.ATTACK4;
                        TrippedSplashGloves4 = true;

                        KZ_AudioManager.PlaySound(Sound_SplashGloves1, CachedTransform);

                        float t = animation["wep_sg_attack4"].length * (float)0.87;
                        StartCoroutine(ResetTrip(1, t));
                        SplashGloves.Attack(false);
                        return;
                    }
                    else if (TrippedSplashGloves4 && animation["wep_sg_attack4"].normalizedTime >= 0.4f)
                    {
                        AnimController.attack = AnimController.eAttack.ATTACK5;
                        TrippedSplashGloves5 = true;

                        KZ_AudioManager.PlaySound(Sound_SplashGloves2, CachedTransform);

                        float t = animation["wep_sg_attack5"].length * 0.5f;
                        StartCoroutine(ResetTrip(2, t));
                        // Use standard attack
                        SplashGloves.Attack(false);
                        return;
                    }
                    else if (TrippedSplashGloves4 || TrippedSplashGloves5)
                    {
                        return;
                    }
                }
                else
                {
                    SplashGloves.Attack();
                }
            }
            else if (TheCurrentWeapon == GakBlaster && GakBlaster != null)
                {
                    // Ranged weapons have no combo; each press calls Attack.
                    GakBlaster.Attack();
                }
                else if (TheCurrentWeapon == HeatrayGun && HeatrayGun != null)
                {
                    HeatrayGun.Attack();
                }
        }
        
        // Dodge / Evade / Gtfo

        if (CurrentWeapon != null && CurrentWeapon == BoxingStaff)
        {
            // A melee weapon that forbids movement also blocks dashes and skills for this pass.
            if (!BoxingStaff.CanMove())
                return;
        }
        else if (CurrentWeapon != null && CurrentWeapon == SplashGloves)
        {
            if (!SplashGloves.CanMove())
                return;
        }

        if (Input.GetKey(GlobalRegistry.Forward))
        {
            AnimController.basePosture = AnimController.eBasePosture.MOVING;
            AnimController.moveDirection = AnimController.eMoveDirection.FORWARD;
        }
        else if (Input.GetKey(GlobalRegistry.Backward))
        {
            AnimController.basePosture = AnimController.eBasePosture.MOVING;
            AnimController.moveDirection = AnimController.eMoveDirection.BACKWARD;
        }

        // Double tap: with neither forward nor back held, pressing a strafe key within TapMoveTime
        // of releasing the same key starts a DASH in that direction.
        if (!Input.GetKey(GlobalRegistry.Forward) && !Input.GetKey(GlobalRegistry.Backward) && Input.GetKeyDown(GlobalRegistry.StrafeRight) && (Time.time - TapTimeout) <= TapMoveTime && (TapDir == TapDirection.RIGHT))
        {
            AnimController.action = AnimController.eAction.DASH;
            AnimController.moveDirection = AnimController.eMoveDirection.RIGHT;
            DashStartTime = Time.time;
        }
        else if (!Input.GetKey(GlobalRegistry.Forward) && !Input.GetKey(GlobalRegistry.Backward) && Input.GetKeyDown(GlobalRegistry.StrafeLeft) && (Time.time - TapTimeout) <= TapMoveTime && (TapDir == TapDirection.LEFT))
        {
            AnimController.action = AnimController.eAction.DASH;
            AnimController.moveDirection = AnimController.eMoveDirection.LEFT;
            DashStartTime = Time.time;
        }
        else if (Input.GetKey(GlobalRegistry.StrafeRight))
        {
            // During a dash the held key does not change direction until DashLength has passed.
            // Ranged weapons then strafe sideways, while melee weapons turn and run FORWARD.
            if (AnimController.action == AnimController.eAction.DASH)
            {
                if ((Time.time - DashStartTime) > DashLength)
                {
                    if (CurrentWeapon != null && (CurrentWeapon == GakBlaster || CurrentWeapon == HeatrayGun))
                        AnimController.moveDirection = AnimController.eMoveDirection.RIGHT;
                    else
                        AnimController.moveDirection = AnimController.eMoveDirection.FORWARD;

                    AnimController.basePosture = AnimController.eBasePosture.MOVING;
                }
            }
            else
            {
                // Ranged weapons keep facing the camera and strafe; melee weapons turn toward the
                // key and move FORWARD.
                if (CurrentWeapon != null && (CurrentWeapon == GakBlaster || CurrentWeapon == HeatrayGun))
                    AnimController.moveDirection = AnimController.eMoveDirection.RIGHT;
                else
                    AnimController.moveDirection = AnimController.eMoveDirection.FORWARD;
                AnimController.basePosture = AnimController.eBasePosture.MOVING;
            }
        }
        else if (Input.GetKey(GlobalRegistry.StrafeLeft))
        {
            if (AnimController.action == AnimController.eAction.DASH)
            {
                if ((Time.time - DashStartTime) > DashLength)
                {
                    if (CurrentWeapon != null && (CurrentWeapon == GakBlaster || CurrentWeapon == HeatrayGun))
                        AnimController.moveDirection = AnimController.eMoveDirection.LEFT;
                    else
                        AnimController.moveDirection = AnimController.eMoveDirection.FORWARD;

                    AnimController.basePosture = AnimController.eBasePosture.MOVING;
                }
            }
            else
            {
                if (CurrentWeapon != null && (CurrentWeapon == GakBlaster || CurrentWeapon == HeatrayGun))
                    AnimController.moveDirection = AnimController.eMoveDirection.LEFT;
                else
                    AnimController.moveDirection = AnimController.eMoveDirection.FORWARD;

                AnimController.basePosture = AnimController.eBasePosture.MOVING;
            }
        }
        else if(Input.GetKeyUp(GlobalRegistry.StrafeRight))
        {
            // A release is recorded only when no strafe key is still held, because a held key
            // matches one of the branches above first.
            TapTimeout = Time.time;
            TapDir = TapDirection.RIGHT;
        }
        else if (Input.GetKeyUp(GlobalRegistry.StrafeLeft))
        {
            TapTimeout = Time.time;
            TapDir = TapDirection.LEFT;
        }
        
        // isDashing is true for DashLength seconds after DashStartTime.
        if ((Time.time - DashStartTime) >= DashLength)
            isDashing = false;
        else
            isDashing = true;

        // Special Weapon Action (skill)
        if(Input.GetKeyDown(GlobalRegistry.SecondaryAttack))
        {
            if (TheCurrentWeapon == null)
                return;
            
            if (TheCurrentWeapon == BoxingStaff && BoxingStaff != null)
            {
                // A skill needs the weapon's full energy and drains it to 0. Staff and gloves
                // skills also set CurrentAttackIsSpecial, which blocks damage, knockback, jumps,
                // weapon switching and most of this method.
                if (BoxingStaff.CurrentSkillEnergy < BoxingStaff.RequiredSkillEnergy)
                    return;
                BoxingStaff.ChargeAttack();
                BoxingStaff.CurrentSkillEnergy = 0;
                GlobalRegistry.CurrentAttackIsSpecial = true;
            }
            else if (TheCurrentWeapon == SplashGloves && SplashGloves != null)
            {
                if (SplashGloves.CurrentSkillEnergy < SplashGloves.RequiredSkillEnergy)
                    return;
                SplashGloves.ChargeAttack();
                SplashGloves.CurrentSkillEnergy = 0;
                GlobalRegistry.CurrentAttackIsSpecial = true;
            }
            else if (TheCurrentWeapon == GakBlaster && GakBlaster != null)
            {
                if (GakBlaster.CurrentSkillEnergy < GakBlaster.RequiredSkillEnergy)
                    return;
                GakBlaster.ChargeAttack();
                // The gak blaster and heatray skills leave CurrentAttackIsSpecial unset here.
                GakBlaster.CurrentSkillEnergy = 0;
            }
            else if (TheCurrentWeapon == HeatrayGun && HeatrayGun != null)
            {
                if (HeatrayGun.CurrentSkillEnergy < HeatrayGun.RequiredSkillEnergy)
                    return;

                HeatrayGun.ChargeAttack();
                HeatrayGun.CurrentSkillEnergy = 0;
            }
        }
    }

    protected bool MidAttack()
    {
        // A missing state manager or state counts as attacking, so callers stay blocked until
        // animation states exist. Otherwise the result is true for any listed attack, skill or
        // landing-smash state name.
        if (AnimStateManager == null || AnimStateManager.CurrentState == null)
            return true;

        if (AnimStateManager.CurrentState.name == "wep_bs_attack1" ||
            AnimStateManager.CurrentState.name == "wep_bs_attack2" ||
            AnimStateManager.CurrentState.name == "wep_bs_attack3" ||
            AnimStateManager.CurrentState.name == "wep_bs_brainbash")
        {
            return true;
        }
        else if (AnimStateManager.CurrentState.name == "wep_gb_attack1")
        {
            return true;
        }
        else if (AnimStateManager.CurrentState.name == "wep_bs_attack4" ||
            AnimStateManager.CurrentState.name == "wep_bs_attack5" ||
            AnimStateManager.CurrentState.name == "wep_bs_jump_landing_smash")
        {
            return true;
        }
        else if (AnimStateManager.CurrentState.name == "wep_hr_attack1" || AnimStateManager.CurrentState.name == "wep_hr_firebeam_start" || AnimStateManager.CurrentState.name == "wep_hr_firebeam_end" || AnimStateManager.CurrentState.name == "wep_hr_firebeam_shoot")
        {
            return true;
        }
        else if (AnimStateManager.CurrentState.name == "wep_sg_attack1" || AnimStateManager.CurrentState.name == "wep_sg_attack2" || AnimStateManager.CurrentState.name == "wep_sg_attack3" || AnimStateManager.CurrentState.name == "wep_sg_hurricane_end")
        {
            return true;
        }
        else if (AnimStateManager.CurrentState.name == "wep_sg_hurricane_spin" || AnimStateManager.CurrentState.name == "wep_sg_hurricane_start" || AnimStateManager.CurrentState.name == "wep_sg_jump_landing_smash" || AnimStateManager.CurrentState.name == "wep_sg_attack4" || AnimStateManager.CurrentState.name == "wep_sg_attack5")
        {
            return true;
        }
        return false;
    }

    public bool IsAttacking()
    {
        // Public access to MidAttack for other components.
        return MidAttack();
    }

    protected bool IsAttackingForMovement()
    {
        // Same as MidAttack, except that with the splash gloves the three hurricane states do not
        // block movement.
        if (CurrentWeapon != null && CurrentWeapon == SplashGloves)
        {
            if (MidAttack())
            {
                if (AnimStateManager.CurrentState.name == "wep_sg_hurricane_spin" ||
                    AnimStateManager.CurrentState.name == "wep_sg_hurricane_start" ||
                    AnimStateManager.CurrentState.name == "wep_sg_hurricane_end")
                    return false;
                else
                    return true;
            }
            else
                return false;
        }
        else
             return MidAttack();
    }
    
	private void SwitchWeapon()
    {
        // Direct weapon keys, checked in staff, gloves, gak blaster, heatray order, with only the
        // first pressed key handled per frame. The staff only has to exist; the others also need
        // ammo above zero. The HUD ammo display is refreshed after each equip.
        if (Input.GetKeyDown(GlobalRegistry.BoxingStaff))
        {
            if (BoxingStaff == null)
                return;

            BoxingStaff.Equip();
            HUD.UpdateAmo();
        }
        else if (Input.GetKeyDown(GlobalRegistry.SplashGloves))
        {
            if (SplashGloves == null)
                return;

            if (SplashGloves.CurrentAmo <= 0)
                return;

            SplashGloves.Equip();
            HUD.UpdateAmo();
        }
        else if (Input.GetKeyDown(GlobalRegistry.GakBlaster))
        {
            if (GakBlaster == null)
                return;

            if (GakBlaster.CurrentAmo <= 0)
                return;

            GakBlaster.Equip();
            HUD.UpdateAmo();
        }
        else if (Input.GetKeyDown(GlobalRegistry.Heatray))
        {
            if (HeatrayGun == null)
                return;

            if (HeatrayGun.CurrentAmo <= 0)
                return;

            HeatrayGun.Equip();
            HUD.UpdateAmo();
        }
    }

    private void ScrollWepSwitch()
    {
        // Dont scroll while the player is using the heatray skill
        if (GlobalRegistry.CurrentAttackIsSpecial)
            return;

        // Key selection runs before the wheel, so a key press and a scroll in the same frame both
        // apply.
        SwitchWeapon();

        // Scroll weapons
        if (Input.GetAxis("MouseWheel") != 0)
        {
            // The wheel value is scaled by 0.001 and truncated toward zero, so one step needs a
            // reading of at least 1000. For example, 2500 gives two steps and 999 gives none.
            int nScroll = (int)(Input.GetAxis("MouseWheel") * 0.001f);
            // The forward cycle is staff, gak blaster, gloves, heatray, then back to the staff,
            // skipping any weapon that is null or out of ammo. The staff only has to exist. Each
            // step reads CurrentWeapon afresh, and nothing happens when no weapon is equipped.
            if (nScroll > 0)
            {
                for (int i = 0; i < nScroll; i++)
                {
                    if (CurrentWeapon == BoxingStaff)
                    {
                        if (GakBlaster != null && GakBlaster.CurrentAmo > 0)
                            GakBlaster.Equip();
                        else if (SplashGloves != null && SplashGloves.CurrentAmo > 0)
                            SplashGloves.Equip();
                        else if (HeatrayGun != null && HeatrayGun.CurrentAmo > 0)
                            HeatrayGun.Equip();
                    }
                    else if (CurrentWeapon == GakBlaster)
                    {
                        if (SplashGloves != null && SplashGloves.CurrentAmo > 0)
                            SplashGloves.Equip();
                        else if (HeatrayGun != null && HeatrayGun.CurrentAmo > 0)
                            HeatrayGun.Equip();
                        else if (BoxingStaff != null)
                            BoxingStaff.Equip();
                    }
                    else if (CurrentWeapon == SplashGloves)
                    {
                        if (HeatrayGun != null && HeatrayGun.CurrentAmo > 0)
                            HeatrayGun.Equip();
                        else if (BoxingStaff != null)
                            BoxingStaff.Equip();
                        else if (GakBlaster != null && GakBlaster.CurrentAmo > 0)
                            GakBlaster.Equip();
                    }
                    else if (CurrentWeapon == HeatrayGun)
                    {
                        if (BoxingStaff != null)
                            BoxingStaff.Equip();
                        else if (GakBlaster != null && GakBlaster.CurrentAmo > 0)
                            GakBlaster.Equip();
                        else if (SplashGloves != null && SplashGloves.CurrentAmo > 0)
                            SplashGloves.Equip();
                    }
                }
            }
            else if (nScroll < 0)
            {
                // Backward steps walk the same cycle in reverse: heatray, gloves, gak blaster,
                // staff.
                for (int i = nScroll; i < 0; i++)
                {
                    if (CurrentWeapon == HeatrayGun)
                    {
                        if (SplashGloves != null && SplashGloves.CurrentAmo > 0)
                            SplashGloves.Equip();
                        else if (GakBlaster != null && GakBlaster.CurrentAmo > 0)
                            GakBlaster.Equip();
                        else if (BoxingStaff != null)
                            BoxingStaff.Equip();
                    }
                    else if (CurrentWeapon == SplashGloves)
                    {
                        if (GakBlaster != null && GakBlaster.CurrentAmo > 0)
                            GakBlaster.Equip();
                        else if (BoxingStaff != null)
                            BoxingStaff.Equip();
                        else if (HeatrayGun != null && HeatrayGun.CurrentAmo > 0)
                            HeatrayGun.Equip();
                    }
                    else if (CurrentWeapon == GakBlaster)
                    {
                        if (BoxingStaff != null)
                            BoxingStaff.Equip();
                        else if (HeatrayGun != null && HeatrayGun.CurrentAmo > 0)
                            HeatrayGun.Equip();
                        else if (SplashGloves != null && SplashGloves.CurrentAmo > 0)
                            SplashGloves.Equip();
                    }
                    else if (CurrentWeapon == BoxingStaff)
                    {
                        if (HeatrayGun != null && HeatrayGun.CurrentAmo > 0)
                            HeatrayGun.Equip();
                        else if (SplashGloves != null && SplashGloves.CurrentAmo > 0)
                            SplashGloves.Equip();
                        else if (GakBlaster != null && GakBlaster.CurrentAmo > 0)
                            GakBlaster.Equip();
                    }
                }
            }
        }
    }

    public CharacterController GetController()
    {
        // Returns the controller cached in Start.
        return CharController;
    }

    /// <summary>
    /// Starts a knockdown unless one is already running, a pushback is running, the avatar is
    /// inside its immunity window or a special attack is active. It freezes input, faces the source
    /// and stores a horizontal Trajectory pointing away from it; with distance 2, the avatar starts
    /// moving at 10 units per second. UpdateKnockback then plays it out.
    /// </summary>
    public void Knockback(Vector3 source, float distance)
    {
        // Don't take damage while already knocked waay down
        if (KnockedDown)
            return;

        if (Pushed)
            return;

        if ((Time.time - m_nLastHitTime) <= ImmunityLength)
            return;

        if (GlobalRegistry.CurrentAttackIsSpecial)
            return;

        KnockedDown = true;
        // CharacterController is ExtendedBehaviour's property: the same controller as CharController.
        CharacterController.SimpleMove(new Vector3(0, -100, 0));

        float storeY = CachedTransform.position.y;
        // The source is flattened to the player's height, so the push stays level.
        source.y = storeY;

        AnimController.action = AnimController.eAction.KNOCKDOWN;
        KZ_AudioManager.PlaySound(Sound_Knockdown, CachedTransform);
        KnockBackStart = Time.time;
        GlobalRegistry.FreezePlayerInput = true;

        Vector3 vel = new Vector3();
        // Direction from the avatar toward the source; the Trajectory below negates it so the push
        // points away.
        vel = source - CachedTransform.position;
        vel.Normalize();

        FacePoint(source);

        Trajectory = vel * -distance * 5.0f;
        Trajectory.y = 0.0f;

        m_nLastHitTime = Time.time; // set player last hit so that KZCamera has an accurate start time of when to pan
    }

    public void UpdateKnockback()
    {
        // For 0.5 s the per-frame step lerps from Trajectory * deltaTime toward zero by the
        // elapsed seconds, so at 0.25 s it moves at 75% speed, with a slight lift of 0.25 units
        // per second. After that, the recovery animation starts once. The gravity nudge at the end
        // applies on every frame.
        float dt = Time.time - KnockBackStart;

        if (dt < 0.5f)
        {
            Vector3 moveDir = Vector3.Lerp((Trajectory * Time.deltaTime), Vector3.zero, dt);
            moveDir.y += 0.25f * Time.deltaTime;
            CharController.Move(moveDir);
            // Kept false during the push so the recovery branch can run once afterwards.
            kdCoStart = false;
        }
        else if (!kdCoStart)
        {
            AnimController.action = AnimController.eAction.RECOVERY;
            AnimStateManager.UnFreezeAnim();
            StartCoroutine(KnockbackTimeout());
        }

        CharController.Move(new Vector3(0.0f, Gravity * Time.deltaTime * 2.0f, 0.0f));
    }

    private IEnumerator KnockbackTimeout()
    {
        // Sets kdCoStart at once so UpdateKnockback does not start this coroutine again. After 0.3
        // s it forces the recovery state, unfreezes input and clears KnockedDown.
        kdCoStart = true;
        yield return new WaitForSeconds(0.3f);
        AnimStateManager.ForceState("recovery", false);
        GlobalRegistry.FreezePlayerInput = false;
        KZ_AudioManager.PlaySound(Sound_Recovery, CachedTransform);

        KnockedDown = false;
    }

    /// <summary>
    /// Same guards and trajectory as Knockback, but it plays a stumble and sets Pushed instead of
    /// KnockedDown, so there is no separate recovery phase.
    /// </summary>
    public void Pushback(Vector3 source, float distance)
    {
        // Don't take damage while already knocked waay down
        if (KnockedDown)
            return;

        if (Pushed)
            return;

        if ((Time.time - m_nLastHitTime) <= ImmunityLength)
            return;

        if (GlobalRegistry.CurrentAttackIsSpecial)
            return;

        Pushed = true;
        float storeY = CachedTransform.position.y;
        source.y = storeY;

        AnimController.action = AnimController.eAction.STUMBLE;
        KZ_AudioManager.PlaySound(Sound_Stumble, CachedTransform);
        PushBackStart = Time.time;
        GlobalRegistry.FreezePlayerInput = true;

        Vector3 vel = new Vector3();
        vel = source - CachedTransform.position;
        vel.Normalize();

        FacePoint(source);

        Trajectory = vel * -distance * 5.0f;
        Trajectory.y = 0.0f;

        m_nLastHitTime = Time.time; // set player last hit so that KZCamera has an accurate start time of when to pan
    }

    public void UpdatePushback()
    {
        // Moves along the trajectory as UpdateKnockback does for 0.5 s, then in the same frame
        // clears Pushed, resumes the animation and unfreezes input.
        float dt = Time.time - PushBackStart;
        
        if (dt < 0.5f)
        {
            Vector3 moveDir = Vector3.Lerp((Trajectory * Time.deltaTime), Vector3.zero, dt);
            moveDir.y += 0.25f * Time.deltaTime;
            CharController.Move(moveDir);
        }
        else
        {
            Pushed = false;
            AnimStateManager.UnFreezeAnim();
            GlobalRegistry.FreezePlayerInput = false;
        }

        CharController.Move(new Vector3(0.0f, Gravity * Time.deltaTime * 2.0f, 0.0f));
    }

    public void FacePoint( Vector3 pos )
    {
        // Turns the avatar to face pos horizontally, keeping only yaw. A point straight above or
        // below the avatar leaves the rotation unchanged.
        Vector3 vel = pos - CachedTransform.position;
        vel.y = 0.0f;

        if (vel != Vector3.zero)
        {
            CachedTransform.rotation = Quaternion.LookRotation(vel);
            CachedTransform.eulerAngles = new Vector3(0.0f, CachedTransform.eulerAngles.y, 0.0f);
        }
    }

    private void DoGravity()
    {
        // Fall used only after death. Velocity drops by Gravity * 4 on every call without time
        // scaling, which is 80 per frame with -20. The step is Velocity * deltaTime plus any slope
        // slide.
        Vector3 MoveDir = Vector3.zero;

        Velocity += Gravity * 4.0f;
        MoveDir.y += Velocity * Time.deltaTime;
        
        MoveDir.x += hitNormal.x * Time.deltaTime;
        MoveDir.z += hitNormal.z * Time.deltaTime;

        CharController.Move(MoveDir);
    }

	void Update()
    {
        // Play time accumulates only while no menu is shown.
        if (MenuDisplay.CurrentMenu == "none")
            GlobalRegistry.TotalTimePlayed += Time.deltaTime;

        // A dead avatar only falls; nothing else runs.
        if (HasDied)
        {
            DoGravity();
            return;
        }
        else if (KnockedDown)
            UpdateKnockback();
        else if (Pushed)
            UpdatePushback();

        // Knockback and pushback freeze input, so the calls above run alone until they unfreeze
        // it.
        if (GlobalRegistry.FreezePlayerInput)
            return;

        // UpdateStateMachine runs last, so the states and dash times it sets are read by
        // MoveAvatar and UpdateJump on the next frame.
        AutoTarget();

        MoveAvatar();

        UpdateJump();

        UpdateStateMachine();
	}

    private void UpdateJump()
    {
        // On the ground the jump flags clear. Any jump state becomes LANDING, except that with
        // IDLE posture after a midair attack the weapon's landing smash plays instead; the landing
        // sound plays only in the IDLE case.
        if (CharController.isGrounded)
        {
            SecondJump = false;
            SingleJump = false;

            // Take the jump animation down a notch
            if (AnimController.jumpState != AnimController.eJumpState.NONE && AnimController.basePosture == AnimController.eBasePosture.IDLE)
            {
                if (AirAttack && CurrentWeapon != null && CurrentWeapon == BoxingStaff )
                    BoxingStaffAirAttackLand();
                else if (AirAttack && CurrentWeapon != null && CurrentWeapon == SplashGloves)
                    SplashGlovesAirAttackLand();
                else
                    AnimController.jumpState = AnimController.eJumpState.LANDING;
                KZ_AudioManager.PlaySound(Sound_JumpLanding, CachedTransform);
            }
            else if (AnimController.jumpState != AnimController.eJumpState.NONE)
            {
                AnimController.jumpState = AnimController.eJumpState.LANDING;
            }
            
            AirAttack = false;
        }

        if (Input.GetKeyDown(GlobalRegistry.Jump))
        {
            if (GlobalRegistry.CurrentAttackIsSpecial)
                return;

            // First press: TAKEOFF with Velocity = JumpSpeed. A press while airborne after takeoff
            // gives DOUBLEJUMP and resets Velocity once. Later presses set DOUBLEJUMP again
            // without a new boost or sound. Special attacks and midair attacks block all of this.
            if (!SecondJump && !AirAttack)
            {
                JumpStart = Time.time;
                Velocity = JumpSpeed;
            }

            if (SingleJump && !CharController.isGrounded && !AirAttack)
            {
                // Second jump
                AnimController.jumpState = AnimController.eJumpState.DOUBLEJUMP;
                if (!SecondJump)
                    KZ_AudioManager.PlaySound(Sound_Jumpflip, CachedTransform);
                SecondJump = true;
                return;
            }

            if (!SingleJump)
            {
                AnimController.jumpState = AnimController.eJumpState.TAKEOFF;
                KZ_AudioManager.PlaySound(Sound_JumpTakeoff, CachedTransform);
                SingleJump = true;
                AirAttack = false;
                return;
            }
        }
    }

    /// <summary>
    /// Builds a local move from the keys and maps it through a rotation aligned with the flattened
    /// camera forward. It then sets the real facing, adds vertical motion and slope slide, and
    /// makes one CharController.Move per call.
    /// </summary>
    private void MoveAvatar()
    {
        if (GlobalRegistry.FreezePlayerInput)
            return;

        // Get camera right/forward
        Vector3 vx = Camera.main.transform.right;
        Vector3 vy = Camera.main.transform.forward;

        // Determine the direction we should be moving in, based on the camera's position
        Vector3 MoveDir = new Vector3(0.0f, 0.0f, 0.0f); 
        
        bool canMove = true;
        float movementHax = 0.0f;
        // Melee weapons can lock movement during an attack; the value from ShouldMove is then used
        // as the move amount instead of the keys.
        if (CurrentWeapon != null && CurrentWeapon == BoxingStaff)
        {
            if (!BoxingStaff.CanMove())
                canMove = false;

            movementHax = BoxingStaff.ShouldMove();
        }
        else if (CurrentWeapon != null && CurrentWeapon == SplashGloves)
        {
            if (!SplashGloves.CanMove())
                canMove = false;

            movementHax = SplashGloves.ShouldMove();
        }


        if (!IsAttackingForMovement() && canMove && !GlobalRegistry.FreezePlayerInput)
        {
            if (Input.GetKey(GlobalRegistry.Forward) && !isDashing)
                MoveDir.z = 1;
            else if (Input.GetKey(GlobalRegistry.Backward) && !isDashing)
                MoveDir.z = -1;
            else
            {
                MoveDir.z = 0;
            }

            // Strafing is ignored while back is held and halved when combined with forward or
            // back, so forward plus right gives (0.5, 0, 1).
            if (Input.GetKey(GlobalRegistry.StrafeRight) && !Input.GetKey(GlobalRegistry.Backward))
            {
                MoveDir.x = 1 * ((MoveDir.z == 0) ? 1 : 0.5f);
            }
            else if (Input.GetKey(GlobalRegistry.StrafeLeft) && !Input.GetKey(GlobalRegistry.Backward))
            {
                MoveDir.x = -1 * ((MoveDir.z == 0) ? 1 : 0.5f);
            }
            else
            {
                MoveDir.x = 0;
            }

        }

        // With movement locked, the weapon's amount goes sideways if a strafe key is held and
        // forward otherwise.
        if (!canMove)
        {
            if (Input.GetKey(GlobalRegistry.StrafeRight))
                MoveDir.x = movementHax;
            else if (Input.GetKey(GlobalRegistry.StrafeLeft))
                MoveDir.x = -movementHax;
            else
                MoveDir.z = movementHax;
        }


        // Melee weapons face the way they move: strafing turns the facing target to camera right
        // or left, or to the diagonal when forward is also held. Ranged weapons keep facing camera
        // forward.
        if (CurrentWeapon != null && CurrentWeapon != GakBlaster && CurrentWeapon != HeatrayGun)
        {
            if (Input.GetKey(GlobalRegistry.StrafeRight) && !Input.GetKey(GlobalRegistry.Backward))
            {
                if (Input.GetKey(GlobalRegistry.Forward))
                    vy += vx;
                else
                    vy = vx;
            }
            else if (Input.GetKey(GlobalRegistry.StrafeLeft) && !Input.GetKey(GlobalRegistry.Backward))
            {
                if (Input.GetKey(GlobalRegistry.Forward))
                    vy += vx * -1f;
                else
                    vy = vx * -1f;
            }
        }

        Vector3 vForceForward = Camera.main.transform.forward;
        vForceForward.y = 0.0f;

        // The rotation is set to the flattened camera forward first so that TransformDirection
        // turns key input into camera-relative world directions. The final facing is applied
        // afterwards.
        CachedTransform.rotation = Quaternion.LookRotation(vForceForward);

        vy.y = 0.0f;
        // Apply this direction to our MoveDirection vector
        if (isDashing && AnimStateManager.CurrentState.name.Length >= 11)
        {
            if (AnimStateManager.CurrentState.name.Substring(11) == "_left")
            {
                MoveDir.x = -1;
                MoveDirection = CachedTransform.TransformDirection(MoveDir);
                MoveDirection *= Time.deltaTime * (WalkSpeed * 2.5f);
                CachedTransform.rotation = Quaternion.LookRotation(-1f * vx);
            }
            else if (AnimStateManager.CurrentState.name.Substring(11) == "_right")
            {
                MoveDir.x = 1;
                MoveDirection = CachedTransform.TransformDirection(MoveDir);
                MoveDirection *= Time.deltaTime * (WalkSpeed * 2.5f);
                CachedTransform.rotation = Quaternion.LookRotation(vx);
            }
            else
            {
                MoveDirection = CachedTransform.TransformDirection(MoveDir);
                MoveDirection *= Time.deltaTime * WalkSpeed;
                CachedTransform.rotation = Quaternion.LookRotation(vy);
            }
        }
        else
        {
            MoveDirection = CachedTransform.TransformDirection(MoveDir);
            MoveDirection *= Time.deltaTime * WalkSpeed;

            // Turns gradually toward the target direction instead of snapping to it.
            SmoothTarget = Vector3.Lerp(SmoothTarget, vy, Mathf.Min(1.0f, SmoothTime * Time.deltaTime));
            CachedTransform.rotation = Quaternion.LookRotation(SmoothTarget);
        }

        // Jumping?
        if (BoxingStaff != null && CurrentWeapon == BoxingStaff && (AnimController.jumpState == AnimController.eJumpState.MIDAIRSMASH || AnimController.skillType == AnimController.eSkillType.BRAINBASH))
        {
            // A staff smash or brain bash falls with five times Gravity scaled by time since the
            // jump, and other airborne states use four times. Example at 60 fps, 0.5 s after a
            // jump with Gravity -20: one frame lowers Velocity by about 0.67 under the four-times
            // rule. A grounded avatar (jumpState NONE) instead gets a fixed 8 units per second
            // downward to stay on the ground.
            Velocity += Gravity * 5.0f * (Time.time - JumpStart) * Time.deltaTime;
            MoveDirection.y += Velocity * Time.deltaTime;
        }
        else if (SplashGloves != null && CurrentWeapon == SplashGloves && AnimController.jumpState == AnimController.eJumpState.LANDINGSMASH)
        {
            // The gloves' landing smash uses the same five-times rule as the staff smash.
            Velocity += Gravity * 5.0f * (Time.time - JumpStart) * Time.deltaTime;
            MoveDirection.y += Velocity * Time.deltaTime;
        }
        else if (AnimController.jumpState == AnimController.eJumpState.NONE)
            MoveDirection.y = Time.deltaTime * -8.0f;
        else
        {
            Velocity += Gravity * 4.0f * (Time.time - JumpStart) * Time.deltaTime;
            MoveDirection.y += Velocity * Time.deltaTime;
        }

        // Adds the slope slide recorded by OnControllerColliderHit.
        MoveDirection.x += hitNormal.x * Time.deltaTime;
        MoveDirection.z += hitNormal.z * Time.deltaTime;

        CharController.Move(MoveDirection);
	}


    public Weapon CurrentWeapon
    {
        get { return TheCurrentWeapon;  }
        set
        {
            // Every assignment refreshes the HUD weapon display, so HUD must already be assigned.
            TheCurrentWeapon = value;
            HUD.UpdateWeapon();
        }
    }

    public int CurrentComboCount
    {
        get { return InternalComboCount; }
        set
        {
            InternalComboCount = value;
            // Refreshes the HUD combo counter only when a HUD is present.
            if( HUD != null )
                HUD.UpdateComboCount();
        }
    }

    private HeatrayParticles HeatParticles
    {
        get
        {
            // Finds the firebeam_emitter scene object on first use and caches its
            // HeatrayParticles.
            if (heatParticles == null)
            {
                heatParticles = GameObject.Find("firebeam_emitter").GetComponent<HeatrayParticles>();
            }

            return heatParticles;
        }
    }
    
    //--------------------------------------------------------------------
    // New Auto Target using the Reticule and ranged weapons
    //--------------------------------------------------------------------
    public void AutoTarget()
    {
        // Works only for the gak blaster and heatray. The weapon's target is cleared each call,
        // and the most centred candidate ahead of the camera is chosen: first among living
        // Enemy-tagged objects, then among DestructibleObject-tagged ones, which must beat the
        // best enemy. Finally the reticule is shown over the target or hidden.
        if (CurrentWeapon == null)
            return;

        if (CurrentWeapon != GakBlaster && CurrentWeapon != HeatrayGun)
            return;

        if (CurrentWeapon == GakBlaster)
            GakBlaster.AutoTarget = null;
        else
            HeatrayGun.AutoTarget = null;

        Vector3 minTargetPos = 
            CachedTransform.position + 
            Camera.main.transform.forward * AutoTargetMinDistance;

        Vector3 maxTargetPos = 
            CachedTransform.position +
            Camera.main.transform.forward * AutoTargetMaxDistance;
        
        minTargetPos.y = maxTargetPos.y = CachedTransform.position.y + 0.9100001f;
        
        GameObject[] theEnemies = GameObject.FindGameObjectsWithTag("Enemy");

        // Best score so far, where lower is better; the first candidate that passes the tests is
        // taken because the target starts null.
        float max = 0.0f;
        foreach (GameObject enemy in theEnemies)
        {
            if (enemy == null)
                continue;

            // An enemy needs an AIController that is not in its DEATH state.
            AIController ai = enemy.GetComponent<AIController>();
            if (ai == null || ai.ActionState == AIController.ActionStates.DEATH)
                continue;

            // Vector from enemy to player
            Vector3 vec = CachedTransform.position - enemy.transform.position;
            
            // Distance between player and enemy
            float distanace2 = VectorLengthSquared(vec);

            // Player not in targetting range, don't bother
            if (distanace2 < AutoTargetMinDistance * AutoTargetMinDistance ||
                distanace2 > AutoTargetMaxDistance * AutoTargetMaxDistance)
            {
                continue;
            }

            // Must be in front of player
            if (DotProduct(Camera.main.transform.forward, vec) > -2f)
                continue;

            // Find angle between the player's forward and the target
            float dot = DotProduct(Camera.main.transform.forward, vec);
            // vec points from enemy to player, so a target ahead along camera forward gives a
            // negative dot, and the test above requires it to be at least 2 units ahead. ratio is
            // minus the cosine of the angle off centre: straight ahead gives -1 and 60 degrees off
            // gives -0.5, so the smaller ratio wins.
            float ratio = dot / Mathf.Sqrt(distanace2);

            if (CurrentWeapon == GakBlaster)
            {
                if (GakBlaster.AutoTarget == null || (ratio < max))
                {
                    max = ratio;
                    // The aim point is raised by half the enemy's controller height.
                    GakBlaster.AutoTargetYOffset = enemy.GetComponent<CharacterController>().height * 0.5f;
                    GakBlaster.AutoTarget = enemy;
                }
            }
            else if (CurrentWeapon == HeatrayGun)
            {
                if (HeatrayGun.AutoTarget == null || (ratio < max))
                {
                    max = ratio;
                    AI_MuckCritter muck = enemy.GetComponent<AI_MuckCritter>();
                    AI_SpasticMuckCritter spasMuck = enemy.GetComponent<AI_SpasticMuckCritter>();
                    if (
                        (muck != null) ||
                        (spasMuck != null)
                        )
                    {
                        // For the heatray, muck critters are aimed at a quarter of their height
                        // and other enemies at half.
                        HeatrayGun.AutoTargetYOffset = enemy.GetComponent<CharacterController>().height * 0.25f;
                    }
                    else
                    {
                        HeatrayGun.AutoTargetYOffset = enemy.GetComponent<CharacterController>().height * 0.5f;
                    }
                    HeatrayGun.AutoTarget = enemy;
                }
            }
        }

        if (CurrentWeapon == GakBlaster || CurrentWeapon == HeatrayGun)
        {
            // Destructibles skip the AIController check but use the same range, front and score
            // tests. max carries over from the enemy pass, so they compete with the enemy already
            // chosen.
            theEnemies = GameObject.FindGameObjectsWithTag("DestructibleObject");

            foreach (GameObject enemy in theEnemies)
            {
                if (enemy == null)
                    continue;

                // Vector from enemy to player
                Vector3 vec = CachedTransform.position - enemy.transform.position;

                // Distance between player and enemy
                float distanace2 = VectorLengthSquared(vec);

                // Player not in targetting range, don't bother
                if (distanace2 < AutoTargetMinDistance * AutoTargetMinDistance ||
                    distanace2 > AutoTargetMaxDistance * AutoTargetMaxDistance)
                {
                    continue;
                }

                // Must be in front of player
                if (DotProduct(Camera.main.transform.forward, vec) > -2f)
                    continue;

                // Find angle between the player's forward and the target
                float dot = DotProduct(Camera.main.transform.forward, vec);
                float ratio = dot / Mathf.Sqrt(distanace2);

                if (CurrentWeapon == GakBlaster)
                {
                    if (GakBlaster.AutoTarget == null || (ratio < max))
                    {
                        max = ratio;
                        GakBlaster.AutoTarget = enemy;
                        // Gak blaster shots at destructibles aim at the object's origin.
                        GakBlaster.AutoTargetYOffset = 0;
                    }
                }
                else if (CurrentWeapon == HeatrayGun)
                {
                    if (HeatrayGun.AutoTarget == null || (ratio < max))
                    {
                        max = ratio;
                        HeatrayGun.AutoTarget = enemy;

                        // For the heatray, strongboxes are aimed at 0.385 of their box collider
                        // height, hydrants and canisters at half of it, and anything else at its
                        // origin.
                        WelkStrongbox strongbox = enemy.GetComponent<WelkStrongbox>();
                        FireHydrant fireHydrant = enemy.GetComponent<FireHydrant>();
                        WaterCanister waterCanister = enemy.GetComponent<WaterCanister>();
                        if (strongbox != null)
                        {
                            HeatrayGun.AutoTargetYOffset = enemy.GetComponent<BoxCollider>().size.y * 0.385f; 
                        }
                        else if ((fireHydrant != null) || (waterCanister != null))
                        {
                            HeatrayGun.AutoTargetYOffset = enemy.GetComponent<BoxCollider>().size.y * 0.5f;
                        }
                        else
                        {
                            HeatrayGun.AutoTargetYOffset = 0f;
                        }
                    }
                }
            }
        }
        
        if (CurrentWeapon == GakBlaster)
        {
            if (GakBlaster.AutoTarget == null)
            {
                HUD.HideReticule();
            }
            else
            {
                Vector3 screenPos = GakBlaster.AutoTarget.transform.position;
                screenPos.y += GakBlaster.AutoTargetYOffset;
                screenPos = Camera.main.WorldToScreenPoint(screenPos);
                // WorldToScreenPoint measures y from the bottom of the screen, so it is flipped to
                // measure from the top before the HUD places the reticule.
                screenPos.y = Screen.height - screenPos.y;
                HUD.ShowReticule(screenPos.x, screenPos.y);
            }
        }
        else if (CurrentWeapon == HeatrayGun)
        {
            if (HeatrayGun.AutoTarget == null)
            {
                HUD.HideReticule();
            }
            else if (GlobalRegistry.CurrentAttackIsSpecial)
            {
                // The reticule is hidden while a special attack is running.
                HUD.HideReticule();
            }
            else
            {
                Vector3 screenPos = HeatrayGun.AutoTarget.transform.position;
                screenPos.y += HeatrayGun.AutoTargetYOffset;

                screenPos = Camera.main.WorldToScreenPoint(screenPos);
                screenPos.y = Screen.height - screenPos.y;
                HUD.ShowReticule(screenPos.x, screenPos.y);

                if (GlobalRegistry.CurrentAttackIsSpecial)
                {
                    HeatParticles.firebeamTarget = CachedTransform.position + CachedTransform.forward * 20.0f;
                }
            }
        }
    }

    protected float VectorLengthSquared(Vector3 v)
    {
        // Squared length, the same value as Vector3.sqrMagnitude.
        return v.x * v.x + v.y * v.y + v.z * v.z;
    }

    protected float DotProduct(Vector3 v1, Vector3 v2)
    {
        // Dot product, the same value as Vector3.Dot.
        return v1.x * v2.x + v1.y * v2.y + v1.z * v2.z;
    }

    //Callback to animation
    public void AnimCallback(AnimationEvent animEvent)
    {
        // Receiver for animation events. It only logs, and logs a second message when the event's
        // string parameter is attackend.
        Debug.Log("attack animation done, now what?!");
        if (animEvent.stringParameter == "attackend")
        {
            Debug.Log("attack animation done, attack ready!");
        }

    }

    public void HandleBlobShadows()
    {
        // On low video quality, the blob shadow is created once and parented to the avatar so it
        // follows. Its height is offset by twice the collider bounds' centre height; if it already
        // exists, it is re-activated instead. On any other setting an existing shadow is
        // deactivated.
        switch (GlobalRegistry.VideoQuality)
        {
            case "low":
                if (BlobShadow == null)
                {
                    Vector3 BlobShadowPos = CachedTransform.position;
                    BlobShadowPos.y = BlobShadowPos.y + (CachedCollider.bounds.center.y) * 2;
                    BlobShadow = (GameObject)Instantiate(PrefabManager.BlobShadow, BlobShadowPos, Quaternion.identity);
                    BlobShadow.transform.parent = CachedTransform;
                }
                else
                {
                    BlobShadow.active = true;
                }
                break;
            default:
                if (BlobShadow != null)
                {
                    BlobShadow.active = false;
                }
                break;
        }
    }
}
