/*
 * Runs the title screen. It picks a quality level once per process from the graphics hardware,
 * builds a background and three buttons into the shared sprite collection, and turns raw mouse
 * input into press, hold and release states each frame. A release over a button fires it, hovering
 * swaps button textures, and the collection is drawn after the camera renders. Options opens a
 * MenuDisplay submenu whose back button is rewired to return here, and a coroutine lets Escape
 * cancel submenus until none is open.
 */
using UnityEngine;
using System.Collections;

public class MainMenu : ExtendedBehaviour
{
	#region "Member Variables" 
	
	/// <summary>
	/// Update derives this: DOWN on the press frame, HOLD while the button is held, UP on the first
	/// frame after, NONE otherwise.
	/// </summary>
	private enum eMouseState { NONE, DOWN, HOLD, UP };//current mouse state, to differntiate click from hold
	
	/// <summary>
	/// Handler given to the options back button when options is opened from here; Start points it
	/// at LeavingOptions.
	/// </summary>
	public ButtonClicked MainMenuBack;

	/*Menu UI Graphics*/
	public static Rect BackgroundPosition = new Rect(0f, 0f, 800f, 400f);
	//bottom left coords
	public static Rect PlayBtn = new Rect(853f, 76f, 78f, 36f);
	/// <summary>
	/// Idle and hover texture rectangles that Update swaps into each button.
	/// </summary>
	public static Rect PlayBtnOver = new Rect(853f, 28f, 78f, 36f);
	public static Rect OptionsBtn = new Rect(829f, 172f, 130f, 40f);
	public static Rect OptionsBtnOver = new Rect(829f, 122f, 130f, 40f);
	public static Rect LinkBtn = new Rect(19f, 451f, 255f, 33f);
	public static Rect LinkBtnOver = new Rect(19f, 413f, 255f, 33f);
	
	/*UI Sprites*/
	protected KZSprite Background = null;
	protected MenuButton PlayButton = null;
	protected MenuButton OptionsButton = null;
	protected MenuButton VisitButton = null;
	
	/// <summary>
	/// Static, so the hardware-based quality choice in Start runs only once per process.
	/// </summary>
	protected static bool FirstRun = true;
	
	/*Mouse positioning*/
	private bool DownThisFrame = false;
	/// <summary>
	/// Starts true so an Escape already held when the watch begins is not taken as a new press.
	/// </summary>
	private bool DownLastFrame = true;
	private float MouseX = 0;
	private float MouseY = 0;
	private eMouseState MouseState = eMouseState.NONE;//initialize to no mouse down
	private bool PreviouseMouseDown = false;//used to figure out if the user is dragin with mouse
	
	public AudioClip Sound_ButtonClick;
	
	#endregion "Member Variables"
	
	//fires the event for play
	public void PlayClicked()
	{		
		// Play works only with no submenu open and only once the intro level has fully streamed
		// (progress exactly 1). It then clears the shared sprites, resets the input flags,
		// restores the default back handler, adds a loading screen to the main camera and loads
		// the intro level.
		if(MenuDisplay.CurrentMenu != "none") return; //if currently in options don't handle clicks on menu
		
		//if the intro movie hasn't downloaded yet then dont let the user hit play
		if( Application.GetStreamProgressForLevel("IntroVideo") != 1.0f ) return;
		
		//make sure time scale is back to normal
		Time.timeScale = 1;
		
		KZSpriteCollection.Clear();
		
		GlobalRegistry.FreezePlayerInput = false;
		GlobalRegistry.CurrentAttackIsSpecial = false;
		
		//make sure this button is meant to go to the main menu
		MenuDisplay.options.BackButton.OnClick -= MenuDisplay.options.DefaultBack;
		// Removing an unsubscribed delegate does nothing, so this swaps MainMenuBack out for
		// DefaultBack without stacking a second DefaultBack when one was already there.
		MenuDisplay.options.BackButton.OnClick -= MainMenuBack;
		MenuDisplay.options.BackButton.OnClick += MenuDisplay.options.DefaultBack;
		//end "make sure"
		
		LoadingScreen ls = Camera.mainCamera.gameObject.AddComponent<LoadingScreen>();
        ls.isLoading = true;
        ls.postLoadWait=0f;
        ls.fromCutscene = true;
		ls.showControls = true;
		ls.Init();
        
		Application.LoadLevel( "IntroVideo" );
	}
	
