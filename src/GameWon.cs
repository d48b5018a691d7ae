/*
 * Shows the end-of-game screen with a main-menu button plus the total crystals and total play
 * time, written as digit sprites cut from a glyph table in the same texture. Start builds the
 * background, button and glyph map. Each Update handles the mouse press, hold and release state
 * and the button. Unless the button was clicked, it then removes last frame's digit sprites and
 * inserts fresh ones into the shared KZSpriteCollection. OnPostRender draws that collection in an
 * orthographic pass, and a click calls GoToMainMenu to leave.
 */
using UnityEngine;
using System.Collections.Generic;

/******************************************************/
/******************************************************/
//	GameWon - Handles the completion of the game
//      total game time and the total crystals collected.
/******************************************************/
/******************************************************/
[RequireComponent(typeof(AudioSource))]
public class GameWon : ExtendedBehaviour
{
	private enum eMouseState
	{
		NONE = 0,
		DOWN,
		HOLD,
		UP,
	};
	protected Material m;
	protected KZSprite Background;
	protected MenuButton MainMenuButton;
		
	/// <summary>
	/// Digit sprites this object put into the shared collection, kept so the next rebuild can
	/// remove exactly those before adding new ones.
	/// </summary>
	protected List<KZSprite> CrystalsCollected = new List<KZSprite>();
	protected List<KZSprite> CompletionTime = new List<KZSprite>();
	/// <summary>
	/// Maps each printable character to its glyph rect in texture pixels; only the digits and ':'
	/// are filled in.
	/// </summary>
	protected Dictionary<char,Rect> GameWonFontMap = new Dictionary<char,Rect>();

	public ButtonClicked GoToMenu;
	public AudioClip Sound_Button;

	/// <summary>
	/// Used as the background's texture region, the lower 800x400 block of the texture.
	/// </summary>
	public static Rect BackgroundPosition = new Rect(0,400,800,400);
	public static Rect MainMenuBtn = new Rect(819,195,122,33);
	public static Rect MainMenuOver = new Rect(813,234,134,33);

	private float MouseX;
	private float MouseY;
	private eMouseState MouseState;
	private bool PreviouseMouseDown;

	/*******************************************************/
	//A function to load the menu
	/*******************************************************/
	public void GoToMainMenu()
	{
		Time.timeScale = 1.0f;
		Screen.lockCursor = false;
		KZSpriteCollection.Clear();
		Application.LoadLevel("MainMenu");
	}

	void Start ()
	{
		Screen.lockCursor=false;
		
		//Load materials
		m = Resources.Load("Materials/GameOvermaterial") as Material;
		
		Background = new KZSprite(m,new Rect(0,0,800,400),BackgroundPosition);
		MainMenuButton = new MenuButton(m);
		
		MainMenuButton.TexturePosition = MainMenuBtn;
		UpdateResolution();

		MainMenuButton.OnClick +=GoToMainMenu;
		
		//Add our UI elements
		KZSpriteCollection.AddSprite(MainMenuButton.Sprite);	
		KZSpriteCollection.AddSprite(Background);
		
		//build the font map
		GameWonFontMap.Add('0',new Rect(822,286,20,22));
		GameWonFontMap.Add('1',new Rect(851,286,11,22));
		GameWonFontMap.Add('2',new Rect(871,286,17,23));
		GameWonFontMap.Add('3',new Rect(898,286,15,22));
		GameWonFontMap.Add('4',new Rect(923,286,16,22));
		GameWonFontMap.Add('5',new Rect(822,323,15,22));
		GameWonFontMap.Add('6',new Rect(847,323,15,22));
		GameWonFontMap.Add('7',new Rect(871,323,16,22));
		GameWonFontMap.Add('8',new Rect(896,323,17,22));
		GameWonFontMap.Add('9',new Rect(923,323,16,22));
		GameWonFontMap.Add(':',new Rect(949,323,8,21));
		
		//set the volume of the audio
		gameObject.GetComponent<AudioSource>().volume = KZ_AudioManager.MasterVolume * KZ_AudioManager.MusicVolume;
	}

	/*******************************************************/
	//Print the total crystals collected on our UI
	/*******************************************************/
	void PrintCrystals()
	{
		foreach(KZSprite sprite in CrystalsCollected)
		{
			// Removing the previous frame's sprites first stops digits from piling up in the
			// collection, since this runs every frame.
			KZSpriteCollection.RemoveSprite(sprite);
		}
		
		CrystalsCollected.Clear();
		
		string crystals = "";
		// Appending to a string turns the count into its decimal text, one glyph per character.
		crystals = crystals + GlobalRegistry.TotalCrystalsCollected;
		
		Rect crystalFontLocation;
		Rect crystalNumberLocation;
		KZSprite crystalDigitSprite;
		float crystalSpriteStartX = 366;
		float crystalSpriteStartY = 206;
		float offset = 0;
		
		foreach (char crystalDigit in crystals)
		{
			// Each glyph is drawn at its texture size, so the screen rect takes the glyph's width
			// and height unchanged.
			crystalFontLocation = GameWonFontMap[crystalDigit];
			crystalNumberLocation = new Rect(crystalSpriteStartX + offset,crystalSpriteStartY,crystalFontLocation.width,crystalFontLocation.height);
			crystalDigitSprite = new KZSprite(m,crystalNumberLocation,crystalFontLocation);
			CrystalsCollected.Add(crystalDigitSprite);
			KZSpriteCollection.InsertSprite(crystalDigitSprite);
			// Glyphs are laid left to right by their own widths; for 42, '4' (16 wide) sits at
			// x=366 and '2' at x=382.
			offset += crystalFontLocation.width;
		}
	}

