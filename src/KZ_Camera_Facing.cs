using UnityEngine;

// This class and I quote, "Bill-boards" an object towards the camera
public class KZ_Camera_Facing : ExtendedBehaviour {
	/// <summary>
	/// Points the object's forward axis at the main camera, with world up kept upright.
	/// </summary>
	private void Update(){
		// get direction from here to camera
		Vector3 wDir = Camera.mainCamera.transform.position - transform.position;
		
		// make Z-user to get straight rotations
		Quaternion newRotation = Quaternion.LookRotation(wDir, Vector3.up);
		
		// assign new rotation
		transform.rotation = newRotation;
	}
}
