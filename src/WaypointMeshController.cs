/*
 * Runs in the editor too. When DebugMode changes, it shows or hides every child object that
 * carries a MeshRenderer. Comparing with LastDebugMode makes DebugOn or DebugOff run once per
 * change, not every frame.
 */
using UnityEngine;

[ExecuteInEditMode]
public class WaypointMeshController : ExtendedBehaviour
{
    public bool DebugMode;
    private bool LastDebugMode;
    
    void Start()
    {
        // Overrides the inspector value, so the debug state starts on each time Start runs.
        DebugMode = true;
        LastDebugMode = DebugMode;
        ObjectType = ObjectTypes.WAYPOINT_MESH_CONTROLLER;
    }
	// Update is called once per frame
	void Update ()
    {
        if (DebugMode != LastDebugMode)
        {
            if (DebugMode)
            {
                DebugOn();

            }
            else
            {
                DebugOff();
            }
        }

        LastDebugMode = DebugMode;
	}

    public void DebugOn()
    {
        // Passing true includes inactive children, which is needed to find the meshes DebugOff
        // hid.
        foreach(MeshRenderer meshRenderer in gameObject.GetComponentsInChildren<MeshRenderer>(true))
        {
            // Skips the controller's own object, so it never deactivates itself.
            if (meshRenderer.gameObject != gameObject)
            {
                meshRenderer.gameObject.active = true;
            }
        }
    }

    public void DebugOff()
    {
        foreach (MeshRenderer meshRenderer in gameObject.GetComponentsInChildren<MeshRenderer>())
        {
            if (meshRenderer.gameObject != gameObject)
            {
                meshRenderer.gameObject.active = false;
            }
        }
    }
}
