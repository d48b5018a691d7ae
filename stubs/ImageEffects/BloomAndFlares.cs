// Stand-in for the camera image effect BloomAndFlares: it draws nothing. As the effect that finishes
// the camera's image, it sends RenderHUD to its camera's object, so the HUD is drawn over the image.
using UnityEngine;

public class BloomAndFlares : MonoBehaviour
{
	void OnRenderImage()
	{
		gameObject.SendMessage("RenderHUD");
	}
}
