using UnityEngine;
using System.Collections;

/// <summary>
/// Third-person orbit camera: mouse yaw and pitch, pulled in along a ray so geometry never sits
/// between the player and the lens, plus an optional sideways shake.
/// </summary>
public class KZCamera : ExtendedBehaviour {

	public Transform player; //Assign the player's 3D model object
	//parameters
	float ShakeStart;
	float ShakeDuration;
	float ShakeFalloff;
	
	protected float smoothingTime = 0.5f;
	
	public Vector3 pivotOffset = new Vector3(1.3f, 0.4f, 0f);
	public Vector3 camOffset = new Vector3(0f, 0.7f, -2.4f);
	public Vector3 closeOffset = new Vector3(0.35f, 1.7f, 0f);
	
	public float maxVerticalAngle = 80f;
	public float minVerticalAngle = -80f;
	
	public float mouseSensitivity = 0.1f;
	
	float angleH = 0;
	float angleV = 0;
	Vector3 ShakeOffset = Vector3.zero;
	float ShakeMultiplier = 1;
	
	Transform cam;
	public bool LockCursor = true;

	LayerMask mask;
	float maxCamDist = 1f;
	
	// Use this for initialization
	void Start () {
		ObjectType = ObjectTypes.CAMERA;
		// Ray hits on these four layers are ignored; inverting the mask turns the list into an
		// exclusion, so every other layer can pull the camera in.
		mask =  1 << LayerMask.NameToLayer("NoProjectileCollision");
		mask |= 1 << LayerMask.NameToLayer("Ground");
		mask |= 1 << LayerMask.NameToLayer("Spawners");
		mask |= 1 << LayerMask.NameToLayer("DestructiblePieces");
		mask = ~mask;
	
		cam = CachedTransform;
		maxCamDist = 3f;
		Screen.lockCursor = true;
		Time.timeScale = 1f;
		
		angleH = player.localEulerAngles.y;
	}
	
	/// <summary>
	/// Starts true so an Escape press already held when the pause coroutine begins is not read as a
	/// fresh press.
	/// </summary>
	bool DownLastFrame = true;
	bool DownThisFrame = false;
	IEnumerator WaitForKeyPress()
	{
		DownLastFrame = true;
		while(MenuDisplay.CurrentMenu != "none")
		{
			DownThisFrame = Input.GetKey("escape");
			if(!DownLastFrame && DownThisFrame)
			{
				if(MenuDisplay.CurrentMenu == "pause")
				{
					// Both flags are cleared so this press is not read again; the end of the
					// coroutine arms them, so the next Escape in Update reopens the pause menu.
					DownLastFrame = DownThisFrame = false;
					MenuDisplay.pause.ResumeButtonClicked();
				} else if(MenuDisplay.CurrentMenu == "options")
				{
					MenuDisplay.options.BackButtonClicked();
				} else if(MenuDisplay.CurrentMenu == "audio")
				{
					MenuDisplay.audio.CancelButtonClicked();
				} else if(MenuDisplay.CurrentMenu == "controls")
				{
					MenuDisplay.controls.CancelButtonClicked();
				} else if(MenuDisplay.CurrentMenu == "video")
				{
					MenuDisplay.video.CancelButtonClicked();
				}
			}
			DownLastFrame = DownThisFrame;
				
			// Waits roughly one frame per loop; real time is needed because timeScale is set near
			// zero while paused.
			yield return new WaitForSeconds(0.000001f);
		}
		DownLastFrame = true;
		StopCoroutine("WaitForKeyPress");
		yield break;
	}
	
	
	// Update is called once per frame
	void Update () {

		if(Input.GetKeyDown(KeyCode.Mouse0) || Input.GetKeyDown(KeyCode.Mouse1) || Input.GetKeyDown(KeyCode.Mouse2))
		{
			if(MenuDisplay.CurrentMenu == "none")
			{
				if(!KZSpriteCamera.bShowContinueScreen)
				{
					Screen.lockCursor = true;
				}
			}
		}
		
		if(GlobalRegistry.FreezePlayerInput || KZSpriteCamera.bShowContinueScreen) {
			return;
		}
		
		
		if(Input.GetKeyDown("escape") && !Game.cinematicPlaying) {
			// The first Escape only arms the flags and relocks the cursor; the pause menu opens
			// only once one of them is already set.
			if(DownLastFrame || DownThisFrame)
			{
				Screen.lockCursor = false;
				if(MenuDisplay.CurrentMenu == "none")
				{
					// A tiny value, not zero, because LateUpdate returns early at timeScale 0 and
					// WaitForSeconds would stall.
					Time.timeScale = 0.0001f;
					Game.PauseGameplay(false, false, false);
					MenuDisplay.ShowMenu("pause");
					StartCoroutine("WaitForKeyPress");
				}
			} else {
				Screen.lockCursor = true;
				DownThisFrame = true;
			}
		}
	}
	
