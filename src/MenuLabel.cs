/*
 * Shows a static image label drawn as one KZSprite whose on-screen size is copied from its texture
 * rect. Enable and Disable add it to MenuDisplay or remove it.
 */
using UnityEngine;
public class MenuLabel
{
    protected static bool MaterialSet = new bool();
    protected KZSprite Sprite;
    protected static Material mat = null;

    public MenuLabel() {
        if ( !MenuLabel.MaterialSet ) {
            MenuLabel.mat = Resources.Load("Materials/UberMaterial") as Material;
            MenuLabel.MaterialSet = true;
        }
        Sprite = new KZSprite(MenuLabel.mat);
        // Both rects start empty, so the label shows nothing until a caller sets them.
        ScreenPosition = new Rect(0,0,0,0);
        TexturePosition = new Rect(0,0,0,0);
        return;
    }

    public MenuLabel( Material m ) {
        if ( !MenuLabel.MaterialSet ) {
            MenuLabel.mat = m;
            MenuLabel.MaterialSet = true;
        }
        Sprite = new KZSprite(MenuLabel.mat);
        ScreenPosition = new Rect(0,0,0,0);
        TexturePosition = new Rect(0,0,0,0);
        return;
    }

    public Rect ScreenPosition {
        get 
        {
            return Sprite.ScreenPosition;
        }
        set 
        {
            // Only x and y are kept; width and height come from the current texture rect. Set
            // TexturePosition before ScreenPosition, because changing the texture later leaves the
            // old on-screen size in place.
            Sprite.ScreenPosition = new Rect(value.x,value.y,Sprite.TexturePosition.width,Sprite.TexturePosition.height);
            return;
        }       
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
