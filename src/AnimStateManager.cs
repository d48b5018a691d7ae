using UnityEngine;
using System.Collections;

//Manages animation states.

public class AnimStateManager : ExtendedBehaviour {

	//This creates the list that will contain all the
	//different animation states for the object using this
	//script.
	ArrayList states = new ArrayList();

	//Turn this on to see debug statements.
	public bool debugMode;

	//Locks the current state in place. Useful
	//for anim states that will create floating
	//in the air if they get stopped before
	//they're finished.
	public bool stateLocked;

	//The priority of the state.
	public int statePriority;
	/// <summary>
	/// Threshold for upper-body-only states, checked the same way statePriority is checked for
	/// full-body states in SetState.
	/// </summary>
	public int stateUpperPriority;

	//The default state.
	AnimState defaultState;

	//The desired state is the state we want to switch to
	//when the current state is finished playing.
	AnimState desiredState;
	/// <summary>
	/// Never null after Start: it begins as defaultState and is only replaced by a found state or
	/// by defaultState.
	/// </summary>
	AnimState currentState;
	AnimState desiredUpperState;
	AnimState currentUpperState;

	public AnimState CurrentState { get { return currentState; } }
	public AnimState DesiredState { get { return desiredState; } }
	
	//When a new state is set, the state is added to this
	//variable. It is then immediately cleared when the
	//state is set. I don't know why I still need this... I
	//need to refactor this script.
	AnimState newState;
	/// <summary>
	/// Shared by every AnimStateManager through the single "AnimationManager" object, so each table
	/// is parsed once; every manager copies its table's states in Start.
	/// </summary>
	AnimationManager animManager;

	public string AnimStatesFilePath = "BipedShared";
	
	public AnimStateAnimator stateAnimator;
	public AnimController animController;
	
	//Having problems with the inspector overriding the playingState in the class...
	public string playingState;
	public string stateDesired;
	public string playingAnimation;
	public string playingUpperBodyAnimation;

	public bool isPlayer;

	void Awake() {
		
	}

	void Start () {
		//Get animation manager.
		GameObject G = GameObject.Find("AnimationManager");
		if (G) {
			animManager = G.GetComponent<AnimationManager>();
		}
		else {
			GameObject New = new GameObject("AnimationManager");
			New.AddComponent<AnimationManager>();
			animManager = New.GetComponent<AnimationManager>();
		}

		// Each object keeps its own copies, so what one manager writes to a state (upperOnly,
		// speed) is not seen by other objects using the same table. If the table name is unknown
		// GetStates gives null and this loop throws.
		foreach (AnimState a in animManager.GetStates(AnimStatesFilePath)) {
			states.Add(a.Copy());
		}

		//create a new state animator object (this way we dont have to refactor *everything*
		//in this script) and setup the animation component.
		stateAnimator = new AnimStateAnimator();
		stateAnimator.manager = this;
		stateAnimator.Setup();

		//Want to set the animation speed, layer, and wrapMode
		//for every animation (based on the xml file).
		SetupStates();

		//Get default state
		defaultState = GetState("idle");
		// With no "idle" state the first entry is the default, so an empty table throws here.
		if (defaultState == null) {
			defaultState = (AnimState)states[0];
		}
		
		//Start the current state with the default state.
		currentState = defaultState;
		currentUpperState = defaultState;
		
		//Setup animController
		animController = gameObject.GetComponent<AnimController>();
		if (animController == null) {
			gameObject.AddComponent<AnimController>();
			animController = gameObject.GetComponent<AnimController>();
		}
		
		stateAnimator.myAnimController = animController;
		
		//Set default state to play at the start.
		//Have to Play it once or else the AnimStateCOmplete
		//Function will wait for a complete loop
		//before reverting back to default. However,
		//the issue with this is that the first anim
		//will occur twice before it tries to revert
		//back to an animation
		gameObject.animation.Play(defaultState.animName);
		
		//After having set the idle animation to play, we
		//want to get it's animState for the stateAnimator
		//so it can detect if it's finished or not.
		//We have to initialise the animState
		//first, else the animComplete state
		//won't revert back to default.
		stateAnimator.PlayAnim(defaultState);
		
		// Primes the upper-body track too, so upperBodyPlayingAnim has a value before UpdateState
		// compares against it.
		stateAnimator.PlayUpperBodyAnim(defaultState);

		//Set the desiredstate and state to idle.
		SetState(defaultState.name, false);
		
		//Start calling updateState here and in the stateAnimator.
		UpdateState();

		if (isPlayer) {
			WeaponBoxingStaff.Init();
		}
	}
	
