/*
 * Builds a resizable window frame as a nine-slice grid of KZSprites taken from the window atlas
 * entries. The layout matches MenuPanel, except that each stretched middle column is one unit
 * wider and the right column is shifted by that unit. The ScreenPosition getter returns only the
 * top-left corner's rect rather than the whole frame, and there is no hit test. Enable and Disable
 * add or remove all nine sprites.
 */
using UnityEngine;
public class MenuWindow
{
    protected KZSprite SpriteTL;
    protected KZSprite SpriteTM;
    protected KZSprite SpriteTR;
    protected KZSprite SpriteML;
    protected KZSprite SpriteMM;
    protected KZSprite SpriteMR;
    protected KZSprite SpriteBL;
    protected KZSprite SpriteBM;
    protected KZSprite SpriteBR;
    /// <summary>
    /// Shared by every window. The first constructor to run fixes the material, so a material
    /// passed to a later window is ignored.
    /// </summary>
    protected static bool MaterialSet = new bool();
    protected static Material mat = null;

    /// <summary>
    /// The texture rects set here determine every corner and edge size used by the ScreenPosition
    /// setter.
    /// </summary>
    public MenuWindow( Material m ) {
        if ( !MenuWindow.MaterialSet ) {
            MenuWindow.mat = m;
            MenuWindow.MaterialSet = true;
        }
        SpriteTL = new KZSprite(MenuWindow.mat);
        SpriteTM = new KZSprite(MenuWindow.mat);
        SpriteTR = new KZSprite(MenuWindow.mat);
        SpriteML = new KZSprite(MenuWindow.mat);
        SpriteMM = new KZSprite(MenuWindow.mat);
        SpriteMR = new KZSprite(MenuWindow.mat);
        SpriteBL = new KZSprite(MenuWindow.mat);
        SpriteBM = new KZSprite(MenuWindow.mat);
        SpriteBR = new KZSprite(MenuWindow.mat);
        SpriteTL.TexturePosition = MenuAtlasPositions.WindowTopLeft;
        SpriteTM.TexturePosition = MenuAtlasPositions.WindowTopMiddle;
        SpriteTR.TexturePosition = MenuAtlasPositions.WindowTopRight;
        SpriteML.TexturePosition = MenuAtlasPositions.WindowMiddleLeft;
        SpriteMM.TexturePosition = MenuAtlasPositions.WindowMiddleMiddle;
        SpriteMR.TexturePosition = MenuAtlasPositions.WindowMiddleRight;
        SpriteBL.TexturePosition = MenuAtlasPositions.WindowBottomLeft;
        SpriteBM.TexturePosition = MenuAtlasPositions.WindowBottomMiddle;
        SpriteBR.TexturePosition = MenuAtlasPositions.WindowBottomRight;
        return;
    }

    /// <summary>
    /// Loads the shared material from Resources only when no window has set it yet. MaterialSet
    /// becomes true even if the load returns null.
    /// </summary>
    public MenuWindow() {
        if ( !MenuWindow.MaterialSet ) {
            MenuWindow.mat = Resources.Load("Materials/UberMaterial") as Material;
            MenuWindow.MaterialSet = true;
        }
        SpriteTL = new KZSprite(MenuWindow.mat);
        SpriteTM = new KZSprite(MenuWindow.mat);
        SpriteTR = new KZSprite(MenuWindow.mat);
        SpriteML = new KZSprite(MenuWindow.mat);
        SpriteMM = new KZSprite(MenuWindow.mat);
        SpriteMR = new KZSprite(MenuWindow.mat);
        SpriteBL = new KZSprite(MenuWindow.mat);
        SpriteBM = new KZSprite(MenuWindow.mat);
        SpriteBR = new KZSprite(MenuWindow.mat);
        SpriteTL.TexturePosition = MenuAtlasPositions.WindowTopLeft;
        SpriteTM.TexturePosition = MenuAtlasPositions.WindowTopMiddle;
        SpriteTR.TexturePosition = MenuAtlasPositions.WindowTopRight;
        SpriteML.TexturePosition = MenuAtlasPositions.WindowMiddleLeft;
        SpriteMM.TexturePosition = MenuAtlasPositions.WindowMiddleMiddle;
        SpriteMR.TexturePosition = MenuAtlasPositions.WindowMiddleRight;
        SpriteBL.TexturePosition = MenuAtlasPositions.WindowBottomLeft;
        SpriteBM.TexturePosition = MenuAtlasPositions.WindowBottomMiddle;
        SpriteBR.TexturePosition = MenuAtlasPositions.WindowBottomRight;
        return;
    }

