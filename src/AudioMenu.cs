/*
 * Runs an audio settings screen: a centered window with a title, three volume sliders, a mute
 * checkbox and Apply and Cancel buttons, all drawn from atlas rectangles. The constructor wires
 * widget events to handlers that write straight into GlobalRegistry, so each slider or checkbox
 * change takes effect at once. Enter shows the widgets, snapshots the current registry values and
 * loads them into the controls. Cancel writes that snapshot back, Apply keeps the live values, and
 * both return to the options menu. MouseClicked, MousePosition and MouseReleased share the drag
 * flags so that a press on a slider starts a drag that later moves and release events act on.
 */
using UnityEngine;

public class AudioMenu {
    protected MenuLabel MenuTitle = new MenuLabel();
    protected MenuLabel MasterVolumeLabel = new MenuLabel();
    protected MenuLabel MusicVolumeLabel = new MenuLabel();
    protected MenuLabel SoundFxLabel = new MenuLabel();
    protected MenuLabel MuteMenuLabel = new MenuLabel();
	
    protected MenuCheckbox MuteCheckbox = new MenuCheckbox();
	
    protected MenuSlider MasterVolume = new MenuSlider();
    protected MenuSlider MusicVolume = new MenuSlider();
    protected MenuSlider SoundFx = new MenuSlider();
	
    protected MenuButton Apply = new MenuButton();
    protected MenuButton Cancel = new MenuButton();
	
    protected MenuWindow Window = new MenuWindow();
	
    /// <summary>
    /// Set by MouseClicked from slider hit tests and read by MousePosition and MouseReleased.
    /// MousePosition checks them in master, music, effects order and acts only on the first one
    /// that is set.
    /// </summary>
    protected bool DraggingMaster;
    protected bool DraggingMusic;
    protected bool DraggingFx;
	
    private KZSprite background;
    public Material backgroundMaterial;
	
    /// <summary>
    /// Top-left corner of the 456 by 368 window. UpdateResolution recomputes it, and every widget
    /// offset reuses it, including the button resets in MousePosition.
    /// </summary>
    private float ScreenX;
    private float ScreenY;
	
    /// <summary>
    /// Registry values captured by CreateBackups on each Enter. CancelButtonClicked writes them
    /// back to undo changes made since the screen opened.
    /// </summary>
    private float MasterVolumeBackup;
    private float MusicVolumeBackup;
    private float SoundFxVolumeBackup;
    private float MuteAllBackup;
	
    public AudioMenu(){
        MenuTitle.TexturePosition = MenuAtlasPositions.AudioMenuTitle;
        MasterVolumeLabel.TexturePosition = MenuAtlasPositions.MasterVolumeTag;
        MusicVolumeLabel.TexturePosition = MenuAtlasPositions.MusicVolumeTag;
        SoundFxLabel.TexturePosition = MenuAtlasPositions.SoundFxTag;
        MuteMenuLabel.TexturePosition = MenuAtlasPositions.MuteTag;

        Apply.TexturePosition = MenuAtlasPositions.ApplyButtonIdle;
        Cancel.TexturePosition = MenuAtlasPositions.CancelButtonIdle;
		
        // Positions depend on Screen.width and Screen.height at the time of the call, so
        // UpdateResolution must be called again after the screen size changes.
        UpdateResolution();
		
        MuteCheckbox.OnClick += new CheckboxClicked(MuteCheckboxChanged);
        MasterVolume.OnSet += new SliderSet(MasterVolumeChanged);
        MusicVolume.OnSet += new SliderSet(MusicVolumeChanged);
        SoundFx.OnSet += new SliderSet(SoundFxVolumeChanges);
		
        Apply.OnClick += new ButtonClicked(ApplyButtonClicked);
        Cancel.OnClick += new ButtonClicked(CancelButtonClicked);
    }

    /// <summary>
    /// Multiplying by this maps a pixel offset along a slider to a value: 174 pixels gives 174/348
    /// = 0.5.
    /// </summary>
    public static float Reciprical348 = (float)1 / 348;

    /// <summary>
    /// The registry stores the opposite of the checkbox as a float. A checked box (true) writes 0
    /// and an unchecked one writes 1, which matches the test in Enter.
    /// </summary>
    public void MuteCheckboxChanged(bool value){
        GlobalRegistry.MuteSounds = System.Convert.ToSingle(!value);
		
    }
	
    public void MasterVolumeChanged(float value){
        GlobalRegistry.MasterVolume = value;
    }
	
    public void MusicVolumeChanged(float value){
        GlobalRegistry.MusicVolume = value;
    }
	
    public void SoundFxVolumeChanges(float value){
        GlobalRegistry.SoundFxVolume = value;
    }
	