	void LateUpdate() {
		UpdateState();
		
		// Mirrors the state into a public string for viewing in the inspector only; nothing reads
		// it back.
		playingState = currentState.name;

		//update stateAnimator, this will take care of
		//the repeating function it uses to check
		//if the current state is finished or not.
		stateAnimator.Update();
	}

	/// <summary>
	/// Not called in this class; states come from AnimationManager tables instead.
	/// </summary>
	void AddState(string name, string animName, int priority, float hold, float blend, bool looping, float speed)
	{
		AnimState state = new AnimState();
		state.name = name;
		state.animName = animName;
		state.priority = priority;
		state.hold = hold;
		state.blend = blend;
		state.looping = looping;
		state.speed = speed;
		states.Add(state);
		
		AnimDebug("Added state:"+name);
	}
	
	void SetupStates()
	{
		//Basically I need to cycle through each anim state in the state array
		//and for each state, set the speed, layer and looping.
		foreach (AnimState a in states) 
		{
			// States whose clip is missing on this object are skipped, so a shared table can list
			// clips that only some rigs have.
			if (gameObject.animation.GetClip(a.animName) != null)
			{
				gameObject.animation[a.animName].speed = a.speed;
				// A state's priority is also its animation layer, so higher-priority states
				// override lower ones when layers mix.
				gameObject.animation[a.animName].layer = a.priority;
				
				if (!a.looping)
					gameObject.animation[a.animName].wrapMode = WrapMode.Once;
				else
					gameObject.animation[a.animName].wrapMode = WrapMode.Loop;
			}
		}
		
		//get the special run and walk speeds
		if (StateExists("run")) 
		{
			// runSpeed and walkSpeed are only set on states whose XML carries those attributes, so
			// elsewhere they keep their default value.
			stateAnimator.runSpeed = GetState("run").runSpeed;
		}
		
		if (StateExists("walk")) 
		{
			stateAnimator.walkSpeed = GetState("walk").walkSpeed;
		}
	}
	
	/// <summary>
	/// A state at or above statePriority takes over at once; a lower one is only queued as desired
	/// and starts when StateFinished runs. An unknown name changes nothing.
	/// </summary>
	public void SetState(string stateName, bool upperBodyOnly) {
		//Set new state.
		newState = GetState(stateName);
		
		//If our new state is within range...
		if (newState != null) {
			//If we only want to play this for the upper body, do so.
			newState.upperOnly = upperBodyOnly;
			
			//Set our desired state.
			desiredState = newState;
			stateDesired = desiredState.name;
			
			//Set state for non upper body only states
			//and if all the priorities were correct.
			if (newState.priority >= statePriority && !upperBodyOnly) {
				
				//Set our current state and reset the newState var.
				currentState = newState;
				desiredState = newState;
				
				//checking for normal states.
				UpdateState();
			}
			else if (!upperBodyOnly) {
				//Set our desired state.
				desiredState = newState;
			}
			
			//Set state for upper body only states
			//and if all the priorities were correct.
			if (newState.priority >= stateUpperPriority && currentUpperState.name != newState.name && upperBodyOnly) {
				
				//Set our current state and reset the newState var.
				currentUpperState = newState;
				
				//checking for upper body only states
				UpdateState();
			}
			else if (upperBodyOnly) {
				//Set our desiredUpperState.
				desiredUpperState = newState;
			}
		}
		else {
			//Or, print an error to say we cant find that state!
			AnimDebug("Animation state with the state name: " + stateName + " does not exist! Set state failed.");
		}
	}
	
