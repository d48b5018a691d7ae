/*
 * Provides a clickable menu button drawn as one KZSprite, using a material shared by every button.
 * Position centres the sprite on a point, PointInBounds hit-tests the resulting screen rect, and
 * Clicked raises OnClick. Enable and Disable add the sprite to MenuDisplay or remove it.
 */
using UnityEngine;
public class MenuButton
{
    protected Vector2 Pos;
    public KZSprite Sprite;
    /// <summary>
    /// Shared by every MenuButton. Once it is true, the default constructor stops calling
    /// Resources.Load and reuses mat, even if that first load returned null.
    /// </summary>
    protected static bool MaterialSet = new bool();
    protected static Material mat = null;

    public event ButtonClicked OnClick;
    public MenuButton() {
        if ( !MenuButton.MaterialSet ) {
            MenuButton.mat = Resources.Load("Materials/UberMaterial") as Material;
            MenuButton.MaterialSet = true;
        }
        Sprite = new KZSprite(MenuButton.mat);
        return;
    }

    /// <summary>
    /// Overwrites the static mat for every button built afterwards, and leaves MaterialSet
    /// unchanged.
    /// </summary>
    public MenuButton( Material m ) {
        MenuButton.mat = m;
        Sprite = new KZSprite(MenuButton.mat);
        return;
    }

    public Vector2 Position {
        get {
            return Pos;
        }
        // The value is the centre point. With Position (100,50) and a 40x20 texture rect, the
        // screen rect becomes (80,40,40,20). Set TexturePosition first, because a later texture
        // change does not resize the screen rect.
        set {
            Pos = value;
            float tmp_x = Pos.x - Sprite.TexturePosition.width*0.5f;
            float tmp_y = Pos.y - Sprite.TexturePosition.height*0.5f;
            Sprite.ScreenPosition = new Rect(tmp_x,tmp_y,Sprite.TexturePosition.width,Sprite.TexturePosition.height);
            return;
        }
    }

    public void Clicked() {
        if ( OnClick != null ) {
            OnClick();
        }
        return;
    }

    /// <summary>
    /// Uses strict comparisons, so a point exactly on an edge counts as outside.
    /// </summary>
    public bool PointInBounds(float x, float y) {
        if ( x > Sprite.ScreenPosition.x ) {
            if ( x < Sprite.ScreenPosition.x+Sprite.ScreenPosition.width ) {
                if ( y > Sprite.ScreenPosition.y ) {
                    if ( y < Sprite.ScreenPosition.y+Sprite.ScreenPosition.height ) {
                        return true;
                    }
                }
            }
        }
        return false;
    }

    public Rect TexturePosition {
        get 
        {
            return Sprite.TexturePosition;
        }
        set 
        {
            Sprite.TexturePosition = value;
            return;
        }
    }

    public void Enable() {
        MenuDisplay.Add(Sprite);
    }
    public void Disable() {
        MenuDisplay.Remove(Sprite);
    }
}
