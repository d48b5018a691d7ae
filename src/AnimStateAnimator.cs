/*
 * Plays AnimState entries through Unity's legacy Animation component for an AnimStateManager, and
 * reports finishes back to the manager. Setup must run first, after manager is set. It caches the
 * upper-body bones, the run, walk and idle states, and the components. Each Update checks the
 * normalized time of the full-body and upper-body clips, resets priorities when they finish, and
 * fades out non-looping states. PlayAnim handles the knockdown and death cases and starts the
 * audio for the state. Upper-body states play on a copy of the clip named with "_UB", masked to
 * the spine and prop bones.
 */
using System;
using System.Collections;
using UnityEngine;

public class AnimStateAnimator
{
    public AnimState playingAnim;
    public AnimState upperBodyPlayingAnim;
    public AnimStateManager manager;

    /// <summary>
    /// These are mirrored into manager.statePriority and manager.stateUpperPriority. Both are reset
    /// to 0 when a state finishes.
    /// </summary>
    public int currentPriority = 0;
    public int currentUpperPriority = 0;
    public bool freezeOnFinish = false;

    public float RunSpeed = 7.0f;
    protected float RunSpeedReciprical = 1.0f / 7.0f;
    /// <summary>
    /// The setter keeps the reciprocal in step with the speed. A speed of 0 stores 0.1 instead of
    /// dividing by zero.
    /// </summary>
    public float runSpeed { get { return RunSpeed; } set { RunSpeed = value; RunSpeedReciprical = value == 0 ? 0.1f : 1.0f / value; } }

    public float WalkSpeed = 3.0f;
    protected float WalkSpeedReciprical = 1.0f / 3.0f;
    public float walkSpeed { get { return WalkSpeed; } set { WalkSpeed = value; WalkSpeedReciprical = value == 0 ? 0.1f : 1.0f / value; } }

    /// <summary>
    /// These are the bones used as mixing transforms for "_UB" clips. Null entries from a failed
    /// Find are skipped when clips are set up.
    /// </summary>
    private ArrayList upperBodyXForm;

    private float previousSpeed;
    private float blendOutStart;
    private bool blendingOut = false;
    private AnimState blendingOutState;
    private Vector3 lastPosition;
    private float moveLength;
    private float moveSpeed;
    
    /// <summary>
    /// Once set, PlayAnim ignores every state except another death.
    /// </summary>
    public bool isDead = false;

    private AnimState runState;
    private AnimState walkState;
    private AnimState idleState;

    private Animation myAnimator;
    private Transform myTransform;
    private AudioSource ActiveAudio;
    public AIController myAiController;
    public AnimController myAnimController;
    private bool ASAAudio = false;

    public void Setup()
    {
        upperBodyXForm = new ArrayList();
        upperBodyXForm.Add(manager.gameObject.transform.Find("b_Root/b_Spine01"));
        // The prop bone is added only for biped rigs, so upper-body clips also move the held prop.
        if (manager.gameObject.GetComponent<AnimController>().isBipedRig == true) upperBodyXForm.Add(manager.gameObject.transform.Find("b_Root/b_Prop"));
        // DoRunBlend does nothing unless all three of these states exist.
        runState = manager.GetState("run");
        walkState = manager.GetState("walk");
        idleState = manager.GetState("idle");
        myAnimator = manager.gameObject.GetComponent<Animation>();
        myTransform = manager.gameObject.GetComponent<Transform>();
        lastPosition = myTransform.position;
        myAiController = manager.gameObject.GetComponent<AIController>();
    }

