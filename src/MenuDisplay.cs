/*
 * Routes menu switching, mouse input and resolution updates to whichever of five menu objects is
 * active, chosen by a lowercase name string, and draws registered sprites in batches grouped by
 * material. ShowMenu exits the old menu, enters the new one and raises switchFrame. While that
 * flag is up, mouse position, click and drag are ignored. Reading SwitchedFrame clears it.
 * AdjustResolution compares the screen size with the values stored by SetScreenResolution.
 */
using UnityEngine;
using System.Collections.Generic;

public class MenuDisplay
{
	public static AudioMenu audio = new AudioMenu();
	public static ControlsMenu controls;
	public static OptionsMenu options = new OptionsMenu();
	public static PauseMenu pause = new PauseMenu();
	public static VideoMenu video = new VideoMenu();
	
	public static string current_menu = "none";
	
	/// <summary>
	/// Reading this returns the flag and clears it, so only the first read after a ShowMenu call
	/// sees true.
	/// </summary>
	public static bool SwitchedFrame 
	{ 
		get 
		{ 
			bool ret = MenuDisplay.switchFrame; 
			switchFrame = false; 
			return ret; 
		} 
	}
	
	public static string CurrentMenu
	{
		get { return current_menu; }
	}
	
	private MenuDisplay()
	{ 
		
	}
	
	public static void ShowMenu(string menu)
	{		
		// Lowercasing lets "Pause" match "pause". Any other name becomes "none", which exits the
		// current menu and enters nothing.
		menu = menu.ToLower ();
		switchFrame = true;
		
		if ( menu != "audio" && menu != "controls" && menu != "options" && menu != "pause" && menu != "video")
			menu = "none";
		
		// The old menu is exited before the new one is entered. Passing the current name exits
		// that menu and then enters it again.
		if ( current_menu == "audio" )
			audio.Exit();
		else if ( current_menu == "controls" )
			controls.Exit();
		else if ( current_menu == "options" )
			options.Exit();
		else if ( current_menu == "pause" )
			pause.Exit();
		else if ( current_menu == "video" )
			video.Exit();
		
		if ( menu == "audio" )
		{
			audio.Enter();
			audio.UpdateResolution ();
		}
		else if ( menu == "controls" )
		{
			// Only the controls menu gets Init before each Enter.
			controls.Init();
			controls.Enter() ;
			controls.UpdateResolution();
		}
		else if ( menu == "options" )
		{
			options.Enter();
			options.UpdateResolution();
		}
		else if ( menu == "pause" )
		{
			pause.Enter();
			pause.UpdateResolution();
		}
		else if ( menu == "video" )
		{
			video.Enter();
			video.UpdateResolution();
		}
		
		current_menu = menu;
	}
	
	public static int m_nPrevScreenWidth = 0;
	public static int m_nPrevScreenHeight = 0;
	/// <summary>
	/// This acts only when Screen size differs from the stored values. It never stores the new size
	/// itself, so it keeps updating every call until SetScreenResolution runs.
	/// </summary>
	public static void AdjustResolution()
	{
		if (m_nPrevScreenWidth != Screen.width ||
		    m_nPrevScreenHeight != Screen.height)
		{
			if (current_menu == "audio") {
				audio.UpdateResolution();
			} else if (current_menu == "controls") {
				controls.UpdateResolution();
			} else if (current_menu == "options") {
				options.UpdateResolution();
			} else if (current_menu == "pause") {
				pause.UpdateResolution();
			} else if (current_menu == "video") {
				video.UpdateResolution();
			}
		}
	}
	
	public static void SetMousePosition(float x, float y)
	{
		// Input arriving while switchFrame is set is dropped until SwitchedFrame is read.
		if ( switchFrame )
			return;
		
		if ( current_menu == "audio" )
			audio.MousePosition(x,y);
		else if ( current_menu == "controls" )
			controls.MousePosition(x,y);
		else if ( current_menu == "options" )
			options.MousePosition(x,y);
		else if ( current_menu == "pause" )
			pause.MousePosition(x,y);
		else if ( current_menu == "video" )
			video.MousePosition(x,y);
	}
	
