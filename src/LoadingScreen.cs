/*
 * Shows a loading overlay made of a background, a spinning gear and a progress bar, all cut from
 * one material and handed to the shared sprite collection. The sprites are drawn after the camera
 * renders. Callers add the component, set its fields, then call Init. Update animates the gear and
 * sizes the bar from the background loader's progress. Once isLoading is cleared, StartDestroy
 * waits postLoadWait seconds, removes the overlays and destroys the component.
 */
using UnityEngine;
using System.Collections;

public class LoadingScreen : ExtendedBehaviour
{
	public bool isLoading = true;
	public float postLoadWait;
	public bool fromCutscene;
	public bool showControls;
	
	private Material m;
	private KZSprite bg;
	private KZSprite gear;
	private KZSprite loadingbar;
	
	private float gearSpeed = 0.05f, gearSize = 71f, numFrames = 2;
	private float gearTime, gearPosY;

	public void Init()
	{
        Screen.lockCursor = false;
		m = Resources.Load("Materials/LoadingBackground") as Material;

        // Only a loading screen that does not come from a cutscene pauses gameplay itself and
        // takes its background from the region at y 800. With showControls set, the region at y 0
        // replaces either choice.
        if (!fromCutscene)
        {
            Game.PauseGameplay(true, true);
            bg = new KZSprite(m, new Rect(0, 0, 800, 400), new Rect(0, 800, 800, 400));
        }
        else
        {
            bg = new KZSprite(m, new Rect(0, 0, 800, 400), new Rect(0, 0, 800, 400));
        }

		if(showControls)
		{
            bg = new KZSprite(m, new Rect(0, 0, 800, 400), new Rect(0, 0, 800, 400));
		}

        gear = new KZSprite(m, new Rect(Screen.width - gearSize - 20, 20, gearSize, gearSize), new Rect(803, 0, gearSize, gearSize));
        loadingbar = new KZSprite(m, new Rect(16, Screen.height - 10, (Screen.width - 16) * LoadLevelInBackground.loadedProgress, 4), new Rect(5, 1020, 5, 1024));

        KZSpriteCollection.OverlayBackground = bg;
        KZSpriteCollection.OverlayGears = gear;
        KZSpriteCollection.OverlayLoadingBar = loadingbar;

        gearTime = Time.time;

        Game.loadingScreenActive = true;
	}

    private void Update()
    {
        #region Updating gears animation
        // Every gearSpeed seconds the texture window moves by one gear height. With size 71 and
        // numFrames 2, gearPosY runs 0, 71, 142; the next step gives 213, which is above 142, so
        // it wraps to 0.
        if (Time.time - gearTime > gearSpeed)
        {
            gearPosY += gearSize;
            if (gearPosY > gearSize * numFrames)
            {
                gearPosY = 0;
            }
            gear.TexturePosition = new Rect(803, gearPosY, gearSize, gearSize);
            gearTime = Time.time;
        }
        #endregion

        loadingbar.ScreenPosition = new Rect(16, Screen.height - 10, (Screen.width - 32) * LoadLevelInBackground.loadedProgress, 4);
        if (!isLoading && !startedFinish)
        {
            startedFinish = true;
            StartCoroutine("StartDestroy");
        }
    }

    private bool startedFinish = false;
	IEnumerator StartDestroy()
	{
		
		yield return new WaitForSeconds(postLoadWait);

		if(!fromCutscene)
		{
			Game.ResumeGameplay();
		}

        KZSpriteCollection.OverlayBackground = null;
        KZSpriteCollection.OverlayGears = null;

        // Below 95% progress the bar stays in the collection, so a running background loader can
        // keep resizing it.
        if (LoadLevelInBackground.loadedProgress >= 0.95f)
        {
            KZSpriteCollection.OverlayLoadingBar = null;
        }

		Game.loadingScreenActive = false;

        Destroy(this);
	}

    void RenderHUD()
    {
        KZSprite.LoadMatrix();
        KZSpriteCollection.RenderSprites();
        KZSprite.RestoreMatrix();
    }

    /// <summary>
    /// Sprites are drawn here unless a BloomAndFlares component on this object is enabled.
    /// </summary>
    private void OnPostRender()
    {
        if (CachedGameObject.GetComponent<BloomAndFlares>() != null)
        {
            if(!CachedGameObject.GetComponent<BloomAndFlares>().enabled)
            {
                KZSprite.LoadMatrix();
                KZSpriteCollection.RenderSprites();
                KZSprite.RestoreMatrix();
            }
        }
        else
        {
            KZSprite.LoadMatrix();
            KZSpriteCollection.RenderSprites();
            KZSprite.RestoreMatrix();
        }
    }
}
