/*
 * Streams a named level in the background, updating the shared progress value and the overlay
 * loading bar every half second. The level is loaded once it can be loaded and its owner has set
 * canLoad.
 */
using UnityEngine;
using System.Collections;

public class LoadLevelInBackground : MonoBehaviour
{
	public string level;
    public bool canLoad = false;

	public static float progress = 0;
    public static float loadedProgress
    {
        get { return progress; }
        set { progress = value; }
    }

    public IEnumerator Init()
    {
        while (!Application.CanStreamedLevelBeLoaded(level) || !canLoad)
        {
            loadedProgress = Application.GetStreamProgressForLevel(level);
            // Progress is clamped to 1, so the bar width and any check for exactly 1 never see a
            // larger value.
            if (loadedProgress > 1.0f)
            {
                loadedProgress = 1.0f;
            }

            if (KZSpriteCollection.OverlayLoadingBar != null && loadedProgress != 1.0f)
            {
                KZSpriteCollection.OverlayLoadingBar.ScreenPosition = new Rect(16, Screen.height - 10, (Screen.width - 32) * loadedProgress, 4);
            }
            yield return new WaitForSeconds(0.5f);
        }

		Application.LoadLevel(level);
	}

    private void OnGUI()
    {
        KZSprite.LoadMatrix();
        KZSpriteCollection.RenderSprites();
        KZSprite.RestoreMatrix();
    }
}
