/*
 * Runs a non-player character's AI and movement. Every AiTickSpeed seconds a tick checks whether
 * to flee, refreshes LOSD and lets a subclass choose the state, falling back to ROAM. Every frame
 * Update moves the body through the CharacterController for the current ActionState, eases
 * CurrentSpeed toward TargetSpeed, then applies pushback and a constant downward pull. LateUpdate
 * runs one-time setup when the state changes. A coroutine started in Awake requests paths from the
 * Seeker, and PathComplete and FindPoint turn each result into the WaypointPosition that movement
 * steers toward while LOSD is true.
 */
using System.Collections;
using UnityEngine;

public class AIController : ExtendedBehaviour
{
	
	// Biped Info.
	[HideInInspector]public float CurrentSpeed						= 0f;
	
	// AI Setup.
	public string AnimStateFilePath									= "BipedShared";
	/// <summary>
	/// FindTarget only accepts candidates strictly closer than this distance.
	/// </summary>
	public float AggroRange											= 1f;
	/// <summary>
	/// Chasing, fleeing, returning to Master and forced travel set TargetSpeed to this value each
	/// frame; actual movement uses CurrentSpeed, which eases toward it.
	/// </summary>
	public float Speed												= 7f;
	public float RoamingSpeed										= 3f;
	
	/// <summary>
	/// Starting health from the Inspector. Awake copies it into Health_Base and Health_Current, so
	/// changing it later does not affect those two.
	/// </summary>
	public int	Health												= 30;
	[HideInInspector]public int Health_Base							= 30;
	[HideInInspector]public int Health_Current						= 30;
	
	/// <summary>
	/// Speed that CurrentSpeed eases toward each frame. IDLE, DEATH, stun and knockdown set it to
	/// zero.
	/// </summary>
	[HideInInspector]public float TargetSpeed						= 7f;
	/// <summary>
	/// Seconds RefreshTargetPath waits after each pass, on top of waiting for any pending Seeker
	/// request.
	/// </summary>
	public float PathRefreshRate									= 1f;
	/// <summary>
	/// Horizontal distance within which FindPoint counts an intermediate waypoint as reached.
	/// </summary>
	public float WaypointLeeway										= 1f;
	/// <summary>
	/// The same distance for the final waypoint. Roam also uses it as its arrival distance, and
	/// FindPoint compares the Target's distance to it when a path has one point.
	/// </summary>
	public float PathCompletionLeeway								= 1f;
	/// <summary>
	/// ReturnToMaster switches to IDLE once Master is within this distance.
	/// </summary>
	public float FollowDistance										= 3f;
	/// <summary>
	/// Chasing and fleeing switch to IDLE once the target or flee target is within this distance.
	/// </summary>
	public float ChaseDistance										= 1f;
	/// <summary>
	/// Added to the controller radius to size the overlap sphere in PerformNPCFlocking. It is also
	/// the radius of the force pushed onto crates.
	/// </summary>
	public float FlockingDistance									= 0f;
	/// <summary>
	/// In direct chasing, a target farther than 3 but closer than this is strafed rather than
	/// approached. A value of 3 or less never strafes.
	/// </summary>
	public float CautionFactor										= 0f;
	
	/// <summary>
	/// Percentage of Health_Base at or below which the unit flees while it has a Target. For
	/// example, 25 with a base of 30 gives 7.5, so 7 health or less triggers fleeing.
	/// </summary>
	public float FleeFactor											= 0f;
	/// <summary>
	/// Seconds after the first flee trigger during which each tick keeps forcing FLEE. HasFleed is
	/// set only once, so the window is timed from that first trigger.
	/// </summary>
	public float FleeDuration										= 8f;

    /// <summary>
    /// Number of red crystals DropLoot spawns before it handles the loot table. Zero or a negative
    /// value spawns none.
    /// </summary>
    public int RedCrystalDropCount                                  = 3;
	
	/// <summary>
	/// DropLoot picks one entry uniformly at random, and a null entry drops nothing. An empty array
	/// switches to the random pickup pool.
	/// </summary>
	public GameObject[] LootTable									= null;
	/// <summary>
	/// Object being chased. FindTarget or ApplyDamage sets it, and DropTarget clears it.
	/// TargetCachedTransform must be kept in step with it.
	/// </summary>
	[HideInInspector]public GameObject Target						= null;
	[HideInInspector]public Transform TargetCachedTransform			= null;
	
	/// <summary>
	/// Same-tag object the unit runs toward while fleeing, chosen by FindFleeTarget. It is cleared
	/// on any tick where the flee threshold is not met.
	/// </summary>
	[HideInInspector]public GameObject FleeTarget					= null;
	[HideInInspector]public Transform FleeTargetCachedTransform		= null;
	
	[HideInInspector]public Transform MasterCachedTransform			= null;
	/// <summary>
	/// While set, ROAM follows this object instead of roaming waypoints, and path and line-of-sight
	/// checks aim at it.
	/// </summary>
	[HideInInspector]public GameObject Master						= null;
	
	/// <summary>
	/// Minimum seconds between OnAITick calls.
	/// </summary>
	[HideInInspector]public float AiTickSpeed						= 0.5f;
	[HideInInspector]public float AiFieldOfView						= 360f;
	/// <summary>
	/// Set by ApplyDamage when the damage source has a KZMainCharacter. It makes FindTarget prefer
	/// the player while the player's health is above zero.
	/// </summary>
	public bool HitByPlayer											= false;
	
	/// <summary>
	/// Position at the previous AI tick, used to detect standing still.
	/// </summary>
	[HideInInspector]public Vector3 LastPos							= new Vector3();
	/// <summary>
	/// Candidate roaming destinations. When empty, ROAM stops the unit in place.
	/// </summary>
	public Vector3[] RoamingWaypoints								= new Vector3[0];
	
	// Components.
	[HideInInspector]public CharacterController CC					= null;
	[HideInInspector]public AnimStateManager ASM					= null;
	[HideInInspector]public AnimController AC						= null;
	
	// Internal
	[HideInInspector]public bool LOSD								= false;
	/// <summary>
	/// Time.time of the last AI tick.
	/// </summary>
	private float AiTickTrack										= 0f;
	/// <summary>
	/// SetActionState keeps the unit in PROJECTILE, STUNNED or USINGSKILL until the coroutines end
	/// those states by direct assignment.
	/// </summary>
	public enum ActionStates { IDLE, ROAM, FOLLOW, USINGSKILL, STUNNED, PROJECTILE, DEATH, REMOTE, FLEE}
	public ActionStates ActionState									= ActionStates.IDLE;
	public ActionStates PreviousState								= ActionStates.IDLE;
	/// <summary>
	/// Last state LateUpdate has set up. When it differs from ActionState, the matching setup runs
	/// once.
	/// </summary>
	private ActionStates UpdateState								= ActionStates.IDLE;
	[HideInInspector]public bool HasDied							= false;
	/// <summary>
	/// True during a PreventActions window. It makes CheckEncumberance return false.
	/// </summary>
	[HideInInspector]public bool PreventingAction					= false;
	/// <summary>
	/// Point that path-following movement steers toward. FindPoint updates it and falls back to the
	/// unit's own position, which gives a zero direction.
	/// </summary>
	private Vector3 WaypointPosition								= new Vector3();
	/// <summary>
	/// Last destination a path was requested for. RefreshTargetPath requests again only when the
	/// destination has moved or LOSRefresh is set.
	/// </summary>
	private Vector3 LastTargetPosition								= new Vector3();
	private Vector3 LastMasterPosition								= new Vector3();
	private Vector3 LastFleeTargetPosition							= new Vector3();
	private Vector3 LastForcedTravelDestination						= new Vector3();
	private int CurrentWaypoint										= 0;
	/// <summary>
	/// Set by direct-movement branches so the next path refresh requests a path even if the
	/// destination is unchanged.
	/// </summary>
	private bool LOSRefresh											= false;
	private Vector3 RoamingTarget									= new Vector3();
	/// <summary>
	/// Start time and velocity of the current knockback, read by IterateTrajectory.
	/// </summary>
	private float TrajectoryTime									= 0f;
	private Vector3 Trajectory										= new Vector3();
	/// <summary>
	/// True when the last two AI ticks saw the exact same position. IdleTimer holds the last tick
	/// time at which the unit had moved.
	/// </summary>
	private bool HasNotMoved										= false;
	private float IdleTimer											= 0f;
	private float FleeTimer											= 0f;
	private bool HasFleed											= false;
	/// <summary>
	/// Either +1 or -1, chosen once in Awake. It is the sign of the sideways strafe in ChaseTarget.
	/// </summary>
	private float CautionDirection									= 1f;
	/// <summary>
	/// Object FindTarget skips during the one-second window of ChangeTarget.
	/// </summary>
	private GameObject LastTarget									= null;
	[HideInInspector]public KZ_ParticleManager ParticleManager;
	[HideInInspector]public KZ_PrefabManager PrefabManager;
	private Seeker seeker;
	/// <summary>
	/// False while a Seeker request is pending. PathComplete and PathError set it back to true, and
	/// RefreshTargetPath waits until one of them runs.
	/// </summary>
	private bool canSearchAgain										= true;
	/// <summary>
	/// While true, Update runs ForceTravel instead of the state behaviours, and path requests
	/// target ForcedTravelDestination. It is cleared when the unit comes within 1 unit of that
	/// point.
	/// </summary>
	private bool ForcedTravel 										= false;
	private Vector3 ForcedTravelDestination 						= new Vector3();
	/// <summary>
	/// Pending displacement added by Pushback. Update applies and shrinks it a little each frame.
	/// </summary>
	private Vector3 LocalForce										= new Vector3();
	/// <summary>
	/// Added to the direct-chase direction before normalizing, to bias the approach line.
	/// </summary>
	[HideInInspector]public Vector3 MovementOffset					= new Vector3();
	
