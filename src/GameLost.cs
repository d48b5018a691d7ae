/*
 * Shows a game-over screen made of a background sprite and one main-menu button, drawn through the
 * shared KZSpriteCollection. Start builds and registers the sprites, Update turns the left mouse
 * button into a press, hold and release state and handles hover and click, and OnPostRender draws
 * the collection. A click runs GoToMainMenu, which resets global state and loads the menu scene.
 */
using UnityEngine;

/******************************************************/
/******************************************************/
//	GameLost - Handles the game over screen and the
//      return to the main menu.
/******************************************************/
/******************************************************/
[RequireComponent(typeof(AudioSource))]
public class GameLost : ExtendedBehaviour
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
	public ButtonClicked GoToMenu;
	public AudioClip Sound_Button;

	/// <summary>
	/// Pixel rect inside the material's texture; Start passes it as the background's texture
	/// region, and the screen rect is fixed at 0,0,800,400.
	/// </summary>
	public static Rect BackgroundPosition = new Rect(0,0,800,400);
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
		// The collection is static, so it is emptied here before the scene changes.
		KZSpriteCollection.Clear();
		Game.player = null;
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
		
		//Add our sprites to the collection
		KZSpriteCollection.AddSprite(MainMenuButton.Sprite);	
		KZSpriteCollection.AddSprite(Background);
		
		//set the volume of the audio
		gameObject.GetComponent<AudioSource>().volume = KZ_AudioManager.MasterVolume * KZ_AudioManager.MusicVolume;
	}

	private void UpdateResolution()
	{
		// Assigning the property to itself reruns its setter, which rebuilds the normalized quad
		// from the current Screen size, so calling this every frame follows window resizes.
		Background.ScreenPosition = Background.ScreenPosition;
		
		MainMenuButton.Position = new Vector2(300,290);
	}

	/*******************************************************/
	//Update our UI and button behaviors
	/*******************************************************/
	void Update () 
	{
		Time.timeScale = 1.0f;
		MouseX = Input.mousePosition.x;
		// Input.mousePosition counts y up from the bottom, while button rects count down from the
		// top; on a 400-pixel-high screen a mouse at y=100 becomes 300.
		MouseY = Screen.height - Input.mousePosition.y;
		
		//handle mouse click state. Simplifies button behavior
		if(Input.GetKeyDown(KeyCode.Mouse0))
		{
			MouseState = eMouseState.DOWN;
			PreviouseMouseDown = true;
			if(MainMenuButton.PointInBounds(MouseX,MouseY))
			{
				KZ_AudioManager.PlaySound(Sound_Button,CachedTransform);
			}
		}
		else if(Input.GetKey(KeyCode.Mouse0))
		{
			MouseState = eMouseState.HOLD;
			PreviouseMouseDown = true;
		}
		else
		{
			// UP lasts one frame, the first frame after a press or hold with the button released.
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
			// The click fires on release over the button, so pressing elsewhere and releasing on
			// it also counts.
			MainMenuButton.Clicked();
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
		
		UpdateResolution();
	}

	/***********************************************************/
	//Call the KZSpriteCollection rendering method for our display
	/***********************************************************/
	void OnPostRender () 
	{
	    // LoadMatrix sets the orthographic 0..1 projection the sprites' coordinates rely on;
	    // RestoreMatrix must follow to pop it.
	    KZSprite.LoadMatrix();
		
	    KZSpriteCollection.RenderSprites();

	    KZSprite.RestoreMatrix();
	}
}
