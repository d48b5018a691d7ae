/*
 * Plays the movie texture on this object's material on a loop from Start, paired with audio played
 * on the separate audioClip object.
 */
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
        MovieTexture movieTexture = (MovieTexture)renderer.material.mainTexture;
        movieTexture.loop = true;
        movieTexture.Play();
		// Audio starts one second after the looping video; StopPlaying halts both.
		StartCoroutine("delayAudio", 1f);
    }

    public void StopPlaying()
    {
        MovieTexture movieTexture = (MovieTexture)renderer.material.mainTexture;
        movieTexture.Stop();
        // Stopping by name matches the coroutine started by name, so a stop within the first
        // second also cancels the pending audio start.
        StopCoroutine("delayAudio");
        audioClip.audio.Stop();
    }
	
	IEnumerator delayAudio(float length)
	{
		yield return new WaitForSeconds(length);	
        audioClip.audio.Play();
	}
}