	// Resistance
	public bool Invulnerable										= false;
	/// <summary>
	/// When true, ApplyDamage does nothing at all. Invulnerable only blocks stun, knockdown and
	/// knockback; it does not block damage.
	/// </summary>
	public bool ImmuneToDamage										= false;
	/// <summary>
	/// Stun, knockdown and knockback apply only when their Degree strictly exceeds the matching
	/// resist value.
	/// </summary>
	public float StunResist											= 0f;
	public float KnockdownResist									= 0f;
	public float KnockbackResist									= 0f;
	
	// Visual FX
	public GameObject StunParticleBone;
	/// <summary>
	/// Local transform of the stun particle once it is parented under StunParticleBone.
	/// </summary>
	public Vector3 StunParticleOffset								= new Vector3(0,0,0);
	public Vector3 StunParticleRotation								= new Vector3(0,0,0);
	public Vector3 StunParticleScale								= new Vector3(1,1,1);
	/// <summary>
	/// Set when DeathDelay starts. Update begins fading the renderer 2 seconds later.
	/// </summary>
	[HideInInspector]public float TimeOfDeath						= 0f;
	/// <summary>
	/// Stops a second DamageFlash from starting while one is still running.
	/// </summary>
	private bool DamageFlashing									= false;
	
	// Audio
	[HideInInspector]public AudioSource Audio;
	public AudioClip A_Dazed;
	public AudioClip A_Stumble;
	public AudioClip A_Knockdown;
	public AudioClip A_Recovery;
	public AudioClip A_Idle;
	public AudioClip A_Walk;
	public AudioClip A_Run;
	public AudioClip A_Death;
	
	// Z-Relationships.
	public virtual void OnStart(){}
	/// <summary>
	/// Overridable hooks called from the matching Unity messages: OnAwake at the end of Awake,
	/// OnUpdate and OnLateUpdate at the end of their methods, and OnDestroyed from OnDisable.
	/// </summary>
	public virtual void OnAwake(){}
	public virtual void OnUpdate(){}
	public virtual void OnLateUpdate(){}
	public virtual void OnPreAITick(){}
	public virtual void OnPostAITick(){}
	public virtual void OnDestroyed(){}
	
	/// <summary>
	/// A true result from a Custom hook replaces the default logic at its call site. ExecuteAITick
	/// true skips the default switch to ROAM, and OnDeath true skips DeathDelay, so the object is
	/// not destroyed here. ChaseOk false suppresses chasing. The results of OnStun, OnKnockdown,
	/// OnRecovery and OnKnockback are not read.
	/// </summary>
	public virtual bool ChaseOk(){ return true; }
	public virtual bool CustomFindTarget(){ return false; }
	public virtual bool ExecuteAITick(){ return false; }
	public virtual bool OnDeath(){ return false; }
	public virtual bool OnStun(){ return false; }
	public virtual bool OnKnockdown(){ return false; }
	public virtual bool OnRecovery(){ return false; }
	public virtual bool OnKnockback(){ return false; }
	public virtual bool CustomDropLoot(){ return false; }
	public virtual bool CustomModifyHealth(StatFields Field, int Amount){ return false; }
	public virtual bool CustomApplyDamage(int Amount, GameObject Source){ return false; }
	public virtual bool CustomRoamingState(){ return false; }
	
	/// <summary>
	/// Runs on every disable, not only on destruction, so OnDestroyed can fire more than once for
	/// the same object.
	/// </summary>
	private void OnDisable()
	{
		OnDestroyed();
	}
	
	
	private void Start()
	{
		OnStart();
	}
	
