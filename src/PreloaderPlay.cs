using UnityEngine;
using System.Collections;

public class PreloaderPlay : ExtendedBehaviour
{

	public GameObject audioClip;

	void Start()
	{
		StartPlaying();
	}
	
    public void StartPlaying()
    {
        // The material's main texture must be a MovieTexture or the cast throws.
        MovieTexture movieTexture = (MovieTexture)renderer.material.mainTexture;
        movieTexture.loop = true;
        movieTexture.Play();
		// Audio starts one second after the looping video; StopPlaying halts the video but not the
		// audio.
		StartCoroutine(delayAudio(1));
    }

    public void StopPlaying()
    {
        MovieTexture movieTexture = (MovieTexture)renderer.material.mainTexture;
        movieTexture.Stop();
    }
	
	IEnumerator delayAudio(float length)
	{
		yield return new WaitForSeconds(length);	
        audioClip.audio.Play();
	}
}
