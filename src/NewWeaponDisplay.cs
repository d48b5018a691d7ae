/*
 * Shows a full-screen announcement for a newly picked-up weapon as a chain of stages driven by
 * static flags. Activate picks the weapon's name and picture rects, pauses gameplay and plays a
 * sound. Update then runs each stage whose flag is set: the background fades in, then the first
 * line, which starts the picture fade and the second line's grow-and-shrink. That in turn starts
 * the weapon name's, which starts a coroutine that waits for any key and calls Deactivate. Each
 * stage appends sprites to displayText, which is drawn over the dimmed background.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

//this class displays the HUD screen when the player picks up a new weapon
public class NewWeaponDisplay : ExtendedBehaviour
{
	public Material backgroundMaterial;
	public Material textMaterial;
	
	public AudioClip NewWeaponSound;
	
	/// <summary>
	/// These are static so the static Activate can set their rects. Awake builds them and saves
	/// this instance in ThisScript, so Activate needs Awake to have run.
	/// </summary>
	private static KZSprite firstLine;
	private static KZSprite secondLine;
	private static KZSprite weaponName;
	private static KZSprite continueText;
	private static KZSprite weaponPic;
		
	private KZSprite background;
		
	/// <summary>
	/// Start time of the running alpha fade; each stage resets it to Time.time when it hands over.
	/// </summary>
	private static float fadeStartTime;
		
	/// <summary>
	/// Screen width at the last draw; when it differs, the draw calls UpdateSpritePositions first.
	/// </summary>
	private float lastWidth;
	
	private static Weapon newWeapon;
	
	public enum Weapon { GAKBLASTER, SPLASHGLOVES, HEATRAY };
	
	public static bool newWeaponDisplayActive = false;
	
	/// <summary>
	/// Set by Activate and cleared by Deactivate; it blocks repeat activations and gates all
	/// drawing.
	/// </summary>
	private static bool activate = false;
	private static bool fade = false;
	/// <summary>
	/// Draw list, filled stage by stage in the order firstLine, secondLine, weaponPic, weaponName,
	/// and emptied by Deactivate.
	/// </summary>
	private static List<KZSprite> displayText = new List<KZSprite>();
	/// <summary>
	/// False while the sprite grows past its target, true while it shrinks back to it.
	/// </summary>
	private static bool displaySecondLine = false;
	private static bool displayWeaponName = false;
	/// <summary>
	/// Stage flags polled by Update; the picture fade can run at the same time as the line and name
	/// stages.
	/// </summary>
	private static bool firstLineFade = false;
	private static bool secondLineFade = false;
	private static bool weaponNameFade = false;
	private static bool weaponFade = false;

	private static Rect firstLine_TexturePos = new Rect(611, 365, 190, 21);
    private static Rect secondLine_TexturePos = new Rect(555, 388, 304, 49);

	/// <summary>
	/// Screen rects centre each piece horizontally. These initializers read Screen.width only once,
	/// so UpdateSpritePositions recomputes them. At width 1024, the first line's x is 512 - 95 =
	/// 417.
	/// </summary>
	private static Rect firstLine_ScreenPos = new Rect(Screen.width * 0.5f - 190 * 0.5f, 25, 190, 21);
    private static Rect secondLine_ScreenPos = new Rect(Screen.width * 0.5f - 304 * 0.5f, 75, 304, 49);
	/// <summary>
	/// The _iScreenPos rects are narrower, 1-pixel-high start rects that the grow animations expand
	/// from.
	/// </summary>
	private static Rect secondLine_iScreenPos = new Rect(Screen.width * 0.5f - 108 * 0.5f, 85, 108, 1);
    
        	
    private static Rect gakBlaster_TexturePos = new Rect(516, 444, 401, 38);
    private static Rect splashGloves_TexturePos = new Rect(572, 493, 296, 47);
    private static Rect heatRay_TexturePos = new Rect(616, 552, 229, 41);

	private static Rect gakBlaster_ScreenPos = new Rect(Screen.width * 0.5f - 401 * 0.5f, 340, 401, 38);
    private static Rect splashGloves_ScreenPos = new Rect(Screen.width * 0.5f - 296 * 0.5f, 340, 296, 47);
    private static Rect heatRay_ScreenPos = new Rect(Screen.width * 0.5f - 229 * 0.5f, 340, 229, 41);
	
	private static Rect gakBlaster_iScreenPos = new Rect(Screen.width * 0.5f - 249 * 0.5f, 356, 249, 1);
    private static Rect splashGloves_iScreenPos = new Rect(Screen.width * 0.5f - 108 * 0.5f, 356, 108, 1);
    private static Rect heatRay_iScreenPos = new Rect(Screen.width * 0.5f - 64 * 0.5f, 356, 64, 1);
	
    /// <summary>
    /// Target rect of the weapon name's animation; only its width is read, as the grow and shrink
    /// limit.
    /// </summary>
    private static Rect weapon_ScreenPos = new Rect(0, 0, 0, 0);

    private static Rect gakBlasterPic_TexturePos = new Rect(533, 759, 263, 244);
    private static Rect splashGlovesPic_TexturePos = new Rect(795, 771, 205, 219);
    private static Rect heatRayPic_TexturePos = new Rect(211, 780, 324, 207);

	private static Rect gakBlasterPic_ScreenPos = new Rect(Screen.width * 0.5f - 263 * 0.5f, 95, 263, 244);
    private static Rect splashGlovesPic_ScreenPos = new Rect(Screen.width * 0.5f - 205 * 0.5f, 105, 205, 219);
    private static Rect heatRayPic_ScreenPos = new Rect(Screen.width * 0.5f - 324 * 0.5f, 110, 324, 207);
	
	private static NewWeaponDisplay ThisScript;
	
	void Awake ()
	{
		// Covers the whole screen with alpha 0, so it stays invisible until FadeBackground raises
		// it.
		background = new KZSprite(backgroundMaterial,new Rect(0, 0, Screen.width, Screen.height), new Rect(0, 0, Screen.width, Screen.height));
        background.SetMaterialFloat("_alpha", 0);
			
		firstLine = new KZSprite(textMaterial, firstLine_ScreenPos, firstLine_TexturePos);
	    secondLine = new KZSprite(textMaterial, secondLine_iScreenPos, secondLine_TexturePos);
		// Their rects are set per weapon in Activate.
		weaponName = new KZSprite(textMaterial);
		weaponPic = new KZSprite(textMaterial);
		
	    ThisScript = this;
	}
	
	void Update()
	{
		if(fade)
		{
			FadeBackground();
		}
		
		
		if(firstLineFade)
		{
			FadeFirstLine();
		}
		
		if(secondLineFade)
		{
			FadeSecondLine();
		}
		
		if(weaponNameFade)
		{
			FadeWeaponName();
		}
		
		if(weaponFade)
		{
			FadeWeapon();
		}
  	}

	void RenderHUD()
	{
		if (activate)
		{
			if(Screen.width != lastWidth)
			{
				UpdateSpritePositions();
			}
			
			
			// The background is drawn in its own matrix block before the text, so the text lands
			// on top.
			KZSprite.LoadMatrix();
		
			background.UseMaterial();
			KZSprite.BeginQuad();
			background.Render();
			KZSprite.EndQuad();

        	KZSprite.RestoreMatrix();
		
	        KZSprite.LoadMatrix();
			
	        foreach(KZSprite sprite in displayText)
			{
				
				sprite.UseMaterial();
				KZSprite.BeginQuad();
				sprite.Render();
				KZSprite.EndQuad();
		
			}
        	KZSprite.RestoreMatrix();
			
			lastWidth = Screen.width;
		}
	}
	
	void OnPostRender()
	{
	    // Draws the same as RenderHUD, except that it draws nothing at the "veryhigh" video
	    // quality.
	    if (GlobalRegistry.VideoQuality == "veryhigh")
	    {
	        return;
	    }

		if (activate)
		{
			if(Screen.width != lastWidth)
			{
				UpdateSpritePositions();
			}
			
			
			KZSprite.LoadMatrix();
		
			background.UseMaterial();
			KZSprite.BeginQuad();
			background.Render();
			KZSprite.EndQuad();

        	KZSprite.RestoreMatrix();
		
	        KZSprite.LoadMatrix();
			
	        foreach(KZSprite sprite in displayText)
			{
				
				sprite.UseMaterial();
				KZSprite.BeginQuad();
				sprite.Render();
				KZSprite.EndQuad();
		
			}
        	KZSprite.RestoreMatrix();
			
			lastWidth = Screen.width;
		}
	}
	
	public static void Activate(Weapon weapon)
	{
		// Ignored while a display is running, so a second pickup can't restart the sequence.
		if(!activate)
		{
			
			switch(weapon)
			{
				case Weapon.GAKBLASTER:
				{
					weaponName.TexturePosition = gakBlaster_TexturePos;
					weaponName.ScreenPosition = gakBlaster_iScreenPos;
					
					// Keeps the name's final size as the limit for FadeWeaponName.
					weapon_ScreenPos = gakBlaster_ScreenPos;
					weaponPic.TexturePosition = gakBlasterPic_TexturePos;
					weaponPic.ScreenPosition = gakBlasterPic_ScreenPos;
					break;
				}
				case Weapon.HEATRAY:
				{
					weaponName.TexturePosition = heatRay_TexturePos;
					weaponName.ScreenPosition = heatRay_iScreenPos;
					
					weapon_ScreenPos = heatRay_ScreenPos;
					weaponPic.TexturePosition = heatRayPic_TexturePos;
					weaponPic.ScreenPosition = heatRayPic_ScreenPos;
					break;
				}
				case Weapon.SPLASHGLOVES:
				{
					weaponName.TexturePosition = splashGloves_TexturePos;
					weaponName.ScreenPosition = splashGloves_iScreenPos;
					
					weapon_ScreenPos = splashGloves_ScreenPos;
					weaponPic.TexturePosition = splashGlovesPic_TexturePos;
					weaponPic.ScreenPosition = splashGlovesPic_ScreenPos;
					break;
				}
			}	
			activate = true;
			// Starts the first stage, the background fade, timed from now.
			fadeStartTime = Time.time;
			fade = true;
			newWeaponDisplayActive = true;
			newWeapon = weapon;
			Game.PauseGameplay(false, false);
			
		    KZ_AudioManager.PlayVoiceOver(ThisScript.NewWeaponSound, 1, true, true);
		}
	}
	
	public static void Deactivate()
	{
		if(activate)
		{
			activate = false;
			newWeaponDisplayActive = false;
			displayText.Clear();
			displayWeaponName = false;
			displaySecondLine = false;
			Game.ResumeGameplay();
			UnityEngine.Screen.lockCursor = true;
		}
	}
	
	void FadeBackground()
	{
		// Mathf.Lerp clamps its t to 0..1, so alpha climbs from 0 to 0.5 over one second and then
		// equals 0.5 exactly, which the == test needs. At 0.4 s the alpha is 0.2.
		float newSize = Mathf.Lerp(0, 0.5f, Time.time - fadeStartTime);
		
		background.SetMaterialFloat("_alpha", newSize);
		if(newSize == 0.5f)
		{
			fade = false;
		    firstLineFade = true;
			// Hands over by showing the first line and restarting the clock for its fade.
			displayText.Add(firstLine);
			fadeStartTime = Time.time;
		}
	}
	
	void FadeFirstLine()
	{
   		float newSize = Mathf.Lerp(0, 0.5f, Time.time - fadeStartTime);
		
		firstLine.SetMaterialFloat("_alpha", newSize);
		if(newSize == 0.5f)
		{
			firstLineFade = false;
			secondLineFade = true;
			// The picture fade starts here and runs alongside the second line; both new sprites
			// join the draw list.
			weaponFade = true;
			displayText.Add(secondLine);
			displayText.Add(weaponPic);
			fadeStartTime = Time.time;
		}
	}
	
   void FadeSecondLine()
    {
		// Grows the line by a fixed step each frame until it overshoots its target by 10, then
		// shrinks it back. The x and y shifts are half the size changes, so the line stays
		// centred. Width 108 grows 140, 172 ... 332 (≥ 314), then shrinks 324, 316, 308, 300 (≤
		// 304), while height goes from 1 up to 57 and back to 49. Steps are per frame, so the
		// speed follows the frame rate.
		Rect lineScreenPos = secondLine.ScreenPosition;
		
   		if(!displaySecondLine)
   		{	
			secondLine.ScreenPosition = new Rect(lineScreenPos.xMin -  8 * 2, lineScreenPos.yMin -  4 * 1, lineScreenPos.width + 8 * 4, lineScreenPos.height + 4 * 2);
			if(secondLine.ScreenPosition.width >=  secondLine_ScreenPos.width + 10)
			{
				displaySecondLine = true;
			}
		}
		else
		{
			secondLine.ScreenPosition = new Rect(lineScreenPos.xMin +  4 * 1, lineScreenPos.yMin +  2 * 0.5f, lineScreenPos.width - 4 * 2, lineScreenPos.height - 2 * 1);
			if(secondLine.ScreenPosition.width <= secondLine_ScreenPos.width)
			{
				secondLineFade = false;
				// Hands over to the weapon name, which animates in the same way toward
				// weapon_ScreenPos.
				weaponNameFade = true;
				displayText.Add(weaponName);
				fadeStartTime = Time.time;
			}
		}
    }
	
    void FadeWeaponName()
    {
		Rect lineScreenPos = weaponName.ScreenPosition;
		
   		if(!displayWeaponName)
   		{
			weaponName.ScreenPosition = new Rect(lineScreenPos.xMin - 8 * 2, lineScreenPos.yMin - 4 * 1, lineScreenPos.width + 8 * 4, lineScreenPos.height + 4 * 2);
			if(weaponName.ScreenPosition.width >= weapon_ScreenPos.width + 10)
			{
				displayWeaponName = true;
			}
		}
		else
		{ 
			weaponName.ScreenPosition = new Rect(lineScreenPos.xMin + 4 * 1, lineScreenPos.yMin + 2 * 0.5f, lineScreenPos.width - 4 * 2, lineScreenPos.height - 2 * 1);
			if(weaponName.ScreenPosition.width <= weapon_ScreenPos.width)
			{
				weaponNameFade = false;
		     	// The name has settled, so the key wait takes over and ends the sequence.
		     	StartCoroutine(WaitForKeyPress());
				fadeStartTime = Time.time;
			}
		}
    }
	
	/// <summary>
	/// Changes alpha only; reaching 0.5 simply stops this stage.
	/// </summary>
	void FadeWeapon()
	{
		float newSize = Mathf.Lerp(0, 0.5f, Time.time - fadeStartTime);
		
		weaponPic.SetMaterialFloat("_alpha", newSize);
		if(newSize == 0.5f)
		{
			weaponFade = false;
		}
	}
	
	/// <summary>
	/// Recentres every sprite for the current Screen.width, including the static targets, because
	/// their initial values came from the width at class load.
	/// </summary>
	void UpdateSpritePositions()
	{
		background.ScreenPosition = new Rect(0, 0, Screen.width, Screen.height);
		
		firstLine.ScreenPosition = new Rect(Screen.width * 0.5f - 190 * 0.5f, 25, 190, 21);

		// Resets the second line to its collapsed size, which restarts its shape if the width
		// changes mid-animation; a settled line keeps its size and is only centred again.
		Rect line = secondLine.ScreenPosition;
		secondLine.ScreenPosition = new Rect(Screen.width * 0.5f - 108 * 0.5f, 75, 108, 1);
		if(!secondLineFade && displayText.Contains(secondLine))
			secondLine.ScreenPosition = new Rect(Screen.width * 0.5f - line.width * 0.5f, line.y, line.width, line.height);
		else
			displaySecondLine = false;
		
        
        gakBlaster_ScreenPos = new Rect(Screen.width * 0.5f - 401 * 0.5f, 340, 401, 38);
        splashGloves_ScreenPos = new Rect(Screen.width * 0.5f - 296 * 0.5f, 340, 296, 47);
        heatRay_ScreenPos = new Rect(Screen.width * 0.5f - 229 * 0.5f, 340, 229, 41);
		
		gakBlaster_iScreenPos = new Rect(Screen.width * 0.5f - 249 * 0.5f, 356, 249, 1);
        splashGloves_iScreenPos = new Rect(Screen.width * 0.5f - 108 * 0.5f, 356, 108, 1);
        heatRay_iScreenPos = new Rect(Screen.width * 0.5f - 64 * 0.5f, 356, 64, 1);

		gakBlasterPic_ScreenPos = new Rect(Screen.width * 0.5f - 263 * 0.5f, 95, 263, 244);
        splashGlovesPic_ScreenPos = new Rect(Screen.width * 0.5f - 205 * 0.5f, 105, 205, 219);
        heatRayPic_ScreenPos = new Rect(Screen.width * 0.5f - 324 * 0.5f, 110, 324, 207);
		
		// Kept before the switch overwrites it, so a settled name can be restored at its own size.
		Rect name = weaponName.ScreenPosition;
		switch(newWeapon)
		{
			case Weapon.GAKBLASTER:
			{
				weaponName.ScreenPosition = gakBlaster_iScreenPos;
				weaponPic.ScreenPosition = gakBlasterPic_ScreenPos;
				break;
			}
			case Weapon.HEATRAY:
			{
				weaponName.ScreenPosition = heatRay_iScreenPos;
				weaponPic.ScreenPosition = heatRayPic_ScreenPos;
				break;
			}
			case Weapon.SPLASHGLOVES:
			{
				weaponName.ScreenPosition = splashGloves_iScreenPos;
				weaponPic.ScreenPosition = splashGlovesPic_ScreenPos;
				break;
			}
		}
		// The name restarts from its start rect in the same way, and once settled is only centred
		// again.
		if(!weaponNameFade && displayText.Contains(weaponName))
			weaponName.ScreenPosition = new Rect(Screen.width * 0.5f - name.width * 0.5f, name.y, name.width, name.height);
		else
			displayWeaponName = false;
	}

	
	enum ButtonState
	{
		Normal,
		Hover,
		Click
	}
	
	IEnumerator WaitForKeyPress()
	{
   		// The one-second wait keeps a key already held when the name settles from dismissing the
   		// screen at once.
   		yield return new WaitForSeconds(1);
		while(activate)
		{
   			// Deactivate clears activate, which ends this loop.
   			if (Input.anyKey)
       		{
           		StopCoroutine("WaitForKeyPress");
           		Deactivate();
	     	}
		 	// The tiny wait resumes the loop about once per frame.
		 	yield return new WaitForSeconds(0.000001f);
		}
	}
}