	/// <summary>
	/// Gets each required component or adds one if it is missing, so the other methods can use CC,
	/// seeker, ASM and AC without null checks.
	/// </summary>
	private void Awake()
	{
		// CC.
		CC = gameObject.GetComponent<CharacterController>();
		// Every AIController needs a CharacterController, because movement, gravity and flocking
		// all go through CC.
		if(!CC) { CC = gameObject.AddComponent<CharacterController>(); }
		
		seeker = gameObject.GetComponent<Seeker>();
		if(!seeker) { seeker = gameObject.AddComponent<Seeker>(); }
		
		// The managers are found by tag and stay null if no object carries that tag.
		GameObject MGR = GameObject.FindGameObjectWithTag("ParticleManager");
		if(MGR){ ParticleManager = MGR.GetComponent<KZ_ParticleManager>(); }
		
		MGR = GameObject.FindGameObjectWithTag("PrefabManager");
		if(MGR){ PrefabManager = MGR.GetComponent<KZ_PrefabManager>(); }
		
		// Construct Components.
		ASM = gameObject.GetComponent<AnimStateManager>();
		if(!ASM) { ASM = gameObject.AddComponent<AnimStateManager>(); }
		// The animation state file path comes from the Inspector field AnimStateFilePath.
		ASM.AnimStatesFilePath = AnimStateFilePath;
		
		// Construct Components.
		AC = gameObject.GetComponent<AnimController>();
		if(!AC) { AC = gameObject.AddComponent<AnimController>(); }
		AC.isBipedRig = false;
		AC.isNPC = true;
		
		// Avoid collisions with objs that are not a part of the pathfinding.
		Physics.IgnoreLayerCollision(9,9);
		
		// Handle blob shadows.
		HandleBlobShadows();
		
		// Caches the Transform so the per-frame code avoids repeated transform lookups.
		CachedTransform = transform;
		
		// Uses the first Renderer found in the children, falling back to a SkinnedMeshRenderer
		// search. The death fade and damage flash use this renderer's material.
		CachedRenderer = gameObject.GetComponentInChildren<Renderer>();
		if(CachedRenderer == null)
		{
			CachedRenderer = gameObject.GetComponentInChildren<SkinnedMeshRenderer>();
		}
		
		// Path refreshing runs as a coroutine for as long as the component is active.
		StartCoroutine(RefreshTargetPath());
		
		// Copies the Inspector health into the runtime values and starts at full speed.
		Health_Base = Health;
		Health_Current = Health;
		TargetSpeed = Speed;
		
		// Random.Range with integer arguments excludes the upper bound, so it returns 0 or 1,
		// giving 1 - 0 = 1 or 1 - 2 = -1.
		CautionDirection = 1 - (Random.Range(0,2) * 2);
		
		// Adds a new AudioSource on every Awake, with linear distance rolloff.
		Audio = gameObject.AddComponent<AudioSource>();
		Audio.rolloffMode = AudioRolloffMode.Linear;
		
		// Pale red tint written to the shader's _FlashColor during DamageFlash.
		FlashColor = new Color(1f,0.6f,0.6f,1f);
		
		OnAwake();
	}
	
	
	private void Update()
	{
		// While the game is paused or the unit is REMOTE, nothing runs here, including ticks,
		// gravity and OnUpdate.
		if(!Game.GamePaused && ActionState != ActionStates.REMOTE)
		{
			// The tick fires on the first frame after more than AiTickSpeed seconds have passed.
			// With 0.5 seconds, that is at most two ticks a second.
			if(Time.time - AiTickTrack > AiTickSpeed)
			{
				AiTickTrack = Time.time;
				OnAITick();
			}
			
			if(ActionState != ActionStates.DEATH)
			{
				if(Health_Current > 0)
				{
					
					// Resets the move direction every frame. The caution strafe in ChaseTarget can
					// override it later in the same frame.
					AC.moveDirection = AnimController.eMoveDirection.FORWARD;
					
					// Chasing, roaming, fleeing, forced travel and flocking only run while the
					// unit is not dead, blocked or in a timed state.
					if(CheckEncumberance())
					{
						if(ForcedTravel)
						{
							ForceTravel();	
						}
						else
						{
							// Each behaviour runs only in its own state and may switch the unit to
							// IDLE on arrival.
							if(ActionState == ActionStates.FOLLOW && Target && ChaseOk())
							{
								ChaseTarget();
							}
							
							if(ActionState == ActionStates.ROAM)
							{
								if(Master)
								{
									ReturnToMaster();
								}
								else
								{
									Roam();
								}
							}
							
							if(ActionState == ActionStates.FLEE)
							{
								Debug.Log ("Im fleeing");
								Flee();
							}
							
							
						}
						
						// Move away from similar NPC's.
						PerformNPCFlocking();
					}
					
					// Closes 10% of the gap per frame and snaps once the gap is under 0.1. For
					// example, going from 0 toward 7 gives 0.7, then 1.33, then 1.90. Because the
					// step is per frame, the ramp-up time depends on frame rate.
					if(CurrentSpeed != TargetSpeed)
					{
						CurrentSpeed += (TargetSpeed - CurrentSpeed) * 0.1f;
						if(Mathf.Abs(TargetSpeed - CurrentSpeed) < 0.1)
						{
							CurrentSpeed = TargetSpeed;
						}
					}
				}
				else
				{
					// Health reached zero outside the DEATH state, so death is triggered from
					// here.
					Die ();
				}
			}
			else
			{
				// Two seconds after death, alpha is multiplied by 0.95 every frame. After 60
				// frames it is about 0.05. The transparent shader swap in DeathDelay happens at
				// the same point.
				if(TimeOfDeath > 0 && Time.time - TimeOfDeath > 2.0f)
				{
					Color CUC = CachedRenderer.material.color;
					CUC.a *= 0.95f;
					CachedRenderer.material.color = CUC;
				}
			}
			
			// Apply configured localized movement.
			if(CC)
			{
				// Applies 4 × deltaTime of the remaining force each frame and removes it. At 60
				// fps that is about 6.7% per frame, so the push decays smoothly and totals the
				// full amount.
				Vector3 LF = LocalForce * Time.deltaTime * 4;
				LocalForce -= LF;
				
				CC.Move(LF);
			}
			
			// Movement changes.
			if(ActionState == ActionStates.PROJECTILE)
			{
				// During knockback, the trajectory replaces the constant 9.8 units-per-second
				// downward move that the other branch applies.
				IterateTrajectory();
			}
			else
			{
				// Avoid Falltroughs.
				if(CC){ CC.Move(Vector3.down * 9.8f * Time.deltaTime); }
			}
			
			OnUpdate();
		}
	}
	
	
	/// <summary>
	/// Ignores a request for the current state, and nothing leaves DEATH. From PROJECTILE, STUNNED
	/// or USINGSKILL, only STUNNED, PROJECTILE, DEATH or REMOTE are accepted. PreviousState records
	/// the state being left.
	/// </summary>
	public void SetActionState(ActionStates state)
	{
		if(state != ActionState && ActionState != ActionStates.DEATH)
		{
			if(ActionState == ActionStates.PROJECTILE || ActionState == ActionStates.STUNNED || ActionState == ActionStates.USINGSKILL)
			{
				if(state == ActionStates.FOLLOW || state == ActionStates.IDLE || state == ActionStates.ROAM || state == ActionStates.USINGSKILL || state == ActionStates.FLEE)
				{
					return;
				}
			}
			PreviousState = ActionState;
			ActionState = state;
		}
	}
	
	
	private void OnAITick()
	{
		// Check if we're moving.
		if(LastPos == CachedTransform.position)	{ HasNotMoved = true; }
		else									{ HasNotMoved = false; IdleTimer = Time.time; }
		// Stored after the comparison, so the next tick compares against this tick's position.
		LastPos =  CachedTransform.position;
		
		
		// Only applies while a Target exists. Without one, any flee target is cleared below.
		if(Health_Current <= Health_Base * (FleeFactor * 0.01f) && Target)
		{
			if(!HasFleed)
			{
				FleeTimer = Time.time;
				HasFleed = true;
			}
			// After FleeDuration has passed, nothing here forces FLEE, so the default switch to
			// ROAM below can take over.
			if(Time.time - FleeTimer < FleeDuration)
			{
				if(FleeTarget == null)	{ FindFleeTarget(); }	
				// WallCheck returning false means something blocks the space 3 units ahead, so a
				// new flee target is chosen.
				if(!WallCheck())		{ FindFleeTarget(); }
				SetActionState(ActionStates.FLEE);
			}
		}
		else
		{
			FleeTarget = null;
			FleeTargetCachedTransform = null;
		}
		
		
		// Do the normal LOS checks.
		LosCheck();
		
		// LosCheck runs first so overrides see an up-to-date LOSD. Repeated ROAM requests are
		// harmless because LateUpdate only reacts to changes.
		if(!ExecuteAITick())
		{
			if(CheckEncumberance())
			{
				SetActionState(ActionStates.ROAM);	
			}
		}
	}
	
	
	/// <summary>
	/// True when the unit is free to move and act. Subclasses may add further conditions.
	/// </summary>
	public virtual bool CheckEncumberance()
	{
		// Stop processing if unit is dead.
		if(ActionState == ActionStates.DEATH || PreventingAction)
		{
			// Dead units and units inside a PreventActions window cannot act.
			return false;
		}
		
		// stop processing if the user has been notified a timed action state.
		if(ActionState == ActionStates.PROJECTILE || ActionState == ActionStates.STUNNED || ActionState == ActionStates.USINGSKILL)
		{
			// Timed states end through their own coroutines or IterateTrajectory, not through the
			// AI.
			return false;
		}
		
		return true;
	}
	
	
	/// <summary>
	/// Restarts the window rather than extending it. For example, a 2-second call followed one
	/// second later by a 0.5-second call ends at 1.5 seconds. Stopping by name works here because
	/// the coroutine was started by its string name.
	/// </summary>
	public void PreventActions(float duration)
	{
		StopCoroutine("PreventActionsIE");
		PreventingAction = true;
		StartCoroutine("PreventActionsIE", duration);
	}
	 
