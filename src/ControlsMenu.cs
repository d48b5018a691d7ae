using UnityEngine;

/// <summary>
/// Key bindings, mouse sensitivity and invert mouse. A row is selected with a click, Reassign waits
/// for the next key and binds it to that row. Changes go straight into GlobalRegistry; Apply keeps
/// them and Cancel restores the values read on Enter.
/// </summary>
public class ControlsMenu : MonoBehaviour
{
	private MenuLabel MenuTitle;
	private MenuLabel MouseSensitivityLabel;
	private MenuLabel InvertLabel;
	private MenuLabel KeyMapLabel;
	private MenuLabel SelectedRow;
	private MenuLabel[] RowLabels;
	private MenuLabel[] KeyLabels;
	private MenuSlider MouseSensitivity;
	private MenuCheckbox InvertCheckbox;
	private MenuButton ReassignButton;
	private MenuButton DefaultsButton;
	private MenuButton ApplyButton;
	private MenuButton CancelButton;
	private MenuPanel KeyPanel;
	private MenuWindow DisplayWindow;
	private bool Initialised;
	
	private KZSprite background;
	public Material backgroundMaterial;
	
	private float ScreenX;
	private float ScreenY;
	private float HalfW;
	
	protected int SelectedIndex = -1;
	/// <summary>
	/// Set by Reassign; the next key from ReassignableKeys pressed while it is set becomes the
	/// selected binding.
	/// </summary>
	protected bool WaitingForKey;
	protected bool DraggingSensitivity;
	/// <summary>
	/// Set while the left mouse press that was read as a new binding is still down, so its click and
	/// release do not also reach the buttons.
	/// </summary>
	protected bool SwallowMouse;
	
	private KeyCode[] BindingBackups = new KeyCode[RowCount];
	private float MouseSensitivityBackup;
	private float InvertMouseBackup;
	
	/// <summary>
	/// Eleven bindings, in the order of GlobalRegistry and of GetBinding and SetBinding.
	/// </summary>
	private const int RowCount = 11;
	/// <summary>
	/// Vertical distance between binding rows, the height of MenuAtlasPositions.KeymapSelected.
	/// </summary>
	private static float RowPitch = 13f;
	
	private static Rect[] RowIdle = new Rect[] {
		MenuAtlasPositions.ForwardBtnIdle,
		MenuAtlasPositions.BackwardBtnIdle,
		MenuAtlasPositions.StrafeLeftBtnIdle,
		MenuAtlasPositions.StrafeRightBtnIdle,
		MenuAtlasPositions.PrimaryAttackBtnIdle,
		MenuAtlasPositions.SpecialAttackBtnIdle,
		MenuAtlasPositions.JumpBtnIdle,
		MenuAtlasPositions.BoxingStaffBtnIdle,
		MenuAtlasPositions.GakBlasterBtnIdle,
		MenuAtlasPositions.SplashGlovesBtnIdle,
		MenuAtlasPositions.HeatrayBtnIdle
	};
	
	private static Rect[] RowActive = new Rect[] {
		MenuAtlasPositions.ForwardBtnActive,
		MenuAtlasPositions.BackwardBtnActive,
		MenuAtlasPositions.StrafeLeftBtnActive,
		MenuAtlasPositions.StrafeRightBtnActive,
		MenuAtlasPositions.PrimaryAttackBtnActive,
		MenuAtlasPositions.SpecialAttackBtnActive,
		MenuAtlasPositions.JumpBtnActive,
		MenuAtlasPositions.BoxingStaffBtnActive,
		MenuAtlasPositions.GakBlasterBtnActive,
		MenuAtlasPositions.SplashGlovesBtnActive,
		MenuAtlasPositions.HeatrayBtnActive
	};
	
