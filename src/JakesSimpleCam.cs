using UnityEngine;

//A simple camera system that makes the camera smoothly trail the player's character
//with some input-controlled movement.

public class JakesSimpleCam : ExtendedBehaviour {
	
	public GameObject player;
	public Vector3 offset;
	
	Vector3 smoothPlayerPos;

	public float smoothingTime = 0.5f;
	float mouseSpeed = 0.1f;
	
	void Start() {
		
		//Initialise last position
		smoothPlayerPos = player.transform.position;
	}
	
	void Update() {
		
		//Every frame, iterate the camera to move a precentage towards
		//the player.
		smoothPlayerPos = Vector3.Lerp(smoothPlayerPos, player.transform.position, smoothingTime * Time.deltaTime);
		
		//Set camera position to this new position.
		transform.position = smoothPlayerPos;
		
		//Mouse rotation
		if (Input.GetKey (KeyCode.Mouse0) || Input.GetKey (KeyCode.Mouse1)) {
			float x = 1 * Input.GetAxis("Mouse X");
			float y = 1 * Input.GetAxis("Mouse Y");
					
			transform.eulerAngles += new Vector3(-y, x, 0) * mouseSpeed;
			
			Vector3 strafe = Camera.main.transform.TransformDirection(Vector3.forward);
			strafe.y = 0;
			player.transform.rotation = Quaternion.LookRotation(strafe);
		}
		
		//Store this as the last smoothed position.
		smoothPlayerPos = transform.position;
	}
}