	private IEnumerator PreventActionsIE(float duration)
	{
		yield return new WaitForSeconds (duration);
		PreventingAction = false;
	}
	
	
	private void LateUpdate()
	{
		if(ActionState != ActionStates.REMOTE)
		{
			// Handle state thingie bits.
			if(ActionState != UpdateState)
			{
				// Recorded first, so each state's setup runs once per change even if the state is
				// set again later.
				UpdateState = ActionState;
				
				switch(ActionState)
				{
				// Stops the unit dead rather than letting it ease down.
				case ActionStates.IDLE:
					CurrentSpeed = 0f;
					TargetSpeed = 0f;
					AC.basePosture = AnimController.eBasePosture.IDLE;
					break;
				// Picks a destination and requests a path. CustomRoamingState returning true
				// leaves the posture to the subclass. Roam sets the speed each frame.
				case ActionStates.ROAM:
					FindRoamingTarget();
					if(!CustomRoamingState())
					{
						AC.moveDirection = AnimController.eMoveDirection.FORWARD;
						AC.basePosture = AnimController.eBasePosture.MOVING;
					}
					break;
				// Restores full speed, because IDLE zeroed TargetSpeed.
				case ActionStates.FOLLOW:
					TargetSpeed = Speed;
					AC.moveDirection = AnimController.eMoveDirection.FORWARD;
					AC.basePosture = AnimController.eBasePosture.MOVING;
					break;
				// These states need no setup here; their effects are set where the state is
				// entered.
				case ActionStates.FLEE:
					break;
				case ActionStates.STUNNED:
					break;
				case ActionStates.USINGSKILL:
					break;
				case ActionStates.PROJECTILE:
					break;
				// Hands death playback to the animation controller.
				case ActionStates.DEATH:
					CurrentSpeed = 0f;
					TargetSpeed = 0f;
					AC.action = AnimController.eAction.DEATH;
					break;
				}
				
			}
			
			OnLateUpdate();
		}
	}
	
	
	/// <summary>
	/// Prefers the player when HitByPlayer is set and the player's health is above zero. Otherwise
	/// it takes the nearest opposite-tag candidate inside AggroRange. If nothing qualifies, Target
	/// is unchanged. The final check drops a target that is a dead AIController, even when
	/// CustomFindTarget handled the search.
	/// </summary>
	public void FindTarget()
	{
		if(!CustomFindTarget())
		{
			// If the player has died and was the target, the flag is cleared and the target
			// dropped. If the player died but was not the target, the normal search below runs.
			if(HitByPlayer)
			{
				GameObject GObj = Game.player.gameObject;
				if(GObj)
				{
					if(Game.player.Health > 0)
					{
						Target = GObj;
						TargetCachedTransform = GObj.transform;
						return;	
					}
					else
					{
						if(Target == GObj)
						{
							HitByPlayer = false;
							DropTarget();
							return;
						}	
					}
				}
			}
			
			// Enemy units search Friendly objects and Friendly units search Enemy objects. Any
			// other tag searches nothing.
			GameObject[] objs = new GameObject[0];
			
			if(this.tag == "Enemy")
				objs = GameObject.FindGameObjectsWithTag("Friendly");
			if(this.tag == "Friendly")
				objs = GameObject.FindGameObjectsWithTag("Enemy");
			
			if(objs.Length > 0)
			{
				GameObject finalTarget = null;
				float closestDistance = 0;
				
				foreach(GameObject obj in objs)
				{
					// Skips the target just abandoned by ChangeTarget.
					if((LastTarget) && (obj == LastTarget))					{ continue; }
					if(obj == null)											{ continue; }
					
					Transform CT = null;
					AIController AIC = obj.GetComponent<AIController>();
					KZMainCharacter KC = null;
					if(AIC != null)
					{
						CT = AIC.CachedTransform;
					}
					else
					{
						KC = obj.GetComponent<KZMainCharacter>();
						if(KC != null)
						{
							CT = KC.CachedTransform;
						}
					}
					
					if(CT == null) { continue; }
					
					float dist = Vector3.Distance(CT.position, CachedTransform.position);
					if(dist < AggroRange)
					{
						// A closestDistance of 0 means no candidate has been found yet.
						if(dist < closestDistance || closestDistance == 0)
						{
							if(AIC)
							{
								// AIController candidates must be alive. KZMainCharacter
								// candidates are accepted whatever their health.
								if((AIC.ActionState != ActionStates.DEATH) && (AIC.GetHealth(StatFields.CURRENT) > 0))
								{
									closestDistance = dist;
									finalTarget = obj;	
								}
							}
							else if(KC)
							{
								closestDistance = dist;
								finalTarget = obj;
							}
						}
					}
				}
				
				// With no candidate in range, the existing Target is kept.
				if(finalTarget != null)
				{
					Target = finalTarget;
					TargetCachedTransform = finalTarget.transform;
				}
			}
		}
		
		// Runs whether or not the custom search handled targeting.
		if(Target)
		{
			AIController TS = Target.GetComponent<AIController>();
			if(TS)
			{
				if(TS.GetHealth(StatFields.CURRENT) <= 0 || TS.ActionState == ActionStates.DEATH)
				{
					DropTarget();	
				}
			}
		}
	}
	
	
	/// <summary>
	/// Picks the farthest object sharing this unit's tag, skipping itself and dead AIControllers.
	/// The result can be null.
	/// </summary>
	public void FindFleeTarget()
	{
		// The tag search includes this object, which the loop skips.
		GameObject[] objs = GameObject.FindGameObjectsWithTag(this.tag);
		
		if(objs.Length > 0)
		{
			GameObject finalTarget = null;
			float closestDistance = 0;
			
			foreach(GameObject obj in objs)
			{
				if(obj != this.gameObject)
				{
				
					Transform CT = null;
					AIController AIC = obj.GetComponent<AIController>();
					KZMainCharacter KC = null;
					if(AIC != null)
					{
						CT = AIC.CachedTransform;
					}
					else
					{
						KC = obj.GetComponent<KZMainCharacter>();
						if(KC != null)
						{
							CT = KC.CachedTransform;
						}
					}
					
					if(CT == null) { continue; }
					
					float dist = Vector3.Distance(CT.position, CachedTransform.position);
					// Starting from 0, keeping the larger distance selects the farthest candidate.
					if(dist > closestDistance)
					{
						if(AIC)
						{
							if(AIC.ActionState != ActionStates.DEATH)
							{
								closestDistance = dist;
								finalTarget = obj;
							}
						}
						else if(KC)
						{
							closestDistance = dist;
							finalTarget = obj;
						}
					}
				}
			}
			
			FleeTarget = finalTarget;
			FleeTargetCachedTransform = finalTarget != null ? finalTarget.transform : null;
		}
	}
	
	
	/// <summary>
	/// Chooses a random roaming waypoint, which may repeat the current one, and requests a path
	/// straight away, outside RefreshTargetPath's pacing.
	/// </summary>
	public virtual void FindRoamingTarget()
	{
		if(RoamingWaypoints.Length > 0)
		{
			RoamingTarget = RoamingWaypoints[Random.Range(0,RoamingWaypoints.Length)];
			seeker.StartPath(CachedTransform.position, RoamingTarget);
		}
		else
		{
			// With no waypoints, the destination becomes the current position. Roam then sees
			// itself as arrived and calls this method again each frame, which keeps the unit idle.
			RoamingTarget = CachedTransform.position;
			CurrentSpeed = 0f;
			TargetSpeed = 0f;
			AC.basePosture = AnimController.eBasePosture.IDLE;
		}
	}
	
	
	/// <summary>
	/// Abandons the current target and searches again without it. The old target is excluded for
	/// one second, then becomes eligible again.
	/// </summary>
	public System.Collections.IEnumerator ChangeTarget()
	{
		LastTarget = Target;
		DropTarget ();
		FindTarget();
		yield return new WaitForSeconds(1f);
		LastTarget = null;
	}
	
	
	/// <summary>
	/// Also switches to IDLE, which SetActionState refuses during timed states and death.
	/// </summary>
	public void DropTarget()
	{
		Target = null;
		TargetCachedTransform = null;
		SetActionState(ActionStates.IDLE);
	}
	
	
	/// <summary>
	/// HasDied makes this run once. The state is set to DEATH first, so later states and AI
	/// movement stop. The new layer and the Neutral tag take the unit out of other units' Enemy and
	/// Friendly searches and out of same-tag flocking.
	/// </summary>
	public void Die()
	{
		if(!HasDied)
		{
			SetActionState(ActionStates.DEATH);
			gameObject.layer = 14;
			gameObject.tag = "Neutral";
			HasDied = true;
			DropLoot();
			
			PlayAudioClip(A_Death);
			
			// The particle is placed at the child named b_Root.
			ParticleManager.PlayParticle(CachedTransform.FindChild("b_Root").position, KZ_ParticleManager.Particles.killShot);
			
			// A true result from OnDeath skips DeathDelay, so the subclass owns removal.
			if(!OnDeath())
			{
				StartCoroutine(DeathDelay());
			}
		}
	}
	
	
	/// <summary>
	/// Timeline: at 0 seconds the fade timer is set, at 2 seconds the material switches to a
	/// transparent shader while Update fades alpha, and at 5 seconds the object is destroyed.
	/// </summary>
	public System.Collections.IEnumerator DeathDelay()
	{
		TimeOfDeath = Time.time;
		
		yield return new WaitForSeconds(2f);
		CachedRenderer.material.shader = Shader.Find("Transparent/Diffuse");
		
		yield return new WaitForSeconds(3f);
		Destroy(gameObject);
	}
	
	
	/// <summary>
	/// Red crystals always drop. CustomDropLoot returning true replaces only the loot table and
	/// random pool.
	/// </summary>
	public void DropLoot()
	{
        for (int i = 0; i < RedCrystalDropCount; i++)
        {
            DropRedCrystal();
        }
		
		if(!CustomDropLoot())
		{
			// Orient the supplied loot table.
			if(LootTable.Length > 0)
			{
				// Picks one entry uniformly, so each entry has a 1 in LootTable.Length chance.
				GameObject PickupObject = LootTable[Random.Range(0,LootTable.Length)];
				
				if(PickupObject != null)
				{
					
					// Flipping a negative y puts the random direction in the upper hemisphere. The
					// item appears 0.5 units along it from a point 0.1 above the pivot in local
					// up.
					Vector3 Trajectory = Random.onUnitSphere;
					if(Trajectory.y < 0) { Trajectory.y = -Trajectory.y; }
					
					Vector3 YOffset = CachedTransform.TransformPoint(Vector3.up * 0.1f);
					Vector3 pp = YOffset + (Trajectory * 0.5f);
					
					GameObject ldr = (GameObject)Instantiate(PickupObject, pp, PickupObject.transform.rotation);
					
					DropableMover DM = ldr.GetComponent<DropableMover>();
					if(DM == null)
					{
						DM = ldr.AddComponent<DropableMover>();
					}
					// Bounced items collide with the Ground and Scenery layers.
					DM.collisionMask = (1 << LayerMask.NameToLayer("Ground")) 
				    				| (1 << LayerMask.NameToLayer("Scenery"));
					// Launch speed is 8 × (0.2 to 1.2), which is between 1.6 and 9.6 along the
					// trajectory.
					DM.Bounce(Trajectory * 8f * (Random.value + 0.2f));
				}
			}
			else
			{
				if(PrefabManager)
				{
					// Random loot pool, push a health pack or some random ammo.
					Vector3 Trajectory = Random.onUnitSphere;
					if(Trajectory.y < 0) { Trajectory.y = -Trajectory.y; }
					
					Vector3 YOffset = CachedTransform.TransformPoint(Vector3.up * 0.1f);
					Vector3 pickupPosition = YOffset + (Trajectory * 0.5f);
					
					GameObject ldr = null;
					// Integer range 0 to 9. Values 0–4 drop nothing (50%), 5–6 drop health (20%),
					// and 7–9 drop ammo (30%).
					int DI = Random.Range(0,10);
					
					if(DI < 5)
					{
						// Nothing
					}
					else if(DI < 7)
					{
						Pickup pickup = PickupManager.GetPickup(Pickup.PickupType.Health, pickupPosition);
						ldr = pickup != null ? pickup.gameObject : null;
					}
					else
					{
						if(Game.player != null)
						{
							// Ammo is only offered for weapons the player has. If none are
							// equipped, nothing drops.
							Pickup.PickupType PT = Pickup.PickupType.HeatRayAmmo;
							System.Collections.Generic.List<Pickup.PickupType> valids = new System.Collections.Generic.List<Pickup.PickupType>();
							
							if(Game.player.HeatrayGun != null)
							{
								valids.Add(Pickup.PickupType.HeatRayAmmo);	
							}
							
							if(Game.player.SplashGloves != null)
							{
								valids.Add(Pickup.PickupType.SplashGlovesAmmo);	
							}
							
							if(Game.player.GakBlaster != null)
							{
								valids.Add(Pickup.PickupType.ToasterAmmo);	
							}
							
							if(valids.Count > 0)
							{
								PT = valids[Random.Range(0, valids.Count)];
								Pickup pickup = PickupManager.GetPickup(PT, pickupPosition);
								ldr = pickup != null ? pickup.gameObject : null;
							}
						}
					}
					
					if(ldr != null)
					{
						DropableMover DM = ldr.GetComponent<DropableMover>();
						if(DM == null)
						{
							DM = ldr.AddComponent<DropableMover>();
						}
						DM.collisionMask = (1 << LayerMask.NameToLayer("Ground")) 
				    				| (1 << LayerMask.NameToLayer("Scenery"));
						DM.Bounce(Trajectory * 8f * (Random.value + 0.2f));
					}
				}
			}
		}
	}