	/// <summary>
	/// Polls Escape while a submenu is open and acts only on the frame the key goes from up to
	/// down. In options it presses the back button; in audio, controls and video it cancels. The
	/// loop ends once CurrentMenu is back to none.
	/// </summary>
	private IEnumerator WaitForKeyPress()
    {
        DownLastFrame = true;
		
        while(MenuDisplay.CurrentMenu != "none")
        {
            DownThisFrame = Input.GetKey(KeyCode.Escape); //check if menu button was just pressed
            if(!DownLastFrame && DownThisFrame) 
            {
                if(MenuDisplay.CurrentMenu == "options")
                {
                    MenuDisplay.options.BackButton.Clicked();
                }
                else if(MenuDisplay.CurrentMenu == "audio")
                {
                    MenuDisplay.audio.CancelButtonClicked();
                }
                else if(MenuDisplay.CurrentMenu == "controls")
                {
                    MenuDisplay.controls.CancelButtonClicked();
                }
                else if(MenuDisplay.CurrentMenu == "video")
                {
                    MenuDisplay.video.CancelButtonClicked();
                }
            }
            DownLastFrame = DownThisFrame;
            yield return new WaitForSeconds(0.000001f);
        }
        StopCoroutine("WaitForKeyPress");
    }

	//fires the event for Options
	public void OptionsClicked()
	{
		if(MenuDisplay.CurrentMenu != "none") return; //if currently in options don't handle clicks on menu
		
		// Opens options, points the back button at MainMenuBack with the same remove-then-add as
		// PlayClicked, and starts the Escape watch.
		MenuDisplay.ShowMenu("options");
		MenuDisplay.options.BackButton.OnClick -= MenuDisplay.options.DefaultBack;
		MenuDisplay.options.BackButton.OnClick -= MainMenuBack;
		MenuDisplay.options.BackButton.OnClick += MainMenuBack;
		
		//watch fo escape button
		StartCoroutine("WaitForKeyPress");
	}
	
	//opens the game's website
	public void LinkClicked()
	{
		if(MenuDisplay.CurrentMenu != "none") return; //if currently in options don't handle clicks on menu
		
		Application.OpenURL("http://www.game-site.example/");
	}
	//fires the event when leaving options screen
	public void LeavingOptions()
	{	
		MenuDisplay.ShowMenu("none");
	}
	
