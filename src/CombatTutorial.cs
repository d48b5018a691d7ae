/*
 * Runs a timed four-screen combat tutorial from sprites that are all cut from one shared material.
 * Initialize builds every sprite, shows the first screen and starts a screen timer. The caller
 * then polls Display, which acts only when one of two flags set by the coroutines is true. When
 * ChangeScreen sets changeScreen, Display swaps the current screen's sprites for the next
 * screen's, starts that screen's timer and advances currentScreen. When CycleImage sets
 * changeImage, Display steps the current screen's animation by one frame.
 */
using System.Collections;
using UnityEngine;

public class CombatTutorial : ExtendedBehaviour
{
	/// <summary>
	/// Initialize enters GETWEAPON; the screens then follow as LEFTCLICK, RIGHTCLICK and
	/// WEAPONSCROLL.
	/// </summary>
	public enum DisplayScreen { GETWEAPON, RIGHTCLICK, LEFTCLICK, WEAPONSCROLL }
	
    /// <summary>
    /// The three mouse sprites share one screen rect and one starting frame, and only one of them
    /// is ever in the collection at a time; numKey is shown beside weaponScroll on the last screen.
    /// </summary>
    KZSprite lMouseClick;
    KZSprite rMouseClick;
    KZSprite weaponScroll;
    KZSprite numKey;
	
	/// <summary>
	/// Texture rects are Rect(x, y, width, height) regions of the material; each mouse sprite
	/// starts on mouseBlank_Texture and goes back to it after its highlighted frame.
	/// </summary>
	Rect mouseBlank_Texture 		= new Rect(335, 356,  93, 117);
    /// <summary>
    /// The highlighted frames are 120 by 145, so they differ in size from the 93 by 117 blank frame
    /// and from mouse_ScreenPos, which is never changed.
    /// </summary>
    Rect lMouseClick_Texture 		= new Rect(205, 592, 120, 145);
    Rect rMouseClick_Texture 		= new Rect(205, 738, 120, 145);
    Rect weaponScroll_Texture 		= new Rect(402, 775, 120, 145);
	
	Rect mouse_ScreenPos			= new Rect(510, 125,  93, 117);
	
    KZSprite fightBackDesc;
    KZSprite lMouseClickDesc;
    KZSprite rMouseClickDesc;
    KZSprite weaponScrollDesc;
    KZSprite numKeyDesc;

    Rect lMouseClickDesc_Texture 	= new Rect(0, 307, 205, 110);
    Rect rMouseClickDesc_Texture 	= new Rect(0, 196, 204, 113);
    Rect weaponScrollDesc_Texture 	= new Rect(204, 91, 212, 113);

    Rect lMouseClickDesc_ScreenPos 	= new Rect(370, 15, 205, 110);
    Rect rMouseClickDesc_ScreenPos 	= new Rect(410, 15, 204, 113);
    Rect weaponScrollDesc_ScreenPos = new Rect(530, 15, 212, 113);

    Rect fightBackDesc_Texture 		= new Rect(228, 7, 251, 87);
    Rect fightBackDesc_ScreenPos 	= new Rect(450, 230, 251, 87);

    Rect numKeyBlank_Texture 		= new Rect(180, 428, 140, 57);

    Rect numKeyOne_Texture 			= new Rect(328, 518, 184, 59);
    Rect numKeyTwo_Texture 			= new Rect(328, 581, 184, 59);
    Rect numKeyThree_Texture 		= new Rect(328, 647, 184, 59);
    Rect numKeyFour_Texture 		= new Rect(328, 712, 184, 59);

    Rect numKey_ScreenPos 			= new Rect(280,  80, 140, 57);

    Rect numKeyDesc_Texture 		= new Rect( 11, 264, 197, 107);
    Rect numKeyDesc_ScreenPos 		= new Rect(355,  25, 197, 107);
	