    /// <summary>
    /// Spawns one red crystal in the upper hemisphere like other loot, but throws it with a
    /// Rigidbody, adding one if missing, instead of a DropableMover.
    /// </summary>
    private void DropRedCrystal()
    {
        Vector3 Trajectory = Random.onUnitSphere;
        if (Trajectory.y < 0) { Trajectory.y = -Trajectory.y; }

        Vector3 YOffset = CachedTransform.TransformPoint(Vector3.up * 0.1f);
        Vector3 pickupPosition = YOffset + (Trajectory * 0.5f);
        Pickup pickup = PickupManager.GetPickup(Pickup.PickupType.RedCrystal, pickupPosition);
        if (pickup != null)
        {
            GameObject obj = pickup.gameObject;
            if (obj != null)
            {
                Rigidbody body = obj.GetComponent<Rigidbody>();
                if (body == null)
                {
                    body = obj.AddComponent<Rigidbody>();
                }

                // The force is random horizontally between -400 and 400 with an upward push of 400
                // to 600, added in the default force mode.
                body.AddForce(new Vector3(Random.Range(-400.0f, 400.1f), Random.Range(400.0f, 600.1f), Random.Range(-400f, 400.1f)));
                // The integer overload of Random.Range gives whole numbers from 0 to 359, used as
                // radians per second.
                body.angularVelocity = new Vector3(Random.Range(0, 360), Random.Range(0, 360), Random.Range(0, 360));
            }
        }
    }
	
	
	/// <summary>
	/// Applies only if the unit is alive, not invulnerable, and Degree strictly exceeds StunResist.
	/// StunDuration then sets Invulnerable, so a second stun cannot stack on the first.
	/// </summary>
	public void Stun(float Duration, float Degree)
	{
		if(ActionState != ActionStates.DEATH && Degree > StunResist && !Invulnerable)
		{
			SetActionState(ActionStates.STUNNED);
			ASM.StopAllAnims();
			ASM.ForceState("dazed", false);
			AC.action = AnimController.eAction.DAZED;
			
			// The timer runs even if SetActionState refused the STUNNED state.
			StartCoroutine(StunDuration(Duration));
			
			OnStun();
		}
	}
	private System.Collections.IEnumerator StunDuration(float d)
	{
		// Make it virtually un-stunable.
		Invulnerable = true;
		
		// The stun particle follows StunParticleBone using the configured local offset, rotation
		// and scale, and is destroyed when the stun ends.
		GameObject BEN = ParticleManager.InstantiateParticle(KZ_ParticleManager.Particles.Stun);
		BEN.tag = "SceneObjects";
		
		BEN.transform.parent = StunParticleBone.transform;
		BEN.transform.localPosition = StunParticleOffset;
		BEN.transform.localEulerAngles = StunParticleRotation;
		BEN.transform.localScale = StunParticleScale;
		
		// Kill movement.
		float tts = TargetSpeed;
		// The speed saved just above is restored after the wait, so movement resumes at its
		// previous pace.
		CurrentSpeed = 0f;
		TargetSpeed = 0f;
		
		
		yield return new WaitForSeconds(d);
		// Returns to IDLE only if still stunned. Direct assignment bypasses SetActionState's lock
		// on timed states, and a death during the stun is left as it is.
		if(ActionState == ActionStates.STUNNED)
		{
			ActionState = ActionStates.IDLE;
		}
		if(AC.action == AnimController.eAction.DAZED)
		{
			AC.action = AnimController.eAction.NONE;
		}
		
		Destroy(BEN);
		
		// Restore the target speed we were moving at so that anims can control the speed of the body.
		TargetSpeed = tts;
		
		Invulnerable = false;
	}
	
	
	/// <summary>
	/// The unit lies down for Duration seconds, then plays recovery for 1.5 seconds, and stays
	/// invulnerable for the whole Duration + 1.5.
	/// </summary>
	public void Knockdown(float Duration, float Degree)
	{
		if(ActionState != ActionStates.DEATH && Degree > KnockdownResist && !Invulnerable)
		{
			SetActionState(ActionStates.STUNNED);
			ASM.ForceState("knockdown", false);
			// Holds the last knockdown frame until UnFreezeAnim runs after the wait.
			ASM.FreezeAnimOnFinish();
			AC.action = AnimController.eAction.KNOCKDOWN;
			
			StartCoroutine(KnockdownDuration(Duration));
			OnKnockdown();
		}
	}
	private System.Collections.IEnumerator KnockdownDuration(float d)
	{
		// Make it virtually un-stunable.
		Invulnerable = true;
		
		// Kill movement.
		float tts = TargetSpeed;
		CurrentSpeed = 0f;
		TargetSpeed = 0f;
		
		yield return new WaitForSeconds(d);
		// Recovery only plays if nothing else replaced the stunned state during the wait.
		if(ActionState == ActionStates.STUNNED)
		{
			ASM.UnFreezeAnim();
			ActionState = ActionStates.IDLE;
			AC.action = AnimController.eAction.RECOVERY;
			ASM.ForceState("recovery", false);
			OnRecovery();
		}
		// Wait till recovery anim is done.
		yield return new WaitForSeconds(1.5f);
		
		// Restore speed to allow normal movement anims to trigger.
		TargetSpeed = tts;
		
		Invulnerable = false;
	}
	
	
	/// <summary>
	/// Launches the unit directly away from Source. IterateTrajectory moves Trajectory × 2 per
	/// second for 0.5 seconds, so the total distance is about Distance. For example, 4 gives 4
	/// units over half a second. Invulnerable lasts until the flight ends.
	/// </summary>
	public void Knockback(Vector3 Source, float Distance, float Degree)
	{
		if(ActionState != ActionStates.DEATH && ActionState != ActionStates.PROJECTILE && Degree > KnockbackResist && !Invulnerable)
		{
			Invulnerable = true;
			SetActionState(ActionStates.PROJECTILE);
			TrajectoryTime = Time.time;
			
			Vector3 directionalVector = new Vector3();
			directionalVector = Source - CachedTransform.position;
			directionalVector.Normalize();
			
			FacePoint (Source); 
			
			// Points from Source through the unit, with length Distance.
			Trajectory = directionalVector * -Distance;
			if(Health_Current > 0)
			{
				// A unit at zero health is knocked back without the stumble animation.
				AC.action = AnimController.eAction.STUMBLE;
			}
			
			OnKnockback();
		}
	}
	
	
	/// <summary>
	/// Pushes the unit backward along its facing by Distance. Repeated calls add up in LocalForce,
	/// which Update applies over the following frames.
	/// </summary>
	public void Pushback(float Distance)
	{
		if(ActionState != ActionStates.DEATH && ActionState != ActionStates.STUNNED)
		{
			LocalForce += CachedTransform.forward * -Distance;
		}
	}
	
	
	public void IterateTrajectory()
	{
		// Seconds since the knockback began.
		float TrajectoryTimeFrame = Time.time - TrajectoryTime;
		
		if(TrajectoryTimeFrame < 0.5f)
		{
			if(CC) { CC.Move(Trajectory * Time.deltaTime * 2f); }
		}
		else
		{
			// Only leaves PROJECTILE if nothing else took over, assigning directly because
			// SetActionState would refuse.
			if(ActionState == ActionStates.PROJECTILE)
			{
				ActionState = ActionStates.IDLE;
			}
			Invulnerable = false;
		}
	}
	
	
	/// <summary>
	/// Loops forever, issuing at most one Seeker request at a time, then waiting PathRefreshRate
	/// seconds. Destination priority is forced travel, then flee target, then Target, then Master,
	/// then roaming when LOSD is set. Forced and roaming requests repeat each pass, while the
	/// others repeat only when the destination moved or LOSRefresh is set.
	/// </summary>
	public System.Collections.IEnumerator RefreshTargetPath()
	{
		// The first frame is skipped so Awake and Start finish before the first request.
		yield return null;
		while(true)
		{
			yield return null;
			
			// Wait for the seeker to be ready :D
			while(!canSearchAgain)
			{
				yield return null;
			}
			
			// Choose search mode.
			// Forced Destinations woot.
			if(ForcedTravel)
			{
				// Cleared before StartPath, so a result arriving during the call still re-enables
				// searching.
				canSearchAgain = false;
				seeker.StartPath(CachedTransform.position, ForcedTravelDestination);
			}
			// Flee from target.
			else if(FleeTarget)
			{
				if(LastFleeTargetPosition != FleeTargetCachedTransform.position || LOSRefresh)
				{
					LOSRefresh = false;
					LastFleeTargetPosition = FleeTargetCachedTransform.position;
					canSearchAgain = false;
					seeker.StartPath(CachedTransform.position, FleeTargetCachedTransform.position);
				}
			}
			// Chase after target.
			else if(Target)
			{
				if(LastTargetPosition != TargetCachedTransform.position || LOSRefresh)
				{
					LOSRefresh = false;
					LastTargetPosition = TargetCachedTransform.position;
					canSearchAgain = false;
					seeker.StartPath(CachedTransform.position, TargetCachedTransform.position);
				}
			}
			// Follow master.
			else if(Master)
			{
				if(LastMasterPosition != MasterCachedTransform.position || LOSRefresh)
				{
					LOSRefresh = false;
					LastMasterPosition = MasterCachedTransform.position;
					canSearchAgain = false;
					seeker.StartPath(CachedTransform.position, MasterCachedTransform.position);
				}
			}
			// Follow roaming waypoint.
			else if(LOSD)
			{
				// Roaming paths are only requested while the straight line to the roaming target
				// is blocked.
				canSearchAgain = false;
				seeker.StartPath(CachedTransform.position, RoamingTarget);
			}
			
			yield return new WaitForSeconds(PathRefreshRate);
		}
	}
	/// <summary>
	/// Receives a finished path. It re-enables requests, replaces the waypoints and restarts
	/// progress from the first point.
	/// </summary>
	public void PathComplete(Vector3[] newPoints)
	{
		canSearchAgain = true;
		
		Waypoints = newPoints;
		FindPoint(0);
	}
	/// <summary>
	/// A failed request only unblocks the refresh loop, and the old waypoints stay in use.
	/// </summary>
	public void PathError()
	{
		canSearchAgain = true;
	}
	/// <summary>
	/// Sets WaypointPosition to the first point the unit has not yet reached. It recurses past
	/// waypoints within WaypointLeeway horizontally, or within PathCompletionLeeway for the last
	/// one. For example, with points A, B and C and the unit beside A, the index moves to 1 and it
	/// steers to B.
	/// </summary>
	public void FindPoint(int cpoint)
	{
		CurrentWaypoint = cpoint;
		
		// Check for abort conditions.
		if(Waypoints == null || Waypoints.Length == 0 || CurrentWaypoint >= Waypoints.Length)
		{
			// With no path, or once past the end, the unit targets its own position, which gives a
			// zero move direction.
			WaypointPosition = CachedTransform.position;
			return;
		}
		
		// Seeker may have only provided us with one result..
		if(Waypoints.Length == 1)
		{
			// With a one-point path, the unit heads for that point while the Target is beyond
			// PathCompletionLeeway and for the Target itself once closer. Without a Target it
			// stays put.
			if(Target)
			{
				if(Vector3.Distance(CachedTransform.position, TargetCachedTransform.position) > PathCompletionLeeway)
				{
					WaypointPosition = Waypoints[0];
				}
				else
				{
					WaypointPosition = TargetCachedTransform.position;
				}
			}
			else
			{
				WaypointPosition = CachedTransform.position;
			}
			
			return;
		}
		
		
		// Otherwise proceed to return results.
		WaypointPosition = Waypoints[CurrentWaypoint];
		
		// Height is ignored in the reach check, so slopes do not stop a waypoint from counting as
		// reached.
		Vector3 DYA = WaypointPosition;
		DYA.y = CachedTransform.position.y;
		
		if(CurrentWaypoint < Waypoints.Length - 1)
		{
			if((CachedTransform.position - DYA).sqrMagnitude < WaypointLeeway * WaypointLeeway)
			{
				CurrentWaypoint++;
				FindPoint(CurrentWaypoint);
			}
		}
		else
		{
			if((CachedTransform.position - DYA).sqrMagnitude < PathCompletionLeeway * PathCompletionLeeway)
			{
				CurrentWaypoint++;
				FindPoint(CurrentWaypoint);
			}
		}
	}
	
	
	/// <summary>
	/// Snaps the unit to face pos around the vertical axis only. It does nothing while encumbered
	/// or when pos is directly above or below.
	/// </summary>
	public void FacePoint(Vector3 pos)
	{
		if(CheckEncumberance())
		{
			Vector3 directionalVector = pos - CachedTransform.position;
			
			directionalVector.y = 0;
			if(directionalVector != Vector3.zero)
			{
				CachedTransform.rotation = Quaternion.LookRotation(directionalVector);
				CachedTransform.eulerAngles = new Vector3(0, CachedTransform.eulerAngles.y, 0);
			}
		}
	}
	
	
	/// <summary>
	/// Same as FacePoint, but with IgnoreEncumberance true it turns even during timed states.
	/// </summary>
	public void FacePoint(Vector3 pos, bool IgnoreEncumberance)
	{
		if(IgnoreEncumberance)
		{
			Vector3 directionalVector = pos - CachedTransform.position;
			
			directionalVector.y = 0;
			if(directionalVector != Vector3.zero)
			{
				CachedTransform.rotation = Quaternion.LookRotation(directionalVector);
				CachedTransform.eulerAngles = new Vector3(0, CachedTransform.eulerAngles.y, 0);
			}
		}
		else
		{
			FacePoint(pos);
		}
	}
	
	
	/// <summary>
	/// Eases rotation toward pos by 5 × deltaTime of the remaining angle each frame, about 8% at 60
	/// fps. Pitch and roll are then cleared. It does nothing while encumbered.
	/// </summary>
	public void TurnTowardsPoint(Vector3 pos)
	{
		if(CheckEncumberance())
		{
			Vector3 directionalVector = pos - CachedTransform.position;
			
			directionalVector.y = 0;
			if(directionalVector != Vector3.zero)
			{
				CachedTransform.rotation = Quaternion.Slerp(CachedTransform.rotation, Quaternion.LookRotation(directionalVector), 5 * Time.deltaTime);
				CachedTransform.eulerAngles = new Vector3(0, CachedTransform.eulerAngles.y, 0);
			}
		}
	}
	
	
	/// <summary>
	/// With a FleeTarget, the unit runs toward that ally, using the path while LOSD is set and a
	/// straight line otherwise, and goes IDLE within ChaseDistance. With only a Target, it runs
	/// straight away from it.
	/// </summary>
	private void Flee()
	{
		TargetSpeed = Speed;
		if(FleeTarget)
		{
			Vector3 pathingVector = new Vector3();
			
			// LOSD comes from LosCheck, which tests the line to Target, Master or RoamingTarget,
			// not the line to FleeTarget.
			if(LOSD)
			{
				float distanceSource = Vector3.Distance(FleeTargetCachedTransform.position, CachedTransform.position);
				if(distanceSource > ChaseDistance)
				{
					pathingVector = WaypointPosition - CachedTransform.position;
				 	pathingVector.Normalize();
					
					TurnTowardsPoint(WaypointPosition);
				 	if(CC) { CC.Move(pathingVector * CurrentSpeed * Time.deltaTime); }
				 
					FindPoint(CurrentWaypoint);
				}
				else
				{
					SetActionState(ActionStates.IDLE);
				}
			}
			else
			{
				float distanceSource = Vector3.Distance(FleeTargetCachedTransform.position, CachedTransform.position);
				if(distanceSource > ChaseDistance)
				{
					// Makes the next refresh request a fresh path even if the flee target has not
					// moved.
					LOSRefresh = true;
					pathingVector = FleeTargetCachedTransform.position - CachedTransform.position;
				 	pathingVector.Normalize();
					
					TurnTowardsPoint(FleeTargetCachedTransform.position);
				 	if(CC) { CC.Move(pathingVector * CurrentSpeed * Time.deltaTime); }
				}
				else
				{
					SetActionState(ActionStates.IDLE);
				}
			}
		}
		else if(Target)
		{
			// Mirrors the target through this unit, giving a point directly away from the target;
			// height is averaged between the two units.
			Vector3 OppV = CachedTransform.position - TargetCachedTransform.position;
			OppV += CachedTransform.position;
			OppV.y = (CachedTransform.position.y + TargetCachedTransform.position.y) * 0.5f;
			// For example, with the unit at (0,0,0) and the target at (3,0,4), the point is
			// (-3,0,-4), so the unit moves along (-0.6,0,-0.8).
			Vector3 pathingVector = OppV - CachedTransform.position;
			pathingVector.Normalize();
			
			TurnTowardsPoint(OppV);
		 	if(CC) { CC.Move(pathingVector * CurrentSpeed * Time.deltaTime); }
		}
	}
	
	
	/// <summary>
	/// Moves toward the Target, following waypoints while LOSD is set and going straight otherwise,
	/// offset by MovementOffset. It goes IDLE within ChaseDistance.
	/// </summary>
	private void ChaseTarget()
	{
		TargetSpeed = Speed;
		
		Vector3 pathingVector = new Vector3();
		
		if(LOSD)
		{
			float distanceSource = Vector3.Distance(TargetCachedTransform.position, CachedTransform.position);
			if(distanceSource > ChaseDistance)
			{
				pathingVector = WaypointPosition - CachedTransform.position;
			 	pathingVector.Normalize();
				
				TurnTowardsPoint(WaypointPosition);
			 	if(CC) { CC.Move(pathingVector * CurrentSpeed * Time.deltaTime); }
			 
				FindPoint(CurrentWaypoint);
			}
			else
			{
				SetActionState(ActionStates.IDLE);
			}
		}
		else
		{
			float distanceSource = Vector3.Distance(TargetCachedTransform.position, CachedTransform.position);
			if(distanceSource > ChaseDistance)
			{
				// Between 3 units and CautionFactor, the unit circles the target instead of
				// closing in.
				if(distanceSource < CautionFactor && distanceSource > 3)
				{
					if(CautionDirection == 1f)
					{
						AC.moveDirection = AnimController.eMoveDirection.RIGHT;
					}else{
						AC.moveDirection = AnimController.eMoveDirection.LEFT;
					}
					LOSRefresh = true;
					pathingVector = TargetCachedTransform.position - CachedTransform.position + MovementOffset;
					pathingVector.Normalize();
					TurnTowardsPoint(TargetCachedTransform.position);
					
					// The strafe is 0.7 sideways and 0.3 forward per second, a speed of about 0.76
					// units per second that does not depend on CurrentSpeed.
					if(CC) { CC.Move(((CachedTransform.right * 0.7f * CautionDirection) + CachedTransform.forward * 0.3f) * Time.deltaTime); }
				}else{
					LOSRefresh = true;
					pathingVector = TargetCachedTransform.position - CachedTransform.position + MovementOffset;
					pathingVector.Normalize();
					
					TurnTowardsPoint(TargetCachedTransform.position);
				 	if(CC) { CC.Move(pathingVector * CurrentSpeed * Time.deltaTime); }
				}
			}
			else
			{
				SetActionState(ActionStates.IDLE);
			}
		}
	}
	
	
	/// <summary>
	/// Moves toward Master the same way ChaseTarget moves toward a Target, but stops at
	/// FollowDistance. The debug lines only appear in the editor's Scene view.
	/// </summary>
	private void ReturnToMaster()
	{
		TargetSpeed = Speed;
		
		Vector3 pathingVector = new Vector3();
		
		if(LOSD)
		{
			float distanceSource = Vector3.Distance(MasterCachedTransform.position, CachedTransform.position);
			if(distanceSource > FollowDistance)
			{
				pathingVector = WaypointPosition - CachedTransform.position;
			 	pathingVector.Normalize();
				
				TurnTowardsPoint(WaypointPosition);
			 	if(CC) { CC.Move(pathingVector * CurrentSpeed * Time.deltaTime); }
				
				FindPoint(CurrentWaypoint);
				
				
				// Draws the remaining path, starting from the unit's own position when the index
				// is 0 and from the previous waypoint otherwise.
				for(int i = CurrentWaypoint; i < Waypoints.Length; i++)
				{
					Vector3 PFC = CachedTransform.position;
					if(i != 0)
					{
						PFC = Waypoints[i-1];	
					}
					
					PFC.y += 1;
					Vector3 PFB = Waypoints[i];
					PFB.y += 1;
					
					Debug.DrawLine(PFC, PFB, Color.cyan);
				}
			}
			else
			{
				SetActionState(ActionStates.IDLE);
			}
		}
		else
		{
			float distanceSource = Vector3.Distance(MasterCachedTransform.position, CachedTransform.position);
			if(distanceSource > FollowDistance)
			{
				LOSRefresh = true;
				
				pathingVector = MasterCachedTransform.position - CachedTransform.position;
			 	pathingVector.Normalize();
				
				TurnTowardsPoint(MasterCachedTransform.position);
			 	if(CC) { CC.Move(pathingVector * CurrentSpeed * Time.deltaTime); }
				
				
				Vector3 PFC = CachedTransform.position;
				PFC.y += 1;
				Vector3 PFB = MasterCachedTransform.position;
				PFB.y += 1;
				
				Debug.DrawLine(PFC, PFB, Color.red);
			}
			else
			{
				SetActionState(ActionStates.IDLE);
			}
		}
	}
	
	
	/// <summary>
	/// Heads for RoamingTarget at RoamingSpeed and picks a new target on arrival. If the last AI
	/// tick saw no movement and more than 0.3 seconds have passed since the unit last moved, it
	/// also picks a new target so it does not stay stuck.
	/// </summary>
	private void Roam()
	{
		TargetSpeed = RoamingSpeed;
		
		float distance = Vector3.Distance(RoamingTarget, CachedTransform.position);
		if(distance > PathCompletionLeeway)
		{
			Vector3 pathingVector = new Vector3();
			
			if(LOSD)
			{
				if((HasNotMoved) && (Time.time - IdleTimer > 0.3))
				{
					IdleTimer = Time.time;
					FindRoamingTarget();
				}
				else
				{
					pathingVector = WaypointPosition - CachedTransform.position;
				 	pathingVector.Normalize();
					
					TurnTowardsPoint(WaypointPosition);
				 	if(CC) { CC.Move(pathingVector * CurrentSpeed * Time.deltaTime); }
					
					FindPoint(CurrentWaypoint);
					for(int i = CurrentWaypoint; i < Waypoints.Length; i++)
					{
						Vector3 PFC = CachedTransform.position;
						if(i != 0)
						{
							PFC = Waypoints[i-1];	
						}
						
						PFC.y += 1;
						Vector3 PFB = Waypoints[i];
						PFB.y += 1;
						
						Debug.DrawLine(PFC, PFB, Color.cyan);
					}
				}
			}
			else
			{
				if((HasNotMoved) && (Time.time - IdleTimer > 0.3))
				{
					IdleTimer = Time.time;
					FindRoamingTarget();
				}
				else
				{
					pathingVector = RoamingTarget - CachedTransform.position;
				 	pathingVector.Normalize();
					
					TurnTowardsPoint(RoamingTarget);
				 	if(CC) { CC.Move(pathingVector * CurrentSpeed * Time.deltaTime); }
					
					Vector3 PFC = CachedTransform.position;
					PFC.y += 1;
					Vector3 PFB = RoamingTarget;
					PFB.y += 1;
					
					Debug.DrawLine(PFC, PFB, Color.red);
				}
			}
		}
		else
		{
			FindRoamingTarget();
		}
	}
	
	
	/// <summary>
	/// Travels to ForcedTravelDestination at full Speed, following waypoints while LOSD is set.
	/// Within 1 unit, it ends forced travel and goes IDLE.
	/// </summary>
	private void ForceTravel()
	{
		TargetSpeed = Speed;
		
		float distance = Vector3.Distance(ForcedTravelDestination, CachedTransform.position);
		if(distance > 1f)
		{
			// Sets ROAM every frame; only the first call changes state and triggers the ROAM setup
			// in LateUpdate.
			SetActionState(ActionStates.ROAM);
			
			Vector3 pathingVector = new Vector3();
			if(LOSD)
			{
				pathingVector = WaypointPosition - CachedTransform.position;
			 	pathingVector.Normalize();
				
				TurnTowardsPoint(WaypointPosition);
			 	if(CC) { CC.Move(pathingVector * CurrentSpeed * Time.deltaTime); }
				for(int i = CurrentWaypoint; i < Waypoints.Length; i++)
				{
					Vector3 PFC = CachedTransform.position;
					if(i != 0)
					{
						PFC = Waypoints[i-1];	
					}
					
					PFC.y += 1;
					Vector3 PFB = Waypoints[i];
					PFB.y += 1;
					
					Debug.DrawLine(PFC, PFB, Color.cyan);
				}
				
				FindPoint(CurrentWaypoint);
			}
			else
			{
				pathingVector = ForcedTravelDestination - CachedTransform.position;
			 	pathingVector.Normalize();
				
				TurnTowardsPoint(ForcedTravelDestination);
			 	if(CC) { CC.Move(pathingVector * CurrentSpeed * Time.deltaTime); }
				
				Vector3 PFC = CachedTransform.position;
				PFC.y += 1;
				Vector3 PFB = ForcedTravelDestination;
				PFB.y += 1;
				
				Debug.DrawLine(PFC, PFB, Color.red);
			}
		}
		else
		{
			ForcedTravel = false;
			SetActionState(ActionStates.IDLE);
		}
	}
	
	
	/// <summary>
	/// Starts forced travel with an immediate path request. RefreshTargetPath then re-requests
	/// toward the same point each pass until arrival.
	/// </summary>
	public void ForceDestination(Vector3 d)
	{
		ForcedTravel = true;
		ForcedTravelDestination = d;
		seeker.StartPath(CachedTransform.position, ForcedTravelDestination);
	}
	
	
	/// <summary>
	/// LOSD ends up true when something on layers 8 or 10 lies on either of two lines to the
	/// current destination. The destination is forced travel, then Target, then Master, then
	/// RoamingTarget. A true value makes movement switch from a straight line to the path.
	/// </summary>
	public void LosCheck()
	{
		// Bare minimal early aggro/god-mode prevention.
		
		if(ActionState != ActionStates.DEATH)
		{
			// Reset first, so a clear view leaves LOSD false.
			LOSD = false;
			
			Vector3 RoamingTarget_V3 = RoamingTarget;
			
			if(ForcedTravel)
			{
				RoamingTarget_V3 = ForcedTravelDestination;
			}
			else if(Target)
			{
				RoamingTarget_V3 = TargetCachedTransform.position;
				// The unit aims at the middle of the target's collider rather than its pivot.
				RoamingTarget_V3.y += TargetCachedTransform.collider.bounds.size.y * 0.5f;
			}
			else if(Master)
			{
				RoamingTarget_V3 = MasterCachedTransform.position;
				RoamingTarget_V3.y += MasterCachedTransform.collider.bounds.size.y * 0.5f;
			}
			
			Vector3 rightOfforwardVector = CachedTransform.forward;
			float oldforwardVectorX = rightOfforwardVector.x;
			// Turns forward (x, y, z) into the horizontal perpendicular (-z, 0, x). For forward
			// (0,0,1) this gives (-1,0,0).
			rightOfforwardVector.x = rightOfforwardVector.z * -1f;
			rightOfforwardVector.y = 0;
			rightOfforwardVector.z = oldforwardVectorX;
			
			Vector3 SourceTransformPosition = CachedTransform.position;
			SourceTransformPosition.y += CachedCollider.bounds.size.y * 0.5f;
			
			// The two lines start one collider width to either side of the body at half height, so
			// a gap narrower than the body still counts as blocked.
			Vector3 newPos_R = SourceTransformPosition + rightOfforwardVector * CachedCollider.bounds.size.x;
			Vector3 newPos_L = SourceTransformPosition - rightOfforwardVector * CachedCollider.bounds.size.x;
			
			// Layers 8 and 10 form the mask for this check and for WallCheck.
			int layerMask = 1 << 8;
			layerMask |= 1 << 10;
			
			if(Physics.Linecast(newPos_L, RoamingTarget_V3, layerMask) || Physics.Linecast(newPos_R, RoamingTarget_V3, layerMask))
			{
				LOSD = true;
			}
		}
	}
	
	
	/// <summary>
	/// Returns false when something on layers 8 or 10 lies within 3 units straight ahead at 1 unit
	/// above the pivot, and true otherwise.
	/// </summary>
	public bool WallCheck()
	{
		int layerMask = 1 << 8;
		layerMask |= 1 << 10;
		
		Vector3 Source = CachedTransform.position;
		Source.y += 1;
		
		Vector3 Dest = CachedTransform.forward * 3f + CachedTransform.position;
		Dest.y += 1;
		
		if(Physics.Linecast(Source, Dest, layerMask))
		{
			return false;
		}
		
		return true;
	}
	
	
	/// <summary>
	/// Pushes the unit 0.06 units per frame away from each same-tag unit on layers 9 or 11 within
	/// CC.radius + FlockingDistance. Height is ignored and the push is not scaled by time. Crates
	/// tagged DestructibleObject in range are pushed away instead.
	/// </summary>
	private void PerformNPCFlocking()
	{
		Vector3 RoamingTarget_V3 = RoamingTarget;
		
		if(Target)
		{
			RoamingTarget_V3 = TargetCachedTransform.position;
		}
		else if(Master)
		{
			RoamingTarget_V3 = MasterCachedTransform.position;
		}
		
		int layerMask = 1 << 9;
		layerMask |= 1 << 11;
		
		Collider[] objs = Physics.OverlapSphere(CachedTransform.position, CC.radius + FlockingDistance, layerMask);
		if(objs.Length > 0)
		{
			foreach(Collider obj in objs)
			{
				if(obj.gameObject != gameObject && obj.gameObject.tag == gameObject.tag)
				{
					Vector3 nvec = CachedTransform.position - obj.transform.position;
					nvec.y = 0;
					nvec.Normalize();
					
					CC.Move(nvec * 0.06f);
				}
				else if(obj.gameObject.tag == "DestructibleObject" && obj.gameObject.GetComponent<Crate>() != null)
				{
					// Applies an explosion force of 50 from the unit's position with radius
					// FlockingDistance.
					obj.gameObject.rigidbody.AddExplosionForce(50f, CachedTransform.position, FlockingDistance);
				}
			}
		}
	}
	
	
	/// <summary>
	/// The current path from the Seeker, replaced whole by PathComplete. It is empty until the
	/// first path arrives.
	/// </summary>
	private Vector3[] Waypoints										= new Vector3[0];
	