	/// <summary>
	/// Skips the priority checks and the wait for the current state to finish, and clears the death
	/// pose and freeze so the animation really plays.
	/// </summary>
	public void ForceState(string stateName, bool upperBodyOnly) {
		//Set new state.
		newState = GetState(stateName);
		
		//If our new state is within range...
		if (newState != null) {
			//turn off death pose
			stateAnimator.isDead = false;
			stateAnimator.freezeOnFinish = false;
			
			//If we only want to play this for the upper body, do so.
			newState.upperOnly = upperBodyOnly;
			
			//force current state.
			currentState = newState;
			
			//force existing state.
			desiredState = newState;
			
			//Immediately play the anim
			stateAnimator.PlayAnim(newState);
		}
		else {
			//Or, print an error to say we cant find that state!
			AnimDebug("Animation state with the state name: " + stateName + " does not exist! Force state failed.");
		}
	}
	
	public void StopAllAnims() {
		stateAnimator.StopAnim();
	}
	
	public void FreezeAnimOnFinish() {
		// A knockdown can come in the frame a character is made, before Start has made the
		// animator: critters that a pod lets out as a stomp ring passes over them.
		if (stateAnimator != null) {
			stateAnimator.freezeOnFinish = true;
		}
	}

	public void UnFreezeAnim() {
		stateAnimator.freezeOnFinish = false;
		CachedAnimation.enabled = true;
	}
	
	/// <summary>
	/// Runs every LateUpdate. Full-body changes return early so that upper-body handling waits for
	/// a later frame.
	/// </summary>
	void UpdateState() {
		//If we are switching states...
		if (currentState.name != stateAnimator.playingAnim.name && !stateLocked && !currentState.upperOnly) {
			//Play the animation assigned to our state
			//and start the animStateAnimator so that when the state has
			//completed, we switch back to our desired state.
			stateAnimator.PlayAnim(currentState);
			return;
		}
		else if (currentUpperState != null) {
			//If we are switching states and have BONES in the anim controller assigned,
			//do so for the upper body.
			
			if (playingUpperBodyAnimation == "none" && animController.upperBodyMode) {
				stateAnimator.PlayUpperBodyAnim (currentUpperState);
			}
			else if (currentUpperState.name != stateAnimator.upperBodyPlayingAnim.name && !stateLocked && currentUpperState.upperOnly) {
				stateAnimator.PlayUpperBodyAnim (currentUpperState);
			}
		}
		// While a state is queued the current one is played again; this relies on PlayAnim doing
		// nothing harmful when the animation is already playing.
		if (desiredState.name != currentState.name) {
			stateAnimator.PlayAnim(currentState);
		}
	}
	
	/// <summary>
	/// Called when the playing state completes; with nothing queued it falls back to defaultState.
	/// </summary>
	public void StateFinished() {
		//A finished one-shot state that nothing replaced is no longer desired.
		if (desiredState == currentState && !currentState.looping) desiredState = defaultState;
		//Set current state to our desired state
		if (desiredState != null) {
			currentState = desiredState;
		}
		else {
			currentState = defaultState;
		}
	}
	
	public void UpperStateFinished() {
		//Set current UPPER state to our desired state.

			if (desiredUpperState == null) {
				currentUpperState = defaultState;
			} else {
				currentUpperState = desiredUpperState;
			}
		
		UpdateState();
	}
	
	public bool StateExists(string stateName) {
		//Look through animation states, return true if
		//the state exists, otherwise return false.
		foreach (AnimState a in states)
		{
			if (a.name == stateName)
				return true;
		}
		
		return false;
	}
	
	public AnimState GetState(string stateName) {
		//Look through animation states, if we find a state with the state name
		//we specified in the parameters, return that state. Otherwise, throw a null.
		foreach (AnimState a in states) 
		{
			// Returns the first match only, so a duplicate name in the table is never reached.
			if (a.name == stateName)
				return a;
		}
		
		return null;
	}
	
	/// <summary>
	/// Changes the stored value only; the clip speed set in SetupStates stays the same until it is
	/// set up again.
	/// </summary>
	public void SetAnimationSpeed(string stateName, float speed) {
		//Look through animation states, if we find a state with the state name
		//we specified in the parameters, set the speed. 
		foreach (AnimState a in states) 
		{
			if (a.name == stateName) {
				a.speed = speed;
			}
		}
	}
	
	//This basically checks if debugging is enabled; if it is, this
	//will print a statement out and spit it into the console.
	public void AnimDebug(string message) {
		if (debugMode) {
			Debug.Log(message);
		}
	}

}
