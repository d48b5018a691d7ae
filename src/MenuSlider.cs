/*
 * Provides a horizontal slider that holds a fraction from 0 to 1. It draws a container frame, a
 * background track, a fill sprite whose width is the value times the track width, and four numeric
 * glyph sprites. ScreenPosition lays out every sprite from a top-left point, Value clamps the
 * value and resizes the fill, and PointInBounds hit-tests the track. Changing Value raises no
 * event; call SetValue to report the current value through OnSet.
 */
using UnityEngine;
public class MenuSlider
{
    protected static bool MaterialSet = new bool();
    protected static Material mat = null;

    protected KZSprite Background;
    protected KZSprite Foreground;
    protected KZSprite Slider;
    protected KZSprite NumberOne;
    protected KZSprite NumberTwo;
    protected KZSprite NumberThree;
    protected KZSprite NumberFour;
    /// <summary>
    /// The Value setter keeps this within 0 to 1. It starts at 0, so the fill begins empty.
    /// </summary>
    protected float val;

    public event SliderSet OnSet;

    public MenuSlider() {
        if ( !MenuSlider.MaterialSet ) {
            MenuSlider.mat = Resources.Load("Materials/UberMaterial") as Material;
            MenuSlider.MaterialSet = true;
        }
        val = 0;
        Background = new KZSprite(MenuSlider.mat);
        Foreground = new KZSprite(MenuSlider.mat);
        Slider = new KZSprite(MenuSlider.mat);
        NumberOne = new KZSprite(MenuSlider.mat);
        NumberTwo = new KZSprite(MenuSlider.mat);
        NumberThree = new KZSprite(MenuSlider.mat);
        NumberFour = new KZSprite(MenuSlider.mat);

        // Glyph texture rects are set only here; neither Value nor ScreenPosition changes which
        // glyph each sprite shows.
        NumberOne.TexturePosition = MenuAtlasPositions.NumericFont0;
        NumberTwo.TexturePosition = MenuAtlasPositions.NumericFont1;
        NumberThree.TexturePosition = MenuAtlasPositions.NumericFont0;
        NumberFour.TexturePosition = MenuAtlasPositions.NumericFont0;
        Background.TexturePosition = MenuAtlasPositions.NumericSliderBackground;
        // Foreground shows the container image, which ScreenPosition sizes and returns. Slider
        // shows the fill image, whose width tracks val.
        Foreground.TexturePosition = MenuAtlasPositions.NumericSliderContainer;
        Slider.TexturePosition = MenuAtlasPositions.NumericSliderForeground;
        return;
    }

    public MenuSlider( Material m ) {
        if ( !MenuSlider.MaterialSet ) {
            MenuSlider.mat = m;
            MenuSlider.MaterialSet = true;
        }
        val = 0;
        Background = new KZSprite(MenuSlider.mat);
        Foreground = new KZSprite(MenuSlider.mat);
        Slider = new KZSprite(MenuSlider.mat);
        NumberOne = new KZSprite(MenuSlider.mat);
        NumberTwo = new KZSprite(MenuSlider.mat);
        NumberThree = new KZSprite(MenuSlider.mat);
        NumberFour = new KZSprite(MenuSlider.mat);

        NumberOne.TexturePosition = MenuAtlasPositions.NumericFont0;
        NumberTwo.TexturePosition = MenuAtlasPositions.NumericFont1;
        NumberThree.TexturePosition = MenuAtlasPositions.NumericFont0;
        NumberFour.TexturePosition = MenuAtlasPositions.NumericFont0;
        Background.TexturePosition = MenuAtlasPositions.NumericSliderBackground;
        Foreground.TexturePosition = MenuAtlasPositions.NumericSliderContainer;
        Slider.TexturePosition = MenuAtlasPositions.NumericSliderForeground;
        return;
    }

    /// <summary>
    /// Passes the stored, already clamped value to OnSet handlers, and does nothing when no handler
    /// is attached.
    /// </summary>
    public void SetValue() {
        if ( OnSet != null ) {
            OnSet(val);
        }
        return;
    }