	public void HandleBlobShadows()
	{
		switch(GlobalRegistry.VideoQuality)
		{
		case "low":
			break;
		default:
			break;
		}
	}
	
	
	// Auxilary Functions.
	public void PlayAudioClip(AudioClip theClip)
	{
		// A null clip plays nothing. Otherwise the audio manager plays the clip at this unit's
		// transform.
		if(theClip != null)
		{
			KZ_AudioManager.PlaySound(theClip, CachedTransform);
		}
	}
	
	
	/// <summary>
	/// Returns the playing source so a looping sound can be stopped later, or null when no clip was
	/// given.
	/// </summary>
	public AudioSource PlayAudioClip(AudioClip theClip, bool Looping)
	{
		if(theClip != null)
		{
			return KZ_AudioManager.PlaySound(theClip, CachedTransform, Looping);
		}
		
		return null;
	}
	
	public enum StatFields { BASE, CURRENT }
	/// <summary>
	/// Adds Amount, which is negative for damage, unless CustomModifyHealth handles it. The base
	/// value is floored at 0, and the current value is clamped between 0 and the base. For example,
	/// with base 30, current 25 and +10, current becomes 30.
	/// </summary>
	public void ModifyHealth(StatFields Field, int Amount)
	{
		if(!CustomModifyHealth(Field, Amount))
		{
			switch(Field)
			{
			case StatFields.BASE:
				Health_Base += Amount;
				// Lowering the base does not lower a current value already above it; the next
				// change to current clamps it.
				if(Health_Base < 0)
				{
					Health_Base = 0;
				}
				break;
			case StatFields.CURRENT:
				Health_Current += Amount;
				
				if(Health_Current > Health_Base)
				{
					Health_Current = Health_Base;	
				}
				
				if(Health_Current < 0)
				{
					Health_Current = 0;	
				}
				break;
			}
		}
	}
	
	
	/// <summary>
	/// Subtracts health, then, if the unit is still alive, targets the source when the unit has no
	/// Target and the source has a different tag. Any KZMainCharacter source sets HitByPlayer
	/// whatever its tag. A small pushback and a damage flash follow even for zero or negative
	/// amounts.
	/// </summary>
	public void ApplyDamage(int Amount, GameObject Source)
	{
		if(!ImmuneToDamage)
		{
			if(!CustomApplyDamage(Amount, Source))
			{
				ModifyHealth(AIController.StatFields.CURRENT, -Amount);
				if(Amount > 0)
				{
					if(GetHealth(StatFields.CURRENT) > 0)
					{
						if(Source != null)
						{
							AIController SR = Source.GetComponent<AIController>();
							if(SR)
							{
								if(SR.tag != tag)
								{
									if(Target == null)
									{
										Target = SR.gameObject;
										TargetCachedTransform = SR.CachedTransform;
									}
								}
							}
							
							KZMainCharacter PSR = Source.GetComponent<KZMainCharacter>();
							if(PSR)
							{
								// Set before the tag check, so a same-tag player source still
								// makes FindTarget prefer the player.
								HitByPlayer = true;
								if(PSR.tag != tag)
								{
									if(Target == null)
									{
										Target = PSR.gameObject;
										TargetCachedTransform = PSR.CachedTransform;
									}
								}
							}
						}
						
					}
				}
				
				Pushback(0.5f);
					
				// Only one flash runs at a time.
				if(!DamageFlashing)
				{
					StartCoroutine(DamageFlash());
				}
			}
		}
	}
	