	/*******************************************************/
	//Print the total game time on our UI
	/*******************************************************/
	void PrintTime()
	{
		foreach(KZSprite sprite in CompletionTime)
		{
			KZSpriteCollection.RemoveSprite(sprite);
		}
		
		CompletionTime.Clear();
		
		// The cast binds to TotalTimePlayed before the division, so fractions of a second are
		// dropped; 3725.9 gives 1 hour, 2 minutes, 5 seconds, printed "01:02:05".
		int hours = (int)GlobalRegistry.TotalTimePlayed / 3600;
		int minutes = ((int)GlobalRegistry.TotalTimePlayed - hours * 3600) / 60;
		int seconds = (int)GlobalRegistry.TotalTimePlayed - hours * 3600 - minutes * 60;
		
		string gameTime = "";
		// With zero hours the hour field and its colon are left out, so 125 seconds prints as
		// "02:05".
		if(hours > 0)
		{
			if(hours.ToString().Length >= 2)
			{
				// Only the first two digits are kept, so 123 hours prints as "12".
				gameTime += hours.ToString().Substring(0,2);
			}
			else if(hours.ToString().Length == 1)
			{
				gameTime = gameTime + "0"+hours;
			}
			else
				gameTime = gameTime +hours;
			
			gameTime += ":";
		}
		
		// Minutes and seconds are zero-padded to two digits, so 7 becomes "07".
		if(minutes.ToString().Length >= 2)
		{
			gameTime += minutes.ToString().Substring(0,2);
		}
		else if(minutes.ToString().Length == 1)
		{
			gameTime = gameTime + "0"+minutes;
		}
		else
			gameTime = gameTime +minutes;
		
		gameTime += ":";
		
		if(seconds.ToString().Length >= 2)
		{
			gameTime += seconds.ToString().Substring(0,2);
		}
		else if(seconds.ToString().Length == 1)
		{
			gameTime = gameTime + "0"+seconds;
		}
		else
			gameTime = gameTime + seconds;
		
		Rect fontLocation;
		Rect numberLocation;
		KZSprite digitSprite;
		float spriteStartX = 366;
		// Sits 35 pixels below the crystal row at y=206, on the same left edge x=366.
		float spriteStartY = 241;
		float offset = 0;
		
		foreach (char digit in gameTime)
		{
			fontLocation = GameWonFontMap[digit];
			numberLocation = new Rect(spriteStartX + offset,spriteStartY,fontLocation.width,fontLocation.height);
			digitSprite = new KZSprite(m,numberLocation,fontLocation);
			CompletionTime.Add(digitSprite);
			KZSpriteCollection.InsertSprite(digitSprite);
			offset += fontLocation.width;
		}
	}

	private void UpdateResolution()
	{
		Background.ScreenPosition = Background.ScreenPosition;
		
		// Same vertical position as the other screens' buttons but 15 pixels lower, at y=305.
		MainMenuButton.Position = new Vector2(300,305);
	}

	/*******************************************************/
	//Update our UI and button behaviors
	/*******************************************************/
	void Update () 
	{
		Time.timeScale = 1.0f;
		MouseX = Input.mousePosition.x;
		// Flips y from Unity's bottom-left origin to the top-left origin used by the button rects.
		MouseY = Screen.height - Input.mousePosition.y;
		
		//handle mouse click state. Simplifies button behavior
		if(Input.GetKeyDown(KeyCode.Mouse0))
		{
			MouseState = eMouseState.DOWN;
			if(MainMenuButton.PointInBounds(MouseX,MouseY))
			{
				KZ_AudioManager.PlaySound(Sound_Button,CachedTransform);
			}
			PreviouseMouseDown = true;
		}
		else if(Input.GetKey(KeyCode.Mouse0))
		{
			MouseState = eMouseState.HOLD;
			PreviouseMouseDown = true;
		}
		else
		{
			if(PreviouseMouseDown)
			{
				MouseState = eMouseState.UP;
			}
			else
				MouseState = eMouseState.NONE;
			
			PreviouseMouseDown = false;
		}
		
		//handle the exit button state and choose proper texture
		if(MouseState == eMouseState.UP && MainMenuButton.PointInBounds(MouseX,MouseY))
		{
			MainMenuButton.Clicked();
			// Returning skips the digit rebuild for the frame in which the menu scene is
			// requested.
			return;
		}
		else if(MainMenuButton.PointInBounds(MouseX,MouseY))
		{
			MainMenuButton.TexturePosition = MainMenuOver;
		}
		else
		{
			MainMenuButton.TexturePosition = MainMenuBtn;
		}
		
		//print our UI elements
		PrintCrystals();
		// Both rebuilds happen every frame, so any change to the registry totals shows up on the
		// next frame.
		PrintTime();
		UpdateResolution();
	}

	/***********************************************************/
	//Call the KZSpriteCollection rendering method for our display
	/***********************************************************/
	void OnPostRender () 
	{
	    KZSprite.LoadMatrix();
		
	    KZSpriteCollection.RenderSprites();

	    KZSprite.RestoreMatrix();
	}
}
