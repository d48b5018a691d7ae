/*
 * Turns a character's public state flags into animation state names each frame and passes them to
 * the AnimStateManager on the same GameObject. Other code writes the enum fields. LateUpdate
 * builds a weapon prefix and a strafe prefix, then runs the posture, jump, attack, action and
 * skill sections in that order, so a name chosen later in the frame replaces an earlier one. Most
 * names are checked with manager.StateExists and fall back to plain names. SetManagerState then
 * sends the pending full-body and upper-body names to the manager and clears them.
 */
using UnityEngine;

public class AnimController : ExtendedBehaviour
{
    public enum eBaseMode { NORMAL = 0, COMBAT = 1 };
    #region << OLD STATE VARS >>
    public enum eMovementMode { NORMAL = 0, ZOMBIE = 1, CHEER = 2 };
    public enum eBasePosture { IDLE = 0, MOVING = 1 };
    public enum eMoveDirection { FORWARD = 0, BACKWARD = 1, LEFT = 2, RIGHT = 3 };
    public enum eMoveType { RUN = 0, WALK = 1, CHASE = 2 };
    /// <summary>
    /// LateUpdate moves TAKEOFF and DOUBLEJUMP to MIDAIR after one frame, and moves LANDING and
    /// LANDINGSMASH to NONE. MIDAIR and MIDAIRSMASH stay until other code changes them.
    /// </summary>
    public enum eJumpState { NONE = 0, TAKEOFF = 1, MIDAIR = 2, MIDAIRSMASH = 3, DOUBLEJUMP = 4, LANDING = 5, LANDINGSMASH = 6 };
    public enum eWeaponType { NONE = 0, MELEE = 1, RANGE = 2, BOXINGSTAFF = 3, HEATRAY = 4, SPLASHGLOVES = 5, GAKBLASTER = 6 };
    public enum eSkillType { NONE = 0, BRAINBASH = 1, HURRICANESTART = 2, HURRICANESPIN = 3, HURRICANEEND = 4, THELOAF = 5, FIREBEAMSTART = 6, FIREBEAMSHOOT = 7, FIREBEAMEND = 8, CHARGESTART = 9, CHARGELOOP = 10, CHARGEEND = 11, ABILITY1 = 12, ABILITY2 = 13, ABILITY3 = 14, ABILITY4 = 15, ABILITY5 = 16 };
    #endregion
    public enum eAction { NONE = 0, DEATH = 1, HIT = 2, DAZED = 3, KNOCKDOWN = 4, RECOVERY = 5, STUMBLE = 6, SWAPWEAPON = 7, SPAWN = 8, DASH = 9 };
    public enum eAttack { NONE = 0, ATTACK1 = 1, ATTACK2 = 2, ATTACK3 = 3, ATTACK4 = 4, ATTACK5 = 5, KICK = 6, THROW = 7 };

    public eBaseMode baseMode;
    #region << OLD STATE VARS >>
    public eMovementMode movementMode;
    #endregion
    public eBasePosture basePosture;
    public eMoveDirection moveDirection;
    public eMoveType moveType;
    public eJumpState jumpState;
    public eWeaponType weaponType;
    #region << OLD STATE VARS >>
    public eSkillType skillType;
    #endregion
    public eAction action;
    public eAttack attack;
    /// <summary>
    /// NPCs skip the strafe prefix, and a biped NPC with the boxing staff gets "_NPC" attack names.
    /// </summary>
    public bool isNPC = false;
    [HideInInspector]
    public bool freezeAnimOnFinish = false;

    [HideInInspector]
    public bool upperBodyMode = false;
    public bool isBipedRig = true;

    /// <summary>
    /// LateUpdate rebuilds this from weaponType every frame, so writing it directly lasts only
    /// until the next frame.
    /// </summary>
    public string wepPrefix = string.Empty;
    /// <summary>
    /// Only biped non-NPC rigs update this. For other rigs it keeps its last value, which starts
    /// empty.
    /// </summary>
    private string strafePrefix = string.Empty;
    private AnimStateManager manager;

    /// <summary>
    /// These hold the pending full-body and upper-body names for the current frame. SetManagerState
    /// sends them and then empties them.
    /// </summary>
    private string desiredState;
    private string desiredUpperBodyState;

