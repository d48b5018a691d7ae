/*
 * Draws the in-game sprite HUD and menus from the camera and runs the continue screen shown after
 * the player dies. Awake builds the continue-screen sprites and buttons into static fields. Each
 * frame, Update either hit-tests those two buttons directly or, when no continue screen is up,
 * forwards the cursor and a press, drag and release sequence to MenuDisplay. Drawing happens after
 * the camera renders: first the shared sprite collection, then MenuDisplay's own sprites.
 * ContinueScreen inserts the overlay sprites and slows time, and ContinueGame or MainMenu removes
 * them again.
 */
using UnityEngine;
using System.Collections.Generic;

public class KZSpriteCamera : ExtendedBehaviour
{
	public static bool bShowContinueScreen = false;

	/// <summary>
	/// When true, a level load keeps the shared sprite collection instead of clearing it.
	/// </summary>
	public bool IsPresistent;//this is used for the manu and level selecting
		
	/// <summary>
	/// True if the left button was down on the previous frame, so the first frame without it is
	/// reported as a release only once.
	/// </summary>
	public bool PreviouseMouseDown;
	
	public float MouseX = 0;
	public float MouseY = 0;
	
	/// <summary>
	/// These are static, so each InitOverlay call replaces them with new sprites and buttons whose
	/// clicks call back into the newest camera instance.
	/// </summary>
	public static KZSprite LostBackground;
	public static KZSprite ContinueText;
	public static KZSprite MaxHead;
	public static MenuButton ContinueButton;
	public static MenuButton MenuButton;
	public static KZSprite x;
	/// <summary>
	/// Digit sprites for the life count; PrintLives refills the list and ContinueGame or MainMenu
	/// empties it.
	/// </summary>
	public static List<KZSprite> LifeDisplay = null;
			
	/// <summary>
	/// Texture rectangles in the HUD material for the characters '0' to '9' only; InitOverlay
	/// builds the map once per process.
	/// </summary>
	public static Dictionary<char,Rect> FontMap = null;
	public static Rect BackgroundRect = new Rect( 0f, 0f, 800f, 600f );
	
	public static Rect ContinueIdle = new Rect(612f, 608f, 103f, 34f);
	public static Rect ContinueOver = new Rect(724f, 609f, 104f, 35f);
	public static Rect MenuIdle     = new Rect(857f, 569f, 124f, 30f);
	public static Rect MenuOver     = new Rect(857f, 611f, 125f, 31f);
	public static Rect HeadRect     = new Rect(938f, 378f, 70f, 69f);
	public static Rect ContinueRect = new Rect(85f, 631f, 351f, 100f);
	public static Rect xRect        = new Rect(180f, 573f, 19f, 26f);
	
	private Material bg;
	private Material ui;
	
	protected void Awake()
	{
		// The controls menu is attached to this camera by type name and published through
		// MenuDisplay before the overlay is built.
		MenuDisplay.controls = this.gameObject.AddComponent("ControlsMenu") as ControlsMenu;
		
		InitOverlay();
	}
		
	protected void OnLevelWasLoaded( int level )
	{
		// A non-persistent camera drops every registered sprite when a level loads, so the new
		// level starts with an empty collection.
		if ( !IsPresistent )
			KZSpriteCollection.Clear();
		
	}
	
	public void OnApplicationQuit()
	{
		KZSpriteCollection.Clear();
		MenuDisplay.Clear();
		
	}
	