	void LateUpdate(){
		// Don't do anything if time is stopped
		if(Time.deltaTime == 0 || Time.timeScale == 0 || player == null) return;

		// Per-frame input is clamped to [-1, 1] before scaling, so yaw turns at most 270 degrees
		// per second.
		angleH += Mathf.Clamp(((GlobalRegistry.FreezePlayerInput)? 0f : Input.GetAxis("Mouse X")) * GlobalRegistry.MouseSensitivity * GlobalRegistry.GlobalMouseMultiplyer, -1, 1) * 270 * Time.deltaTime;
		angleV += Mathf.Clamp(((GlobalRegistry.FreezePlayerInput)? 0f : Input.GetAxis("Mouse Y"))  * GlobalRegistry.MouseSensitivity * GlobalRegistry.InvertMouse * GlobalRegistry.GlobalMouseMultiplyer, -1, 1) * 270 * Time.deltaTime;
		angleV = Mathf.Clamp(angleV, minVerticalAngle, maxVerticalAngle);

		Quaternion camYRotation = Quaternion.Euler(-angleV, angleH, 0);
		Quaternion aimRotation = Quaternion.Euler(0, angleH, 0);
		cam.rotation = camYRotation;
		
		// calculate camera cast pivot with the look direction.
		
		Vector3 pivotPos = player.position + aimRotation * pivotOffset + camYRotation * camOffset;
		Vector3 pivotCloseAimPos = player.position + aimRotation * closeOffset;
		
		// check distance from near plane to far plane on the current camera look direction...
		float distance = Vector3.Distance(pivotPos, pivotCloseAimPos);
		
		// Eases toward the full distance at about 5 per second, so after a wall moves away the
		// camera slides back out instead of snapping.
		maxCamDist = Mathf.Lerp(maxCamDist, distance, 5 * Time.deltaTime);
		
		// interpolate max distance...
		RaycastHit hit;
			
		// Unit vector from the close pivot toward the unblocked camera spot; a zero distance would
		// divide by zero.
		Vector3 unitDirec = (pivotPos - pivotCloseAimPos) / distance;
		
		const float extraBuff = 0.3f;
		// The ray reaches 0.3 beyond the camera and the hit distance is reduced by the same 0.3,
		// keeping the lens off the surface, but never past the close pivot.
		float maxDist = maxCamDist + extraBuff;
		
		// shoot the ray in the camera's look direction and fix the distance when it collides...
		if (Physics.Raycast(pivotCloseAimPos, unitDirec, out hit, maxDist, mask))
			maxCamDist = Mathf.Max(0f, hit.distance - extraBuff);
		
		cam.position = pivotCloseAimPos + unitDirec * maxCamDist;
		
		// Add camera shake, which is purely aesthetic  
		if(Time.time - ShakeStart < ShakeDuration)
		{
			// Flipping the sign each frame makes the offset alternate sides; the falloff factor
			// shrinks it, e.g. 0.9 leaves 0.81 after two frames.
			ShakeMultiplier = -ShakeMultiplier;
			ShakeOffset = ShakeOffset * ShakeFalloff;
				
		} else {
			ShakeOffset = Vector3.zero;	
		}
		
		cam.position = Vector3.Lerp(cam.position, cam.position + (ShakeOffset * ShakeMultiplier), Mathf.Min(1, Time.deltaTime * 10));
	}
	
	/// <summary>
	/// Strength adds to any shake still running; a falloff below 1 decays it, above 1 grows it
	/// until Duration ends.
	/// </summary>
	public void ShakeCamera(float Duration, float Strength, float FallOff)
	{
		ShakeOffset = ShakeOffset + (CachedTransform.right * Strength);
		ShakeStart = Time.time;
		ShakeDuration = Duration;
		ShakeFalloff = FallOff;
	}
	
	public void ForceRotationChange(float yVector)
	{
		angleH = yVector;
	}
}