    public Rect ScreenPosition {
        get 
        {
            // Returns the top-left piece's position and corner size, not the full width and height
            // that were set.
            return SpriteTL.ScreenPosition;
        }
        set 
        {
            // Stretch sizes subtract the top-left and bottom-left pieces' texture sizes from the
            // requested rect. A rect smaller than the corners gives negative values.
            float tmp_width = value.width-SpriteTL.TexturePosition.width-SpriteBL.TexturePosition.width;
            float tmp_height = value.height-SpriteTL.TexturePosition.height-SpriteBL.TexturePosition.height;

            Vector2 tmp_top = new Vector2(value.x,value.y);
            SpriteTL.ScreenPosition = new Rect(tmp_top.x,tmp_top.y,SpriteTL.TexturePosition.width,SpriteTL.TexturePosition.height);
            // The extra 1 widens each middle piece and pushes the right piece one unit further.
            // For example, a (0,0,200,100) rect with 16x16 corners gives tmp_width 168, so the
            // middle pieces are 169 wide, the right column starts at x 185, and the frame ends at
            // x 201.
            SpriteTM.ScreenPosition = new Rect(tmp_top.x+SpriteTL.TexturePosition.width,tmp_top.y,tmp_width+1,SpriteTM.TexturePosition.height);
            SpriteTR.ScreenPosition = new Rect(tmp_top.x+SpriteTL.TexturePosition.width+tmp_width+1,tmp_top.y,SpriteTR.TexturePosition.width,SpriteTR.TexturePosition.height);

            // The middle row begins under the top-left corner, and all its pieces take tmp_height
            // as their height, which is 68 in the example.
            Vector2 tmp_mid = new Vector2(value.x,value.y+SpriteTL.TexturePosition.height);
            SpriteML.ScreenPosition = new Rect(tmp_mid.x,tmp_mid.y,SpriteML.TexturePosition.width,tmp_height);
            SpriteMM.ScreenPosition = new Rect(tmp_mid.x+SpriteML.TexturePosition.width,tmp_mid.y,tmp_width+1,tmp_height);
            SpriteMR.ScreenPosition = new Rect(tmp_mid.x+SpriteML.TexturePosition.width+tmp_width+1,tmp_mid.y,SpriteMR.TexturePosition.width,tmp_height);

            // The bottom row starts at y 84 in the example, so the frame's height matches the
            // requested 100 even though its width does not.
            Vector2 tmp_bot = new Vector2(value.x,value.y+SpriteTL.TexturePosition.height+tmp_height);
            SpriteBL.ScreenPosition = new Rect(tmp_bot.x,tmp_bot.y,SpriteBL.TexturePosition.width,SpriteBL.TexturePosition.height);
            SpriteBM.ScreenPosition = new Rect(tmp_bot.x+SpriteBL.TexturePosition.width,tmp_bot.y,tmp_width+1,SpriteBM.TexturePosition.height);
            SpriteBR.ScreenPosition = new Rect(tmp_bot.x+SpriteBL.TexturePosition.width+tmp_width+1,tmp_bot.y,SpriteBR.TexturePosition.width,SpriteBR.TexturePosition.height);
            return;
        }       
    }

    /// <summary>
    /// Adds all nine pieces, top row first.
    /// </summary>
    public void Enable() {
        MenuDisplay.Add(SpriteTL);
        MenuDisplay.Add(SpriteTM);
        MenuDisplay.Add(SpriteTR);
        MenuDisplay.Add(SpriteML);
        MenuDisplay.Add(SpriteMM);
        MenuDisplay.Add(SpriteMR);
        MenuDisplay.Add(SpriteBL);
        MenuDisplay.Add(SpriteBM);
        MenuDisplay.Add(SpriteBR);
    }

    public void Disable() {
        MenuDisplay.Remove(SpriteTL);
        MenuDisplay.Remove(SpriteTM);
        MenuDisplay.Remove(SpriteTR);
        MenuDisplay.Remove(SpriteML);
        MenuDisplay.Remove(SpriteMM);
        MenuDisplay.Remove(SpriteMR);
        MenuDisplay.Remove(SpriteBL);
        MenuDisplay.Remove(SpriteBM);
        MenuDisplay.Remove(SpriteBR);
    }
}
