/*
 * Builds a resizable panel as a nine-slice grid of KZSprites taken from the panel atlas entries.
 * Setting ScreenPosition lays out the grid. The corners keep their texture size, the top and
 * bottom middle pieces stretch horizontally, the side pieces stretch vertically, and the centre
 * stretches both ways to fill the requested rect. The getter and PointInBounds rebuild the outer
 * bounds from the top-left, top-right and bottom-right pieces, so both give meaningful results
 * only after a layout. Enable and Disable add or remove all nine sprites.
 */
using UnityEngine;
public class MenuPanel
{
    /// <summary>
    /// Pieces are named by row and then column, matching the atlas entries assigned in the
    /// constructors: T, M and B for top, middle and bottom; L, M and R for left, middle and right.
    /// </summary>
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
    /// Shared by every panel. The first constructor to run fixes the material, loading it from
    /// Resources when none is passed; a material given to a later panel is ignored.
    /// </summary>
    protected static bool MaterialSet = new bool();
    protected static Material mat = null;

    /// <summary>
    /// The texture rects set here drive every corner size and offset used by the ScreenPosition
    /// setter.
    /// </summary>
    public MenuPanel() {
        if ( !MenuPanel.MaterialSet ) {
            MenuPanel.mat = Resources.Load("Materials/UberMaterial") as Material;
            MenuPanel.MaterialSet = true;
        }
        SpriteTL = new KZSprite(MenuPanel.mat);
        SpriteTM = new KZSprite(MenuPanel.mat);
        SpriteTR = new KZSprite(MenuPanel.mat);
        SpriteML = new KZSprite(MenuPanel.mat);
        SpriteMM = new KZSprite(MenuPanel.mat);
        SpriteMR = new KZSprite(MenuPanel.mat);
        SpriteBL = new KZSprite(MenuPanel.mat);
        SpriteBM = new KZSprite(MenuPanel.mat);
        SpriteBR = new KZSprite(MenuPanel.mat);
        SpriteTL.TexturePosition = MenuAtlasPositions.PanelTopLeft;
        SpriteTM.TexturePosition = MenuAtlasPositions.PanelTopMiddle;
        SpriteTR.TexturePosition = MenuAtlasPositions.PanelTopRight;
        SpriteML.TexturePosition = MenuAtlasPositions.PanelMiddleLeft;
        SpriteMM.TexturePosition = MenuAtlasPositions.PanelMiddleMiddle;
        SpriteMR.TexturePosition = MenuAtlasPositions.PanelMiddleRight;
        SpriteBL.TexturePosition = MenuAtlasPositions.PanelBottomLeft;
        SpriteBM.TexturePosition = MenuAtlasPositions.PanelBottomMiddle;
        SpriteBR.TexturePosition = MenuAtlasPositions.PanelBottomRight;
        return;
    }

    public MenuPanel( Material m ) {
        if ( !MenuPanel.MaterialSet ) {
            MenuPanel.mat = m;
            MenuPanel.MaterialSet = true;
        }
        SpriteTL = new KZSprite(MenuPanel.mat);
        SpriteTM = new KZSprite(MenuPanel.mat);
        SpriteTR = new KZSprite(MenuPanel.mat);
        SpriteML = new KZSprite(MenuPanel.mat);
        SpriteMM = new KZSprite(MenuPanel.mat);
        SpriteMR = new KZSprite(MenuPanel.mat);
        SpriteBL = new KZSprite(MenuPanel.mat);
        SpriteBM = new KZSprite(MenuPanel.mat);
        SpriteBR = new KZSprite(MenuPanel.mat);
        SpriteTL.TexturePosition = MenuAtlasPositions.PanelTopLeft;
        SpriteTM.TexturePosition = MenuAtlasPositions.PanelTopMiddle;
        SpriteTR.TexturePosition = MenuAtlasPositions.PanelTopRight;
        SpriteML.TexturePosition = MenuAtlasPositions.PanelMiddleLeft;
        SpriteMM.TexturePosition = MenuAtlasPositions.PanelMiddleMiddle;
        SpriteMR.TexturePosition = MenuAtlasPositions.PanelMiddleRight;
        SpriteBL.TexturePosition = MenuAtlasPositions.PanelBottomLeft;
        SpriteBM.TexturePosition = MenuAtlasPositions.PanelBottomMiddle;
        SpriteBR.TexturePosition = MenuAtlasPositions.PanelBottomRight;
        return;
    }

