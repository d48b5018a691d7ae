/*
 * Drives the pause screen, which has two modes switched by DialogueShowing: the main view with
 * Resume, Options and Main Menu, and a quit confirmation with Yes and No. Main Menu hides the main
 * widgets and shows the dialogue sprite and its buttons, No reverses that, and Yes restores the
 * main widgets and then leaves gameplay for the main menu. MouseClicked uses the flag so that only
 * the visible set of buttons can be hit. Enter and Exit show and hide the background and the
 * widgets.
 */
using UnityEngine;

public class PauseMenu {
	/// <summary>
	/// True while the quit confirmation is up; MouseClicked reads it to pick which buttons to test.
	/// </summary>
	private bool DialogueShowing;
	private MenuLabel MenuTitle;
	private MenuWindow MenuWindow;
	private MenuButton ResumeButton;
	private MenuButton OptionsButton;
	private MenuButton MainMenuButton;
	private KZSprite QuitGameDialogue;
	private MenuButton QuitGameNo;
	private MenuButton QuitGameYes;
	private float ScreenX;
	private float ScreenY;
	private float HalfW;
	private KZSprite background;
	public Material backgroundMaterial;
	public PauseMenu()
	{
		MenuTitle = new MenuLabel();
		MenuWindow = new MenuWindow();
		ResumeButton = new MenuButton();
		OptionsButton = new MenuButton();
		MainMenuButton = new MenuButton();
		// The dialogue is a plain sprite, not a button; it reaches the screen only when
		// MainMenuButtonClicked adds it to the sprite collection.
		QuitGameDialogue = new KZSprite(Resources.Load("Materials/UberMaterial") as Material);
		QuitGameNo = new MenuButton();
		QuitGameYes = new MenuButton();
		
		MenuTitle.TexturePosition = MenuAtlasPositions.MainMenuTitle;
		this.ResumeButton.TexturePosition = MenuAtlasPositions.ResumeButtonIdle;
		this.OptionsButton.TexturePosition = MenuAtlasPositions.OptionsButtonIdle;
		this.MainMenuButton.TexturePosition = MenuAtlasPositions.MainMenuButtonIdle;
		this.QuitGameDialogue.TexturePosition = MenuAtlasPositions.QuitGameDialogue;
		this.QuitGameNo.TexturePosition = MenuAtlasPositions.QuitGameNoIdle;
		this.QuitGameYes.TexturePosition = MenuAtlasPositions.QuitGameYesIdle;
		
		this.UpdateResolution();
		
		this.ResumeButton.OnClick += new ButtonClicked(this.ResumeButtonClicked);
		this.OptionsButton.OnClick += new ButtonClicked(this.OptionsButtonClicked);
		this.MainMenuButton.OnClick += new ButtonClicked(this.MainMenuButtonClicked);
		
		this.QuitGameNo.OnClick += new ButtonClicked(this.QuitGameNoClicked);
		this.QuitGameYes.OnClick += new ButtonClicked(this.QuitGameYesClicked);
	}
	/// <summary>
	/// Undoes the pause: gameplay resumes, time runs at normal speed, paused sound effects play on,
	/// the cursor is locked, and MenuDisplay is asked for the menu named none. The button sound
	/// plays last, after the sound effects are unpaused.
	/// </summary>
	public void ResumeButtonClicked()
	{
		DialogueShowing = false;
        Game.ResumeGameplay();
        Time.timeScale = 1f;
        KZ_AudioManager.PauseAllSFX(false);
        Screen.lockCursor = true;
        MenuDisplay.ShowMenu("none");
		KZ_AudioManager.ForceSound(MuckwarsHUD.Sound_ButtonOver, Vector3.zero);
		Debug.Log("Resume");
	}
	public void OptionsButtonClicked()
	{
		KZ_AudioManager.ForceSound(MuckwarsHUD.Sound_ButtonOver, Vector3.zero);
		MenuDisplay.ShowMenu("options");
	}
	/// <summary>
	/// Swaps the main view for the quit confirmation. The flag is set here, so the next click is
	/// routed to Yes and No.
	/// </summary>
	public void MainMenuButtonClicked()
	{
		KZ_AudioManager.ForceSound(MuckwarsHUD.Sound_ButtonOver, Vector3.zero);
		this.ResumeButton.Disable();
		this.OptionsButton.Disable();
		this.MainMenuButton.Disable();
		MenuTitle.Disable();
		this.MenuWindow.Disable();
		DialogueShowing = true;
		KZSpriteCollection.AddSprite(QuitGameDialogue);
		this.QuitGameYes.Enable();
		this.QuitGameNo.Enable();
	}
	public void QuitGameNoClicked()
	{
		KZ_AudioManager.ForceSound(MuckwarsHUD.Sound_ButtonOver, Vector3.zero);
		Debug.Log("No Button Clicked");
		KZSpriteCollection.RemoveSprite(QuitGameDialogue);
		this.QuitGameYes.Disable();
		this.QuitGameNo.Disable();
		DialogueShowing = false;
		this.ResumeButton.Enable();
		this.OptionsButton.Enable();
		this.MainMenuButton.Enable();
		MenuTitle.Enable();
		this.MenuWindow.Enable();
	}
	/// <summary>
	/// Restores the main widgets and clears the flag before leaving for the main menu. The dialogue
	/// sprite stays in the collection and Yes and No stay enabled; Exit is what removes and
	/// disables them.
	/// </summary>
	public void QuitGameYesClicked()
	{
		DialogueShowing = false;
		this.ResumeButton.Enable();
		this.OptionsButton.Enable();
		this.MainMenuButton.Enable();
		MenuTitle.Enable();
		this.MenuWindow.Enable();
		KZ_AudioManager.ForceSound(MuckwarsHUD.Sound_ButtonOver, Vector3.zero);
		Debug.Log("Yes Button Clicked");
        Game.ResumeGameplay();
        Game.ExitToMainMenu();
	}
	/// <summary>
	/// Unlike the other menus, ScreenX here is the horizontal centre itself. On 1024x768, ScreenX =
	/// 512 and ScreenY = 240. That gives the window (364, 240, 300, 270), the buttons at y 360, 395
	/// and 430, and the dialogue at y 310 plus half its height. Yes and No sit 60 px apart at (482,
	/// 435) and (542, 435).
	/// </summary>
	public void UpdateResolution()
	{
		HalfW = 228f;
		ScreenX = (Screen.width * 0.5f);
		ScreenY = (Screen.height * 0.5f) - 184f + 40f;
		this.MenuWindow.ScreenPosition = new Rect(ScreenX - HalfW + 80f, ScreenY, 300f, 270f);
		MenuTitle.ScreenPosition = new Rect(ScreenX - (MenuAtlasPositions.MainMenuTitle.width * 0.5f), ScreenY + 40f, MenuAtlasPositions.MainMenuTitle.width, MenuAtlasPositions.MainMenuTitle.height);
		
		this.ResumeButton.Position = new Vector2(ScreenX, ScreenY + 140f - 20f);
		this.OptionsButton.Position = new Vector2(ScreenX, ScreenY + 195f - 40f);
		this.MainMenuButton.Position = new Vector2(ScreenX, ScreenY + 250f - 60f);
		this.QuitGameDialogue.ScreenPosition = new Rect(ScreenX - (MenuAtlasPositions.QuitGameDialogue.width * 0.5f), ScreenY + 70f + (MenuAtlasPositions.QuitGameDialogue.height * 0.5f), MenuAtlasPositions.QuitGameDialogue.width, MenuAtlasPositions.QuitGameDialogue.height);
		this.QuitGameYes.Position = new Vector2(ScreenX - 30f, ScreenY + 195f);
		this.QuitGameNo.Position = new Vector2(ScreenX + 30f, ScreenY + 195f);
		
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
		
		this.ResumeButton.Enable();
		this.OptionsButton.Enable();
		this.MainMenuButton.Enable();
		MenuTitle.Enable();
		this.MenuWindow.Enable();
	}
	/// <summary>
	/// Also removes the dialogue and disables Yes and No, so leaving while the confirmation is up
	/// hides it as well.
	/// </summary>
	public void Exit()
	{
		KZSpriteCollection.RemoveSprite(background);
		
		this.ResumeButton.Disable();
		this.OptionsButton.Disable();
		this.MainMenuButton.Disable();
		MenuTitle.Disable();
		this.MenuWindow.Disable();
		KZSpriteCollection.RemoveSprite(QuitGameDialogue);
		this.QuitGameYes.Disable();
		this.QuitGameNo.Disable();
	}
	/// <summary>
	/// Hover textures are updated for all five buttons in either mode, including the hidden ones.
	/// </summary>
	public void MousePosition(float x, float y)
	{
		this.ResumeButton.TexturePosition = (this.ResumeButton.PointInBounds(x,y)) ? MenuAtlasPositions.ResumeButtonActive : MenuAtlasPositions.ResumeButtonIdle;
		this.OptionsButton.TexturePosition = (this.OptionsButton.PointInBounds(x,y)) ? MenuAtlasPositions.OptionsButtonActive : MenuAtlasPositions.OptionsButtonIdle;
		this.MainMenuButton.TexturePosition = (this.MainMenuButton.PointInBounds(x,y)) ? MenuAtlasPositions.MainMenuButtonActive : MenuAtlasPositions.MainMenuButtonIdle;
		
		this.QuitGameNo.TexturePosition = (this.QuitGameNo.PointInBounds(x,y)) ? MenuAtlasPositions.QuitGameNoActive : MenuAtlasPositions.QuitGameNoIdle;
		this.QuitGameYes.TexturePosition = (this.QuitGameYes.PointInBounds(x,y)) ? MenuAtlasPositions.QuitGameYesActive : MenuAtlasPositions.QuitGameYesIdle;
		
		this.UpdateResolution();
	}
	/// <summary>
	/// Within each mode the first hit in the listed order wins. Each handler plays its own sound,
	/// so no sound is played here.
	/// </summary>
	public void MouseClicked(float x, float y)
	{
		if(!DialogueShowing)
		{
			if(this.ResumeButton.PointInBounds(x,y)) 
			{
				this.ResumeButton.Clicked();
				return;
			}
			if(this.OptionsButton.PointInBounds(x,y))
			{
				this.OptionsButton.Clicked();
				return;
			}
			if(this.MainMenuButton.PointInBounds(x,y))
			{
				this.MainMenuButton.Clicked();
				return;
			}
		}
		else
		{
			if(this.QuitGameNo.PointInBounds(x,y))
			{
				this.QuitGameNo.Clicked();
				return;
			}
			if(this.QuitGameYes.PointInBounds(x,y))
			{
				this.QuitGameYes.Clicked();
				return;
			}
		}
	}
	public void MouseDragged(float x, float y)
	{
		
	}
	public void MouseReleased(float x, float y)
	{

	}
}