    /// <summary>
    /// Picks one of the idle and walk variants for the brainwashed and happy modes. It is fixed
    /// once in Start.
    /// </summary>
    private int zombieIdleType = 0;

    /// <summary>
    /// Puts the state enums back to their defaults. weaponType, the rig and NPC flags, and the
    /// freeze flags are left as they are.
    /// </summary>
    public void Reset()
    {
        baseMode = eBaseMode.NORMAL;
        #region << OLD STATE VARS >>
        movementMode = eMovementMode.NORMAL;
        #endregion
        basePosture = eBasePosture.IDLE;
        moveDirection = eMoveDirection.FORWARD;
        moveType = eMoveType.RUN;
        jumpState = eJumpState.NONE;
        #region << OLD STATE VARS >>
        skillType = eSkillType.NONE;
        #endregion
        action = eAction.NONE;
        attack = eAttack.NONE;
    }

    #region Unity Methods
    void Start()
    {
        // Every later manager call depends on an AnimStateManager being on the same GameObject.
        manager = gameObject.GetComponent<AnimStateManager>();
        // With int arguments, Random.Range excludes the upper bound, so this is 0 or 1.
        zombieIdleType = Random.Range(0, 2);
    }

    void LateUpdate()
    {
        #region << SET PREFIXES >>
        // For example, HEATRAY gives "wep_hr_", so the idle candidate becomes "wep_hr_idle". NONE
        // gives an empty prefix, so the plain names are used.
        if (weaponType == eWeaponType.BOXINGSTAFF) wepPrefix = "wep_bs_";
        else if (weaponType == eWeaponType.HEATRAY) wepPrefix = "wep_hr_";
        else if (weaponType == eWeaponType.GAKBLASTER) wepPrefix = "wep_gb_";
        else if (weaponType == eWeaponType.SPLASHGLOVES) wepPrefix = "wep_sg_";
        else if (weaponType == eWeaponType.MELEE) wepPrefix = "melee_";
        else if (weaponType == eWeaponType.RANGE) wepPrefix = "range_";
        else wepPrefix = string.Empty;

        // Upper-body mode lets an attack play on the upper-body layer while the legs keep the
        // movement animation. It applies only to a moving biped attacking with the gak blaster or
        // heat ray while not being hit.
        if (basePosture == eBasePosture.MOVING && attack != eAttack.NONE && action != eAction.HIT && isBipedRig == true)
        {
            if (weaponType == eWeaponType.GAKBLASTER || weaponType == eWeaponType.HEATRAY) 
            {
                upperBodyMode = true;
            }
            else upperBodyMode = false;
        }
        else upperBodyMode = false;

        // The strafe prefix is added only for the two ranged weapons. For example, HEATRAY moving
        // left makes the takeoff candidate "wep_hr_strafe_left_jump_takeoff".
        if (isBipedRig == true && !isNPC)
        {
            if (moveDirection == eMoveDirection.LEFT)
            {

                if (weaponType == eWeaponType.GAKBLASTER || weaponType == eWeaponType.HEATRAY) strafePrefix = "strafe_left_";
                else strafePrefix = string.Empty;
            }
            else if (moveDirection == eMoveDirection.RIGHT)
            {
                if (weaponType == eWeaponType.GAKBLASTER || weaponType == eWeaponType.HEATRAY) strafePrefix = "strafe_right_";
                else strafePrefix = string.Empty;
            }
            else strafePrefix = string.Empty;
        }
        #endregion
        #region << SET POSTURE >>
        // -- Set Posture -- IDLE
        if (basePosture == eBasePosture.IDLE)
        {
            // -- Set Posture -- IDLE
            if (weaponType == eWeaponType.NONE)
            {
                // -- ZOMBIE CHECK
                if (movementMode == eMovementMode.NORMAL)
                {
                    // "combat_idle" is used only if the manager has it. Otherwise the plain idle
                    // is used.
                    if (baseMode == eBaseMode.COMBAT && manager.StateExists("combat_idle")) SetDesiredState("combat_idle", false);
                    else SetDesiredState("idle", false);
                }
                else if (movementMode == eMovementMode.ZOMBIE)
                {
                    if (zombieIdleType == 0) SetDesiredState("brainwashed_idle1", false);
                    else if (zombieIdleType == 1) SetDesiredState("brainwashed_idle2", false);
                    else if (zombieIdleType == 2) SetDesiredState("brainwashed_idle3", false);
                }
                else if (movementMode == eMovementMode.CHEER)
                {
                    if (zombieIdleType == 0) SetDesiredState("happy_idle1", false);
                    else if (zombieIdleType == 1) SetDesiredState("happy_idle2", false);
                    else if (zombieIdleType == 2) SetDesiredState("happy_idle3", false);
                }
            }
            else
            {
                // Falls back from the weapon idle to "idle" and then to "combat_idle". If none
                // exists, nothing is requested this frame.
                if (manager.StateExists(wepPrefix + "idle")) SetDesiredState(wepPrefix + "idle", false);
                else if (manager.StateExists("idle")) SetDesiredState("idle", false);
                else if (manager.StateExists("combat_idle")) SetDesiredState("combat_idle", false);
            }


        }
        // -- Set Posture -- MOVING
        else if (basePosture == eBasePosture.MOVING)
        {
            if (moveDirection == eMoveDirection.FORWARD)
            {
                // The brainwashed walk is used only when unarmed and moving forward. Other
                // directions use the normal strafe and walk-back names.
                if (movementMode == eMovementMode.ZOMBIE && weaponType == eWeaponType.NONE)
                {
                    if (zombieIdleType == 0) SetDesiredState("brainwashed_walk1", false);
                    else SetDesiredState("brainwashed_walk2", false);
                }
                else if (manager.StateExists(wepPrefix + "run")) SetDesiredState(wepPrefix + "run", false);
                else SetDesiredState("run", false);
            }
            else if (moveDirection == eMoveDirection.LEFT)
            {

                // For example, "wep_gb_strafe_left" is used if it exists, or "strafe_left" if it
                // does not.
                if (manager.StateExists(wepPrefix + "strafe_left")) SetDesiredState(wepPrefix + "strafe_left", false);
                else SetDesiredState("strafe_left", false);
            }
            else if (moveDirection == eMoveDirection.RIGHT)
            {
                if (manager.StateExists(wepPrefix + "strafe_right")) SetDesiredState(wepPrefix + "strafe_right", false);
                else SetDesiredState("strafe_right", false);
            }
            else if (moveDirection == eMoveDirection.BACKWARD)
            {
                if (manager.StateExists(wepPrefix + "walk_back")) SetDesiredState(wepPrefix + "walk_back", false);
                else SetDesiredState("walk_back", false);
            }
        }
        #endregion
        #region << SET JUMP STATE >>
        // This section runs after posture, so a jump name replaces the idle or run chosen above.
        if (jumpState != AnimController.eJumpState.NONE)
        {
            if (jumpState == AnimController.eJumpState.TAKEOFF) // -- takeoff
            {
                if (manager.StateExists(wepPrefix + strafePrefix + "jump_takeoff")) SetDesiredState(wepPrefix + strafePrefix + "jump_takeoff", false);
                else SetDesiredState("jump_takeoff", false);
                // TAKEOFF is shown for a single frame and then advances to MIDAIR.
                jumpState = AnimController.eJumpState.MIDAIR;
            }
            else if (jumpState == AnimController.eJumpState.MIDAIR) // -- midair
            {
                if (manager.StateExists(wepPrefix + strafePrefix + "jump_midair")) SetDesiredState(wepPrefix + strafePrefix + "jump_midair", false);
                else SetDesiredState("jump_midair", false);
            }
            else if (jumpState == AnimController.eJumpState.MIDAIRSMASH)
            {
                // Without a weapon-specific smash state, this falls back to the plain midair, not
                // to a smash.
                if (manager.StateExists(wepPrefix + "jump_midair_smash")) SetDesiredState(wepPrefix + "jump_midair_smash", false);
                else SetDesiredState("jump_midair", false);
            }
            else if (jumpState == AnimController.eJumpState.DOUBLEJUMP) // -- double jump
            {
                // The backward double jump is tried first and has no strafe variant. Then the
                // strafe-aware flip is tried, then "jump_flip".
                if (moveDirection == eMoveDirection.BACKWARD && manager.StateExists(wepPrefix + "doublejump_back")) SetDesiredState(wepPrefix + "doublejump_back", false);
                else if (manager.StateExists(wepPrefix + strafePrefix + "jump_flip")) SetDesiredState(wepPrefix + strafePrefix + "jump_flip", false);
                else SetDesiredState("jump_flip", false);
                jumpState = AnimController.eJumpState.MIDAIR;
            }
            else if (jumpState == AnimController.eJumpState.LANDINGSMASH)
            {
                if (manager.StateExists(wepPrefix + "jump_landing_smash")) SetDesiredState(wepPrefix + "jump_landing_smash", false);
                else SetDesiredState("jump_landing", false);
                jumpState = eJumpState.NONE;
            }
            else if (jumpState == AnimController.eJumpState.LANDING) // -- landing
            {
                // When landing while moving left, right or backward, no name is chosen here, but
                // the jump still resets to NONE below.
                if (basePosture == eBasePosture.IDLE)
                {
                    if (manager.StateExists(wepPrefix + strafePrefix + "jump_landing")) SetDesiredState(wepPrefix + strafePrefix + "jump_landing", false);
                    else SetDesiredState("jump_landing", false);
                }
                else if (basePosture == eBasePosture.MOVING && moveDirection == eMoveDirection.FORWARD)
                {
                    // The run-land state is queued as the upper-body name, so the legs keep
                    // running. The landing fallbacks are full-body.
                    if (manager.StateExists(wepPrefix + "run_land")) SetDesiredState(wepPrefix + "run_land", true);
                    else if (manager.StateExists(wepPrefix + strafePrefix + "jump_landing")) SetDesiredState(wepPrefix + strafePrefix + "jump_landing", false);
                    else SetDesiredState("jump_landing", false);
                }
                // Landing is a one-frame trigger, so the state is cleared whichever branch ran.
                jumpState = eJumpState.NONE;
            }
        }
        #endregion

        #region << SET ATTACK >>
        string NPCStr = string.Empty;
        // The suffix applies only to a biped NPC with the boxing staff. Attack2 becomes
        // "wep_bs_attack2_NPC", for example.
        if (isBipedRig == true && isNPC == true && wepPrefix == "wep_bs_") NPCStr += "_NPC";

        // -- Set Attack ---
        if (attack == AnimController.eAttack.ATTACK1) // -- Attack1
        {
            // Ranged attacks pick a name from the movement. Running forward gives "run_attack",
            // strafing gives the strafe attack, and idle gives "attack1".
            if (weaponType == eWeaponType.GAKBLASTER || weaponType == eWeaponType.HEATRAY)
            {
                if(basePosture == eBasePosture.MOVING && moveDirection == eMoveDirection.FORWARD)
                    SetDesiredState(wepPrefix + "run_attack", upperBodyMode);
                else if(basePosture == eBasePosture.MOVING && moveDirection != eMoveDirection.BACKWARD)
                    SetDesiredState(wepPrefix + strafePrefix + "attack", upperBodyMode);
                else if(basePosture == eBasePosture.IDLE) SetDesiredState(wepPrefix + "attack1" + NPCStr, upperBodyMode);
                else
                {
                    // Moving backward with a ranged weapon cancels the attack. The names gathered
                    // so far are sent now, and the return skips the action and skill sections for
                    // this frame.
                    upperBodyMode = false;
                    attack = eAttack.NONE;
                    SetManagerState();
                    return;
                }
            }
            else SetDesiredState(wepPrefix + "attack1" + NPCStr, upperBodyMode);
        }
        else if (attack == AnimController.eAttack.ATTACK2) // -- Attack2
        {
            SetDesiredState(wepPrefix + "attack2" + NPCStr, upperBodyMode);
        }
        else if (attack == AnimController.eAttack.ATTACK3) // -- Attack3
        {
            SetDesiredState(wepPrefix + "attack3" + NPCStr, upperBodyMode);
        }
        else if (attack == AnimController.eAttack.ATTACK4) // -- Attack4
        {
            SetDesiredState(wepPrefix + "attack4" + NPCStr, upperBodyMode);
        }
        else if (attack == AnimController.eAttack.ATTACK5) // -- Attack5
        {
            SetDesiredState(wepPrefix + "attack5" + NPCStr, upperBodyMode);
        }
        else if (attack == AnimController.eAttack.KICK) // -- Kick
        {
            SetDesiredState(wepPrefix + "kick", false);
        }
        else if (attack == AnimController.eAttack.THROW) // -- Throw
        {
            // The throw always uses the ranged attack name, whatever the weapon prefix is.
            SetDesiredState("range_attack1", upperBodyMode);
        }

        // Attacks are one-frame triggers. Any attack set before this frame is cleared once its
        // name is queued.
        attack = AnimController.eAttack.NONE;
        #endregion

        #region << SET ACTION >>
        // -- Set Post-Action -- HIT
        if (action == AnimController.eAction.HIT)
        {
            // When upper-body mode is on, the hit goes to the upper-body layer. The hit is cleared
            // after one frame.
            SetDesiredState("hit", upperBodyMode);
            action = AnimController.eAction.NONE;
        }

        // -- Set Post-Action -- DAZED
        else if (action == AnimController.eAction.DAZED)
        {
            // DAZED is not cleared here, so it is requested again every frame until other code
            // changes action.
            SetDesiredState("dazed", false);
        }

        // -- Set Post-Action -- DEATH
        else if (action == AnimController.eAction.DEATH)
        {
            // The freeze is released before the death name is chosen, and a freeze-on-finish is
            // requested after it. The early return skips the skill section, and action stays
            // DEATH, so this repeats each frame.
            manager.UnFreezeAnim();
            if (manager.StateExists(wepPrefix + "death")) SetDesiredState(wepPrefix + "death", false);
            else SetDesiredState("death", false);
            manager.FreezeAnimOnFinish();
            SetManagerState();
            return;
        }

        // -- Set Post-Action -- RECOVERY
        else if (action == AnimController.eAction.RECOVERY)
        {
            // Recovery releases the freeze that knockdown set, then clears itself.
            SetDesiredState("recovery", false);
            manager.UnFreezeAnim();
            action = AnimController.eAction.NONE;
        }

        // -- Set Post-Action -- SPAWN
        else if (action == AnimController.eAction.SPAWN)
        {
            SetDesiredState("spawn", false);
            action = AnimController.eAction.NONE;
        }

        // -- Set Post-Action -- KNOCKDOWN
        else if (action == AnimController.eAction.KNOCKDOWN)
        {
            // KNOCKDOWN stays set and asks the manager to freeze on finish, so the character holds
            // the final pose until RECOVERY.
            SetDesiredState("knockdown", false);
            manager.FreezeAnimOnFinish();
        }

        // -- Set Post-Action -- STUMBLE
        else if (action == AnimController.eAction.STUMBLE)
        {
            SetDesiredState("stumble", false);
            action = AnimController.eAction.NONE;
        }

        // -- Set Post-Action -- DASH
        else if (action == AnimController.eAction.DASH)
        {
            // Only the state for the current direction is tried. If the weapon-prefixed dash state
            // does not exist, no dash name is set, but DASH is still cleared.
            if (moveDirection == eMoveDirection.FORWARD && manager.StateExists(wepPrefix + "dash_fwd")) SetDesiredState(wepPrefix + "dash_fwd", false);
            if (moveDirection == eMoveDirection.LEFT && manager.StateExists(wepPrefix + "dash_left")) SetDesiredState(wepPrefix + "dash_left", false);
            if (moveDirection == eMoveDirection.RIGHT && manager.StateExists(wepPrefix + "dash_right")) SetDesiredState(wepPrefix + "dash_right", false);
            if (moveDirection == eMoveDirection.BACKWARD && manager.StateExists(wepPrefix + "dash_back")) SetDesiredState(wepPrefix + "dash_back", false);
            action = AnimController.eAction.NONE;
        }
        #endregion

        #region << SET SKILL >>
        // -- Set Skill -- BRAINBASH
        if (skillType == AnimController.eSkillType.BRAINBASH)
        {
            // Skills run last, so a skill name replaces any attack or action name chosen earlier
            // in the same frame.
            SetDesiredState("wep_bs_brainbash", false);
            skillType = AnimController.eSkillType.NONE;
        }

        // -- Set Skill -- HEATRAY
        if (skillType == AnimController.eSkillType.FIREBEAMSHOOT)
        {
            SetDesiredState("wep_hr_firebeam_shoot", false);
        }
        else if (skillType == AnimController.eSkillType.FIREBEAMSTART)
        {
            SetDesiredState("wep_hr_firebeam_start", false);
            // START is shown for one frame and then becomes SHOOT. SHOOT repeats every frame until
            // other code sets FIREBEAMEND, and END returns the skill to NONE.
            skillType = AnimController.eSkillType.FIREBEAMSHOOT;
        }
        else if (skillType == AnimController.eSkillType.FIREBEAMEND)
        {
            SetDesiredState("wep_hr_firebeam_end", false);
            skillType = AnimController.eSkillType.NONE;
        }

        // -- Set Skill -- GAKBLASTER LOAF
        if (skillType == AnimController.eSkillType.THELOAF)
        {
            SetDesiredState("wep_gb_attack1", false);
            skillType = AnimController.eSkillType.NONE;
        }

        // -- Set Skill -- SPLASH GLOVES
        if (skillType == AnimController.eSkillType.HURRICANESPIN)
        {
            SetDesiredState("wep_sg_hurricane_spin", false);
        }
        else if (skillType == AnimController.eSkillType.HURRICANESTART)
        {
            SetDesiredState("wep_sg_hurricane_start", false);
            // This follows the same start, loop and end chain as the fire beam.
            skillType = AnimController.eSkillType.HURRICANESPIN;
        }
        else if (skillType == AnimController.eSkillType.HURRICANEEND)
        {
            SetDesiredState("wep_sg_hurricane_end", false);
            skillType = AnimController.eSkillType.NONE;
        }

        // -- Set Skill -- CHARGING
        if (skillType == AnimController.eSkillType.CHARGESTART)
        {
            SetDesiredState("chargestart", false);
            // This also follows the start, loop and end chain. The else-if means the loop state is
            // first requested on the next frame.
            skillType = AnimController.eSkillType.CHARGELOOP;
        }
        else if (skillType == AnimController.eSkillType.CHARGELOOP)
        {
            SetDesiredState("chargeloop", false);
        }
        else if (skillType == AnimController.eSkillType.CHARGEEND)
        {
            SetDesiredState("chargeend", false);
            skillType = AnimController.eSkillType.NONE;
        }

        // -- Set Skill -- ABILITY 1-5
        if (skillType == AnimController.eSkillType.ABILITY1)
        {
            // Each ability is a one-frame trigger that plays "ability01" to "ability05".
            SetDesiredState("ability01", false);
            skillType = AnimController.eSkillType.NONE;
        }
        else if (skillType == AnimController.eSkillType.ABILITY2)
        {
            SetDesiredState("ability02", false);
            skillType = AnimController.eSkillType.NONE;
        }
        else if (skillType == AnimController.eSkillType.ABILITY3)
        {
            SetDesiredState("ability03", false);
            skillType = AnimController.eSkillType.NONE;
        }
        else if (skillType == AnimController.eSkillType.ABILITY4)
        {
            SetDesiredState("ability04", false);
            skillType = AnimController.eSkillType.NONE;
        }
        else if (skillType == AnimController.eSkillType.ABILITY5)
        {
            SetDesiredState("ability05", false);
            skillType = AnimController.eSkillType.NONE;
        }
        #endregion

        // This sends whatever the sections above left pending.
        SetManagerState();
    }
    #endregion

    /// <summary>
    /// Each layer holds one pending name. Later calls in the same frame overwrite earlier ones.
    /// </summary>
    private void SetDesiredState(string stateName, bool upperBody)
    {
        if (upperBody)
        {
            desiredUpperBodyState = stateName;
        }
        else
        {
            desiredState = stateName;
        }
    }

    /// <summary>
    /// The full-body state is sent before the upper-body state. The bool passed to SetState tells
    /// the manager which layer the name is for.
    /// </summary>
    private void SetManagerState()
    {
        // A name is skipped if it is empty or unknown to the manager, so the current animation
        // keeps playing.
        if (desiredState != string.Empty && manager.StateExists(desiredState))
        {
            manager.SetState(desiredState, false);
        }

        if (desiredUpperBodyState != string.Empty && manager.StateExists(desiredUpperBodyState))
        {
            manager.SetState(desiredUpperBodyState, true);
        }

        // Clearing here keeps a name from being sent again next frame unless a section asks for it
        // again.
        desiredState = string.Empty;
        desiredUpperBodyState = string.Empty;
    }
}
