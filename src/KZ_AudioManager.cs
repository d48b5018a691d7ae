/*
 * Runs all scene audio through one singleton that GetAudioManager finds or creates on first use.
 * That instance owns a looping ambience source, a looping music source and a pool of 20 reusable
 * one-shot sources under "SFXContainer". Volume and mute settings are static and shared, and
 * changing a volume rewrites the volume of every AudioSource in the scene. Non-looping sounds
 * borrow a pooled source, and a coroutine returns it after the clip ends; looping sounds get a new
 * GameObject, and voice-overs get a self-destroying GameObject tagged by priority. The static
 * PlaySound, PlayVoiceOver and Mute/Pause wrappers all go through GetAudioManager, so callers
 * never hold a reference.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class KZ_AudioManager : ExtendedBehaviour
{
	/// <summary>
	/// Static copy of the instance's Muted flag, written by MuteAll; SetMusic and MuteMusic read it
	/// to decide whether the music stays muted.
	/// </summary>
	public static bool IsMuted;
	/// <summary>
	/// While true, Play and PlayWithoutRandomPitch return null without playing anything, and PlayVO
	/// plays only when forced; ForceSoundPlay ignores it. Awake resets it to false.
	/// </summary>
	public static bool CinematicPlaying;
	
	
	/// <summary>
	/// Volume factors used as multipliers: an effect plays at its own volume × master × SFX, and
	/// music at master × music.
	/// </summary>
	protected static float masterVolume = 1f;
	protected static float sfxVolume = 1f;
	protected static float musicVolume = 1f;

	public static float MasterVolume
	{
		get { return masterVolume; }
		set
		{
			masterVolume = value;
			// Every AudioSource in the scene, ambience and pooled ones included, is set to master
			// × SFX, replacing any per-call volume and the ambience 0.7 factor. Example: master
			// 0.8 and SFX 0.5 give 0.4 for every effect.
			foreach (AudioSource a in FindObjectsOfType(typeof(AudioSource)) as AudioSource[])
			{
				a.volume = value * SFXVolume;
			}

			//setting the music volume relative to the music playing
			if (KZ_AudioManager.GetAudioManager() != null)
			{
				KZ_AudioManager.GetAudioManager().MusicAudio.volume = value * MusicVolume;
			}
		}
	}
	public static float SFXVolume
	{
		get { return sfxVolume; }
		set
		{
			sfxVolume = value;
			// Same sweep as MasterVolume: every source gets master × the new SFX value, and music
			// is then put back to master × music because the sweep also touched it.
			foreach (AudioSource a in FindObjectsOfType(typeof(AudioSource)) as AudioSource[])
			{
				a.volume = MasterVolume * value;
			}
			if (KZ_AudioManager.GetAudioManager() != null)
			{
				KZ_AudioManager.GetAudioManager().MusicAudio.volume = MasterVolume * MusicVolume;
			}
		}
	}
	public static float MusicVolume
	{
		get { return musicVolume; }
		set
		{
			musicVolume = value;
			// Only the music source changes; effect sources keep their current volume.
			if (KZ_AudioManager.GetAudioManager() != null)
			{
				KZ_AudioManager.GetAudioManager().MusicAudio.volume = MasterVolume * value;
			}
		}
	}
	
	
	
	
	/// <summary>
	/// Instance mute state: the Play methods apply Muted to each new sound, and MutedMusic keeps
	/// the music muted independently of the global mute.
	/// </summary>
	private bool Muted;
	private bool MutedMusic;
	
	// The currently playing ambient sound
	private AudioClip ActiveAmbience;
	// The currently playing background music
	private AudioClip ActiveMusic;

	/// <summary>
	/// Created in Awake as separate root GameObjects, outside the pool and outside SFXContainer,
	/// and driven only by SetAmbience and SetMusic.
	/// </summary>
	private AudioSource AmbientAudio;
	private AudioSource MusicAudio;
	
	// Pooled sources to recycle repeated audio systems
	private Queue<AudioSource> AudioQueue;
	// The sources that PauseSFX paused, for it to resume
	private List<AudioSource> PausedSources = new List<AudioSource>();
	/// <summary>
	/// Parent of every pooled source; RequeueAudioSource uses this parentage to tell pooled sources
	/// from others.
	/// </summary>
	private GameObject SFXContainer;
	/// <summary>
	/// Static, so the "a_N" names stay unique even if several managers are created.
	/// </summary>
	private static int ASCounter = 0;

	/// <summary>
	/// Set by GetAudioManager; the static methods use it directly only after a GetAudioManager call
	/// in the same statement has filled it.
	/// </summary>
	public static KZ_AudioManager CachedAudioManagerReference;
	
	void Awake()
	{
		// The ambience and music sources must exist before the volume setters below run, since
		// those setters write MusicAudio.volume.
		GameObject AudioSourceObject = new GameObject("Ambience");
		AmbientAudio = AudioSourceObject.AddComponent<AudioSource>();
		AudioSourceObject = new GameObject("Music");
		MusicAudio = AudioSourceObject.AddComponent<AudioSource>();

		// Assigning through the properties rather than the fields pushes the saved values onto
		// every AudioSource that already exists.
		MasterVolume = GlobalRegistry.MasterVolume;
		MusicVolume = GlobalRegistry.MusicVolume;
		SFXVolume = GlobalRegistry.SoundFxVolume;
		
		//Setting Mute from Options Menu
		if(GlobalRegistry.MuteSounds > 0)
		{
			MuteAllAudio(false);
		}
		else
		{
			MuteAllAudio(true);
		}

		CinematicPlaying = false;
		
		SFXContainer = GameObject.Find("SFXContainer");
		if (SFXContainer == null)
		{
			SFXContainer = new GameObject("SFXContainer");
		}
		
		AudioQueue = new Queue<AudioSource>();
		// Fixed pool of 20: when all of them are busy, a non-looping Play call returns null and
		// nothing is heard.
		for (int i = 0; i < 20; i++)
		{
			GenerateAudioSource();
		}
	}
	
	public void GenerateAudioSource()
	{
		// Adds one source to the pool; SFXContainer must already be set, as Awake does before
		// calling this.
		++ASCounter;
		GameObject AudioSourceObject = new GameObject("a_" + ASCounter);
		AudioSourceObject.transform.parent = SFXContainer.transform;
		AudioSource NewAudio = AudioSourceObject.AddComponent<AudioSource>();
		AudioQueue.Enqueue(NewAudio);
	}

	public static void SetAmbience(AudioClip a)
	{
		// Calling GetAudioManager in the test fills CachedAudioManagerReference for the lines
		// below. Passing the same clip again is ignored, so the ambience does not restart.
		if (a != GetAudioManager().ActiveAmbience)
		{
			CachedAudioManagerReference.ActiveAmbience = a;
			
			CachedAudioManagerReference.AmbientAudio.loop = true;
			CachedAudioManagerReference.AmbientAudio.clip = a;
			// Ambience plays at 70% of the effect level: master 1 and SFX 0.5 give 0.35.
			CachedAudioManagerReference.AmbientAudio.volume = MasterVolume * SFXVolume * 0.7f;
			CachedAudioManagerReference.AmbientAudio.Play();
		}
	}

	public static void SetMusic(AudioClip a)
	{
		// Same-clip calls are ignored, so the music does not restart from the beginning.
		if (a != GetAudioManager().ActiveMusic)
		{
			CachedAudioManagerReference.ActiveMusic = a;

			CachedAudioManagerReference.MusicAudio.loop = true;
			CachedAudioManagerReference.MusicAudio.clip = a;
			CachedAudioManagerReference.MusicAudio.volume = MasterVolume * MusicVolume;
			// This only ever sets mute; unmuting happens through MuteAll or MuteMusic.
			if (IsMuted || CachedAudioManagerReference.MutedMusic)
				CachedAudioManagerReference.MusicAudio.mute = true;
			CachedAudioManagerReference.MusicAudio.Play();
		}
	}

	public void MuteAll(bool Mute)
	{
		// Sets both the instance flag and the static flag, then mutes or unmutes every source in
		// the scene; the music stays muted while MutedMusic is set.
		Muted = Mute;
		IsMuted = Mute;
		AudioSource[] sources = FindObjectsOfType(typeof(AudioSource)) as AudioSource[];
		foreach (AudioSource a in sources)
		{
			a.mute = Mute;
		}
		if (MutedMusic || Mute)
		{
			MusicAudio.mute = true;
		}
		else
		{
			MusicAudio.mute = false;
		}
	}
	
	public void MuteMusic(bool Mute)
	{
		MutedMusic = Mute;
		// Music is heard only when neither the global mute nor the music mute is on.
		if (IsMuted || Mute)
			MusicAudio.mute = true;
		else
			MusicAudio.mute = false;
	}

	public void PauseSFX(bool Paused)
	{
		if (Paused)
		{
			// Every playing source except the music is paused, ambience included, and remembered
			// for resuming; sources already paused are not playing, so repeated pauses add no
			// duplicates.
			AudioSource[] sources = FindObjectsOfType(typeof(AudioSource)) as AudioSource[];
			foreach (AudioSource a in sources)
			{
				if (a != MusicAudio && a.isPlaying)
				{
					a.Pause();
					PausedSources.Add(a);
				}
			}
		}
		else
		{
			// Sources destroyed in the meantime are skipped, and sources tagged "alp"
			// (low-priority voice-overs and ForceSoundPlay sounds) are not resumed. The list is
			// then emptied.
			foreach (AudioSource a in PausedSources)
			{
				if (a != null && a.gameObject.tag != "alp")
				{
					a.Play();
				}
			}
			PausedSources.Clear();
		}
	}
	
	/*
	Handle an audio request and return the AudioSource wrapping the requested AudioClip to the requestor
	*/
	
	public AudioSource Play(AudioClip clip, Transform emitter)
	{
		return Play(clip, emitter, false, 1f, 1f);
	}
	
	public AudioSource Play(AudioClip clip, Transform emitter, bool looping)
	{
		return Play(clip, emitter, looping, 1f, 1f);
	}

	public AudioSource Play(AudioClip clip, Transform emitter, bool looping, float volume)
	{
		return Play(clip, emitter, looping, volume, 1f);
	}
	
	public AudioSource Play(AudioClip clip, Transform emitter, bool looping, float volume, float pitch)
	{
		// During a cinematic, or when the pool is empty for a one-shot, the result is null, so
		// callers must handle null.
		if (!CinematicPlaying)
		{
			if (looping)
			{
				// A looping sound gets its own GameObject parented to the emitter, so it follows
				// the emitter. It is never pooled, and this class never destroys it.
				GameObject AudioSourceObject = new GameObject("a_" + clip.name);
				AudioSourceObject.transform.position = emitter.position;
				AudioSourceObject.transform.parent = emitter;
				AudioSource source = AudioSourceObject.AddComponent<AudioSource>();
				source.loop = looping;
				source.clip = clip;
				source.volume = volume * MasterVolume * SFXVolume;
				// Each call varies the pitch randomly between 0.8 and 1.2 times the requested
				// pitch.
				source.pitch = pitch * Random.Range(0.8f, 1.2f);
				source.rolloffMode = AudioRolloffMode.Linear;
				source.maxDistance = 30f;
				source.Play();
				if (Muted)
					source.mute = true;
				return source;
			} 
			else
			{
				if (AudioQueue.Count > 0)
				{
					// A pooled one-shot is only moved to the emitter's position, not parented, so
					// it does not follow a moving emitter.
					AudioSource source = AudioQueue.Dequeue();
					if (source != null)
					{
						//Move the audio source to the sound emitter position
						source.gameObject.transform.position = emitter.position;

						//Set the audio source up
						source.loop = false;
						source.clip = clip;
						source.volume = volume * MasterVolume * SFXVolume;
						// Example: pitch 1 with a random factor of 1.1 gives 1.1, so a 2.2 s clip
						// goes back to the pool after 2.2 / 1.1 = 2 s.
						source.pitch = pitch * Random.Range(0.8f, 1.2f);
						source.rolloffMode = AudioRolloffMode.Linear;
						source.maxDistance = 30f;
						source.Play();
						if (!source || !clip)
						{
							Debug.LogError("SOUND IS NULL!");
						}
						// The source goes back to the pool once the clip has played at its pitch.
						StartCoroutine(RequeueOnDelay(source, clip.length / source.pitch));
						if (Muted)
						{
							source.mute = true;
						}
					}
					// If the dequeued source was destroyed, it is returned as null and never
					// re-enqueued, so the pool shrinks by one.
					return source;
				}
			}
		}
		return null;
	}
	
	public AudioSource Play(AudioClip clip, Vector3 point)
	{
		return Play(clip, point, false, 1f, 1f);
	}

	public AudioSource Play(AudioClip clip, Vector3 point, bool looping)
	{
		return Play(clip, point, looping, 1f, 1f);
	}

	public AudioSource Play(AudioClip clip, Vector3 point, bool looping, float volume)
	{
		return Play(clip, point, looping, volume, 1f);
	}
	
	/// <summary>
	/// Same flow as the Transform overload but at a fixed point; the looping source has no parent
	/// and stays where it was created.
	/// </summary>
	public AudioSource Play(AudioClip clip, Vector3 point, bool looping, float volume, float pitch)
	{
		if (!CinematicPlaying)
		{
			if (looping)
			{
				GameObject AudioSourceObject = new GameObject("a_" + clip.name);
				AudioSourceObject.transform.position = point;
				AudioSource source = AudioSourceObject.AddComponent<AudioSource>();
				source.loop = looping;
				source.clip = clip;
				source.volume = volume * MasterVolume * SFXVolume;
				source.pitch = pitch * Random.Range(0.8f, 1.2f);
				source.rolloffMode = AudioRolloffMode.Linear;
				source.maxDistance = 30f;
				source.Play();
				if (Muted)
					source.mute = true;
				return source;
			} else
			{
				if (AudioQueue.Count > 0)
				{
					AudioSource source = AudioQueue.Dequeue();
					
					//Move the audio source to the sound emitter position
					source.gameObject.transform.position = point;

					//Set the audio source up
					source.loop = looping;
					source.clip = clip;
					source.volume = volume * MasterVolume * SFXVolume;
					source.pitch = pitch * Random.Range(0.8f, 1.2f);
					source.rolloffMode = AudioRolloffMode.Linear;
					source.maxDistance = 30f;
					source.Play();
					// The requeue delay is clip length over the final pitch, as in the Transform
					// overload.
					StartCoroutine(RequeueOnDelay(source, clip.length / source.pitch));
					if (Muted)
						source.mute = true;
					return source;
				}
			}
		}
		return null;
	}
	
	/// <summary>
	/// Same flow as the Vector3 Play, but the pitch is used unchanged. Pitch 2 on a 3 s clip
	/// returns the source to the pool after 1.5 s.
	/// </summary>
	public AudioSource PlayWithoutRandomPitch(AudioClip clip, Vector3 point, bool looping, float volume, float pitch)
	{
		if (!CinematicPlaying)
		{
			if (looping)
			{
				GameObject AudioSourceObject = new GameObject("a_" + clip.name);
				AudioSourceObject.transform.position = point;
				AudioSource source = AudioSourceObject.AddComponent<AudioSource>();
				source.loop = looping;
				source.clip = clip;
				source.volume = volume * MasterVolume * SFXVolume;
				source.pitch = pitch;
				source.rolloffMode = AudioRolloffMode.Linear;
				source.maxDistance = 30f;
				source.Play();
				if (Muted)
					source.mute = true;
				return source;
			} else
			{
				if (AudioQueue.Count > 0)
				{
					AudioSource source = AudioQueue.Dequeue();

					source.gameObject.transform.position = point;
					source.loop = looping;
					source.clip = clip;
					source.volume = volume * MasterVolume * SFXVolume;
					source.pitch = pitch;
					source.rolloffMode = AudioRolloffMode.Linear;
					source.maxDistance = 30f;
					source.Play();
					StartCoroutine(RequeueOnDelay(source, clip.length / source.pitch));
					if (Muted)
						source.mute = true;
					return source;
				}
			}
		}
		return null;
	}
	

	public AudioSource PlayVO(AudioClip clip, Vector3 point, float volume, bool important)
	{
		return PlayVO(clip, point, volume, important, false);
	}
	
	public AudioSource PlayVO(AudioClip clip, Vector3 point, float volume, bool important, bool force)
	{
		// force lets a voice-over through during a cinematic.
		if (!CinematicPlaying || force)
		{
			if (important)
			{
				// An important line first destroys every GameObject tagged "alp", cutting off
				// low-priority voice-overs and ForceSoundPlay sounds; objects tagged "ahp" are
				// kept.
				AudioSource[] sources = UnityEngine.Object.FindObjectsOfType(typeof(AudioSource)) as AudioSource[];
				foreach (AudioSource a in sources)
				{
					if (a.gameObject.tag == "alp")
					{
						Destroy(a.gameObject);
					}
				}
			}
			
			GameObject AudioSourceObject = new GameObject("a_" + clip.name);
			AudioSourceObject.transform.position = point;
			AudioSource source = AudioSourceObject.AddComponent<AudioSource>();
			source.loop = false;
			source.clip = clip;
			// Voice-over volume leaves out the SFX factor: volume 1 and master 0.8 give 0.8
			// whatever the SFX setting.
			source.volume = volume * MasterVolume;
			source.pitch = 1f;
			source.rolloffMode = AudioRolloffMode.Linear;
			source.maxDistance = 30f;
			source.Play();
			// The GameObject is destroyed when the clip ends, so the returned source is valid only
			// while it plays; voice-overs never use the pool.
			Destroy(AudioSourceObject, clip.length);
			if (Muted)
				source.mute = true;
			if (important)
			{
				// The tag decides whether a later important voice-over may cut this one off; both
				// tags must be defined in the project's tag list for the assignment to succeed.
				AudioSourceObject.tag = "ahp";
			} else
			{
				AudioSourceObject.tag = "alp";
			}
			return source;
		}
		return null;
	}

	public AudioSource ForceSoundPlay(AudioClip clip, Vector3 point)
	{	
		// Plays regardless of CinematicPlaying and the mute state, at master volume only. It is
		// tagged "alp", so an important voice-over cuts it off and PauseSFX does not resume it.
		GameObject AudioSourceObject = new GameObject("a_" + clip.name);
		AudioSourceObject.transform.position = point;
		AudioSourceObject.tag = "alp";
		AudioSource source = AudioSourceObject.AddComponent<AudioSource>();
		source.loop = false;
		source.clip = clip;
		source.volume = MasterVolume;
		source.pitch = 1f;
		source.rolloffMode = AudioRolloffMode.Linear;
		source.maxDistance = 30f;
		source.Play();
		Destroy(AudioSourceObject, clip.length);
		return source;
	}
	
	/*
	Wait until the source has finished playing before putting it back into the queue
	*/
	public IEnumerator RequeueOnDelay(AudioSource source, float delay)
	{
		// Callers pass clip length over pitch, so the source is stopped once the clip has run out,
		// then parked at the origin and re-pooled.
		yield return new WaitForSeconds(delay);
		source.Stop();
		
		source.gameObject.transform.position = Vector3.zero;
		AudioQueue.Enqueue(source);
	}

	//	Quick and easy requests to play sounds
	
	public static AudioSource PlaySound(AudioClip clip, Transform emitter)
	{
		return GetAudioManager().Play(clip, emitter, false, 1f, 1f);
	}
	
	public static void PlaySoundWithDelay(AudioClip clip, Transform emitter, float Delay)
	{	
		// GetAudioManager is evaluated before the argument, so CachedAudioManagerReference is
		// already set when PlayDelayedSound is called.
		GetAudioManager().StartCoroutine(CachedAudioManagerReference.PlayDelayedSound(clip, emitter, Delay));
	}
	
	protected IEnumerator PlayDelayedSound(AudioClip clip, Transform emitter, float Delay)
	{
		yield return new WaitForSeconds(Delay);
		// After the wait, the sound goes through the normal Play, so it is dropped if a cinematic
		// has begun or the pool is empty.
		GetAudioManager().Play(clip, emitter, false, 1f, 1f);
	}
	
	public static AudioSource PlaySound(AudioClip clip, Transform emitter, bool looping)
	{
		return GetAudioManager().Play(clip, emitter, looping, 1f, 1f);
	}

	public static AudioSource PlaySound(AudioClip clip, Transform emitter, bool looping, float volume)
	{
		return GetAudioManager().Play(clip, emitter, looping, volume, 1f);
	}
	
	public static AudioSource PlaySound(AudioClip clip, Transform emitter, bool looping, float volume, float pitch)
	{
		return GetAudioManager().Play(clip, emitter, looping, volume, pitch);
	}
	
	public static AudioSource PlaySound(AudioClip clip, Vector3 point)
	{
		return GetAudioManager().Play(clip, point, false, 1f, 1f);
	}
	
	public static AudioSource PlaySound(AudioClip clip, Vector3 point, bool looping)
	{
		return GetAudioManager().Play(clip, point, looping, 1f, 1f);
	}

	public static AudioSource PlaySound(AudioClip clip, Vector3 point, bool looping, float volume)
	{
		return GetAudioManager().Play(clip, point, looping, volume, 1f);
	}
	
	public static AudioSource PlaySound(AudioClip clip, Vector3 point, bool looping, float volume, float pitch)
	{
		return GetAudioManager().Play(clip, point, looping, volume, pitch);
	}
	
	public static AudioSource PlaySoundWithoutRandomPitch(AudioClip clip, Vector3 point, bool looping, float volume, float pitch)
	{
		return GetAudioManager().PlayWithoutRandomPitch(clip, point, looping, volume, pitch);
	}

	public static AudioSource PlayVoiceOver(AudioClip clip, Vector3 point, float volume, bool important)
	{
		return GetAudioManager().PlayVO(clip, point, volume, important);
	}

	public static AudioSource PlayVoiceOver(AudioClip clip, float volume, bool important)
	{
		// These overloads place the voice-over at the player's position, so Game.player must not
		// be null.
		return GetAudioManager().PlayVO(clip, Game.player.CachedTransform.position, volume, important);
	}

	public static AudioSource PlayVoiceOver(AudioClip clip, Vector3 point, float volume, bool important, bool force)
	{
		return GetAudioManager().PlayVO(clip, point, volume, important, force);
	}

	public static AudioSource PlayVoiceOver(AudioClip clip, float volume, bool important, bool force)
	{
		return GetAudioManager().PlayVO(clip, Game.player.CachedTransform.position, volume, important, force);
	}

	public static AudioSource ForceSound(AudioClip clip, Vector3 point)
	{
		// Falls back to the main camera's position when there is no player; the point argument is
		// never used.
		if (Game.player == null)
		{
			return GetAudioManager().ForceSoundPlay(clip, Camera.main.transform.position);
		} else
		{
			return GetAudioManager().ForceSoundPlay(clip, Game.player.CachedTransform.position);
		}
	}
	
	public static void MuteAllAudio(bool Mute)
	{
		GetAudioManager().MuteAll(Mute);
	}
	
	public static void MuteAllMusic(bool Mute)
	{
		GetAudioManager().MuteMusic(Mute);
	}

	public static void PauseAllSFX(bool Paused)
	{
		GetAudioManager().PauseSFX(Paused);
	}
	
	/// <summary>
	/// The Contains check keeps a source from being queued twice; a pooled one-shot source is only
	/// stopped here, as its RequeueOnDelay puts it back. A destroyed (null) source is replaced with
	/// a new one, so the pool size is kept.
	/// </summary>
	public static void RequeueAudioSource(AudioSource source)
	{
		if (!GetAudioManager().AudioQueue.Contains(source))
		{
			if (source != null)
			{
				// Settings are reset so the next user of the source starts from defaults.
				source.volume = 1f;
				source.loop = false;
				source.Stop();
				source.clip = null;
				source.gameObject.transform.position = Vector3.zero;
				// Only sources outside SFXContainer, such as those from the looping Play
				// overloads, are enqueued; they join the pool and enlarge it.
				if (source.transform.parent != CachedAudioManagerReference.SFXContainer.transform)
					CachedAudioManagerReference.AudioQueue.Enqueue(source);
			} else
			{
				CachedAudioManagerReference.GenerateAudioSource();
			}
		}
	}
	
	public static KZ_AudioManager GetAudioManager()
	{
		// Lookup order is the cached reference, then a GameObject named "AudioManager", and
		// failing that a new one under "Managers" (found or created). The component is added if
		// missing, which runs its Awake.
		if (CachedAudioManagerReference == null)
		{
			GameObject AudioManagerObject = GameObject.Find("AudioManager");
			if (AudioManagerObject == null)
			{
				GameObject a = GameObject.Find("Managers");
				if (a == null)
					a = new GameObject("Managers");
				AudioManagerObject = new GameObject("AudioManager");
				AudioManagerObject.transform.parent = a.transform;
			}
			CachedAudioManagerReference = AudioManagerObject.GetComponent<KZ_AudioManager>();
			if (CachedAudioManagerReference == null)
			{
				CachedAudioManagerReference = AudioManagerObject.AddComponent<KZ_AudioManager>();
			}
		}
		
		return CachedAudioManagerReference;
	}
}
