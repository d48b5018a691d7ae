//A simple character controller.

using UnityEngine;

public class JakesCharacterController : ExtendedBehaviour {
	
	public bool lockControls;
	public float moveSpeed = 7.0f;
	public float gravity = -20;
	public float jumpHeight = 10;

	Vector3 moveDirection = Vector3.zero;
	float velocity;
	
	float controlledUpdateTimer;
	
	CharacterController controller;
	AnimController animController;
	
	bool isGrounded;
	
	bool singleJump;
	bool doubleJump;

	void Start() {
		//Get controller.
		//Set timer for controlled updates.
		controlledUpdateTimer = Time.time;
		
		controller = gameObject.GetComponentInChildren<CharacterController>();
		animController = gameObject.GetComponent<AnimController>();
		// Checks only after GetComponentInChildren, so a controller on a child object is used
		// rather than adding a second one.
		if (!controller) {
			controller = gameObject.AddComponent<CharacterController>();
		}
		
	}

	void Update() {
		if (!lockControls) {
			Vector3 Dir = new Vector3(0, 0, 0);

			if (Input.GetKey(GlobalRegistry.StrafeLeft)) 
				Dir.x = -1;
			else if (Input.GetKey(GlobalRegistry.StrafeRight)) 
				Dir.x = 1;
			else
				Dir.x = 0;
			
			if (Input.GetKey(GlobalRegistry.Forward)) 
				Dir.z = 1;
			else if (Input.GetKey(GlobalRegistry.Backward)) 
				Dir.z = -1;
			else
				Dir.z = 0;
			
			moveDirection = Dir;
			// Turns the input into world space using the player's facing, which JakesSimpleCam
			// sets while a mouse button is held.
			moveDirection = transform.TransformDirection(moveDirection);
				
			
			float tmpY = moveDirection.y;
			// Horizontal speed is moveSpeed units per second. For example, 7 at 60 fps moves about
			// 0.117 units per frame.
			moveDirection *= Time.deltaTime;
			moveDirection *= moveSpeed;
			
			// velocity builds while airborne; ControlledUpdate clears it on the ground.
			velocity += gravity * Time.deltaTime;
				
			moveDirection.y = tmpY + velocity * Time.deltaTime;
			
			controller.Move(moveDirection);

			// controlledUpdateTimer is never reset, so after 0.01 s this runs every frame. Jump
			// input is handled only here, so the key is read within the same Update that
			// GetKeyDown covers.
			if (Time.time - controlledUpdateTimer > 0.01f)  {
				ControlledUpdate();
			}
		}
	}
	
	//Basically, animation should be controlled in a method like this.
	//But the character controller should run every frame.
	void ControlledUpdate() {
		
		//Set direction of player, if they have actually
		//moved there and it isnt just the demo folks.
			
			if (Input.GetKey(GlobalRegistry.Forward)) {
				animController.moveDirection = AnimController.eMoveDirection.FORWARD;
				animController.basePosture = AnimController.eBasePosture.MOVING;
			} else if (Input.GetKey(GlobalRegistry.Backward)) {
				animController.moveDirection = AnimController.eMoveDirection.BACKWARD;
				animController.basePosture = AnimController.eBasePosture.MOVING;
			}
			else {
				animController.basePosture = AnimController.eBasePosture.IDLE;
			}
		
			if (Input.GetKey(GlobalRegistry.StrafeRight)) {
				animController.basePosture = AnimController.eBasePosture.MOVING;
				animController.moveDirection = AnimController.eMoveDirection.RIGHT;
			} else if (Input.GetKey(GlobalRegistry.StrafeLeft)) {
				animController.basePosture = AnimController.eBasePosture.MOVING;
				animController.moveDirection = AnimController.eMoveDirection.LEFT;
			}

		//Falling from a height
		
		if (!controller.isGrounded) {
			animController.jumpState = AnimController.eJumpState.MIDAIR;
		}
		else {
			if (!isGrounded) {
				
				// Landing while moving skips the LANDING animation so the run is not interrupted.
				if (animController.basePosture != AnimController.eBasePosture.MOVING) {
					animController.jumpState = AnimController.eJumpState.LANDING;
				} else {
					animController.jumpState = AnimController.eJumpState.NONE;
				}
				
				singleJump = false;
				doubleJump = false;
			}
			
			isGrounded = true;
			velocity = 0;
		}
		
		//Jump
		
		if (Input.GetKeyDown(GlobalRegistry.Jump)) {
			
			//Animation

			//if we havent double jumped yet, run the normal jump animation
			if (!doubleJump) {
				
				velocity = jumpHeight;
				isGrounded = false;
				
			}
			//if we already did one jump, run the double jump animation.
			if (singleJump) {
				animController.jumpState = AnimController.eJumpState.DOUBLEJUMP;
				doubleJump = true;
			}
			
			//Jump
			if (!singleJump) {
				//Animation
				animController.jumpState = AnimController.eJumpState.TAKEOFF;
				singleJump = true;
			}
		}

	}
	
	public void AnimCallback(AnimationEvent animEvent) {
		Debug.Log("got anim callback");
	}
}
