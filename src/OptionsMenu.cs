/*
 * Drives an options screen whose four buttons each switch the shown menu by name through
 * MenuDisplay.ShowMenu. The constructor builds the widgets, sets their idle textures, lays them
 * out and wires the click handlers. Enter and Exit then show and hide the full-screen background
 * and the widgets together. The owner feeds in mouse moves and clicks: moves swap hover textures
 * and re-run the layout, and each click fires at most one button.
 */
using UnityEngine;

public class OptionsMenu {
	private MenuLabel MenuTitle;
	private MenuWindow MenuWindow;
	private MenuButton ControlsButton;
	private MenuButton AudioButton;
	private MenuButton VideoButton;
	public MenuButton BackButton;
	/// <summary>
	/// Kept in a public field, next to the public BackButton, so other code can refer to the same
	/// delegate instance that the constructor attaches to BackButton.
	/// </summary>
	public ButtonClicked DefaultBack;
	private float ScreenX;
	private float ScreenY;
	private float HalfW;
	private KZSprite background;
	public Material backgroundMaterial;
	public OptionsMenu()
	{
		MenuTitle = new MenuLabel();
		MenuWindow = new MenuWindow();
		ControlsButton = new MenuButton();
		AudioButton = new MenuButton();
		VideoButton = new MenuButton();
		BackButton = new MenuButton();
		DefaultBack = new ButtonClicked(this.BackButtonClicked);
		
		MenuTitle.TexturePosition = MenuAtlasPositions.OptionsMenuTitle;
		this.ControlsButton.TexturePosition = MenuAtlasPositions.ControlsButtonIdle;
		this.AudioButton.TexturePosition = MenuAtlasPositions.AudioButtonIdle;
		this.VideoButton.TexturePosition = MenuAtlasPositions.VideoButtonIdle;
		this.BackButton.TexturePosition = MenuAtlasPositions.BackButtonIdle;
		
		// Layout has to run here, because Enter only enables the widgets and does not position
		// them.
		this.UpdateResolution();
		
		this.ControlsButton.OnClick += new ButtonClicked(this.ControlsButtonClicked);
		this.AudioButton.OnClick += new ButtonClicked(this.AudioButtonClicked);
		this.VideoButton.OnClick += new ButtonClicked(this.VideoButtonClicked);
		this.BackButton.OnClick += DefaultBack;
	}
	public void ControlsButtonClicked()
	{
		MenuDisplay.ShowMenu("controls");
	}
	public void AudioButtonClicked()
	{
		MenuDisplay.ShowMenu("audio");
	}
	public void VideoButtonClicked()
	{
		MenuDisplay.ShowMenu("video");
	}
	public void BackButtonClicked()
	{
		MenuDisplay.ShowMenu("pause");
	}
	/// <summary>
	/// Centres the layout: ScreenX + HalfW is the horizontal centre, and ScreenY sits 144 px above
	/// the vertical centre. On 1024x768, ScreenX = 284 and ScreenY = 240, so the window is (364,
	/// 240, 300, 270) and the buttons sit at x 512, y 345, 380, 415 and 450, 35 px apart.
	/// </summary>
	public void UpdateResolution()
	{
		HalfW = 228f;
		ScreenX = (Screen.width * 0.5f) - (HalfW);
		ScreenY = (Screen.height * 0.5f) - 184f + 40f;
		this.MenuWindow.ScreenPosition = new Rect(this.ScreenX + 80f, ScreenY, 300f, 270f);
		MenuTitle.ScreenPosition = new Rect(this.ScreenX + HalfW - (MenuAtlasPositions.OptionsMenuTitle.width * 0.5f), ScreenY + 40f, MenuAtlasPositions.OptionsMenuTitle.width, MenuAtlasPositions.OptionsMenuTitle.height);
		
		this.ControlsButton.Position = new Vector2(this.ScreenX + HalfW, ScreenY + 125f - 20f);
		this.AudioButton.Position = new Vector2(this.ScreenX + HalfW, ScreenY + 180f - 40f);
		this.VideoButton.Position = new Vector2(this.ScreenX + HalfW, ScreenY + 235f - 60f);
		this.BackButton.Position = new Vector2(ScreenX + HalfW, ScreenY + 290f - 80f);
	}
	
