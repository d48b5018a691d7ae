/*
 * Runs the video quality screen. Each of the four detail rows applies its quality preset at once
 * and records its name in GlobalRegistry.VideoQuality. Apply returns to the options menu and keeps
 * the setting, while Cancel replays the preset saved on Enter and then returns. Enter takes that
 * snapshot and arms a one-click guard, which MouseClicked and MouseDragged clear. Row clicks are
 * hit-tested against the R1–R4 rectangles that UpdateResolution rebuilds, and MousePosition moves
 * a hover marker over the rows while keeping the selected row highlighted.
 */
using UnityEngine;

public class VideoMenu 
{
	private MenuLabel MenuTitle;
	private MenuButton LowDetailButton;
	private MenuButton MediumDetailButton;
	private MenuButton HighDetailButton;
	private MenuButton VeryHighDetailButton;
	private MenuButton ApplyButton;
	private MenuButton CancelButton;
	private MenuWindow DisplayWindow;
	private MenuPanel VideoPanel;
	/// <summary>
	/// This button is not clickable: it only draws the hover marker, which MousePosition moves over
	/// the row under the cursor.
	/// </summary>
	private MenuButton ActiveButton;
	private string VideoBackup;
	private float ScreenX;
	private float ScreenY;
	private float HalfW;
	private KZSprite background;
	public Material backgroundMaterial;
	private bool first_frame;
	
	/// <summary>
	/// Index of the selected row, from 0 (low) to 3 (very high), or -1 before any choice;
	/// MousePosition draws that row's button as active.
	/// </summary>
	protected int SelectedIndex = -1;
	
	private Rect R1 = new Rect(310, 126, 178, 37);
	private Rect R2 = new Rect(310, 166, 178, 37);
	private Rect R3 = new Rect(310, 206, 178, 37);
	private Rect R4 = new Rect(310, 246, 178, 37);

	/// <summary>
	/// Equal to 1/39; MousePosition multiplies a pixel offset by it to get a row index.
	/// </summary>
	public static float Reciprical39 = 0.025641026f;
	
