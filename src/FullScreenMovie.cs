/*
 * Plays a cinematic movie on a quad in front of a camera of its own. The movie comes from the
 * manager's shared list of downloads, chosen by videoIndex, and optional audio can start after a
 * delay. Awake builds the camera, quad and material, and shows a loading screen if the download is
 * not ready. Update polls until the movie can play, then starts Play and PlayAudio once. Stop runs
 * when the movie ends, on a skip key, or when setup finds no manager; it restores game state and
 * destroys the object.
 */
using UnityEngine;
using System.Collections;

public class FullScreenMovie : ExtendedBehaviour
{
	private MovieTexture mTexture;
	GameObject playScreen;
	public AudioClip mAudio;
	public float videoDelay;
	public float audioDelay;
    public bool isPlaying;
	private bool isPlayingAudio;
	private bool playStarted;
	public bool ingame = true;
	public int videoIndex;
	public string loadLevelOnComplete = string.Empty;
	private AudioSource ActiveAudio;
    private CutsceneManager manager;
    private Material videoMat;
    private Camera cinematicCam;

	private WWW video = null;

	private LoadingScreen loadingScreen;
	private LoadLevelInBackground loader;

	void Awake()
	{
		if(!ingame)
		{
			Screen.lockCursor = false;
		}

		// Without the loader object or its manager there is no movie source, so the cutscene ends
		// at once through Stop.
		GameObject managerObject = GameObject.Find("CutsceneLoader");

		if(managerObject == null)
		{
			Debug.Log("Manager object not found. Skipping cutscene!");
			Stop();
			return;
		}

		manager = managerObject.GetComponent<CutsceneManager>();

        if (manager == null)
		{
			Debug.Log("Manager not found! Skipping cutscene!");
            Stop();
            return;
		}

        videoMat = new Material(Shader.Find("Transparent Unlit"));
        GameObject go = new GameObject();
        cinematicCam = go.AddComponent<Camera>();
        cinematicCam.enabled = false;
        cinematicCam.transform.position = new Vector3(0, -1000, 0);
        cinematicCam.backgroundColor = Color.black;

        GameObject videoQuad = GameObject.CreatePrimitive(PrimitiveType.Quad);
        videoQuad.transform.parent = cinematicCam.transform;
        videoQuad.transform.localPosition = new Vector3(0, 0, 1f);
        videoQuad.transform.localScale = new Vector3(0.232f, 1f, 0.116f);
		videoQuad.transform.Rotate(90, 180, 0);
		videoQuad.renderer.material = videoMat;

		// In game, a comm message unit is attached to the cinematic camera's object and registered
		// globally, using the comm system's sprite sheet.
		if (ingame)
        {
            ComMessage com = go.AddComponent<ComMessage>();
            com.spriteSheet = Game.comSystem.spriteSheet;
            com.Initialize();
            Game.cinematicComUnit = com;
        }

		// The slot can still be empty here; Update keeps polling it, and nothing else runs until
		// it is filled.
		if(manager.cinematicsWWW[videoIndex] != null)
		{
			video = manager.cinematicsWWW[videoIndex];
			mTexture = video.movie;
			CachedGameObject.transform.position = Vector3.zero;
		}

		// A loading screen covers the wait while the movie is not yet listed or still downloading;
		// Play clears isLoading once the movie starts.
		if(video == null || !video.isDone)
		{
			loadingScreen = Camera.mainCamera.gameObject.AddComponent<LoadingScreen>();
			loadingScreen.isLoading = true;
			loadingScreen.postLoadWait = 5;
			loadingScreen.fromCutscene = true;
			loadingScreen.Init();
		}

		if(ingame)
		{
			Game.PauseGameplay(true, false);
		}
	}
	
	public IEnumerator Play()
	{
        System.GC.Collect(50, System.GCCollectionMode.Forced);

        if(isPlaying)
        {
            StopCoroutine("Play");
            yield return null;
        }

		if(ingame)
		{
			KZ_AudioManager.MuteAllMusic(true);
		}

		// Once videoDelay has passed, the movie starts and its start time is recorded, which
		// begins the two-second count before skip keys work.
		yield return new WaitForSeconds(videoDelay);
		mTexture.Play(); 
		isPlaying = true;
		videoStartTime = Time.time;

        videoMat.mainTexture = mTexture;

		if(loadingScreen != null)
		{
			loadingScreen.isLoading = false;
		}

		// Only one background loader is created, and the LevelLoader object name is how an
		// existing one is found. The loader then waits until Stop sets its canLoad flag.
		if(loadLevelOnComplete != string.Empty &&
           GameObject.Find("LevelLoader") == null)
		{
			GameObject go = new GameObject("LevelLoader");
			loader = go.AddComponent<LoadLevelInBackground>();
			loader.level = loadLevelOnComplete;
			loader.StartCoroutine("Init");

		}
        StartCoroutine("DelayCamSwitch");
	}