	protected void Start()
	{
		Screen.lockCursor = false;
		
		if ( FirstRun )
		{
			FirstRun = false;
			
			int shaderLevel = SystemInfo.graphicsShaderLevel;
			int pixelFillrate = SystemInfo.graphicsPixelFillrate;
			int memorySize = SystemInfo.graphicsMemorySize;
			int processorCount = SystemInfo.processorCount;
			
			// A negative fill rate means none was reported, so one is estimated. The shader level
			// gives a base, which is doubled for 3 to 5 cores or tripled for 6 or more. It is then
			// doubled for 512 MB or more of video memory, or halved for 128 MB or less.
			if ( pixelFillrate < 0 )
			{
				if ( shaderLevel < 10 )
				{
					pixelFillrate = 1000;
				}
				else if ( shaderLevel < 20 )
				{
					pixelFillrate = 1300;
				}
				else if ( shaderLevel < 30 )
				{
					pixelFillrate = 2000;
				}
				else
				{
					pixelFillrate = 3000;
				}
				
				if ( processorCount >= 6 )
				{
					pixelFillrate *= 3;
				}
				else if ( processorCount >= 3 )
				{
					pixelFillrate *= 2;
				}
				
				if ( memorySize >= 512 )
				{
					pixelFillrate *= 2;
				}
				else if ( memorySize <= 128 )
				{
					pixelFillrate /= 2;
				}
			}
			
			int width = Screen.width;
			int height = Screen.height;
			
			// Scales the required fill rate by pixel count: 800x600 gives (480000 + 120000) x 3e-6
			// = 1.8, so the first three limits become 2304, 3204 and 6120.
			float frameSizePower = (float)width * (float)height + 120000f;
			frameSizePower *= 3e-6f;
			
			float[] thresholds = new float[]{1280.0f,1780.0f,3400.0f,5400.0f};
			
			int class_ = 0;
			// class_ counts the limits the fill rate exceeds, up to 3. Shader level 30, four cores
			// and 256 MB give 6000, which passes 2304 and 3204 but not 6120, so the result is 2
			// (high).
			while( class_ < 3 && pixelFillrate > frameSizePower*thresholds[class_] )
				class_++;
			
			// Each class sets the registry's quality name, a quality level, the main camera's
			// rendering path and a shadow distance; only the lowest class uses forward rendering.
			if( class_ == 0 )
			{
				GlobalRegistry.VideoQuality = "low";
				
				QualitySettings.currentLevel = QualityLevel.Fastest;
				Camera.main.renderingPath = RenderingPath.Forward;
				
				QualitySettings.shadowDistance = 10;
			}
			else if( class_ == 1 )
			{
				GlobalRegistry.VideoQuality = "medium";
				
				QualitySettings.currentLevel = QualityLevel.Simple;
				Camera.main.renderingPath = RenderingPath.DeferredLighting;
				
				QualitySettings.shadowDistance = 10;
			}
			else if( class_ == 2 )
			{
				GlobalRegistry.VideoQuality = "high";
				
				QualitySettings.currentLevel = QualityLevel.Good;
				Camera.main.renderingPath = RenderingPath.DeferredLighting;
				
				QualitySettings.shadowDistance = 30;
			}
			else
			{
				GlobalRegistry.VideoQuality = "veryhigh";
				
				// On the OS X web player, the top class stops at Good instead of Fantastic.
				if ( Application.platform == RuntimePlatform.OSXWebPlayer )
				{
					QualitySettings.currentLevel = QualityLevel.Good;
				}
				else
				{
					QualitySettings.currentLevel = QualityLevel.Fantastic;
				}
				
				Camera.main.renderingPath = RenderingPath.DeferredLighting;
				
				QualitySettings.shadowDistance = 50;
			}
		}
		
		//for back button in opptions menu always just go back to this main menu
		MuckwarsHUD.Sound_ButtonOver = Sound_ButtonClick;
		MainMenuBack = LeavingOptions;
		
		//setuo ui
		Material mat = Resources.Load( "Materials/MainMenu" ) as Material;
		
		Background = new KZSprite( mat, new Rect( 0f, 0f, 800f, 400f ), BackgroundPosition );
		
		PlayButton = new MenuButton( mat );
		OptionsButton = new MenuButton( mat );
		VisitButton = new MenuButton( mat );
		
		PlayButton.TexturePosition = PlayBtn;
		OptionsButton.TexturePosition = OptionsBtn;
		VisitButton.TexturePosition = LinkBtn;
		
		UpdateResolution();
		
		/* Register delegates for button clicks */
		PlayButton.OnClick += PlayClicked;
		OptionsButton.OnClick += OptionsClicked;
		VisitButton.OnClick += LinkClicked;
		
		// Register the sprites
		KZSpriteCollection.AddSprite( PlayButton.Sprite );		
		KZSpriteCollection.AddSprite( OptionsButton.Sprite );
		KZSpriteCollection.AddSprite( VisitButton.Sprite );
		// Appended last, so RenderSprites, which walks from the end, draws the background first
		// and the buttons over it.
		KZSpriteCollection.AddSprite( Background );
	}
	