	protected void Update()
	{
		MouseX = Input.mousePosition.x;
		// Input reports y from the bottom edge, and flipping it gives the top-left origin the
		// sprites use: with a height of 600, a mouse y of 100 becomes 500.
		MouseY = Screen.height - Input.mousePosition.y;
		
		if(bShowContinueScreen)
		{
			// While the continue screen is up, each overlay sprite's ScreenPosition, including
			// each life digit's, is written back through its setter every frame.
			LostBackground.ScreenPosition = LostBackground.ScreenPosition;
			ContinueText.ScreenPosition = ContinueText.ScreenPosition;
			MaxHead.ScreenPosition = MaxHead.ScreenPosition;			
			ContinueButton.Sprite.ScreenPosition = ContinueButton.Sprite.ScreenPosition;
			MenuButton.Sprite.ScreenPosition = MenuButton.Sprite.ScreenPosition;
			x.ScreenPosition = x.ScreenPosition;
			
			foreach(KZSprite ks in LifeDisplay)
				ks.ScreenPosition = ks.ScreenPosition;
			
			// Clicks are handled here, so no menu input reaches MenuDisplay while this screen
			// shows.
			UpdateContinueScreen(MouseX, MouseY);
		}
		else
		{
			//if the cursor changed then recalc bounds
			MenuDisplay.SetMousePosition(MouseX, MouseY);
			
			// On a frame where MenuDisplay switched menus, no press, drag or release is sent. The
			// held state is also dropped, so letting go later does not count as a release on the
			// new menu.
			if(MenuDisplay.SwitchedFrame) //dont do clicks with changing frmaes
			{
				PreviouseMouseDown = false;
			}
			else
			{
				if(Input.GetKeyDown(KeyCode.Mouse0))
				{
					MenuDisplay.SetMouseClick( MouseX, MouseY );
					
					PreviouseMouseDown = true;
				}
				 // while moving the cursor after clicking and before releasing
				else if(Input.GetKey(KeyCode.Mouse0))
				{
					MenuDisplay.SetMouseDrag( MouseX, MouseY );
					
					PreviouseMouseDown = true;
				}
				else
				{
					// A release is reported only if the button was down last frame; otherwise an
					// idle frame sends nothing.
					if ( PreviouseMouseDown )
					{
						MenuDisplay.SetMouseRelease( MouseX, MouseY );
					}
					 
					PreviouseMouseDown = false;
				}
			}
		}
	}
	
	/// <summary>
	/// Draws the same things as OnPostRender but skips the bloom check, for callers that draw the
	/// HUD themselves. Each AdjustResolution must come before its SetScreenResolution, because it
	/// compares the screen with the size stored by the previous SetScreenResolution.
	/// </summary>
	public void RenderHUD()
	{
		if ( GlobalRegistry.HideHud )//if hud shouldn0t be shown then just dont
			return;
		
		KZSpriteCollection.AdjustResolution();
		KZSprite.LoadMatrix();	//setup camera.loadModelView()
		
		KZSpriteCollection.RenderSprites();
		
		KZSprite.RestoreMatrix();//resets the camera.loadModelView()
		KZSpriteCollection.SetScreenResolution();
		
		//render menus with there own set of sprites so they get rendered on top
		MenuDisplay.AdjustResolution();
		KZSprite.LoadMatrix();
		
		MenuDisplay.RenderSprites();
		
		KZSprite.RestoreMatrix();
		MenuDisplay.SetScreenResolution();
	}
	
	public void OnPostRender()
	{
		if ( GlobalRegistry.HideHud )//if hud shouldn0t be shown then just dont
			return;
		
		// If an enabled bloom-and-flares component is on this object, this callback draws nothing,
		// and the HUD appears only if RenderHUD is called.
		if(CachedGameObject.GetComponent<BloomAndFlares>() != null && CachedGameObject.GetComponent<BloomAndFlares>().enabled)
			return;
		
		KZSpriteCollection.AdjustResolution();
		KZSprite.LoadMatrix();	//setup camera.loadModelView()
		
		KZSpriteCollection.RenderSprites();
		
		KZSprite.RestoreMatrix();//resets the camera.loadModelView()
		KZSpriteCollection.SetScreenResolution();
		
		//render menus with there own set of sprites so they get rendered on top
		MenuDisplay.AdjustResolution();
		KZSprite.LoadMatrix();
		
		MenuDisplay.RenderSprites();
		
		KZSprite.RestoreMatrix();
		MenuDisplay.SetScreenResolution();
	}
	
