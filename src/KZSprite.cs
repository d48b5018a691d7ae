/*
 * Draws one textured rectangle with immediate-mode GL, from a screen rect and a texture rect given
 * in pixels. The ScreenPosition and TexturePosition setters turn pixel rects into normalized
 * values and store them. The screen scale is cached in static fields shared by every sprite, and
 * the texture scale is cached per sprite. Render then sends four textured vertices. Callers must
 * use this order: LoadMatrix, UseMaterial, BeginQuad, one or more Render calls, EndQuad,
 * RestoreMatrix.
 */
using UnityEngine;

/******************************************************/
/******************************************************/
//	KZSprite - A Sprite class used to render textured 
//		quads on the screen and handle re-positions 
//		and changes cause by window resizes.
/******************************************************/
/******************************************************/
public class KZSprite
{
    #region PrivateData
    /******************************************************/
    /******************************************************/
    //	Private Data
    /******************************************************/
    /******************************************************/
    //The material that we'll use in our Render call
    protected Material m_TextureMaterial;

    //Normalized UV/Position Coordinates to be used in our render call.
    protected Rect m_rectPrivatePosition;
    /// <summary>
    /// Rect fields are reused as per-corner slots: U holds (left, right, left, right) and V holds
    /// (bottom, bottom, top, top), matched to the corner order in Render.
    /// </summary>
    protected Rect m_rectPrivateUCoords;
    protected Rect m_rectPrivateVCoords;

    //Our public facing screen position for editing
    protected Rect m_rectPublicScreenPosition;
    /// <summary>
    /// Pixel rects as given by callers, returned unchanged by the getters.
    /// </summary>
    protected Rect m_rectPublicTexturePosition;

    //Buffers used for detecting screen changes
    protected static float m_nScreenWidthBuffer = 0;
    /// <summary>
    /// Static so that all sprites share one screen size and reciprocal; they only refresh when some
    /// sprite's ScreenPosition setter runs.
    /// </summary>
    protected static float m_nScreenHeightBuffer = 0;

    //Texture width reciprocals for transforms
    protected float m_nTWReciprical = 0;
    protected float m_nTHReciprical = 0;
    protected float m_nTextureWidth = 1;
    /// <summary>
    /// A texture dimension differing from this value on the first TexturePosition set triggers the
    /// reciprocal calculation.
    /// </summary>
    protected float m_nTextureHeight = 1;

    protected static float m_nSWReciprical = 1.0f;
    protected static float m_nSHReciprical = 1.0f;
    #endregion

    #region Constructor
    /******************************************************/
    /******************************************************/
    //	Default Constructor
    /******************************************************/
    /******************************************************/
    public KZSprite(Material mat)
    {
        m_TextureMaterial = mat;
        m_rectPrivatePosition = new Rect(0, 0, 0, 0);
        m_rectPrivateUCoords = new Rect(0, 0, 0, 0);
        m_rectPrivateVCoords = new Rect(0, 0, 0, 0);
        m_rectPublicScreenPosition = new Rect(0, 0, 0, 0);
        m_rectPublicTexturePosition = new Rect(0, 0, 0, 0);
    }
    /******************************************************/
    /******************************************************/
    //	Constructor with a position
    /******************************************************/
    /******************************************************/
    public KZSprite(Material mat, Rect rectScreenPosition)
        : this(mat)
    {
        // ScreenPosition is set before TexturePosition; the texture setter reads mat.mainTexture,
        // so the material must have a main texture.
        this.ScreenPosition = rectScreenPosition;
    }
    /******************************************************/
    /******************************************************/
    //	Constructor with a position and texture position
    /******************************************************/
    /******************************************************/
    public KZSprite(Material mat, Rect rectScreenPosition, Rect rectTexturePosition)
        : this(mat, rectScreenPosition)
    {
        this.TexturePosition = rectTexturePosition;
    }
    #endregion

    #region Accessors
    /******************************************************/
    /******************************************************/
    //	Accessor methods
    /******************************************************/
    /******************************************************/
    public Material RenderMaterial { get { return m_TextureMaterial; } }