    public void Update()
    {
        if (playingAnim != null)
        {
            // The locomotion blend runs while the state is "run" or an unfrozen "idle".
            if (playingAnim.name == "run" || (playingAnim.name == "idle" && freezeOnFinish == false)) DoRunBlend(); // -- Do blend transition if move state

            // The fade-out continues only after a different state has taken over from the one
            // being faded.
            if(blendingOut == true && playingAnim != blendingOutState) BlendOutState(blendingOutState);

            manager.playingAnimation = playingAnim.animName;
            float time = myAnimator[playingAnim.animName].normalizedTime;
            
        	// A state counts as finished at its hold point or at 95 percent, whichever comes
        	// first. For example, hold 0.5 finishes halfway.
        	if (time >= playingAnim.hold || time > 0.95f)
        	{
                // With freezeOnFinish set, nothing is reported to the manager, so the final pose
                // holds.
                if (freezeOnFinish == false)
                {
                    manager.CachedAnimation.enabled = true;
                    currentPriority = 0;
                    manager.statePriority = 0;
                    if (playingAnim.looping == false)
                    {
                        blendingOutState = playingAnim;
                        blendOutStart = Time.time;
                        blendingOut = true;
                    }
                    manager.StateFinished();
                }
                else
                {
                    // For NPCs, the frozen pose is held by disabling the cached Animation
                    // component.
                    if (manager.animController.isNPC == true && freezeOnFinish == true)
                    {
                        manager.CachedAnimation.enabled = false;
                    }
                }
        	}
        }

        if (upperBodyPlayingAnim != null)
        {
            manager.playingUpperBodyAnimation = upperBodyPlayingAnim.animName + "_UB";
            // If the "_UB" clip has already been removed, the upper-body animation is reported as
            // "none".
            if (myAnimator.GetClip(upperBodyPlayingAnim.animName + "_UB"))
            {
                float time = myAnimator[upperBodyPlayingAnim.animName + "_UB"].normalizedTime;

                if (time >= upperBodyPlayingAnim.hold || time > 0.95f)
                {
                    currentUpperPriority = 0;
                    manager.stateUpperPriority = 0;
                    // The "_UB" copy is removed only when upper-body mode has ended, so repeated
                    // ranged attacks reuse it.
                    if (!myAnimController.upperBodyMode)
                    {
                        myAnimator.RemoveClip(upperBodyPlayingAnim.animName + "_UB");
                    }
                    if (!freezeOnFinish) manager.UpperStateFinished();
                }
            }
            else
            {
                manager.playingUpperBodyAnimation = "none";
            }
        }
    }


    /// <summary>
    /// If the state's clip is missing, this only logs a message and plays no audio.
    /// </summary>
    public void PlayAnim(AnimState anim)
    {
        if (myAnimator.GetClip(anim.animName) != null)
        {
            // Clearing isDead here lets a death state replace an earlier death. Every other state
            // is blocked while dead.
            if (anim.name == "death") isDead = false;
            // A length over 12 keeps Substring(8, 5) in range. It matches names that have "death"
            // at index 8.
            if (manager.animController.isBipedRig == true && anim.name.Length > 12 && anim.name.Substring(8, 5) == "death") isDead = false;

            if (!isDead)
            {
                playingAnim = anim;
                currentPriority = anim.priority;
                manager.statePriority = anim.priority;
                manager.CachedAnimation[playingAnim.animName].speed = playingAnim.speed;
                myAnimator.CrossFade(anim.animName, anim.blend);
                manager.AnimDebug("changed animation to: " + anim.animName);

                if (anim.name == "recovery") freezeOnFinish = false;
                // Knockdown stops every other clip, then sets freezeOnFinish so Update holds the
                // last frame until "recovery" clears it.
                if (anim.name == "knockdown")
                {
                    foreach (AnimationState state in myAnimator) // -- Stop hit recovery
                    {
                        if (state.name != anim.animName)
                        {
                            myAnimator.Stop(state.name);
                        }
                    }
                    freezeOnFinish = true;
                }

                if (manager.animController.isBipedRig == true && anim.name.Length > 12 && anim.name.Substring(8, 5) == "death")
                {
                    isDead = true;
                    // Layer 10 puts the death clip above the lower layers. Stopping all other
                    // clips and calling Play makes it the only animation running.
                    myAnimator[anim.animName].layer = 10;
                    if (manager.gameObject.GetComponent<AI_MuckmanBruiser>() != null) myAnimator[anim.animName].speed = UnityEngine.Random.Range(1.0f, 1.5f);
                    foreach (AnimationState state in myAnimator)
                    {
                        if (state.name != anim.animName)
                        {
                            myAnimator.Stop(state.name);
                        }
                    }
                    myAnimator.Play(anim.animName);
                }

                if (anim.name == "death")
                {
                    isDead = true;
                    myAnimator[anim.animName].layer = 10;
                    if (manager.gameObject.GetComponent<AI_MuckmanBruiser>() != null) myAnimator[anim.animName].speed = UnityEngine.Random.Range(1.0f, 1.5f);
                    foreach (AnimationState state in myAnimator)
                    {
                        if (state.name != anim.animName)
                        {
                            myAnimator.Stop(state.name);
                        }
                    }
                    myAnimator.Play(anim.animName);
                }
            }
            // Audio is reset even when isDead blocked the state change.
            HandleAudio();
        }
        else
        {

            manager.AnimDebug("animation " + anim.animName + " does not exist");
        }
    }

