/*
 * Draws two buttons at x 400 that step the quality level up or down by one.
 */
using UnityEngine;

//Adjust graphic quality ingame.

public class ChangeQuality : MonoBehaviour
{
    void OnGUI()
    {
		if (GUI.Button(new Rect(400, 0, 50, 30), "Up")) {
			QualitySettings.IncreaseLevel();
		}
		
		if (GUI.Button(new Rect(400, 30, 50, 30), "Down")) {
			QualitySettings.DecreaseLevel();
		}
    }
}
