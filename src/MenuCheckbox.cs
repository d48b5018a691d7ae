/*
 * Implements a two-state checkbox drawn as one KZSprite whose texture rect switches between the
 * normal and checked atlas entries. ScreenPosition takes a centre point and sizes the sprite for
 * the current state. Value swaps the texture and shifts the rect so the box stays centred when the
 * two images differ in size. Clicked toggles Value and then raises OnClick with the new state.
 */
using UnityEngine;
public class MenuCheckbox
{
    protected bool val;
    protected static bool MaterialSet = new bool();
    protected static Material mat = null;
    protected KZSprite Sprite;

    public event CheckboxClicked OnClick;
    public MenuCheckbox() {
        val = false;
        if ( !MenuCheckbox.MaterialSet ) {
            MenuCheckbox.mat = Resources.Load("Materials/UberMaterial") as Material;
            MenuCheckbox.MaterialSet = true;
        }
        Sprite = new KZSprite(MenuCheckbox.mat);
        Sprite.TexturePosition = MenuAtlasPositions.CheckboxNormal;
        return;
    }

    /// <summary>
    /// A passed material is used only when no MenuCheckbox has set the shared one yet.
    /// </summary>
    public MenuCheckbox( Material m ) {
        val = false;
        if ( !MenuCheckbox.MaterialSet ) {
            MenuCheckbox.mat = m;
            MenuCheckbox.MaterialSet = true;
        }
        Sprite = new KZSprite(MenuCheckbox.mat);
        Sprite.TexturePosition = MenuAtlasPositions.CheckboxNormal;
        return;
    }

    public bool Value {
        get {
            return val;
        }
        set {
            // Returning early keeps a repeated assignment of the same state from shifting the rect
            // a second time.
            if ( val == value ) {
                return;
            }
            if ( value ) {
                Sprite.TexturePosition = MenuAtlasPositions.CheckboxChecked;
            }
            else {
                Sprite.TexturePosition = MenuAtlasPositions.CheckboxNormal;
            }
            // Read before val changes, so this is the top-left corner of the old state's rect.
            float _x = ScreenPosition.x;
            float _y = ScreenPosition.y;
            float _width = value ? MenuAtlasPositions.CheckboxChecked.width : MenuAtlasPositions.CheckboxNormal.width;
            float _height = value ? MenuAtlasPositions.CheckboxChecked.height : MenuAtlasPositions.CheckboxNormal.height;
            // Half the size difference between the checked and normal images. With normal 16x16
            // and checked 20x20 the offset is 2, so an unchecked box at (50,50) becomes a 20x20
            // checked box at (48,48), and it moves back when unchecked.
            float x_offset = (MenuAtlasPositions.CheckboxChecked.width - MenuAtlasPositions.CheckboxNormal.width)/2.0f;
            float y_offset = (MenuAtlasPositions.CheckboxChecked.height - MenuAtlasPositions.CheckboxNormal.height)/2.0f;
            if ( val == false && value == true ) {
                _x -= x_offset;
                _y -= y_offset;
            }
            else if ( val == true && value == false ) {
                _x += x_offset;
                _y += y_offset;
            }
            val = value;

            Sprite.ScreenPosition = new Rect(_x,_y,_width,_height);
            return;
        }
    }

    public Rect ScreenPosition {
        get 
        {
            return Sprite.ScreenPosition;
        }
        set 
        {
            // value.x and value.y are treated as the centre, and value's width and height are
            // ignored. The getter returns the top-left rect, so assigning the getter's result back
            // moves the box by half its size.
            float _width = val ? MenuAtlasPositions.CheckboxChecked.width : MenuAtlasPositions.CheckboxNormal.width;
            float _height = val ? MenuAtlasPositions.CheckboxChecked.height : MenuAtlasPositions.CheckboxNormal.height;
            float _x = value.x - _width*0.5f;
            float _y = value.y - _height*0.5f;
            Sprite.ScreenPosition = new Rect(_x,_y,_width,_height);
            return;
        }       
    }

    public bool PointInBounds(float x, float y) {
        if ( x > ScreenPosition.x ) {
            if ( x < ScreenPosition.x + ScreenPosition.width ) {
                if ( y > ScreenPosition.y ) {
                    if ( y < ScreenPosition.y + ScreenPosition.height ) {
                        return true;
                    }
                }
            }
        }
        return false;
    }

    /// <summary>
    /// OnClick receives the state after the toggle, not before it.
    /// </summary>
    public void Clicked() {
        Value = !Value;
        if ( OnClick != null ) {
            OnClick(Value);
        }
        return;
    }

    public void Enable() {
        MenuDisplay.Add(Sprite);
    }

    public void Disable() {
        MenuDisplay.Remove(Sprite);
    }
}
