/*
 * Shows one health-description sprite for three seconds. Initialize adds the sprite and starts the
 * timer. Display is polled and returns true once the timer has fired, removing the sprite.
 */
using System.Collections;
using UnityEngine;

public class HealthTutorial : ExtendedBehaviour
{

	private KZSprite healthDesc;
	private bool changeScreen;
	private Rect healthDesc_Texture = new Rect(7, 12, 216, 90);
	private Rect healthDesc_ScreenPos = new Rect(20, 65, 216, 90);


	public void Initialize(Material mat)
	{
		healthDesc = new KZSprite(mat, healthDesc_ScreenPos, healthDesc_Texture);
		KZSpriteCollection.AddSprite(healthDesc);

		StartCoroutine(ChangeScreen(3.0f));
	}

	/// <summary>
	/// After the timer fires, every call returns true and calls RemoveSprite again.
	/// </summary>
	public bool Display()
	{
		bool completed = false;

		if (changeScreen)
		{
			KZSpriteCollection.RemoveSprite(healthDesc);
			Debug.Log("Tutorial Completed!");
			completed = true;
		}

		return completed;
	}

	IEnumerator ChangeScreen(float waitTime)
	{
		yield return new WaitForSeconds(waitTime);

		Debug.Log("ChangeScreen!");
		changeScreen = true;
	}
}
