/*
 * Shows a single energy description sprite for 3 seconds. Initialize adds it and starts
 * ChangeScreen, and Display removes it and returns true once that coroutine has set changeScreen.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EnergyTutorial : MonoBehaviour
{
    KZSprite energyDesc;

    bool changeScreen;

    Rect energyDesc_Texture 		= new Rect(231, 31, 225, 85);
    Rect energyDesc_ScreenPos 	= new Rect(430, 50, 225, 85);

    public void Initialize(Material mat)
    {
        energyDesc = new KZSprite(mat, energyDesc_ScreenPos, energyDesc_Texture);

        KZSpriteCollection.AddSprite(energyDesc);

        StartCoroutine(ChangeScreen(3f));
    }

    public bool Display()
    {
        bool result = false;

        // changeScreen is never reset, so every call after the 3 seconds repeats the removal and
        // returns true.
        if (changeScreen)
        {
            KZSpriteCollection.RemoveSprite(energyDesc);

            Debug.Log("Tutorial Completed!");
            result = true;
        }

        return result;
    }

    IEnumerator ChangeScreen(float waitTime)
    {
        yield return new WaitForSeconds(waitTime);

        changeScreen = true;
    }
}
