using UnityEngine;

//Extended Behaviour has extended functionality like CachedTransform
internal class Parent_Transform_Only : ExtendedBehaviour
{
	public GameObject Owner;
	public Vector3 Offset = Vector3.zero;
	
	/// <summary>
	/// Stores the object to follow; Update copies its position plus Offset each frame while it is
	/// set.
	/// </summary>
	private void SetOwner (GameObject o) {
	 
		Owner = o;
	}
	
	// Update is called once per frame
	private void Update () {
		
		// A destroyed owner compares equal to null, so following simply stops instead of throwing.
		if (Owner != null)
			CachedTransform.position = Owner.transform.position + Offset;
	}
}