	/// <summary>
	/// The keys that GlobalRegistry.Translate and GlobalRegistry.GetTexturePosition both know.
	/// Escape is left out because it cancels the menu.
	/// </summary>
	private static KeyCode[] ReassignableKeys = new KeyCode[] {
		KeyCode.A, KeyCode.B, KeyCode.C, KeyCode.D, KeyCode.E, KeyCode.F, KeyCode.G,
		KeyCode.H, KeyCode.I, KeyCode.J, KeyCode.K, KeyCode.L, KeyCode.M, KeyCode.N,
		KeyCode.O, KeyCode.P, KeyCode.Q, KeyCode.R, KeyCode.S, KeyCode.T, KeyCode.U,
		KeyCode.V, KeyCode.W, KeyCode.X, KeyCode.Y, KeyCode.Z,
		KeyCode.Alpha0, KeyCode.Alpha1, KeyCode.Alpha2, KeyCode.Alpha3, KeyCode.Alpha4,
		KeyCode.Alpha5, KeyCode.Alpha6, KeyCode.Alpha7, KeyCode.Alpha8, KeyCode.Alpha9,
		KeyCode.Space, KeyCode.Tab, KeyCode.Backspace,
		KeyCode.LeftShift, KeyCode.RightShift,
		KeyCode.LeftControl, KeyCode.RightControl,
		KeyCode.LeftAlt, KeyCode.RightAlt,
		KeyCode.Minus, KeyCode.Equals, KeyCode.LeftBracket, KeyCode.RightBracket,
		KeyCode.Semicolon, KeyCode.Quote, KeyCode.Comma, KeyCode.Period, KeyCode.Slash,
		KeyCode.UpArrow, KeyCode.DownArrow, KeyCode.LeftArrow, KeyCode.RightArrow,
		KeyCode.Mouse0, KeyCode.Mouse1
	};
	
	/// <summary>
	/// Builds the widgets the first time and clears the row selection and any pending reassign.
	/// MenuDisplay calls it before every Enter.
	/// </summary>
	public void Init()
	{
		if(!Initialised)
		{
			MenuTitle = new MenuLabel();
			MouseSensitivityLabel = new MenuLabel();
			InvertLabel = new MenuLabel();
			KeyMapLabel = new MenuLabel();
			SelectedRow = new MenuLabel();
			RowLabels = new MenuLabel[RowCount];
			KeyLabels = new MenuLabel[RowCount];
			for(int i = 0; i < RowCount; i++)
			{
				RowLabels[i] = new MenuLabel();
				KeyLabels[i] = new MenuLabel();
			}
			MouseSensitivity = new MenuSlider();
			InvertCheckbox = new MenuCheckbox();
			ReassignButton = new MenuButton();
			DefaultsButton = new MenuButton();
			ApplyButton = new MenuButton();
			CancelButton = new MenuButton();
			KeyPanel = new MenuPanel();
			DisplayWindow = new MenuWindow();
			
			MenuTitle.TexturePosition = MenuAtlasPositions.ControlMenuTitle;
			MouseSensitivityLabel.TexturePosition = MenuAtlasPositions.MouseSensitivityTag;
			InvertLabel.TexturePosition = MenuAtlasPositions.InvertTag;
			KeyMapLabel.TexturePosition = MenuAtlasPositions.KeyMapTag;
			SelectedRow.TexturePosition = MenuAtlasPositions.KeymapSelected;
			this.ReassignButton.TexturePosition = MenuAtlasPositions.ReassignButtonIdle;
			this.DefaultsButton.TexturePosition = MenuAtlasPositions.DefaultsButtonIdle;
			this.ApplyButton.TexturePosition = MenuAtlasPositions.ApplyButtonIdle;
			this.CancelButton.TexturePosition = MenuAtlasPositions.CancelButtonIdle;
			
			this.UpdateResolution();
			
			MouseSensitivity.OnSet += new SliderSet(this.MouseSensitivityChanged);
			InvertCheckbox.OnClick += new CheckboxClicked(this.InvertCheckboxChanged);
			this.ReassignButton.OnClick += new ButtonClicked(this.ReassignButtonClicked);
			this.DefaultsButton.OnClick += new ButtonClicked(this.DefaultsButtonClicked);
			this.ApplyButton.OnClick += new ButtonClicked(this.ApplyButtonClicked);
			this.CancelButton.OnClick += new ButtonClicked(this.CancelButtonClicked);
			
			Initialised = true;
		}
		SelectedIndex = -1;
		WaitingForKey = false;
		DraggingSensitivity = false;
		SwallowMouse = false;
	}
	
	/// <summary>
	/// Polls the keys only while Reassign is waiting; the first one down this frame is bound.
	/// </summary>
	void Update()
	{
		if(!WaitingForKey)
		{
			return;
		}
		for(int i = 0; i < ReassignableKeys.Length; i++)
		{
			if(Input.GetKeyDown(ReassignableKeys[i]))
			{
				KeyPressed(ReassignableKeys[i]);
				return;
			}
		}
	}
	
	private void KeyPressed(KeyCode key)
	{
		if(!WaitingForKey)
		{
			return;
		}
		WaitingForKey = false;
		if(key == KeyCode.Mouse0)
		{
			SwallowMouse = true;
		}
		SetBinding(SelectedIndex, key);
		RefreshKeys();
		this.ReassignButton.TexturePosition = MenuAtlasPositions.ReassignButtonIdle;
		KZ_AudioManager.ForceSound(MuckwarsHUD.Sound_ButtonOver, Vector3.zero);
	}
	