	/// <summary>
	/// The material and the background sprite are created only once, and the sprite keeps the
	/// screen size of the first Enter. The sprite is inserted into the collection on every Enter,
	/// and Exit removes it again.
	/// </summary>
	public void Enter() 
	{
		
		if(backgroundMaterial == null)
		{
			backgroundMaterial = Resources.Load("Materials/NewWeaponDisplayBackground") as Material;
		}
		if(background == null)
			background = new KZSprite(backgroundMaterial, new Rect(0f,0f,Screen.width,Screen.height), new Rect(0f,0f,Screen.width,Screen.height));
		KZSpriteCollection.InsertSprite(background);
		
		this.BackButton.Enable();
		this.VideoButton.Enable();
		this.AudioButton.Enable();
		this.ControlsButton.Enable();
		MenuTitle.Enable();
		this.MenuWindow.Enable();
	}
	public void Exit()
	{
		KZSpriteCollection.RemoveSprite(background);
		
		this.BackButton.Disable();
		this.VideoButton.Disable();
		this.AudioButton.Disable();
		this.ControlsButton.Disable();
		MenuTitle.Disable();
		this.MenuWindow.Disable();
	}
	/// <summary>
	/// Picks the active or idle texture for each button from a hit test, then re-runs the layout so
	/// the positions follow any change in screen size.
	/// </summary>
	public void MousePosition(float x, float y)
	{
		this.ControlsButton.TexturePosition = (this.ControlsButton.PointInBounds(x,y)) ? MenuAtlasPositions.ControlsButtonActive : MenuAtlasPositions.ControlsButtonIdle;
		this.AudioButton.TexturePosition = (this.AudioButton.PointInBounds(x,y)) ? MenuAtlasPositions.AudioButtonActive : MenuAtlasPositions.AudioButtonIdle;
		this.VideoButton.TexturePosition = (this.VideoButton.PointInBounds(x,y)) ? MenuAtlasPositions.VideoButtonActive : MenuAtlasPositions.VideoButtonIdle;
		this.BackButton.TexturePosition = (this.BackButton.PointInBounds(x,y)) ? MenuAtlasPositions.BackButtonActive : MenuAtlasPositions.BackButtonIdle;
		this.UpdateResolution();
	}
	/// <summary>
	/// Buttons are tested in the order Controls, Audio, Video, Back, and the first hit wins; it
	/// plays the button sound before its handler runs. A click that hits no button does nothing.
	/// </summary>
	public void MouseClicked(float x, float y)
	{
		if(this.ControlsButton.PointInBounds(x,y)) 
		{
			KZ_AudioManager.ForceSound(MuckwarsHUD.Sound_ButtonOver, Vector3.zero);
			this.ControlsButton.Clicked();
			return;
		}
		if(this.AudioButton.PointInBounds(x,y))
		{
			KZ_AudioManager.ForceSound(MuckwarsHUD.Sound_ButtonOver, Vector3.zero);
			this.AudioButton.Clicked();
			return;
		}
		if(this.VideoButton.PointInBounds(x,y))
		{
			KZ_AudioManager.ForceSound(MuckwarsHUD.Sound_ButtonOver, Vector3.zero);
			this.VideoButton.Clicked();
			return;
		}
		if(this.BackButton.PointInBounds(x,y))
		{
			KZ_AudioManager.ForceSound(MuckwarsHUD.Sound_ButtonOver, Vector3.zero);
			this.BackButton.Clicked();
			return;
		}
	}
	/// <summary>
	/// Drag and release events are accepted and ignored.
	/// </summary>
	public void MouseDragged(float x, float y)
	{

	}
	public void MouseReleased(float x, float y)
	{

	}
}