    /// <summary>
    /// The clip is copied under a "_UB" name, restricted to the upper-body bones, and put on a
    /// layer equal to its priority, so it plays over the full-body state.
    /// </summary>
    public void PlayUpperBodyAnim(AnimState anim)
    {
        upperBodyPlayingAnim = anim;
        currentUpperPriority = anim.priority;
        manager.stateUpperPriority = anim.priority;
        AnimationClip clip = myAnimator.GetClip(anim.animName);

        // A copy that already exists is reused. The mixing transforms are still added on every
        // call.
        if (myAnimator.GetClip(anim.animName + "_UB") == null)
        {
            myAnimator.AddClip(clip, anim.animName + "_UB");
        }

        foreach (Transform xform in upperBodyXForm)
        {
            if (xform != null)
            {
                myAnimator[anim.animName + "_UB"].AddMixingTransform(xform);
            }
        }

        myAnimator[anim.animName + "_UB"].layer = anim.priority;
        myAnimator.CrossFade(anim.animName + "_UB", anim.blend);
        manager.AnimDebug("changed upper animation to: " + anim.animName + "_UB");
    }

    /// <summary>
    /// KillAnim reports the state as finished to the manager. StopAnim only stops the clip and
    /// resets the priorities.
    /// </summary>
    public void KillAnim()
    {
        myAnimator.Stop(playingAnim.animName);
        manager.StateFinished();
    }

    public void StopAnim()
    {
        myAnimator.Stop(playingAnim.animName);
        currentPriority = 0;
        manager.statePriority = 0;
    }

    /// <summary>
    /// Sets the run, walk and idle weights from how fast the transform moved since the last call.
    /// With walk 3 and run 7, a speed of 5 gives run 0.5, walk 0.5 and idle 0. A speed of 1.5 gives
    /// run 0, walk 0.5 and idle 0.5.
    /// </summary>
    private void DoRunBlend()
    {
        if (walkState != null && runState != null && idleState != null)
        {
            // -- Determine current move speed
            moveLength = Vector3.Distance(lastPosition, myTransform.position);
            // moveSpeed is also read by HandleAudio to decide whether to play the run sound.
            moveSpeed = moveLength / Time.deltaTime;
            lastPosition = myTransform.position;

            // -- Determine blend weight for run state
            float runBlend = (moveSpeed - walkSpeed) / (runSpeed - walkSpeed);
            runBlend = Mathf.Clamp(runBlend, 0, 1);

            // -- Determine blend weight for walk state
            float walkBlend = moveSpeed * WalkSpeedReciprical;
            walkBlend = Mathf.Clamp(walkBlend, 0, 1);

            // -- Blend the move animation states --
            myAnimator.Blend(runState.animName, runBlend);
            // Walk gets the part of walkBlend that run does not cover. Idle gets the part that
            // walkBlend leaves below 1.
            myAnimator.Blend(walkState.animName, Mathf.Abs(walkBlend - runBlend));
            myAnimator.Blend(idleState.animName, Mathf.Abs(walkBlend - 1));
            myAnimator.SyncLayer(1);
        }
    }

    private void BlendOutState(AnimState state)
    {
        // The fade runs over the blend time of the state now playing. For example, with blend 0.25
        // and 0.1 seconds elapsed, the weight is 0.6.
        float weight = 1 - (Time.time - blendOutStart) / playingAnim.blend;
        if (weight < 0) weight = 0;

        myAnimator[state.animName].weight = weight;
        if (weight <= 0) blendingOut = false;
    }
    /// <summary>
    /// The previous sound is stopped first. Then a sound for "run", "idle", "dazed" or "walk"
    /// starts if the AI controller has a clip for it.
    /// </summary>
    private void HandleAudio()
    {
        DisableActiveAudio();
        if (myAiController)
        {
            switch (playingAnim.name)
            {
                case "run":
                    // The run sound starts only if the last measured speed is above 1.
                    if (myAiController.A_Run && moveSpeed > 1) PlayAudioClip(myAiController.A_Run, true); 
                    break;
                case "idle":
                    if (myAiController.A_Idle) PlayAudioClip(myAiController.A_Idle, true);
                    break;
                case "dazed":
                    if (myAiController.A_Dazed) PlayAudioClip(myAiController.A_Dazed, false);
                    break;
                case "walk":
                    if (myAiController.A_Walk) PlayAudioClip(myAiController.A_Walk, true); 
                    break;
                default:
                    break;
            }
        }
    }
    private void PlayAudioClip(AudioClip clip, bool looping)
    {
        ActiveAudio = KZ_AudioManager.PlaySound(clip, myTransform, looping);
    }
    private void DisableActiveAudio()
    {
        if (ActiveAudio != null)
        {
            // Looping sources are destroyed, and one-shot sources are returned to the audio
            // manager's queue.
            if (ActiveAudio.loop)
            {
                UnityEngine.Object.Destroy(ActiveAudio.gameObject);
            }
            else
            {
                KZ_AudioManager.RequeueAudioSource(ActiveAudio);
            }
        }
    }
}