    /// <summary>
    /// The slider and checkbox handlers have already written the new values, so Apply only leaves
    /// the screen and the backups go unused.
    /// </summary>
    public void ApplyButtonClicked(){
        MenuDisplay.ShowMenu("options");
    }
	
    public void CancelButtonClicked(){
        GlobalRegistry.MasterVolume = MasterVolumeBackup;
        GlobalRegistry.MusicVolume = MusicVolumeBackup;
        GlobalRegistry.SoundFxVolume = SoundFxVolumeBackup;
        GlobalRegistry.MuteSounds = MuteAllBackup;
		
        MenuDisplay.ShowMenu("options");
    }

    /// <summary>
    /// The material and the full-screen sprite are created only on the first call and reused
    /// afterwards, so the sprite keeps the screen size it had then. Each call inserts the sprite
    /// again, so every Enter needs a matching Exit.
    /// </summary>
    public void Enter(){
        if(backgroundMaterial == null){
            backgroundMaterial = Resources.Load("Materials/NewWeaponDisplayBackground") as Material;
        }
		
        if(background == null){
            background = new KZSprite(backgroundMaterial, new Rect(0, 0, Screen.width, Screen.height), new Rect(0, 0, Screen.width, Screen.height));
        }
		
        KZSpriteCollection.InsertSprite(background);
        MenuTitle.Enable();
        MasterVolumeLabel.Enable();
        MusicVolumeLabel.Enable();
        SoundFxLabel.Enable();
        MuteMenuLabel.Enable();
        MuteCheckbox.Enable();
        MasterVolume.Enable();
        MusicVolume.Enable();
        SoundFx.Enable();
        Apply.Enable();
        Cancel.Enable();
        Window.Enable();
		
        // The snapshot is taken before the controls are filled, so Cancel restores the values that
        // were in force when the screen opened.
        CreateBackups();
		
        MasterVolume.Value = GlobalRegistry.MasterVolume;
        MusicVolume.Value = GlobalRegistry.MusicVolume;
        SoundFx.Value = GlobalRegistry.SoundFxVolume;
        // Inverse of MuteCheckboxChanged: a MuteSounds of 0 shows the box checked, and any other
        // value shows it unchecked.
        MuteCheckbox.Value = (GlobalRegistry.MuteSounds == 0) ? true : false;
    }
	
    public void Exit(){
        KZSpriteCollection.RemoveSprite(background);
        MenuTitle.Disable();
        MasterVolumeLabel.Disable();
        MusicVolumeLabel.Disable();
        SoundFxLabel.Disable();
        MuteMenuLabel.Disable();
        MuteCheckbox.Disable();
        MasterVolume.Disable();
        MusicVolume.Disable();
        SoundFx.Disable();
        Apply.Disable();
        Cancel.Disable();
        Window.Disable();
    }
	
    public void UpdateResolution(){
        // Centers the window. At 1280 by 720, ScreenX = 640 - 228 = 412 and ScreenY = 360 - 184 =
        // 176.
        ScreenX = Screen.width * .5f - 228;
        ScreenY = Screen.height * .5f - 184;
		
        Window.ScreenPosition = new Rect(ScreenX, ScreenY, 456, 368);
        // Each label is centered on the window's middle column, ScreenX + 228, by subtracting half
        // its atlas width. The title, 230 wide, therefore starts at ScreenX + 113.
        MenuTitle.ScreenPosition = new Rect(ScreenX + 228 - MenuAtlasPositions.AudioMenuTitle.width * .5f, ScreenY + 29, MenuAtlasPositions.AudioMenuTitle.width, MenuAtlasPositions.AudioMenuTitle.height);
        MasterVolumeLabel.ScreenPosition = new Rect(ScreenX + 228 - MenuAtlasPositions.MasterVolumeTag.width * .5f, ScreenY + 90, MenuAtlasPositions.MasterVolumeTag.width, MenuAtlasPositions.MasterVolumeTag.height);
        MusicVolumeLabel.ScreenPosition = new Rect(ScreenX + 228 - MenuAtlasPositions.MusicVolumeTag.width * .5f, ScreenY + 156, MenuAtlasPositions.MusicVolumeTag.width, MenuAtlasPositions.MusicVolumeTag.height);
        SoundFxLabel.ScreenPosition = new Rect(ScreenX + 228 - MenuAtlasPositions.SoundFxTag.width * .5f, ScreenY + 222, MenuAtlasPositions.SoundFxTag.width, MenuAtlasPositions.SoundFxTag.height);
        MuteMenuLabel.ScreenPosition = new Rect(ScreenX + 97, ScreenY + 284, MenuAtlasPositions.MuteTag.width, MenuAtlasPositions.MuteTag.height);
		
        //Set up the checkbox
        MuteCheckbox.ScreenPosition = new Rect(ScreenX + 82, ScreenY + 292, 0, 0);
		
        //Setup the sliders
        MasterVolume.ScreenPosition = new Rect(ScreenX + 228 - 174, ScreenY + 108, 0, 0);
        // All three sliders start at ScreenX + 54. That is the window center minus 174, half of
        // the 348 pixels that MousePosition spreads each value over.
        MusicVolume.ScreenPosition = new Rect(ScreenX + 228 - 174, ScreenY + 174, 0, 0);
        SoundFx.ScreenPosition = new Rect(ScreenX + 228 - 174, ScreenY + 242, 0, 0);
		
        //Setup the buttons
        Apply.Position = new Vector2(ScreenX + 187, ScreenY + 320);
        Cancel.Position = new Vector2(ScreenX + 274, ScreenY + 320);
    }
	