	private Color FlashColor										= Color.red;
	private Color OriginalColor										= Color.white;
	/// <summary>
	/// Waits 0.1 seconds, shows FlashColor for 0.1 seconds, then restores the saved colour. Nothing
	/// happens if the material has no _FlashColor property, and the flash colour is skipped if the
	/// unit dies during the first wait.
	/// </summary>
	private System.Collections.IEnumerator DamageFlash()
	{
		if(ActionState != ActionStates.DEATH)
		{
			DamageFlashing = true;
			
			if(CachedRenderer.material.HasProperty("_FlashColor"))
			{
				OriginalColor = CachedRenderer.material.GetColor("_FlashColor");
				
				yield return new WaitForSeconds(0.1f);
				
				if(ActionState != ActionStates.DEATH)
				{
					CachedRenderer.material.SetColor("_FlashColor", FlashColor);
				}
				
				yield return new WaitForSeconds(0.1f);
				
				CachedRenderer.material.SetColor("_FlashColor", OriginalColor);
			}
			
			DamageFlashing = false;
		}
	}
	
	/// <summary>
	/// Returns the requested health value; any other enum value falls back to current health.
	/// </summary>
	public int GetHealth(StatFields Field)
	{
		switch(Field)
		{			
		case StatFields.BASE:
			return Health_Base;
		case StatFields.CURRENT:
			return Health_Current;
		}
		
		return Health_Current;
	}
}