    /// <summary>
    /// currentImage counts animation frames within one screen and is reset to 0 on each screen
    /// change; the coroutines set the two flags, and Display clears them when it moves to a new
    /// screen or steps a frame.
    /// </summary>
    DisplayScreen currentScreen;
	
    bool changeScreen;
	bool changeImage;
    int currentImage;

    public void Initialize(Material mat)
    {
		lMouseClick		 = new KZSprite(mat, mouse_ScreenPos, mouseBlank_Texture);
        rMouseClick 	 = new KZSprite(mat, mouse_ScreenPos, mouseBlank_Texture);
        weaponScroll 	 = new KZSprite(mat, mouse_ScreenPos, mouseBlank_Texture);
        numKey 			 = new KZSprite(mat, numKey_ScreenPos, numKeyBlank_Texture);

        fightBackDesc 	 = new KZSprite(mat, fightBackDesc_ScreenPos, fightBackDesc_Texture);
        lMouseClickDesc	 = new KZSprite(mat, lMouseClickDesc_ScreenPos, lMouseClickDesc_Texture);
        rMouseClickDesc  = new KZSprite(mat, rMouseClickDesc_ScreenPos, rMouseClickDesc_Texture);
        weaponScrollDesc = new KZSprite(mat, weaponScrollDesc_ScreenPos, weaponScrollDesc_Texture);
        numKeyDesc 		 = new KZSprite(mat, numKeyDesc_ScreenPos, numKeyDesc_Texture);

        // The first screen shows the fight-back text for 3 seconds.
        currentScreen = DisplayScreen.GETWEAPON;

        KZSpriteCollection.AddSprite(fightBackDesc);

        // GETWEAPON reads only changeScreen, so this flag waits until Display first reaches the
        // LEFTCLICK branch.
        changeImage = true;
        StartCoroutine(ChangeScreen(3f));
    }