    public void MousePosition(float x, float y){
        if(DraggingMaster){
            // The value is the pointer's distance past the slider's left edge plus 3, scaled by
            // 1/348. So x = xMin + 3 gives 0 and x = xMin + 351 gives 1. Pointers beyond those
            // points give values below 0 or above 1 from this formula.
            MasterVolume.Value = (x - MasterVolume.ScreenPosition.xMin - 3) * Reciprical348;
            return;
        }
        if(DraggingMusic){
            MusicVolume.Value = (x - MusicVolume.ScreenPosition.xMin - 3) * Reciprical348;
            return;
        }
        if(DraggingFx){
            SoundFx.Value = (x - SoundFx.ScreenPosition.xMin - 3) * Reciprical348;
            return;
        }
        // With no drag active, each button shows its Active texture while the pointer is over it
        // and its Idle texture otherwise.
        Apply.TexturePosition = (Apply.PointInBounds(x, y)) ? MenuAtlasPositions.ApplyButtonActive : MenuAtlasPositions.ApplyButtonIdle;
        Cancel.TexturePosition = (Cancel.PointInBounds(x, y)) ? MenuAtlasPositions.CancelButtonActive : MenuAtlasPositions.CancelButtonIdle;
        // Reapplied on every move, so a Cancel button shifted by MouseReleased returns to its
        // resting spot.
        Apply.Position = new Vector2(ScreenX + 187, ScreenY + 320);
        Cancel.Position = new Vector2(ScreenX + 274, ScreenY + 320);
    }
	
    public void MouseClicked(float x, float y){
        // Every press recomputes all three flags, which clears any flags left over from an earlier
        // release.
        DraggingMaster = MasterVolume.PointInBounds(x, y);
        DraggingMusic = MusicVolume.PointInBounds(x, y);
        DraggingFx = SoundFx.PointInBounds(x, y);
		
		if(Apply.PointInBounds(x, y)){
			KZ_AudioManager.ForceSound(MuckwarsHUD.Sound_ButtonOver, Vector3.zero);
		}
        if(Cancel.PointInBounds(x, y)){
            KZ_AudioManager.ForceSound(MuckwarsHUD.Sound_ButtonOver, Vector3.zero);
        }
    }
	
    public void MouseDragged(float x, float y){
        if(DraggingMaster || DraggingMusic || DraggingFx){
            return;
        }
    }
	
	public void CreateBackups(){
		MasterVolumeBackup = GlobalRegistry.MasterVolume;
		MusicVolumeBackup = GlobalRegistry.MusicVolume;
		SoundFxVolumeBackup = GlobalRegistry.SoundFxVolume;
		MuteAllBackup = GlobalRegistry.MuteSounds;
	}
    public void MouseReleased(float x, float y){
        if(DraggingMaster){
            // Commits the value of each slider that was being dragged before the button and
            // checkbox checks below run.
            MasterVolume.SetValue();
        }
        if(MuteCheckbox.PointInBounds(x, y)){
            KZ_AudioManager.ForceSound(MuckwarsHUD.Sound_ButtonOver, Vector3.zero);
        }

        if(DraggingMusic){
            MusicVolume.SetValue();
        }
        if(DraggingFx){
            SoundFx.SetValue();
        }

        // Only the first hit among Apply, Cancel and the checkbox is acted on. These early returns
        // skip the flag reset at the end, which leaves the reset to the next MouseClicked.
        if(Apply.PointInBounds(x, y)){
            Apply.TexturePosition = MenuAtlasPositions.ApplyButtonActive;
            Apply.Clicked();
            return;
        }
        if(Cancel.PointInBounds(x, y)){
            Cancel.TexturePosition = MenuAtlasPositions.CancelButtonActive;
            // Cancel is moved by (60, 8) from its resting spot before its handler runs.
            Cancel.Position = new Vector2(ScreenX + 274 + 60, ScreenY + 320 + 8);
            Cancel.Clicked();
            return;
        }
        if(MuteCheckbox.PointInBounds(x, y)){
            MuteCheckbox.Clicked();
            return;
        }
        DraggingMaster = false;
        DraggingMusic = false;
        DraggingFx = false;
    }
}