	public VideoMenu()
	{
		MenuTitle = new MenuLabel();
		LowDetailButton = new MenuButton();
		MediumDetailButton = new MenuButton();
		HighDetailButton = new MenuButton();
		VeryHighDetailButton = new MenuButton();
		ApplyButton = new MenuButton();
		CancelButton = new MenuButton();
		DisplayWindow = new MenuWindow();
		VideoPanel = new MenuPanel();
		ActiveButton = new MenuButton();
		
		MenuTitle.TexturePosition = MenuAtlasPositions.VideoMenutitle;
		this.LowDetailButton.TexturePosition = MenuAtlasPositions.LowDetailBtnIdle;
		this.MediumDetailButton.TexturePosition = MenuAtlasPositions.MediumDetailBtnIdle;
		this.HighDetailButton.TexturePosition = MenuAtlasPositions.HighDetailBtnIdle;
		this.VeryHighDetailButton.TexturePosition = MenuAtlasPositions.VeryHighDetailBtnIdle;
		this.ApplyButton.TexturePosition = MenuAtlasPositions.ApplyButtonIdle;
		this.CancelButton.TexturePosition = MenuAtlasPositions.CancelButtonIdle;
		this.ActiveButton.TexturePosition = MenuAtlasPositions.DetailSelected;
		
		this.UpdateResolution();
		
		this.LowDetailButton.OnClick += new ButtonClicked(this.LowDetailButtonClicked);
		this.MediumDetailButton.OnClick += new ButtonClicked(this.MediumDetailButtonClicked);
		this.HighDetailButton.OnClick += new ButtonClicked(this.HighDetailButtonClicked);
		this.VeryHighDetailButton.OnClick += new ButtonClicked(this.VeryHighDetailButtonClicked);
		this.ApplyButton.OnClick += new ButtonClicked(this.ApplyButtonClicked);
		this.CancelButton.OnClick += new ButtonClicked(this.CancelButtonClicked);
	}
	/// <summary>
	/// Each detail handler sets the row index, the stored quality name, the quality level, the main
	/// camera's rendering path and the shadow distance, then refreshes character shadows. Low uses
	/// forward rendering with shadow distance 10, medium uses deferred with 10, high 30 and very
	/// high 50.
	/// </summary>
	public void LowDetailButtonClicked()
	{
		SelectedIndex = 0;
		GlobalRegistry.VideoQuality = "low";
		QualitySettings.currentLevel = QualityLevel.Fastest;
		Camera.main.renderingPath = RenderingPath.Forward;
		QualitySettings.shadowDistance = 10;
		HandleCharacterShadows();
	}
	public void MediumDetailButtonClicked()
	{
		SelectedIndex = 1;
		GlobalRegistry.VideoQuality = "medium";
		QualitySettings.currentLevel = QualityLevel.Simple;
		Camera.main.renderingPath = RenderingPath.DeferredLighting;
		QualitySettings.shadowDistance = 10;
		HandleCharacterShadows();
	}
	public void HighDetailButtonClicked()
	{
		SelectedIndex = 2;
		GlobalRegistry.VideoQuality = "high";
		QualitySettings.currentLevel = QualityLevel.Good;
		Camera.main.renderingPath = RenderingPath.DeferredLighting;
		QualitySettings.shadowDistance = 30f;
		HandleCharacterShadows();
	}
	public void VeryHighDetailButtonClicked()
	{
		SelectedIndex = 3;
		GlobalRegistry.VideoQuality = "veryhigh";
		// On the OS X web player, very high uses the Good level but is still recorded as veryhigh.
		if(Application.platform == RuntimePlatform.OSXWebPlayer)
		{
			QualitySettings.currentLevel = QualityLevel.Good;
		}
		else
		{
			QualitySettings.currentLevel = QualityLevel.Fantastic;
		}
		Camera.main.renderingPath = RenderingPath.DeferredLighting;
		QualitySettings.shadowDistance = 50f;
		HandleCharacterShadows();
	}
	/// <summary>
	/// Runs after the quality settings change, so each AIController in the scene updates its blob
	/// shadows under the new settings.
	/// </summary>
	private void HandleCharacterShadows()
	{
		AIController[] bots = GameObject.FindSceneObjectsOfType(typeof(AIController)) as AIController[];
		foreach(AIController bot in bots)
		{
			bot.HandleBlobShadows();
		}
	}
	/// <summary>
	/// The preset was already applied when its row was clicked, so Apply only plays the sound and
	/// returns to options.
	/// </summary>
	public void ApplyButtonClicked()
	{
		KZ_AudioManager.ForceSound(MuckwarsHUD.Sound_ButtonOver, Vector3.zero);
		MenuDisplay.ShowMenu("options");
	}
	/// <summary>
	/// Reverts by replaying the handler for the saved name, which also refreshes shadows. A saved
	/// name that matches none of the four leaves the current settings in place.
	/// </summary>
	public void CancelButtonClicked()
	{
		KZ_AudioManager.ForceSound(MuckwarsHUD.Sound_ButtonOver, Vector3.zero);
		if(VideoBackup == "low")
		{
			LowDetailButtonClicked();
		} else if(VideoBackup == "medium")
		{
			MediumDetailButtonClicked();
		} else if(VideoBackup == "high")
		{
			HighDetailButtonClicked();
		} else if(VideoBackup == "veryhigh")
		{
			VeryHighDetailButtonClicked();
		}
		
		MenuDisplay.ShowMenu("options");
	}
	/// <summary>
	/// The 456x368 window is centred on the screen, since HalfW and 184 are half its width and
	/// height. On 1024x768, ScreenX = 284 and ScreenY = 200. The panel is then (417, 306, 190,
	/// 174), the row buttons sit at x 512, y 331, 370, 411 and 452, and R1–R4 start at (422, 310),
	/// (422, 350), (422, 390) and (422, 430). Apply and Cancel sit at (467, 525) and (557, 525).
	/// </summary>
	public void UpdateResolution()
	{
		HalfW = 228f;
		ScreenX = (Screen.width * 0.5f) - (HalfW);
		ScreenY = (Screen.height * 0.5f) - 184f;
		
		this.DisplayWindow.ScreenPosition = new Rect(ScreenX, ScreenY, 456f, 368f);
		MenuTitle.ScreenPosition = new Rect(this.ScreenX + HalfW - (MenuAtlasPositions.VideoMenutitle.width * 0.5f), ScreenY + 29f, MenuAtlasPositions.VideoMenutitle.width, MenuAtlasPositions.VideoMenutitle.height);
		
		VideoPanel.ScreenPosition = new Rect(this.ScreenX + HalfW - 95f, ScreenY + 106f, 190f, 174f);
		this.LowDetailButton.Position = new Vector2(this.ScreenX + HalfW, ScreenY + 131f);
		this.MediumDetailButton.Position = new Vector2(this.ScreenX + HalfW, ScreenY + 131f + 39f);
		this.HighDetailButton.Position = new Vector2(this.ScreenX + HalfW, ScreenY + 133f + 78f);
		this.VeryHighDetailButton.Position = new Vector2(this.ScreenX + HalfW, ScreenY + 135f + 117f);
		R1 = new Rect(this.ScreenX + HalfW - 90f, ScreenY + 110f, 178f, 37f);
		R2 = new Rect(this.ScreenX + HalfW - 90f, ScreenY + 150f, 178f, 37f);
		R3 = new Rect(this.ScreenX + HalfW - 90f, ScreenY + 190f, 178f, 37f);
		R4 = new Rect(this.ScreenX + HalfW - 90f, ScreenY + 230f, 178f, 37f);
		
		this.ApplyButton.Position = new Vector2(this.ScreenX + HalfW - 45f, ScreenY + 325f);
		this.CancelButton.Position = new Vector2(this.ScreenX + HalfW + 45f, ScreenY + 325f);
	}
	