    /// <summary>
    /// Each call makes at most one change, either a screen swap or a frame step, and returns true
    /// only from the WEAPONSCROLL branch after its timer fires.
    /// </summary>
    public bool Display()
    {
        bool result = false;

        switch (currentScreen)
        {
            case DisplayScreen.GETWEAPON:
                if (changeScreen)
                {
                    KZSpriteCollection.RemoveSprite(fightBackDesc);
                    // changeScreen is cleared before the next timer starts so that the next call
                    // waits for the new timer and does not advance a second screen at once.
                    currentImage = 0;
                    changeScreen = false;

                    KZSpriteCollection.AddSprite(lMouseClick);
                    KZSpriteCollection.AddSprite(lMouseClickDesc);

                    // The left-click screen lasts 3 seconds; its frames come at 0 and 1.5 seconds,
                    // so both are shown before it ends.
                    StartCoroutine(ChangeScreen(3f));
                    
                    currentScreen = DisplayScreen.LEFTCLICK;
                    changeImage = true;
                }
                break;

            // Frame 0 shows the click image, starts a 1.5-second CycleImage and leaves
            // currentImage at 1. When that timer fires, frame 1 restores the blank image and
            // starts no further timer, because 1 is not below 1.
            case DisplayScreen.LEFTCLICK:
                if (changeScreen)
                {
                    KZSpriteCollection.RemoveSprite(lMouseClick);
                    KZSpriteCollection.RemoveSprite(lMouseClickDesc);
                    currentImage = 0;
                    changeScreen = false;

                    KZSpriteCollection.AddSprite(rMouseClick);
                    KZSpriteCollection.AddSprite(rMouseClickDesc);

                    // At 5 seconds, the blank frame stays up for the last 3.5 seconds after the
                    // 1.5-second step.
                    StartCoroutine(ChangeScreen(5f));

                    currentScreen = DisplayScreen.RIGHTCLICK;
                    changeImage = true;
                }
                else if (changeImage)
                {
                    // Each step starts the next timer until the last frame is reached.
                    if (currentImage == 0)
                    {
                        lMouseClick.TexturePosition = lMouseClick_Texture;
                    }
                    else if (currentImage == 1)
                    {
                        lMouseClick.TexturePosition = mouseBlank_Texture;
                    }

                    if (currentImage < 1)
                    {
                        StartCoroutine(CycleImage(1.5f));
                        currentImage++;
                    }

                    changeImage = false;
                }
                break;

            case DisplayScreen.RIGHTCLICK:
                if (changeScreen)
                {
                    KZSpriteCollection.RemoveSprite(rMouseClick);
                    KZSpriteCollection.RemoveSprite(rMouseClickDesc);
                    currentImage = 0;
                    changeScreen = false;
					
                    KZSpriteCollection.AddSprite(weaponScroll);
                    KZSpriteCollection.AddSprite(weaponScrollDesc);
                    KZSpriteCollection.AddSprite(numKey);
                    KZSpriteCollection.AddSprite(numKeyDesc);

                    // This 5-second timer covers the four number-key frames, which fall at 0, 1, 2
                    // and 3 seconds.
                    StartCoroutine(ChangeScreen(5f));

                    currentScreen = DisplayScreen.WEAPONSCROLL;
                    changeImage = true;
                }
				else if (changeImage)
                {
                    if (currentImage == 0)
                    {
                        rMouseClick.TexturePosition = rMouseClick_Texture;
                    }
                    else if (currentImage == 1)
                    {
                        rMouseClick.TexturePosition = mouseBlank_Texture;
                    }

                    if (currentImage < 1)
                    {
                        StartCoroutine(CycleImage(1.5f));
                        currentImage++;
                    }

                    changeImage = false;
                }
                break;

            case DisplayScreen.WEAPONSCROLL:
                // This branch neither clears changeScreen nor advances currentScreen, so every
                // later call lands here again and returns true.
                if (changeScreen)
                {
                    KZSpriteCollection.RemoveSprite(numKey);
                    KZSpriteCollection.RemoveSprite(numKeyDesc);
                    KZSpriteCollection.RemoveSprite(weaponScroll);
                    KZSpriteCollection.RemoveSprite(weaponScrollDesc);
					
                    Debug.Log("Tutorial Completed!");
                    result = true;
                }
                else if (changeImage)
                {
                    // Frame 0 shows key one and the scroll image, frame 1 shows key two, frame 2
                    // shows key three and puts the blank mouse back, and frame 3 shows key four.
                    // Frames 0 to 2 each start a 1-second timer, and frame 3 starts none.
                    if (currentImage == 0)
                    {
                        numKey.TexturePosition 		= numKeyOne_Texture;
                        weaponScroll.TexturePosition = weaponScroll_Texture;
                    }
                    else if (currentImage == 1)
                    {
                        numKey.TexturePosition = numKeyTwo_Texture;
                    }
					
                    else if (currentImage == 2)
                    {
                        numKey.TexturePosition = numKeyThree_Texture;
						weaponScroll.TexturePosition = mouseBlank_Texture;
                    }
                    else if (currentImage == 3)
                    {
                        numKey.TexturePosition = numKeyFour_Texture;
                    }

                    if (currentImage < 3)
                    {
                        StartCoroutine(CycleImage(1f));
                        currentImage++;
                    }

                    changeImage = false;
                }
                break;

            default:
                // This runs only for a currentScreen value outside the named states; it returns to
                // the first screen without touching any sprites.
                currentScreen = DisplayScreen.GETWEAPON;
                break;
        }

        return result;
    }

    /// <summary>
    /// WaitForSeconds delays this by waitTime seconds; the flag is only set here, and Display
    /// decides when to clear it.
    /// </summary>
    IEnumerator ChangeScreen(float waitTime)
    {
        yield return new WaitForSeconds(waitTime);
	
        changeScreen = true;
    }
	
	IEnumerator CycleImage(float waitTime)
    {
        yield return new WaitForSeconds(waitTime);
        Debug.Log("Cycle!");
        changeImage = true;
    }
}