	public void MouseSensitivityChanged(float value)
	{
		GlobalRegistry.MouseSensitivity = value;
	}
	
	/// <summary>
	/// Ticked means inverted, stored as -1; unticked stores 1.
	/// </summary>
	public void InvertCheckboxChanged(bool value)
	{
		GlobalRegistry.InvertMouse = value ? -1f : 1f;
	}
	
	public void ReassignButtonClicked()
	{
		if(SelectedIndex < 0)
		{
			return;
		}
		WaitingForKey = true;
		this.ReassignButton.TexturePosition = MenuAtlasPositions.ReassignButtonActive;
	}
	
	public void DefaultsButtonClicked()
	{
		GlobalRegistry.DefaultControlButtons();
		RefreshKeys();
	}
	
	/// <summary>
	/// Nothing is written here because every change already went into GlobalRegistry.
	/// </summary>
	public void ApplyButtonClicked()
	{
		MenuDisplay.ShowMenu("options");
	}
	
	/// <summary>
	/// Reverts the bindings, sensitivity and invert mouse to the values captured by CreateBackups on
	/// the last Enter.
	/// </summary>
	public void CancelButtonClicked()
	{
		for(int i = 0; i < RowCount; i++)
		{
			SetBinding(i, BindingBackups[i]);
		}
		GlobalRegistry.MouseSensitivity = MouseSensitivityBackup;
		GlobalRegistry.InvertMouse = InvertMouseBackup;
		
		MenuDisplay.ShowMenu("options");
	}
	
	public void CreateBackups()
	{
		for(int i = 0; i < RowCount; i++)
		{
			BindingBackups[i] = GetBinding(i);
		}
		MouseSensitivityBackup = GlobalRegistry.MouseSensitivity;
		InvertMouseBackup = GlobalRegistry.InvertMouse;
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
		
		MenuTitle.Enable();
		MouseSensitivityLabel.Enable();
		InvertLabel.Enable();
		KeyMapLabel.Enable();
		for(int i = 0; i < RowCount; i++)
		{
			RowLabels[i].Enable();
			KeyLabels[i].Enable();
		}
		SelectedRow.Enable();
		this.ReassignButton.Enable();
		this.DefaultsButton.Enable();
		this.ApplyButton.Enable();
		this.CancelButton.Enable();
		InvertCheckbox.Enable();
		MouseSensitivity.Enable();
		KeyPanel.Enable();
		this.DisplayWindow.Enable();
		
		CreateBackups();
		
		MouseSensitivity.Value = GlobalRegistry.MouseSensitivity;
		InvertCheckbox.Value = (GlobalRegistry.InvertMouse < 0f);
		this.ReassignButton.TexturePosition = MenuAtlasPositions.ReassignButtonIdle;
		RefreshKeys();
		UpdateRows(-1);
	}
	
	public void Exit()
	{
		KZSpriteCollection.RemoveSprite(background);
		
		MenuTitle.Disable();
		MouseSensitivityLabel.Disable();
		InvertLabel.Disable();
		KeyMapLabel.Disable();
		for(int i = 0; i < RowCount; i++)
		{
			RowLabels[i].Disable();
			KeyLabels[i].Disable();
		}
		SelectedRow.Disable();
		this.ReassignButton.Disable();
		this.DefaultsButton.Disable();
		this.ApplyButton.Disable();
		this.CancelButton.Disable();
		InvertCheckbox.Disable();
		MouseSensitivity.Disable();
		KeyPanel.Disable();
		this.DisplayWindow.Disable();
		
		WaitingForKey = false;
	}
	