	void Update()
	{
		if(video == null)
		{
			video = manager.cinematicsWWW[videoIndex];
			if(video != null)
			{
				mTexture = video.movie;
				CachedGameObject.transform.position = Vector3.zero;
			}
			return;
		}

		if(isPlaying)
		{
			// Once playback has begun, a texture that is no longer playing means the movie has
			// finished.
			if(!mTexture.isPlaying)
			{
				Stop();
			}
		}
		else if(!playStarted && video.isDone && !isPlaying && !mTexture.isPlaying  && mTexture.isReadyToPlay)
		{
			// Started once; isPlaying is only set after videoDelay inside Play.
			playStarted = true;
			StartCoroutine("Play");
			StartCoroutine("PlayAudio");
		}

		if(Input.GetKeyDown(KeyCode.Escape) || Input.GetKeyDown(KeyCode.Space))
		{
			// Until Play records the start time, its large initial value makes this difference
			// negative, so skipping is blocked. When a background loader exists, a skip also waits
			// until loading progress is exactly 1.
			if(Time.time - videoStartTime > 2.0f)
			{
				if(loader != null)
				{
					if(LoadLevelInBackground.loadedProgress != 1.0f)
					{
						return;
					}
				}
				Stop();
			}
		}
	}

	float videoStartTime = 999999.0f;
	
	/// <summary>
	/// After 0.1 s the loading overlays are cleared and the cinematic camera is shown. The loading
	/// bar is kept when videoIndex is 0.
	/// </summary>
	IEnumerator DelayCamSwitch()
	{
		yield return new WaitForSeconds(.1f);
		KZSpriteCollection.OverlayBackground = null;
		KZSpriteCollection.OverlayGears = null;
		if (videoIndex != 0)
		{
			KZSpriteCollection.OverlayLoadingBar = null;
		}
        cinematicCam.enabled = true;
	}

	/// <summary>
	/// The cinematic flag is set at once. After audioDelay the clip plays as a voice-over in game;
	/// otherwise, unless audio is muted, it plays through a temporary AudioSource object.
	/// isPlayingAudio keeps the clip from starting twice.
	/// </summary>
	IEnumerator PlayAudio()
	{
		if(isPlayingAudio)
		{
			StopCoroutine("PlayAudio");
		}
		KZ_AudioManager.CinematicPlaying = true;
		
		yield return new WaitForSeconds(audioDelay);

		if(ingame)
		{
			if(!isPlayingAudio && mAudio != null)
			{
				ActiveAudio = KZ_AudioManager.PlayVoiceOver(mAudio, 1.0f, true, true);
				isPlayingAudio = true;
			}
		}
		else
		{
			if(!isPlayingAudio && mAudio != null && !KZ_AudioManager.IsMuted)
			{
				GameObject temp = new GameObject("A_TEMP");
				ActiveAudio = temp.AddComponent<AudioSource>();
				ActiveAudio.PlayOneShot(mAudio, KZ_AudioManager.MasterVolume);
				isPlayingAudio = true;
			}
		}
	}
	
	void Stop()
	{
		if(ingame && videoIndex != 6)
		{
			Game.ResumeGameplay();
		}

		if(ActiveAudio != null)
		{
			ActiveAudio.Stop();
			Destroy(ActiveAudio.gameObject);
		}

		if(loader != null)
		{
			loader.canLoad = true;
		}

		// For videoIndex 6, Stop resets weapons, HUD, pickups and sprites, shows a loading screen,
		// resets the game and loads OutroVideo, returning before the normal cleanup.
		if(videoIndex == 6)
		{
			Game.sector8.MuckingtonDead = true;
			
			WeaponBoxingStaff.Initialized = false;
			WeaponGakBlaster.Initialized = false;
			WeaponHeatray.Initialized = false;
			WeaponSplashGloves.Initialized = false;
			
			MenuDisplay.ShowMenu("none");
			Game.player.HUD.Clear();
			
			PickupManager.Shutdown();
			Screen.lockCursor = false;
			KZSpriteCollection.Clear();
			Game.currentSector = Game.Sector.NONE;
			
			loadingScreen = Camera.mainCamera.gameObject.AddComponent<LoadingScreen>();
			loadingScreen.isLoading = true;
			loadingScreen.postLoadWait = 0.0f;
			loadingScreen.fromCutscene = true;
			loadingScreen.showControls = true;
			loadingScreen.Init();
			
			Game.MasterReset();
			
			Application.LoadLevel("OutroVideo");
			return;
		}

        if(videoMat != null)
        {
		    Destroy(videoMat);
        }

        if(cinematicCam != null)
        {
		    cinematicCam.enabled = false;
		    Destroy(cinematicCam.gameObject);
        }

		KZSpriteCollection.OverlayBackground = null;
		KZSpriteCollection.OverlayGears = null;
		KZSpriteCollection.OverlayLoadingBar = null;
		KZ_AudioManager.MuteAllMusic(false);
		KZ_AudioManager.CinematicPlaying = false;
		Game.cinematicPlaying = false;
		ComMessage.messagePlaying = false;
        
		// When videoIndex is 0, a new loading screen with controls covers the transition.
		if (videoIndex == 0)
		{
			loadingScreen = Camera.mainCamera.gameObject.AddComponent<LoadingScreen>();
			loadingScreen.isLoading = true;
			loadingScreen.postLoadWait = 0.0f;
			loadingScreen.fromCutscene = true;
			loadingScreen.showControls = true;
			loadingScreen.Init();
		}

		if(ingame)
		{
			Screen.lockCursor = true;
		}

        // The object is destroyed last, which also ends its running coroutines.
        Destroy(CachedGameObject);
	}
}