	/// <summary>
	/// Writes the background's ScreenPosition back through its setter and places the buttons at
	/// fixed positions; Start and every Update call it.
	/// </summary>
	private void UpdateResolution()
	{
		Background.ScreenPosition = Background.ScreenPosition;
		
		PlayButton.Position = new Vector2( 204, 210 );
		OptionsButton.Position = new Vector2( 204, 260 );
		VisitButton.Position = new Vector2( 206, 320 );
	}
	
	protected void Update()
	{
		// Forces normal game speed every frame while this menu is active.
		Time.timeScale = 1;
		
		MouseX = Input.mousePosition.x;
		MouseY = Screen.height - Input.mousePosition.y;
		
		// A press plays the click sound only over a button with no submenu open; the button's
		// action waits for the release.
		if(Input.GetKeyDown(KeyCode.Mouse0))
		{
			MouseState = eMouseState.DOWN;
			PreviouseMouseDown = true;
			
			//if not in options menu and over button then put up highlight
			if((VisitButton.PointInBounds(MouseX, MouseY) || OptionsButton.PointInBounds(MouseX, MouseY) || PlayButton.PointInBounds(MouseX, MouseY)) && MenuDisplay.CurrentMenu == "none")			
			{
			    KZ_AudioManager.PlaySound(Sound_ButtonClick, CachedTransform.transform); 
			}
		}
		 // while moving the cursor after clicking and before releasing
		else if(Input.GetKey(KeyCode.Mouse0))
		{
			MouseState = eMouseState.HOLD;
			
			PreviouseMouseDown = true;
		}
		else
		{
			MouseState = ( PreviouseMouseDown ) ? eMouseState.UP : eMouseState.NONE;
			PreviouseMouseDown = false;
		}
		
		// A release over a button fires it and returns, so hover textures and positions are not
		// updated on that frame. The handlers themselves ignore the click while a submenu is open.
		if ( MouseState == eMouseState.UP )
		{
			if ( PlayButton.PointInBounds( MouseX, MouseY ) )
			{
				PlayButton.Clicked();
				return;
			}
			else if ( OptionsButton.PointInBounds( MouseX, MouseY ) )
			{
				OptionsButton.Clicked();
				return;
			}
			else if ( VisitButton.PointInBounds( MouseX, MouseY ) )
			{
				VisitButton.Clicked();
				return;
			}
		}
		
		// Hover textures show only while no submenu is open.
		if ( PlayButton.PointInBounds( MouseX, MouseY ) && MenuDisplay.CurrentMenu == "none" )
		{
			PlayButton.TexturePosition = PlayBtnOver;
		}
		else
		{
			PlayButton.TexturePosition = PlayBtn;
		}
		
		if ( OptionsButton.PointInBounds( MouseX, MouseY ) && MenuDisplay.CurrentMenu == "none" )
		{
			OptionsButton.TexturePosition = OptionsBtnOver;
		}
		else
		{
			OptionsButton.TexturePosition = OptionsBtn;
		}
		
		if ( VisitButton.PointInBounds( MouseX, MouseY ) && MenuDisplay.CurrentMenu == "none" )
		{
			VisitButton.TexturePosition = LinkBtnOver;
		}
		else
		{
			VisitButton.TexturePosition = LinkBtn;
		}
		
		UpdateResolution();
	}
	
	protected void LateUpdate()
	{
		// Music volume is music volume times master volume, so 0.5 and 0.8 give 0.4.
		audio.volume = KZ_AudioManager.MusicVolume * KZ_AudioManager.MasterVolume;
	}
	
	/// <summary>
	/// Draws only the shared collection, without the resolution check or the MenuDisplay pass the
	/// in-game camera uses.
	/// </summary>
	protected void OnPostRender()
	{
		KZSprite.LoadMatrix();	//setup camera.loadModelView()
		
		KZSpriteCollection.RenderSprites();
		
		KZSprite.RestoreMatrix();//resets the camera.loadModelView()		
	}
}