    public Rect ScreenPosition {
        get 
        {
            // Width runs from the left edge of the top-left piece to the right edge of the
            // top-right piece. Height runs from the top of the top-right piece to the bottom of
            // the bottom-right piece. Before any layout, these values come from whatever screen
            // rects the sprites start with.
            return new Rect(SpriteTL.ScreenPosition.x,SpriteTL.ScreenPosition.y,
                SpriteTR.ScreenPosition.x-SpriteTL.ScreenPosition.xMin+SpriteTR.ScreenPosition.width,
                SpriteBR.ScreenPosition.y - SpriteTR.ScreenPosition.y + SpriteBR.ScreenPosition.height);
        }
        set 
        {
            // Stretch sizes are what remains after subtracting the top-left and bottom-left
            // pieces' texture sizes. For example, a (10,20,100,80) rect with 8x8 corners gives
            // tmp_width 84 and tmp_height 64, so the top row sits at x 10, 18 and 102. A rect
            // smaller than the corners makes these values negative.
            float tmp_width = value.width-SpriteTL.TexturePosition.width-SpriteBL.TexturePosition.width;
            float tmp_height = value.height-SpriteTL.TexturePosition.height-SpriteBL.TexturePosition.height;
            Vector2 tmp_top = new Vector2(value.x,value.y);
            SpriteTL.ScreenPosition = new Rect(tmp_top.x,tmp_top.y,SpriteTL.TexturePosition.width,SpriteTL.TexturePosition.height);
            SpriteTM.ScreenPosition = new Rect(tmp_top.x+SpriteTL.TexturePosition.width,tmp_top.y,tmp_width,SpriteTM.TexturePosition.height);
            SpriteTR.ScreenPosition = new Rect(tmp_top.x+SpriteTL.TexturePosition.width+tmp_width,tmp_top.y,SpriteTR.TexturePosition.width,SpriteTR.TexturePosition.height);

            // The middle row starts directly below the top-left corner, at y 28 in the example,
            // and every piece in it takes tmp_height as its height.
            Vector2 tmp_mid = new Vector2(value.x,value.y+SpriteTL.TexturePosition.height);
            SpriteML.ScreenPosition = new Rect(tmp_mid.x,tmp_mid.y,SpriteML.TexturePosition.width,tmp_height);
            SpriteMM.ScreenPosition = new Rect(tmp_mid.x+SpriteML.TexturePosition.width,tmp_mid.y,tmp_width,tmp_height);
            SpriteMR.ScreenPosition = new Rect(tmp_mid.x+SpriteML.TexturePosition.width+tmp_width,tmp_mid.y,SpriteMR.TexturePosition.width,tmp_height);

            // The bottom row sits below the stretched band, at y 92 in the example. The total
            // height is therefore the top-left height plus tmp_height plus the bottom-left height,
            // which is 80.
            Vector2 tmp_bot = new Vector2(value.x,value.y+SpriteTL.TexturePosition.height+tmp_height);
            SpriteBL.ScreenPosition = new Rect(tmp_bot.x,tmp_bot.y,SpriteBL.TexturePosition.width,SpriteBL.TexturePosition.height);
            SpriteBM.ScreenPosition = new Rect(tmp_bot.x+SpriteBL.TexturePosition.width,tmp_bot.y,tmp_width,SpriteBM.TexturePosition.height);
            SpriteBR.ScreenPosition = new Rect(tmp_bot.x+SpriteBL.TexturePosition.width+tmp_width,tmp_bot.y,SpriteBR.TexturePosition.width,SpriteBR.TexturePosition.height);
            return;
        }       
    }

    /// <summary>
    /// Tests against the outer bounds derived from the corner pieces, with strict comparisons, so
    /// points on the edges count as outside.
    /// </summary>
    public bool PointInBounds(float x, float y) {
        if ( x > SpriteTL.ScreenPosition.x ) {
            if ( x < SpriteTR.ScreenPosition.x+SpriteTR.ScreenPosition.width ) {
                if ( y > SpriteTL.ScreenPosition.y ) {
                    if ( y < SpriteBR.ScreenPosition.y+SpriteBR.ScreenPosition.height ) {
                        return true;
                    }
                }
            }
        }
        return false;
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
