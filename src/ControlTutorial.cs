/*
 * Runs a timed three-screen controls tutorial that shows the movement keys, then the jump key,
 * then the mouse. Initialize shows the movement-key sprites and starts a 3-second screen timer.
 * Each Display call then acts on the flags set by the ChangeScreen and CycleImage coroutines,
 * either swapping to the next screen's sprites and starting its timer, or stepping the current key
 * animation. Display returns true once the mouse screen's timer fires.
 */
using System.Collections;
using UnityEngine;

public class ControlTutorial : ExtendedBehaviour
{
	public enum DisplayScreen { MOVEKEYS, JUMPKEYS, MOVEMOUSE }
	
    KZSprite moveKeys;
    KZSprite jumpKeys;
    KZSprite moveMouse;
	
	/// <summary>
	/// blankKeys_Texture is only the starting frame, because the first Display call replaces it
	/// with the W frame; the four letter frames are 145 by 94, while the screen rect is 117 by 85.
	/// </summary>
	Rect blankKeys_Texture 	= new Rect(39, 383, 117, 85);
    Rect wKey_Texture 		= new Rect(312, 925, 145, 94);
    Rect aKey_Texture 		= new Rect(147, 925, 145, 94);
    Rect sKey_Texture 		= new Rect(8, 861, 145, 94);
    Rect dKey_Texture 		= new Rect(8, 766, 145, 94);
    
	Rect moveKeys_ScreenPos	= new Rect(125, 150, 117, 85);
	
    KZSprite moveKeysDesc;
    KZSprite jumpKeysDesc;
    KZSprite moveMouseDesc;

    Rect moveKeysDesc_Texture 		= new Rect( 20, 99, 176, 136);
    Rect moveKeysDesc_ScreenPos 	= new Rect( 20, 170, 176, 136);

    /// <summary>
    /// The jump sprite starts on spaceUp_Texture, switches to the 200 by 66 spaceDown_Texture on
    /// the first frame step, and goes back up 1.5 seconds later.
    /// </summary>
    Rect spaceUp_Texture 		= new Rect(175, 367, 144, 58);
    Rect spaceDown_Texture 		= new Rect(  0, 602, 200, 66);
    
	Rect jumpKeys_ScreenPos 	= new Rect(395, 340, 144, 58);

    Rect jumpKeysDesc_Texture 		= new Rect(232, 116, 202, 87);
    Rect jumpKeysDesc_ScreenPos 	= new Rect(225, 305, 202, 87);

    /// <summary>
    /// This is the same region as the blank mouse frame in CombatTutorial; moveMouse never changes
    /// its frame.
    /// </summary>
    Rect mouse_Texture 		= new Rect(335, 356, 93, 117);
	
	Rect mouseMove_ScreenPos = new Rect(600, 170, 93, 117);
	
    Rect mouseMoveDesc_Texture 		= new Rect(228, 220, 183, 127);
    Rect mouseMoveDesc_ScreenPos 	= new Rect(630, 100, 183, 127);

    DisplayScreen currentScreen;
	
    bool changeScreen;
	bool changeImage;
    int currentImage;
	
    public void Initialize(Material mat)
    {
        moveKeys 		= new KZSprite(mat, moveKeys_ScreenPos, blankKeys_Texture);
        jumpKeys 		= new KZSprite(mat, jumpKeys_ScreenPos, spaceUp_Texture);
        moveMouse 		= new KZSprite(mat, mouseMove_ScreenPos, mouse_Texture);

        moveKeysDesc 	= new KZSprite(mat, moveKeysDesc_ScreenPos, moveKeysDesc_Texture);
        jumpKeysDesc 	= new KZSprite(mat, jumpKeysDesc_ScreenPos, jumpKeysDesc_Texture);
        moveMouseDesc 	= new KZSprite(mat, mouseMoveDesc_ScreenPos, mouseMoveDesc_Texture);
		
		currentScreen = DisplayScreen.MOVEKEYS;
        // With currentImage at 0 and changeImage true, the first Display call shows the W frame.
        currentImage = 0;

        KZSpriteCollection.AddSprite(moveKeys);
        KZSpriteCollection.AddSprite(moveKeysDesc);
		
        changeImage = true;
        StartCoroutine(ChangeScreen(3f));
    }