	public void Enter() 
	{
		
		if(backgroundMaterial == null)
		{
			backgroundMaterial = Resources.Load("Materials/NewWeaponDisplayBackground") as Material;
		}
		if(background == null)
			background = new KZSprite(backgroundMaterial, new Rect(0f,0f,Screen.width,Screen.height), new Rect(0f,0f,Screen.width,Screen.height));
		KZSpriteCollection.InsertSprite(background);
		
		this.ApplyButton.Enable();
		this.CancelButton.Enable();
		this.VeryHighDetailButton.Enable();
		this.HighDetailButton.Enable();
		this.MediumDetailButton.Enable();
		this.LowDetailButton.Enable();
		this.ActiveButton.Enable();
		this.VideoPanel.Enable();
		MenuTitle.Enable();
		this.DisplayWindow.Enable();
		// Blocks the thread running Enter for 200 ms before the guard is armed.
		System.Threading.Thread.Sleep(200);
		// Makes MouseClicked ignore the next click that falls outside Apply and Cancel, unless the
		// click that opened the screen is held long enough to be dragged.
		first_frame = true;
		// A name that matches no row keeps the previous SelectedIndex, which on first entry is -1,
		// so no row is drawn as selected.
		VideoBackup = GlobalRegistry.VideoQuality;
		if(VideoBackup == "low")
		{
			SelectedIndex = 0;
		} else if(VideoBackup == "medium")
		{
			SelectedIndex = 1;
		} else if(VideoBackup == "high")
		{
			SelectedIndex = 2;
		} else if(VideoBackup == "veryhigh")
		{
			SelectedIndex = 3;
		}
	}
	/// <summary>
	/// Leaves the quality settings alone, so whatever was applied last stays in force.
	/// </summary>
	public void Exit()
	{
		KZSpriteCollection.RemoveSprite(background);
		
		this.ApplyButton.Disable();
		this.CancelButton.Disable();
		this.VeryHighDetailButton.Disable();
		this.HighDetailButton.Disable();
		this.MediumDetailButton.Disable();
		this.LowDetailButton.Disable();
		this.ActiveButton.Disable();
		this.VideoPanel.Disable();
		MenuTitle.Disable();
		this.DisplayWindow.Disable();
	}
	public void MousePosition(float x, float y)
	{
		
		this.LowDetailButton.TexturePosition = (SelectedIndex == 0) ? MenuAtlasPositions.LowDetailBtnActive : MenuAtlasPositions.LowDetailBtnIdle;
		this.MediumDetailButton.TexturePosition = (SelectedIndex == 1) ? MenuAtlasPositions.MediumDetailBtnActive : MenuAtlasPositions.MediumDetailBtnIdle;
		this.HighDetailButton.TexturePosition = (SelectedIndex == 2) ? MenuAtlasPositions.HighDetailBtnActive : MenuAtlasPositions.HighDetailBtnIdle;
		this.VeryHighDetailButton.TexturePosition = (SelectedIndex == 3) ? MenuAtlasPositions.VeryHighDetailBtnActive : MenuAtlasPositions.VeryHighDetailBtnIdle;

		this.ApplyButton.TexturePosition = (this.ApplyButton.PointInBounds(x,y)) ? MenuAtlasPositions.ApplyButtonActive : MenuAtlasPositions.ApplyButtonIdle;
		this.CancelButton.TexturePosition = (this.CancelButton.PointInBounds(x,y)) ? MenuAtlasPositions.CancelButtonActive : MenuAtlasPositions.CancelButtonIdle;
				
		// The marker row comes from the cursor's offset into the panel minus an 11 px top margin.
		// For example, an offset of 61.7 truncates to 61, so choice is 50; 50 times 1/39 is 1.28,
		// giving row 1 and a marker at ScreenY + 170. Whole offsets outside 11 to 156 park the
		// marker off screen at (-500, -500).
		if(VideoPanel.PointInBounds(x,y))
		{
			int choice = ((int)(y - VideoPanel.ScreenPosition.yMin) - 11);
			if(choice < 0 || choice > 145)
			{
				ActiveButton.Position = new Vector2(-500f, -500f);
			} else {
				choice = (int)(choice * Reciprical39);
				ActiveButton.Position = new Vector2(this.ScreenX + HalfW, ScreenY + 40 * (float)choice + 130f);
			}
		} else {
			ActiveButton.Position = new Vector2(-500f, -500f);
		}
		
		// Re-running the layout on every move keeps R1–R4 and the buttons in step with the screen
		// size.
		this.UpdateResolution();
	}
	public void MouseClicked(float x, float y)
	{
		// Apply and Cancel are tested before the guard, so they respond even to the first click
		// after Enter.
		if(this.ApplyButton.PointInBounds(x,y))
		{
			this.ApplyButton.Clicked();
			return;
		}
		if(this.CancelButton.PointInBounds(x,y))
		{
			this.CancelButton.Clicked();
			return;
		}
		// ---- STOP A DOUBLE ---- CLICK!
		bool first = first_frame;
		// The flag is cleared before it is tested, so at most one click per Enter is swallowed.
		first_frame = false;
		if(first)
		{
			return;
		}
		
		// R1–R4 are 40 px apart and move with the buttons in UpdateResolution.
		if(RectContains(R1, new Vector2(x, y)))
		{
			this.LowDetailButton.Clicked();
			return;
		}
		if(RectContains(R2, new Vector2(x, y)))
		{
			this.MediumDetailButton.Clicked();
			return;
		}
		if(RectContains(R3, new Vector2(x, y)))
		{
			this.HighDetailButton.Clicked();
			return;
		}
		if(RectContains(R4, new Vector2(x, y)))
		{
			this.VeryHighDetailButton.Clicked();
			return;
		}	
	}
	/// <summary>
	/// Uses strict comparisons, so a point on any edge counts as outside. With 37 px tall
	/// rectangles placed 40 px apart, a click in the 3 px gap between rows selects nothing.
	/// </summary>
	public bool RectContains(Rect r, Vector2 v)
	{
		if(v.x > r.x && v.x < r.x + r.width && v.y > r.y && v.y < r.y + r.height)
		{
			return true;
		}
		return false;
	}
	public void MouseDragged(float x, float y)
	{
		// A later press reaches MouseClicked first, so while the guard is set a drag is the held
		// click that opened the screen: it spends the guard without clicking a row.
		first_frame = false;
	}
	/// <summary>
	/// A release over a row only plays the button sound; the selection happens on the press in
	/// MouseClicked. Releases are not held back by first_frame.
	/// </summary>
	public void MouseReleased(float x, float y)
	{
		if(RectContains(R1, new Vector2(x, y)))
		{
			KZ_AudioManager.ForceSound(MuckwarsHUD.Sound_ButtonOver, Vector3.zero);
			return;
		}
		if(RectContains(R2, new Vector2(x, y)))
		{
			KZ_AudioManager.ForceSound(MuckwarsHUD.Sound_ButtonOver, Vector3.zero);
			return;
		}
		if(RectContains(R3, new Vector2(x, y)))
		{
			KZ_AudioManager.ForceSound(MuckwarsHUD.Sound_ButtonOver, Vector3.zero);
			return;
		}
		if(RectContains(R4, new Vector2(x, y)))
		{
			KZ_AudioManager.ForceSound(MuckwarsHUD.Sound_ButtonOver, Vector3.zero);
			return;
		}
	}
}
