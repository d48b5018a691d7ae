/*
 * Shows a timed message box with a portrait and a signal icon. Show stores the text, an optional
 * voice clip and the portrait source, and a coroutine opens the box after any delay. FixedUpdate
 * types one glyph about every 0.03 seconds, wrapping words within 165 pixels and paging after four
 * lines. When printing ends, the box closes once a 3 second wait is over and displayTime has
 * passed since opening, menu time excluded. The glyph list and messagePlaying are static, so every
 * instance shares them.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ComMessage : ExtendedBehaviour
{
	#region Protected Static Members

	protected static Dictionary<char, Rect> FontMap = new Dictionary<char, Rect>();

	//Speech display positional variables
	const int MaxLineLength = 165;
	/// <summary>
	/// LineSpace is the pixel step between lines and also the baseline height that glyphs are
	/// bottom-aligned to. MaxLines lines fit before the text pages. A word wraps when it would push
	/// the line past MaxLineLength pixels.
	/// </summary>
	const int LineSpace = 13;
	const int MaxLines = 4;

	//For rendering the font
	protected static List<KZSprite> msgSprites = new List<KZSprite>();

	#endregion

	#region Public Static Members

	/// <summary>
	/// True from the moment a message opens until it hides or the component is disabled.
	/// </summary>
	public static bool messagePlaying = false;

	#endregion

	#region Private Static Members

	//Rects for the comBox and the speakers
	private static Rect comBox_Texture = new Rect(505, 238, 327, 106);
	private static Rect wedge_Texture = new Rect(508, 155, 93, 83);
	private static Rect phones_Texture = new Rect(599, 155, 93, 83);

	//Rects for the comsignal strength icons
	private static Rect signalOneBar_Texture = new Rect(694, 218, 5, 16);
	private static Rect signalTwoBar_Texture = new Rect(694, 218, 10, 16);
	private static Rect signalThreeBar_Texture = new Rect(694, 218, 14, 16);
	private static Rect signalFourBar_Texture = new Rect(694, 218, 20, 16);

	#endregion

	#region Public Members

	//Material of the entire spritesheet
	public Material spriteSheet;

	public enum MessageSource
	{
		WEDGE,
		PHONES,
	}

	#endregion

	#region Private Members

	//string information for displaying
	private float displayTime;
	private AudioClip clipSound;
	private string message;
	private MessageSource source;

	private KZSprite comBox;
	private KZSprite comPicture;
	private KZSprite comSignalStrength;

	private bool displayComBox;
	private bool initialized;
	private bool hideMessage;
	private bool donePrinting;

	//Coordinates for display
	private float lastWidth;
	/// <summary>
	/// Seconds spent in a menu while the box is shown. It is added to startTime on resume, so
	/// paused time does not count toward displayTime.
	/// </summary>
	private float pauseAdjust;
	private float startTime;
	private int line;
	private int currentIndex;
	private float offset;
	private Rect r;
	private Rect s;

	//Signal Strength icon display
	int SignalBars = 4;
	private bool next = true;
	float lastLetterTime;
	float lastSignalModTime;

	#endregion

	#region MonoBehaviour Functions

	void Start()
	{
		if(!initialized)
		{
			comBox = new KZSprite(spriteSheet);
			comPicture = new KZSprite(spriteSheet);
			comSignalStrength = new KZSprite(spriteSheet);
			comBox.TexturePosition = comBox_Texture;
			initialized = true;
		}
	}

	public void Initialize()
	{
		if(!initialized)
		{
			comBox = new KZSprite(spriteSheet);
			comPicture = new KZSprite(spriteSheet);
			comSignalStrength = new KZSprite(spriteSheet);
			comBox.TexturePosition = comBox_Texture;
			initialized = true;
		}
	}

	//Show the message with delay
	public void Show(float time, float delayTime, string msg, AudioClip ac, MessageSource ms)
	{
		// The display time is raised to at least the clip length, so ac must not be null. With a
		// time of 2 and a 3.5 second clip, the box stays for 3.5 seconds.
		if (time < ac.length)
			time = ac.length;
		
		displayTime = time;
		clipSound = ac;
		message = msg;
		source = ms;
		StartCoroutine(PlayMessage(delayTime));
	}
	
	//Show the message without a clip with delay
	public void Show(float time, float delayTime, string msg, MessageSource ms)
	{
		displayTime = time;
		message = msg;
		source = ms;
		StartCoroutine(PlayMessage(delayTime));
	}

	//Show the message
	public void Show(float time, string msg, AudioClip ac, MessageSource ms)
	{
		if (time < ac.length)
			time = ac.length;
		
		displayTime = time;
		clipSound = ac;
		message = msg;
		source = ms;
		StartCoroutine(PlayMessage(0));
	}

	//Show the message without a clip
	public void Show(float time, string msg, MessageSource ms)
	{
		displayTime = time;
		message = msg;
		source = ms;
		StartCoroutine(PlayMessage(0));
	}

	#endregion

	#region Private Functons

	IEnumerator PlayMessage(float delayTime)
	{
		if(delayTime > 0)
		{
			yield return new WaitForSeconds(delayTime);
		}

		// Only the portrait differs between sources. The wedge rect's size is used for both
		// portraits, and both rects are 93 by 83.
		if(source == MessageSource.PHONES)
			comPicture.TexturePosition = phones_Texture;
		else if(source == MessageSource.WEDGE)
			comPicture.TexturePosition = wedge_Texture;
		
		// The box top sits at 74% of the screen height. Glyph and signal positions are computed
		// from the same base, so they move together.
		comBox.ScreenPosition = new Rect(0, Screen.height * .74f, comBox_Texture.width, comBox_Texture.height);
		comPicture.ScreenPosition = new Rect(10, Screen.height * .74f + 5, wedge_Texture.width, wedge_Texture.height);

		ApplySignalStrength();
			
		currentIndex = 0;
		line = 0;
		displayComBox = true;

		messagePlaying = true;

		if(clipSound != null)
			KZ_AudioManager.PlayVoiceOver(clipSound, 1.0f, true, true);

		startTime = Time.time;
	}

	IEnumerator HideMessage(float length)
	{
		yield return new WaitForSeconds(length);

		clipSound = null;
		hideMessage = true;
	}

	void Update()
	{
		if(displayComBox)
		{
			// While any menu is open, the voice-over audio is paused and the hide check is
			// skipped.
			if(MenuDisplay.CurrentMenu != "none")
			{
				if(audio.isPlaying)
					audio.Pause();
	
				// Accumulated in seconds, as startTime is.
				pauseAdjust += Time.deltaTime;
				return;
			}
	
			// On the first frame after the menu closes, the paused span shifts startTime forward.
			// For example, a 2 second pause makes the box hide 2 seconds later.
			if(pauseAdjust > 0)
			{
				startTime += pauseAdjust;
				pauseAdjust = 0;
				audio.Play();
			}
		
			// Both conditions are needed. hideMessage is set 3 seconds after the last glyph, while
			// displayTime is measured from opening. The reset below leaves the instance ready for
			// the next Show.
			if(hideMessage == true && Time.time - startTime > displayTime)
			{
				msgSprites.Clear();
				displayComBox = false;
				messagePlaying = false;

				hideMessage = false;
				donePrinting = false;
				offset = 0f;
	
				lastLetterTime = 0;
				lastSignalModTime = 0;
			}
		}
	}

	void FixedUpdate()
	{
		// A change of screen width rebuilds the positions and restarts printing from the first
		// character, because placed glyphs depend on the screen height.
		if(Screen.width != lastWidth)
			UpdateSpritePositions();
			
		//If the comBox is currently displayed then check to see if it is time to draw another character
		if(displayComBox && (Time.time - lastLetterTime > 0.03f) && !donePrinting)
		{
			DisplayMessage();
		}
		
		if(Time.time - lastSignalModTime > 0.5f)
		{
			ModulateSignalStrength();
		}
		
		lastWidth = Screen.width;
	}

	/// <summary>
	/// Draws the box, then the portrait, then the signal icon, then every placed glyph, all between
	/// LoadMatrix and RestoreMatrix. Nothing is drawn while a menu is open.
	/// </summary>
	void RenderHUD()
	{
		if(displayComBox)
		{
			if(MenuDisplay.CurrentMenu == "none")
			{
                KZSprite.LoadMatrix();
				comBox.UseMaterial();
				KZSprite.BeginQuad();
				comBox.Render();
				KZSprite.EndQuad();
				
				comPicture.UseMaterial();
				KZSprite.BeginQuad();
				comPicture.Render();
				KZSprite.EndQuad();
				
				comSignalStrength.UseMaterial();
				KZSprite.BeginQuad();
				comSignalStrength.Render();
				KZSprite.EndQuad();
				
				//Render the font
				foreach(KZSprite sprite in msgSprites)
				{
					sprite.UseMaterial();
					KZSprite.BeginQuad();
					sprite.Render();
					KZSprite.EndQuad();
				}
                KZSprite.RestoreMatrix();
			}
		}
	}

	void OnPostRender()
	{
		// Does the same drawing as RenderHUD, but is skipped when an enabled BloomAndFlares
		// component is on this object.
		if (CachedGameObject.GetComponent<BloomAndFlares>() != null && CachedGameObject.GetComponent<BloomAndFlares>().enabled)
			return;
		
		if(displayComBox)
		{
			if(MenuDisplay.CurrentMenu == "none")
			{
                KZSprite.LoadMatrix();
				comBox.UseMaterial();
				KZSprite.BeginQuad();
				comBox.Render();
				KZSprite.EndQuad();
				
				comPicture.UseMaterial();
				KZSprite.BeginQuad();
				comPicture.Render();
				KZSprite.EndQuad();
				
				comSignalStrength.UseMaterial();
				KZSprite.BeginQuad();
				comSignalStrength.Render();
				KZSprite.EndQuad();
				
				//Render the font
				foreach(KZSprite sprite in msgSprites)
				{
					sprite.UseMaterial();
					KZSprite.BeginQuad();
					sprite.Render();
					KZSprite.EndQuad();
				}
                KZSprite.RestoreMatrix();
			}
		}
	}

	void UpdateSpritePositions()
	{
		comBox.ScreenPosition = new Rect(0, Screen.height * .74f, comBox_Texture.width, comBox_Texture.height);
		comPicture.ScreenPosition = new Rect(10, Screen.height * .74f + 5, wedge_Texture.width, wedge_Texture.height);
		
		// Clearing the glyphs and zeroing currentIndex and offset makes DisplayMessage reprint the
		// message from the start at the new positions.
		msgSprites.Clear();
		
		currentIndex = 0;
		offset = 0;
		
		ApplySignalStrength();
	}
	
	//The red text only goes to the right of the wedge portion. This function returns the length of the next word in the string
	float GetSizeOfNextWord(int index)
	{
		// Sums glyph widths from index up to the next whitespace or the end of the string. For "Go
		// now" from index 0 it returns 7 + 6 = 13.
		float size = 0;
		
		for(int i = index; i < message.Length; i++)
		{
			if(char.IsWhiteSpace(message[i]))
				break;
			
			size += ComFontSheet.GetRect(message[i]).width;
		}
		
		return size;
	}
	
	//Display the current character in the message
	void DisplayMessage()
	{
		if(currentIndex < message.Length)
		{
			if(next)
			{
				//If we reached a space then don't bother displaying anything.  The offset will take care of spacing
				if(char.IsWhiteSpace(message[currentIndex]))
				{
					// A space advances the pen 5 pixels without drawing a sprite. The wrap test
					// then looks ahead: with offset 150 and a next word 20 wide, 170 > 165, so
					// that word starts a new line.
					offset += 5;
					
					//If we reached the end of a word check to make sure the next word is going to fit on the line. If not, move to the next line.
					if(currentIndex + 1 < message.Length && !char.IsWhiteSpace(message[currentIndex + 1]) &&  offset + GetSizeOfNextWord(currentIndex + 1) > MaxLineLength)
					{
						line += 1;
						offset = 0;
		
						// When the line count reaches 4, printing stops. ChangeScreen clears the
						// page 2.5 seconds later and continues with the character after this
						// space.
						if(line >= MaxLines)
						{
							next = false;
							
							StopCoroutine("ChangeScreen");
							StartCoroutine(ChangeScreen(2.5f));
						}
					}
				}
				else
				{
					r = ComFontSheet.GetRect(message[currentIndex]);

					float adjustY = LineSpace;
	
					// Glyphs sit on a 13 pixel baseline because y adds 13 minus the glyph height,
					// so an A (10 tall) is 3 pixels below the line top. Descenders add 40% of
					// their height, so a 13 pixel g drops 5.2 pixels below the baseline.
					if(message[currentIndex] == 'q' || message[currentIndex] == 'y' || message[currentIndex] == 'p' || message[currentIndex] == 'g')
						adjustY += r.height * .4f;
	
					s = new Rect(107 + offset, Screen.height * .74f + 20 + (adjustY - r.height) + (line * LineSpace), r.width, r.height);
					KZSprite spriteLetter = new KZSprite(spriteSheet, s, r);
					msgSprites.Add(spriteLetter);
					offset += r.width;
				}
			
				lastLetterTime = Time.time;
				currentIndex++;
			}
		}
		else
		{
			// Setting donePrinting stops FixedUpdate from calling this again, so HideMessage
			// starts only once per message.
			donePrinting = true;
			StartCoroutine(HideMessage(3));
		}
	}
	
	//Modulate the signal strength between -1 and +1 bar
	void ModulateSignalStrength()
	{
		int modification = 0;

		if(SignalBars == 1)
		{
			// Integer Random.Range excludes its upper bound. One bar can only stay or gain, four
			// can only stay or lose, and two or three move by -1, 0 or +1. The count therefore
			// stays between 1 and 4.
			modification = Random.Range(0, 2);
		}
		else if(SignalBars == 2)
		{
			modification = Random.Range(-1, 2);
		}
		else if(SignalBars == 3)
		{
			modification = Random.Range(-1, 2);
		}
		else if(SignalBars == 4)
		{
			modification = Random.Range(-1, 1);
		}
		
		lastSignalModTime = Time.time;
		SignalBars += modification;
		
		ApplySignalStrength();
	}
	
	//Display the signal strength on the screen
	void ApplySignalStrength()
	{
		if(SignalBars == 1)
		{
			comSignalStrength.ScreenPosition = new Rect(280, Screen.height * .74f + 25, signalOneBar_Texture.width, signalOneBar_Texture.height);
			comSignalStrength.TexturePosition = signalOneBar_Texture;
		}
		else if(SignalBars == 2)
		{
			comSignalStrength.ScreenPosition = new Rect(280, Screen.height * .74f + 25, signalTwoBar_Texture.width, signalTwoBar_Texture.height);
			comSignalStrength.TexturePosition = signalTwoBar_Texture;
		}
		else if(SignalBars == 3)
		{
			comSignalStrength.ScreenPosition = new Rect(280, Screen.height * .74f + 25, signalThreeBar_Texture.width, signalThreeBar_Texture.height);
			comSignalStrength.TexturePosition = signalThreeBar_Texture;
		}
		else if(SignalBars == 4)
		{
			comSignalStrength.ScreenPosition = new Rect(280, Screen.height * .74f + 25, signalFourBar_Texture.width, signalFourBar_Texture.height);
			comSignalStrength.TexturePosition = signalFourBar_Texture;
		}
	}

	IEnumerator NextCharacterWait(float length)
	{
		yield return new WaitForSeconds(length);
		next = true;
	}

	IEnumerator ChangeScreen(float length)
	{
		yield return new WaitForSeconds(length);
		
		msgSprites.Clear();
		line = 0;
		next = true;

		DisplayMessage();
	}

	void OnDisable()
	{
		// Drops the glyphs and clears the shared flag, so other code no longer sees a message as
		// playing.
		msgSprites.Clear();
		displayComBox = false;
		messagePlaying = false;
	}

	#endregion
}