	/// <summary>
	/// Lays out a 456 by 368 window centred on the screen: title, sensitivity slider, invert
	/// checkbox, a panel of eleven binding rows and a row of four buttons.
	/// </summary>
	public void UpdateResolution()
	{
		HalfW = 228f;
		ScreenX = (Screen.width * 0.5f) - HalfW;
		ScreenY = (Screen.height * 0.5f) - 184f;
		
		this.DisplayWindow.ScreenPosition = new Rect(ScreenX, ScreenY, 456f, 368f);
		MenuTitle.ScreenPosition = new Rect(ScreenX + HalfW - (MenuAtlasPositions.ControlMenuTitle.width * 0.5f), ScreenY + 29f, MenuAtlasPositions.ControlMenuTitle.width, MenuAtlasPositions.ControlMenuTitle.height);
		MouseSensitivityLabel.ScreenPosition = new Rect(ScreenX + HalfW - (MenuAtlasPositions.MouseSensitivityTag.width * 0.5f), ScreenY + 66f, MenuAtlasPositions.MouseSensitivityTag.width, MenuAtlasPositions.MouseSensitivityTag.height);
		MouseSensitivity.ScreenPosition = new Rect(ScreenX + HalfW - 174f, ScreenY + 84f, 0f, 0f);
		
		InvertLabel.ScreenPosition = new Rect(ScreenX + 330f, ScreenY + 124f, MenuAtlasPositions.InvertTag.width, MenuAtlasPositions.InvertTag.height);
		InvertCheckbox.ScreenPosition = new Rect(ScreenX + 390f, ScreenY + 130f, 0f, 0f);
		
		KeyMapLabel.ScreenPosition = new Rect(ScreenX + 58f, ScreenY + 134f, MenuAtlasPositions.KeyMapTag.width, MenuAtlasPositions.KeyMapTag.height);
		KeyPanel.ScreenPosition = new Rect(ScreenX + 54f, ScreenY + 150f, 348f, 159f);
		for(int i = 0; i < RowCount; i++)
		{
			RowLabels[i].ScreenPosition = new Rect(ScreenX + 66f, RowTop(i) + 2f, RowIdle[i].width, RowIdle[i].height);
		}
		PlaceKeys();
		PlaceSelection();
		
		this.ReassignButton.Position = new Vector2(ScreenX + 88f, ScreenY + 332f);
		this.DefaultsButton.Position = new Vector2(ScreenX + 163f, ScreenY + 332f);
		this.ApplyButton.Position = new Vector2(ScreenX + 293f, ScreenY + 332f);
		this.CancelButton.Position = new Vector2(ScreenX + 368f, ScreenY + 332f);
	}
	
	public void MousePosition(float x, float y)
	{
		if(DraggingSensitivity)
		{
			MouseSensitivity.Value = (x - MouseSensitivity.ScreenPosition.xMin - 3) * AudioMenu.Reciprical348;
			return;
		}
		this.ReassignButton.TexturePosition = (WaitingForKey || this.ReassignButton.PointInBounds(x,y)) ? MenuAtlasPositions.ReassignButtonActive : MenuAtlasPositions.ReassignButtonIdle;
		this.DefaultsButton.TexturePosition = (this.DefaultsButton.PointInBounds(x,y)) ? MenuAtlasPositions.DefaultsButtonActive : MenuAtlasPositions.DefaultsButtonIdle;
		this.ApplyButton.TexturePosition = (this.ApplyButton.PointInBounds(x,y)) ? MenuAtlasPositions.ApplyButtonActive : MenuAtlasPositions.ApplyButtonIdle;
		this.CancelButton.TexturePosition = (this.CancelButton.PointInBounds(x,y)) ? MenuAtlasPositions.CancelButtonActive : MenuAtlasPositions.CancelButtonIdle;
		UpdateRows(RowAt(x, y));
	}
	
	/// <summary>
	/// Selects a binding row or starts a slider drag. Buttons only play their sound here and fire on
	/// release.
	/// </summary>
	public void MouseClicked(float x, float y)
	{
		if(WaitingForKey || SwallowMouse)
		{
			SwallowMouse = true;
			return;
		}
		DraggingSensitivity = MouseSensitivity.PointInBounds(x, y);
		if(DraggingSensitivity)
		{
			MouseSensitivity.Value = (x - MouseSensitivity.ScreenPosition.xMin - 3) * AudioMenu.Reciprical348;
			return;
		}
		if(this.ReassignButton.PointInBounds(x,y) || this.DefaultsButton.PointInBounds(x,y) || this.ApplyButton.PointInBounds(x,y) || this.CancelButton.PointInBounds(x,y))
		{
			KZ_AudioManager.ForceSound(MuckwarsHUD.Sound_ButtonOver, Vector3.zero);
			return;
		}
		int row = RowAt(x, y);
		if(row >= 0)
		{
			KZ_AudioManager.ForceSound(MuckwarsHUD.Sound_ButtonOver, Vector3.zero);
			SelectedIndex = row;
			UpdateRows(row);
			PlaceSelection();
		}
	}
	
	public void MouseDragged(float x, float y)
	{
		
	}
	
