/*
 * Loops the movie texture on this object's material from Start; other code can stop it or restart
 * it.
 */
using UnityEngine;

public class WelkTVScreen : ExtendedBehaviour
{
	private void Start()
	{
		// Play welk TV video.
		StartPlaying();
	}
	
	public void StartPlaying()
	{
		// The cast throws if the material's main texture is not a MovieTexture.
		MovieTexture mt = (MovieTexture)this.renderer.material.mainTexture;
		mt.loop = true;
		mt.Play();
	}
	
	public void StopPlaying()
	{
		MovieTexture mt = (MovieTexture) this.renderer.material.mainTexture;
		mt.Stop();
	}
}
