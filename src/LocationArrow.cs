/*
 * Keeps one arrow object, created from Arrow on the first Show, floating yOffset units above this
 * object's parent while shown. Hide deactivates it without destroying it, and disabling this
 * component destroys it.
 */
using UnityEngine;

public class LocationArrow : ExtendedBehaviour
{
	public float yOffset;
	public GameObject Arrow;
	GameObject arrowInstance;
	bool displayArrow = false;

    void Update () 
    {
		if(displayArrow)
		{
			// Moved every frame so the arrow follows the parent as it moves.
			arrowInstance.transform.position = CachedTransform.parent.gameObject.transform.position + new Vector3(0, yOffset, 0); 
		}
    }

	void OnDisable()
	{
		Destroy(arrowInstance);
	}

	public void Show()
    {
        if (!displayArrow)
        {
            if (arrowInstance == null)
            {
				Vector3 desiredArrowPosition = transform.parent.gameObject.transform.position + new Vector3(0, yOffset, 0);
				arrowInstance = Instantiate(Arrow, desiredArrowPosition, Quaternion.identity) as GameObject;
            }
            arrowInstance.active = true;
            displayArrow = true;
        }
    }
    public void Hide()
    {
        if(displayArrow)
        {
            arrowInstance.active = false;
            displayArrow = false;
        }
    }
}