	/// <summary>
	/// The slider commits its dragged value first, then the button or checkbox under the cursor
	/// fires.
	/// </summary>
	public void MouseReleased(float x, float y)
	{
		if(SwallowMouse)
		{
			SwallowMouse = false;
			return;
		}
		if(DraggingSensitivity)
		{
			MouseSensitivity.SetValue();
			DraggingSensitivity = false;
			return;
		}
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
		if(this.ReassignButton.PointInBounds(x,y))
		{
			this.ReassignButton.Clicked();
			return;
		}
		if(this.DefaultsButton.PointInBounds(x,y))
		{
			this.DefaultsButton.Clicked();
			return;
		}
		if(InvertCheckbox.PointInBounds(x,y))
		{
			KZ_AudioManager.ForceSound(MuckwarsHUD.Sound_ButtonOver, Vector3.zero);
			InvertCheckbox.Clicked();
			return;
		}
	}
	
	/// <summary>
	/// Top edge of binding row index; rows start 8 pixels inside the panel.
	/// </summary>
	private float RowTop(int index)
	{
		return ScreenY + 158f + RowPitch * index;
	}
	
	/// <summary>
	/// The row under the point, or -1. Rows span the width of MenuAtlasPositions.KeymapSelected;
	/// edges count as outside.
	/// </summary>
	private int RowAt(float x, float y)
	{
		if(x <= ScreenX + 56f || x >= ScreenX + 56f + MenuAtlasPositions.KeymapSelected.width)
		{
			return -1;
		}
		float offset = y - RowTop(0);
		if(offset <= 0f || offset >= RowPitch * RowCount)
		{
			return -1;
		}
		return (int)(offset / RowPitch);
	}
	
	private void UpdateRows(int hover)
	{
		for(int i = 0; i < RowCount; i++)
		{
			RowLabels[i].TexturePosition = (i == SelectedIndex || i == hover) ? RowActive[i] : RowIdle[i];
		}
	}
	
	/// <summary>
	/// Parks the highlight off screen when no row is selected.
	/// </summary>
	private void PlaceSelection()
	{
		if(SelectedIndex < 0)
		{
			SelectedRow.ScreenPosition = new Rect(-500f, -500f, 0f, 0f);
		} else {
			SelectedRow.ScreenPosition = new Rect(ScreenX + 56f, RowTop(SelectedIndex), 0f, 0f);
		}
	}
	
	private void RefreshKeys()
	{
		for(int i = 0; i < RowCount; i++)
		{
			KeyLabels[i].TexturePosition = GlobalRegistry.GetTexturePosition(GetBinding(i));
		}
		PlaceKeys();
	}
	
	/// <summary>
	/// Glyphs differ in size, so each is centred on x = 340 and on its row.
	/// </summary>
	private void PlaceKeys()
	{
		for(int i = 0; i < RowCount; i++)
		{
			Rect glyph = KeyLabels[i].TexturePosition;
			KeyLabels[i].ScreenPosition = new Rect(ScreenX + 340f - Mathf.Floor(glyph.width * 0.5f), RowTop(i) + Mathf.Floor((RowPitch - glyph.height) * 0.5f), glyph.width, glyph.height);
		}
	}
	
	private static KeyCode GetBinding(int index)
	{
		switch(index)
		{
			case 0: return GlobalRegistry.Forward;
			case 1: return GlobalRegistry.Backward;
			case 2: return GlobalRegistry.StrafeLeft;
			case 3: return GlobalRegistry.StrafeRight;
			case 4: return GlobalRegistry.PrimaryAttack;
			case 5: return GlobalRegistry.SecondaryAttack;
			case 6: return GlobalRegistry.Jump;
			case 7: return GlobalRegistry.BoxingStaff;
			case 8: return GlobalRegistry.GakBlaster;
			case 9: return GlobalRegistry.SplashGloves;
			default: return GlobalRegistry.Heatray;
		}
	}
	
	private static void SetBinding(int index, KeyCode key)
	{
		switch(index)
		{
			case 0: GlobalRegistry.Forward = key; break;
			case 1: GlobalRegistry.Backward = key; break;
			case 2: GlobalRegistry.StrafeLeft = key; break;
			case 3: GlobalRegistry.StrafeRight = key; break;
			case 4: GlobalRegistry.PrimaryAttack = key; break;
			case 5: GlobalRegistry.SecondaryAttack = key; break;
			case 6: GlobalRegistry.Jump = key; break;
			case 7: GlobalRegistry.BoxingStaff = key; break;
			case 8: GlobalRegistry.GakBlaster = key; break;
			case 9: GlobalRegistry.SplashGloves = key; break;
			default: GlobalRegistry.Heatray = key; break;
		}
	}
}