    /// <summary>
    /// Tests only the inset track, not the container frame or the glyphs, using strict comparisons.
    /// </summary>
    public bool PointInBounds(float x, float y) {
        if ( x > Background.ScreenPosition.x ) {
            if ( x < Background.ScreenPosition.x+Background.ScreenPosition.width ) {
                if ( y > Background.ScreenPosition.y ) {
                    if ( y < Background.ScreenPosition.y+Background.ScreenPosition.height ) {
                        return true;
                    }
                }
            }
        }
        return false;
    }

    public float Value {
        get {
            return val;
        }
        set {
            // Clamps the input: 1.5 stores 1 and -0.2 stores 0. NaN fails both tests and is stored
            // unchanged.
            if ( value >= 1.0f ) {
                val = 1.0f;
            }
            else if ( value <= 0.0f ) {
                val = 0.0f;
            }
            else {
                val = value;
            }

            // For example, a value of 0.25 on the 348-wide track gives a fill 87 wide, anchored at
            // the track's left edge.
            float width = val*Background.ScreenPosition.width;

            Slider.ScreenPosition = new Rect(Background.ScreenPosition.x,
                                             Background.ScreenPosition.y,
                                             width,
                                             Background.ScreenPosition.height);
            return;
        }
    }

    public Rect ScreenPosition {
        get {
            return Foreground.ScreenPosition;
        }
        set {
            // value's width and height are ignored; the frame always takes the container image's
            // size.
            Foreground.ScreenPosition = new Rect(value.x,value.y,MenuAtlasPositions.NumericSliderContainer.width,MenuAtlasPositions.NumericSliderContainer.height);
            // The track is inset 3 from the frame's top-left corner and has a fixed 348x13 size,
            // independent of the container texture.
            Background.ScreenPosition = new Rect(value.x+3,value.y+3,348,13);

            // The fill is recomputed from the stored val, so Value can be set before or after
            // ScreenPosition and the final layout is the same either way.
            float width = val*Background.ScreenPosition.width;
            Slider.ScreenPosition = new Rect(value.x+3,value.y+3,width,Background.ScreenPosition.height);

            NumberOne.ScreenPosition = new Rect(Foreground.ScreenPosition.x+2,Foreground.ScreenPosition.y+13,MenuAtlasPositions.NumericFont0.width,MenuAtlasPositions.NumericFont0.height);
            // The right-hand glyphs are placed relative to a point 10 in from the frame's right
            // edge: the three sprites start 27, 19 and 6 to the left of it, all 13 below the
            // frame's top. The left glyph sits 2 in and 13 down.
            float right_edge = Foreground.ScreenPosition.x+Foreground.ScreenPosition.width-10;
            float upper_edge = Foreground.ScreenPosition.y;
            NumberTwo.ScreenPosition = new Rect(right_edge-27,upper_edge+13,MenuAtlasPositions.NumericFont1.width,MenuAtlasPositions.NumericFont1.height);
            NumberThree.ScreenPosition = new Rect(right_edge-27+8,upper_edge+13,MenuAtlasPositions.NumericFont0.width,MenuAtlasPositions.NumericFont0.height);
            NumberFour.ScreenPosition = new Rect(right_edge-27+21,upper_edge+13,MenuAtlasPositions.NumericFont0.width,MenuAtlasPositions.NumericFont0.height);
        }
    }

    public void Enable() {
        MenuDisplay.Add(NumberOne);
        MenuDisplay.Add(NumberTwo);
        MenuDisplay.Add(NumberThree);
        MenuDisplay.Add(NumberFour);
        MenuDisplay.Add(Foreground);
        MenuDisplay.Add(Slider);
        MenuDisplay.Add(Background);
    }

    public void Disable() {
        MenuDisplay.Remove(Background);
        MenuDisplay.Remove(Foreground);
        MenuDisplay.Remove(Slider);
        MenuDisplay.Remove(NumberOne);
        MenuDisplay.Remove(NumberTwo);
        MenuDisplay.Remove(NumberThree);
        MenuDisplay.Remove(NumberFour);
    }
}
