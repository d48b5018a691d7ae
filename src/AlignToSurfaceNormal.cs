/*
 * On Awake, casts up to five lines of length Range from the object's position, in the order down,
 * back, left, right and up, and stops at the first that hits a collider outside the object's own
 * layer. That hit sets the rotation so the object's up axis matches the surface normal. The object
 * is then parented to the hit collider so it moves with it. Start only sets ObjectType, and
 * OnDrawGizmos draws the downward cast in the editor.
 */
using UnityEngine;

public class AlignToSurfaceNormal : ExtendedBehaviour
{
    public float Range = 10;

    // Use this for initialization
    void Start()
    {
        ObjectType = ObjectTypes.ALIGN_TO_SURFACE_NORMAL;
    }

    void Awake()
    {
        // Get our layer
        int layerMask = gameObject.layer;

        // Invert the mask
        layerMask = ~(1 << layerMask);


        // Determine our position
        CachedTransform = gameObject.transform;
      
       // Perform our raycast
        RaycastHit hit;
        if (Physics.Linecast(CachedTransform.position, CachedTransform.position + ( -Vector3.up * Range), out hit, layerMask))
        {
            // FromToRotation gives only a tilt, so any yaw placed in the scene is replaced; a flat
            // floor normal gives the identity rotation.
            CachedTransform.rotation = Quaternion.FromToRotation(Vector3.up, hit.normal);
        }
        else if (Physics.Linecast(CachedTransform.position, CachedTransform.position + (-Vector3.forward * Range), out hit, layerMask))
        {
            CachedTransform.rotation = Quaternion.FromToRotation(Vector3.up, hit.normal);
           
        }
        else if (Physics.Linecast(CachedTransform.position, CachedTransform.position + (-Vector3.right * Range), out hit, layerMask))
        {
            CachedTransform.rotation = Quaternion.FromToRotation(Vector3.up, hit.normal);

        }
        else if (Physics.Linecast(CachedTransform.position, CachedTransform.position + (Vector3.right * Range), out hit, layerMask))
        {
            CachedTransform.rotation = Quaternion.FromToRotation(Vector3.up, hit.normal);

        }
        else if (Physics.Linecast(CachedTransform.position, CachedTransform.position + (Vector3.up * Range), out hit, layerMask))
        {
            CachedTransform.rotation = Quaternion.FromToRotation(Vector3.up, hit.normal);
        }

        if (hit.collider != null)
        {
            CachedTransform.parent = hit.collider.transform;
        }
    }


    void OnDrawGizmos()
    {
        // Gizmos can be drawn in the editor before Awake has set the cached transform, so it is
        // fetched here.
        if (CachedTransform == null)
        {
            CachedTransform = gameObject.transform;
        }
        
       
        Vector3 start = CachedTransform.position;
        Vector3 end = CachedTransform.position + (-Vector3.up * Range);
      
        Gizmos.DrawLine(start, end);

    }
}