	/// <summary>
	/// Clears the life digits and restores the player's speed and full health. It also frees input,
	/// puts time back to 1, removes the overlay sprites and relocks the cursor before the main
	/// character component resumes the game.
	/// </summary>
	public void ContinueGame()
    {
		foreach(KZSprite ks in LifeDisplay)
			KZSpriteCollection.RemoveSprite(ks);
            
		LifeDisplay.Clear();
        Game.player.WalkSpeed = 7;
		Game.player.HasDied = false;
		Game.player.Health = Game.player.MaxHealth;
		GlobalRegistry.FreezePlayerInput = false;
		
		Time.timeScale = 1;	
		
		KZSpriteCollection.RemoveSprite(LostBackground);
		KZSpriteCollection.RemoveSprite(ContinueText);
		KZSpriteCollection.RemoveSprite(MaxHead);			
		KZSpriteCollection.RemoveSprite(ContinueButton.Sprite);
		KZSpriteCollection.RemoveSprite(MenuButton.Sprite);
		KZSpriteCollection.RemoveSprite(x);
		GlobalRegistry.ShowContinue = false;
		
		Screen.lockCursor = true;
		bShowContinueScreen = false;
		if(Game.player != null)
		{
			Game.player.gameObject.GetComponent<KZMainCharacter>().ResumeGame();
		}
    }
	
	/// <summary>
	/// Removes the same overlay and digit sprites as ContinueGame but leaves time scale and player
	/// state alone before leaving for the main menu.
	/// </summary>
	public void MainMenu()
	{
		KZSpriteCollection.RemoveSprite(LostBackground);
		KZSpriteCollection.RemoveSprite(ContinueText);
		KZSpriteCollection.RemoveSprite(MaxHead);			
		KZSpriteCollection.RemoveSprite(ContinueButton.Sprite);
		KZSpriteCollection.RemoveSprite(MenuButton.Sprite);
		KZSpriteCollection.RemoveSprite(x);
		foreach(KZSprite ks in LifeDisplay)
			KZSpriteCollection.RemoveSprite(ks);
		LifeDisplay.Clear();
		
		bShowContinueScreen = false;
		
		Game.ExitToMainMenu();
	}
	
	/// <summary>
	/// Each call creates new overlay sprites and buttons and subscribes this instance's
	/// ContinueGame and MainMenu to the buttons. The two materials, LifeDisplay and FontMap are
	/// created only while still null.
	/// </summary>
	public void InitOverlay()
	{		
		if ( bg == null )
			bg = Resources.Load( "Materials/NewWeaponDisplayBackground" ) as Material;
						
		if ( ui == null )
			ui = Resources.Load( "Materials/HUDMaterial" ) as Material;
		
		LostBackground = new KZSprite( bg, BackgroundRect, BackgroundRect );
		ContinueText = new KZSprite( ui, new Rect( 236f, 60f, ContinueRect.width, ContinueRect.height ), ContinueRect);
		MaxHead = new KZSprite( ui, new Rect( 320f, 163f, HeadRect.width, HeadRect.height ), HeadRect);
		x = new KZSprite( ui, new Rect( 402f, 184f, xRect.width, xRect.height ), xRect);

		ContinueButton = new MenuButton( ui );
		MenuButton = new MenuButton( ui);
		
		ContinueButton.Sprite.TexturePosition = ContinueIdle;
		MenuButton.Sprite.TexturePosition = MenuIdle;
		
		ContinueButton.Position = new Vector2(318, 259);
		MenuButton.Position = new Vector2(471, 259);
		
		ContinueButton.OnClick += ContinueGame;
		MenuButton.OnClick += MainMenu;
		
		if(LifeDisplay == null)
			LifeDisplay = new List<KZSprite>();
		
		if(FontMap == null)
		{
			FontMap = new Dictionary<char, Rect>();
			FontMap.Add( '0', new Rect( 210f, 567f , 27f, 31f ) );
			FontMap.Add( '1', new Rect( 243f, 567f, 14f, 31f ) );
			FontMap.Add( '2', new Rect( 263f, 567f, 24f, 32f ) );
			FontMap.Add( '3', new Rect( 293f, 567f, 21f, 31f ) );
			FontMap.Add( '4', new Rect( 320f, 567f, 22f, 31f ) );
			FontMap.Add( '5', new Rect( 348f, 567f, 20f, 31f ) );
			FontMap.Add( '6', new Rect( 375f, 567f, 21f, 31f ) );
			FontMap.Add( '7', new Rect( 402f, 566f, 21f, 32f ) );
			FontMap.Add( '8', new Rect( 429f, 567f, 24f, 31f ) );
			FontMap.Add( '9', new Rect( 459f, 567f, 22f, 31f ) );
		}
	}
	
