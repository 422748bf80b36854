// Stand-in for the NGUI interface kit: widgets (label, sprite, texture), the panel and the text metrics.
using UnityEngine;

/// <summary>
/// Base of everything shown: colour, size, pivot and depth. Nothing is drawn. Only its kinds
/// (label, sprite, texture) are placed on objects.
/// </summary>
public abstract class UIWidget : MonoBehaviour
{
    public enum Pivot
    {
        TopLeft,
        Top,
        TopRight,
        Left,
        Center,
        Right,
        BottomLeft,
        Bottom,
        BottomRight,
    }

    [SerializeField] protected Color mColor = Color.white;
    [SerializeField] protected Pivot mPivot = Pivot.Center;
    [SerializeField] protected int mWidth = 100;
    [SerializeField] protected int mHeight = 100;
    [SerializeField] protected int mDepth = 0;

    public Color color { get { return mColor; } set { mColor = value; } }

    public float alpha
    {
        get { return mColor.a; }
        set { mColor.a = value; }
    }

    public Pivot pivot { get { return mPivot; } set { mPivot = value; } }

    public int depth { get { return mDepth; } set { mDepth = value; } }

    public int width { get { return mWidth; } set { mWidth = Mathf.Max(value, 2); } }

    public int height { get { return mHeight; } set { mHeight = Mathf.Max(value, 2); } }

    /// <summary>
    /// Where the pivot sits in the widget: (0,0) bottom-left to (1,1) top-right.
    /// </summary>
    public Vector2 pivotOffset
    {
        get
        {
            int p = (int)mPivot;
            float x = p % 3 == 0 ? 0f : p % 3 == 1 ? 0.5f : 1f;
            float y = p / 3 == 0 ? 1f : p / 3 == 1 ? 0.5f : 0f;
            return new Vector2(x, y);
        }
    }

    public void SetDimensions(int w, int h)
    {
        width = w;
        height = h;
    }

    /// <summary>
    /// Snaps the position to whole pixels; widgets with a source size take that size.
    /// </summary>
    public virtual void MakePixelPerfect()
    {
        Vector3 pos = transform.localPosition;
        transform.localPosition = new Vector3(Mathf.Round(pos.x), Mathf.Round(pos.y), pos.z);
    }
}

public class UILabel : UIWidget
{
    [SerializeField] protected string mText = "";
    [SerializeField] protected int mFontSize = NGUIText.defaultFontSize;
    [SerializeField] protected int mMaxLineCount = 0;
    [SerializeField] protected Font mTrueTypeFont;

    public string text
    {
        get { return mText; }
        set
        {
            mText = value ?? "";
            NGUIText.Prepare(this);
        }
    }

    public int fontSize
    {
        get { return mFontSize; }
        set
        {
            mFontSize = Mathf.Clamp(value, 0, 256);
            NGUIText.Prepare(this);
        }
    }

    public int maxLineCount { get { return mMaxLineCount; } set { mMaxLineCount = value; } }

    public Font trueTypeFont { get { return mTrueTypeFont; } set { mTrueTypeFont = value; } }
}

public class UISprite : UIWidget
{
    [SerializeField] protected string mSpriteName;
    [SerializeField] protected float mFillAmount = 1f;
    [SerializeField] protected bool mInvert = false;

    public string spriteName { get { return mSpriteName; } set { mSpriteName = value; } }

    public float fillAmount { get { return mFillAmount; } set { mFillAmount = Mathf.Clamp01(value); } }

    public bool invert { get { return mInvert; } set { mInvert = value; } }
}

public class UITexture : UIWidget
{
    [SerializeField] protected Texture mTexture;
    [SerializeField] protected Material mMat;
    [SerializeField] protected Shader mShader;

    public Texture mainTexture { get { return mTexture; } set { mTexture = value; } }

    public Material material { get { return mMat; } set { mMat = value; } }

    public Shader shader { get { return mShader; } set { mShader = value; } }

    /// <summary>
    /// Takes the texture's own size.
    /// </summary>
    public override void MakePixelPerfect()
    {
        base.MakePixelPerfect();
        if (mTexture != null)
        {
            width = mTexture.width;
            height = mTexture.height;
        }
    }
}

/// <summary>
/// A clipped area. The clip region moves by clipOffset, and onClipMove is told when it does.
/// </summary>
public class UIPanel : MonoBehaviour
{
    public delegate void OnClippingMoved(UIPanel panel);

    public OnClippingMoved onClipMove;

    [SerializeField] protected float mAlpha = 1f;
    [SerializeField] protected int mDepth = 0;
    [SerializeField] protected Vector4 mClipRange = new Vector4(0f, 0f, 300f, 200f);
    [SerializeField] protected Vector2 mClipOffset = Vector2.zero;

    public float alpha { get { return mAlpha; } set { mAlpha = Mathf.Clamp01(value); } }

    public int depth { get { return mDepth; } set { mDepth = value; } }

    /// <summary>
    /// Centre (x, y) and size (z, w) of the clip region before the offset.
    /// </summary>
    public Vector4 baseClipRegion { get { return mClipRange; } set { mClipRange = value; } }

    public Vector2 clipOffset
    {
        get { return mClipOffset; }
        set
        {
            if (Mathf.Abs(mClipOffset.x - value.x) > 0.001f || Mathf.Abs(mClipOffset.y - value.y) > 0.001f)
            {
                mClipOffset = value;
                if (onClipMove != null)
                {
                    onClipMove(this);
                }
            }
        }
    }

    /// <summary>
    /// The clip region with the offset applied.
    /// </summary>
    public Vector4 finalClipRegion
    {
        get { return new Vector4(mClipRange.x + mClipOffset.x, mClipRange.y + mClipOffset.y, mClipRange.z, mClipRange.w); }
    }
}

/// <summary>
/// Text metrics of the label that was last laid out. Fonts are blank, so glyphs have no measured
/// width.
/// </summary>
public static class NGUIText
{
    public const int defaultFontSize = 16;

    public static float pixelDensity = 1f;
    public static int finalSize = defaultFontSize;
    public static float finalSpacingX = 0f;

    internal static void Prepare(UILabel label)
    {
        finalSize = Mathf.RoundToInt(label.fontSize / pixelDensity);
        finalSpacingX = 0f;
    }

    /// <summary>
    /// Width of a glyph in the current font, 0 when the font has none.
    /// </summary>
    public static float GetGlyphWidth(int ch, int prev)
    {
        return 0f;
    }
}