    public bool Display()
    {
        bool result = false;

        switch (currentScreen)
        {
            // W, A, S and D are scheduled one second apart, with only frames 0 to 2 starting a
            // timer. changeScreen is tested before changeImage, so once the screen timer has
            // fired, any pending frame step is skipped.
            case DisplayScreen.MOVEKEYS:
                if (changeScreen)
                {
                    KZSpriteCollection.RemoveSprite(moveKeys);
                    KZSpriteCollection.RemoveSprite(moveKeysDesc);
                    currentImage = 0;
                    changeScreen = false;
					
                    KZSpriteCollection.AddSprite(jumpKeys);
					KZSpriteCollection.AddSprite(jumpKeysDesc);
					
                    // The jump screen also lasts 3 seconds, with the space key pressed at its
                    // first frame and released 1.5 seconds later.
                    StartCoroutine(ChangeScreen(3f));
                    currentScreen = DisplayScreen.JUMPKEYS;
                    changeImage = true;
                }
                else if (changeImage)
                {
                    if (currentImage == 0)
                    {
                        moveKeys.TexturePosition = wKey_Texture;
                    }
                    else if (currentImage == 1)
                    {
                        moveKeys.TexturePosition = aKey_Texture;
                    }
                    else if (currentImage == 2)
                    {
                        moveKeys.TexturePosition = sKey_Texture;
                    }
                    else if (currentImage == 3)
                    {
                        moveKeys.TexturePosition = dKey_Texture;
                    }

                    if (currentImage < 3)
                    {
                        StartCoroutine(CycleImage(1f));
                        currentImage++;
                    }
					
					changeImage = false;
                }
                break;

            case DisplayScreen.JUMPKEYS:
                if (changeScreen)
                {
                    KZSpriteCollection.RemoveSprite(jumpKeys);
                    KZSpriteCollection.RemoveSprite(jumpKeysDesc);
                    currentImage = 0;
                    changeScreen = false;

                    KZSpriteCollection.AddSprite(moveMouse);
                    KZSpriteCollection.AddSprite(moveMouseDesc);

                    StartCoroutine(ChangeScreen(3f));
                    // changeImage is not set here, and the MOVEMOUSE branch never reads it, so the
                    // mouse screen has no animation.
                    currentScreen = DisplayScreen.MOVEMOUSE;
                }
                else if (changeImage)
                {
                    if (currentImage == 0)
                    {
                        jumpKeys.TexturePosition = spaceDown_Texture;
                    }
                    else if (currentImage == 1)
                    {
                        jumpKeys.TexturePosition = spaceUp_Texture;
                    }

                    if (currentImage < 1)
                    {
                        StartCoroutine(CycleImage(1.5f));
                        currentImage++;
                    }

                    changeImage = false;
                }
                break;

            case DisplayScreen.MOVEMOUSE:
                // changeScreen stays set here, so every later call also removes the sprites and
                // returns true.
                if (changeScreen)
                {
                    KZSpriteCollection.RemoveSprite(moveMouse);
                    KZSpriteCollection.RemoveSprite(moveMouseDesc);
					
                    result = true;
                }
                break;

            default:
                // This runs only for a value outside the three named states, and it restarts at
                // the first screen.
                currentScreen = DisplayScreen.MOVEKEYS;
                break;
        }

        return result;
    }

    /// <summary>
    /// Both coroutines only set their flag after the WaitForSeconds delay; Display resets it.
    /// </summary>
    IEnumerator ChangeScreen(float waitTime)
    {
        yield return new WaitForSeconds(waitTime);
        changeScreen = true;
    }

    IEnumerator CycleImage(float waitTime)
    {
        yield return new WaitForSeconds(waitTime);
        changeImage = true;
    }
}
