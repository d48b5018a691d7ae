/*
 * Each frame, places the object above its parent by twice the height of the parent collider's
 * bounds center, and faces it straight down.
 */
using UnityEngine;

public class BlobShadowController : ExtendedBehaviour
{
    private Vector3 CachedOffset = new Vector3();
	// Update is called once per frame
	void Update ()
    {
        // The zero vector marks "not yet computed". For example, a bounds center at y 1 gives an
        // offset of (0, 2, 0).
        if (CachedOffset == Vector3.zero)
        {
            CachedOffset = Vector3.up * CachedTransform.parent.collider.bounds.center.y * 2;
        }
        CachedTransform.position = CachedTransform.parent.position + (CachedOffset);
        CachedTransform.rotation = Quaternion.LookRotation(-Vector3.up, CachedTransform.parent.forward);
	}
}
