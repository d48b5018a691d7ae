/*
 * Runs an in-scene cinematic. Awake removes another object named 3a(Clone), mutes music, pauses
 * gameplay, enables the cinematic camera and starts an optional voice-over. Pressing Space after
 * two seconds stops the voice-over, hands control back through DetachCamera and destroys the
 * object.
 */
using UnityEngine;

public class SetupCinematic : ExtendedBehaviour
{
	public Camera cinematicCamera;
	public AudioClip audioc;
	public bool hidePlayer = true;
	private AudioSource source;
	private AudioSource ActiveAudio;
	private float StartTime;
	
	void Awake()
	{
		if (GameObject.Find("3a(Clone)") && this.name != "3a(Clone)")
		{
			Destroy(GameObject.Find("3a(Clone)"));
		}
		
		KZ_AudioManager.MuteAllMusic(true);
		Game.PauseGameplay(true, hidePlayer);
		cinematicCamera.enabled = true;
		
		source = gameObject.GetComponent<AudioSource>();
		if (source == null) source = gameObject.AddComponent<AudioSource>();
		if (source != null) source.playOnAwake = true;
		
		if (audioc != null) ActiveAudio = KZ_AudioManager.PlayVoiceOver(audioc, 1.0f, true, true);
		
		StartTime = Time.time;
	}
	
	void Update()
	{
		if (Input.GetKeyDown(KeyCode.Space) &&
			  Time.time - StartTime > 2.0f)
		{
			if (ActiveAudio != null) ActiveAudio.Stop();
			DetachCamera();
			Destroy(gameObject);
		}
	}

    /// <summary>
    /// Stops every AudioSource on this object and its children, disables the camera, unmutes music
    /// and resumes gameplay; it does not destroy the object.
    /// </summary>
    public void DetachCamera()
    {
        AudioSource[] audioSources = gameObject.GetComponentsInChildren<AudioSource> ();
        foreach (AudioSource source in audioSources)
        {
            source.Stop ();
        }
        cinematicCamera.enabled = false;
        KZ_AudioManager.MuteAllMusic (false);
        Game.ResumeGameplay ();
    }
}