	/// <summary>
	/// Lays out NumLifes as digit sprites from left to right starting at (433, 179), each digit
	/// moving right by its glyph width. For 12 lives, '1' (14 wide) lands at x 433 and '2' at 447.
	/// Only digits have FontMap entries, so any other character would make the dictionary lookup
	/// throw.
	/// </summary>
	public void PrintLives()
    {
        string snum = Game.player.NumLifes.ToString(); 
        float w = 0f; 
		KZSprite num;
		Rect r;
		Rect wr;
            
		float left = 433f;
		float top = 179f;

		// The old digits are taken out of the collection first, so repeated calls do not stack
		// copies.
		foreach(KZSprite ks in LifeDisplay)
			KZSpriteCollection.RemoveSprite(ks);
            
		LifeDisplay.Clear();
            
		
        foreach(char c in snum)
        {
            r  = FontMap[c];
            wr = new Rect(left + w, top, r.width, r.height);
            num = new KZSprite(ui, wr, r);
            LifeDisplay.Add(num);
            KZSpriteCollection.InsertSprite(num);
            w += r.width;
        }  
   }
	
	/// <summary>
	/// Sprites inserted at index 0 end up in reverse order, and RenderSprites walks the list from
	/// the end. So the background is drawn first among these, then text, head, buttons and x, and
	/// the life digits last, all after sprites that were registered earlier.
	/// </summary>
	public void ContinueScreen()
	{	
		bShowContinueScreen = true;
		Screen.lockCursor = false;
		KZSpriteCollection.InsertSprite(LostBackground);
		KZSpriteCollection.InsertSprite(ContinueText);
		KZSpriteCollection.InsertSprite(MaxHead);			
		KZSpriteCollection.InsertSprite(ContinueButton.Sprite);
		KZSpriteCollection.InsertSprite(MenuButton.Sprite);
		KZSpriteCollection.InsertSprite(x);

		PrintLives();
		
		GlobalRegistry.ShowContinue = true;
		
		// Game time is slowed to a ten-thousandth rather than stopped; ContinueGame puts it back
		// to 1.
		Time.timeScale = 0.0001f;
		
	}
	public static void ShowContinueScreen()
	{
    	// This static entry point needs a KZSpriteCamera on the main camera.
    	Camera.main.GetComponent<KZSpriteCamera>().ContinueScreen();
	}
	
	/// <summary>
	/// Hovering swaps each button to its over texture. A click fires on the frame the button goes
	/// down, not on release as it does through MenuDisplay. Inside this method, x is the float
	/// parameter, which hides the static x sprite.
	/// </summary>
	public void UpdateContinueScreen(float x, float y)
	{
		if(ContinueButton.PointInBounds(x, y))
		{
			if(Input.GetKeyDown(KeyCode.Mouse0))
				ContinueButton.Clicked();
			ContinueButton.Sprite.TexturePosition = ContinueOver;
		}
		else
			ContinueButton.Sprite.TexturePosition = ContinueIdle;
		
		if(MenuButton.PointInBounds(x, y))
		{
		   if(Input.GetKeyDown(KeyCode.Mouse0))
	        	MenuButton.Clicked();
			MenuButton.Sprite.TexturePosition = MenuOver;
		}
	    else
	    	MenuButton.Sprite.TexturePosition = MenuIdle;	
	}
}