	public static void SetMouseClick(float x, float y)
	{
		if ( switchFrame )
			return;
		
		if ( current_menu == "audio" )
			audio.MouseClicked(x,y);
		else if ( current_menu == "controls" )
			controls.MouseClicked(x,y);
		else if ( current_menu == "options" )
			options.MouseClicked(x,y);
		else if ( current_menu == "pause" )
			pause.MouseClicked(x,y);
		else if ( current_menu == "video" )
			video.MouseClicked(x,y);
	}
	
	public static void SetMouseDrag(float x, float y)
	{
		if ( switchFrame )
			return;
		
		if ( current_menu == "audio" )
			audio.MouseDragged(x,y);
		else if ( current_menu == "controls" )
			controls.MouseDragged(x,y);
		else if ( current_menu == "options" )
			options.MouseDragged(x,y);
		else if ( current_menu == "pause" )
			pause.MouseDragged(x,y);
		else if ( current_menu == "video" )
			video.MouseDragged(x,y);
	}
	
	public static void SetMouseRelease(float x, float y)
	{
		// Release has no switchFrame check, so it reaches the menu even right after a switch.
		if ( current_menu == "audio" )
			audio.MouseReleased(x,y);
		else if ( current_menu == "controls" )
			controls.MouseReleased(x,y);
		else if ( current_menu == "options" )
			options.MouseReleased(x,y);
		else if ( current_menu == "pause" )
			pause.MouseReleased(x,y);
		else if ( current_menu == "video" )
			video.MouseReleased(x,y);
	}
	
	public static void SetScreenResolution()
	{
		m_nPrevScreenWidth = Screen.width;
		m_nPrevScreenHeight = Screen.height;
	}
	
	//================= SPRITE STUFF ======================================
	static List<KZSprite> m_lstSprites = new List<KZSprite>();
	public static Material m_MaterialBuffer = null;
	
	public static void Clear()
	{
		m_MaterialBuffer = null;
		m_lstSprites.Clear ();
	}
	
	public static void Add(KZSprite sprt)
	{
		m_lstSprites.Add (sprt);
	}
	
	public static void Remove(KZSprite sprt)
	{
		m_lstSprites.Remove(sprt);
	}
	
	//render sprites in order with proper materials
	public static int count; //cache for faster count comparison
	/// <summary>
	/// Example with materials [A, A, B] at indexes 0 to 2: i=2 (B) differs from the null buffer, so
	/// it begins a batch, renders, and ends the batch because index 1 uses A. i=1 begins a batch
	/// for A, and i=0 renders into it and ends it as the last sprite, giving two batches.
	/// </summary>
	public static void RenderSprites()
	{
		// Resetting the buffer makes the first sprite drawn always start a batch.
		m_MaterialBuffer = null;
		
		count = m_lstSprites.Count;
		for ( int i = count - 1; i >= 0; i-- )	//from the back of the list to the front
		{
			if ( m_lstSprites[i].RenderMaterial != m_MaterialBuffer ) //new material to render
			{
				m_MaterialBuffer = m_lstSprites[i].RenderMaterial;
				m_lstSprites[i].UseMaterial ();
				KZSprite.BeginQuad ();
			}
			
			m_lstSprites[i].Render();
			
			//the next one down has a different material
			if ( ( i - 1 >= 0 && m_lstSprites[i-1].RenderMaterial != m_MaterialBuffer ) || i - 1 < 0) // no more objects in the buffer
			{
				KZSprite.EndQuad();
			}
		}
	}
	
    /// <summary>
    /// ShowMenu sets this, and the SwitchedFrame getter clears it.
    /// </summary>
    public static bool switchFrame;
}