    /******************************************************/
    /******************************************************/
    // A property used to change the screen position of our sprite
    /******************************************************/
    /******************************************************/
    public Rect ScreenPosition
    {
        get { return m_rectPublicScreenPosition; }
        set
        {
            // Rebuilds the reciprocal only when the screen size changed; Mathf.Max keeps a zero
            // size from dividing by zero.
            if (Screen.width != m_nScreenWidthBuffer)
            {
                m_nScreenWidthBuffer = Screen.width;
                m_nSWReciprical = 1.0f / Mathf.Max(Screen.width, 0.1f);
            }

            if (Screen.height != m_nScreenHeightBuffer)
            {
				m_nScreenHeightBuffer = Screen.height;
                m_nSHReciprical = 1.0f / Mathf.Max(Screen.height, 0.1f);
            }

            float fWidth = value.width * m_nSWReciprical;
            float fHeight = value.height * m_nSHReciprical;
            // Flips from the top-left pixel origin to GL's bottom-left origin: on a 500-high
            // screen, a rect at y=290 with height 33 gets bottom 1-0.58-0.066=0.354.
            float fYMin = 1.0f - value.yMin * m_nSHReciprical - fHeight;
            float fXMin = value.xMin * m_nSWReciprical;

            // Stores (left, bottom, right, top) in the x, y, width and height fields rather than a
            // size; an 800x400 rect on an 800x400 screen becomes (0,0,1,1).
            m_rectPrivatePosition = new Rect(fXMin, fYMin, fXMin + fWidth, fYMin + fHeight);
            m_rectPublicScreenPosition = value;
        }
    }

    /******************************************************/
    /******************************************************/
    // A property used to change the texture position of our sprite
    /******************************************************/
    /******************************************************/
    public Rect TexturePosition
    {
        get { return m_rectPublicTexturePosition; }
        set
        {
            // Cached per instance, so a sprite picks up a changed texture size the next time its
            // TexturePosition is set.
            if (m_TextureMaterial.mainTexture.width != m_nTextureWidth)
            {
                m_nTextureWidth = m_TextureMaterial.mainTexture.width;
                m_nTWReciprical = 1.0f / Mathf.Max((float)m_TextureMaterial.mainTexture.width, 0.1f);
            }

            if (m_TextureMaterial.mainTexture.height != m_nTextureHeight)
            {
                m_nTextureHeight = m_TextureMaterial.mainTexture.height;
                m_nTHReciprical = 1.0f / Mathf.Max((float)m_TextureMaterial.mainTexture.height, 0.1f);
            }

            float fWidth = value.width * m_nTWReciprical;
            float fHeight = value.height * m_nTHReciprical;
            // Texture V also runs upward, so the pixel y from the top is flipped the same way as
            // the screen rect.
            float fYMin = 1.0f - value.y * m_nTHReciprical - fHeight;
            float fXMin = value.x * m_nTWReciprical;

            // For a 1024-wide texture, a glyph at x=822 and 20 wide gives left about 0.803 and
            // right about 0.822 in both U slots.
            m_rectPrivateUCoords = new Rect(fXMin, fXMin + fWidth, fXMin, fXMin + fWidth);
            m_rectPrivateVCoords = new Rect(fYMin, fYMin, fYMin + fHeight, fYMin + fHeight);
            m_rectPublicTexturePosition = value;
        }
    }
    #endregion

    #region Methods
    /******************************************************/
    /******************************************************/
    //	Method to Render the Sprite using the GL interface
    //    Using the materials
    /******************************************************/
    /******************************************************/
    public void Render()
    {
        // Corners go top-left, top-right, bottom-right, bottom-left, each matching its texture
        // coordinate to the same corner of the stored position rect.
        GL.TexCoord2(m_rectPrivateUCoords.width, m_rectPrivateVCoords.width);
        { GL.Vertex3(m_rectPrivatePosition.xMin, m_rectPrivatePosition.height, 0); }

        GL.TexCoord2(m_rectPrivateUCoords.height, m_rectPrivateVCoords.height);
        { GL.Vertex3(m_rectPrivatePosition.width, m_rectPrivatePosition.height, 0); }

        GL.TexCoord2(m_rectPrivateUCoords.yMin, m_rectPrivateVCoords.yMin);
        { GL.Vertex3(m_rectPrivatePosition.width, m_rectPrivatePosition.yMin, 0); }

        GL.TexCoord2(m_rectPrivateUCoords.xMin, m_rectPrivateVCoords.xMin);
        { GL.Vertex3(m_rectPrivatePosition.xMin, m_rectPrivatePosition.yMin, 0); }
    }

    public void SetMaterialFloat(string key, float val)
    {
        // Changes the Material object itself, so every sprite holding the same material sees the
        // new value.
        m_TextureMaterial.SetFloat(key, val);
    }

    /******************************************************/
    /******************************************************/
    //	Static render methods for processing multiple sprites
    //    that use the same material
    /******************************************************/
    /******************************************************/
    public static void BeginQuad()
    {
        // GL.Vertex calls in Render only take effect between this and EndQuad.
        GL.Begin(GL.QUADS);
    }

    public void UseMaterial()
    {
        // SetPass must come before BeginQuad, so Render draws with this material's first pass.
        m_TextureMaterial.SetPass(0);
    }

    public static void EndQuad()
    {
        GL.End();
    }

    public static void LoadMatrix()
    {
        GL.PushMatrix();
        // LoadOrtho maps 0..1 on both axes to the whole screen, the range ScreenPosition produces.
        GL.LoadOrtho();
    }

    public static void RestoreMatrix() 
    { 
        GL.PopMatrix(); 
    }
    #endregion
}
