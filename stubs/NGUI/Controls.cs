// Stand-in for the NGUI interface kit: progress bars, sliders, scroll bars, the input field, the text list and the typewriter.
using System.Collections.Generic;
using System.Text;
using UnityEngine;

/// <summary>
/// A bar whose value (0..1) sets the fill of its foreground sprite and places the thumb along it.
/// The game's bars all have a sprite in front, which it takes for granted.
/// </summary>
public class UIProgressBar : MonoBehaviour
{
    public Transform thumb;
    public List<EventDelegate> onChange = new List<EventDelegate>();

    [SerializeField] protected UIWidget mBG;
    [SerializeField] protected UISprite mFG;
    [SerializeField] protected float mValue = 1f;

    public UIWidget foregroundWidget { get { return mFG; } }

    public float value
    {
        get { return mValue; }
        set
        {
            float v = Mathf.Clamp01(value);
            if (mValue == v)
            {
                return;
            }
            mValue = v;
            ForceUpdate();
            EventDelegate.Execute(onChange);
        }
    }

    public float alpha
    {
        get
        {
            if (mFG != null)
            {
                return mFG.alpha;
            }
            return mBG != null ? mBG.alpha : 1f;
        }
        set
        {
            if (mFG != null)
            {
                mFG.alpha = value;
            }
            if (mBG != null)
            {
                mBG.alpha = value;
            }
            if (thumb != null)
            {
                UIWidget[] w = thumb.GetComponents<UIWidget>();
                if (w.Length > 0)
                {
                    w[0].alpha = value;
                }
            }
        }
    }

    /// <summary>
    /// Shows the value: the foreground sprite's fill, and the thumb at the value's point of the
    /// foreground (the thumb and the foreground share a parent).
    /// </summary>
    public virtual void ForceUpdate()
    {
        if (mFG == null)
        {
            return;
        }
        mFG.fillAmount = mValue;
        if (thumb != null)
        {
            Vector3 pos = mFG.transform.localPosition;
            float left = pos.x - mFG.pivotOffset.x * mFG.width;
            thumb.localPosition = new Vector3(left + mValue * mFG.width, pos.y, thumb.localPosition.z);
        }
    }
}

public class UISlider : UIProgressBar
{
}

/// <summary>
/// A slider whose bar size is the visible part of what it scrolls.
/// </summary>
public class UIScrollBar : UISlider
{
    [SerializeField] protected float mSize = 1f;

    public float barSize
    {
        get { return mSize; }
        set
        {
            float v = Mathf.Clamp01(value);
            if (mSize != v)
            {
                mSize = v;
                ForceUpdate();
            }
        }
    }
}

/// <summary>
/// A text field. The value passes validation and the character limit, and the label shows it,
/// or the default text while it is empty.
/// </summary>
public class UIInput : MonoBehaviour
{
    public enum Validation
    {
        None,
        Integer,
    }

    public UILabel label;
    public int characterLimit = 0;
    public Validation validation = Validation.None;

    [SerializeField] protected string mValue = "";
    [SerializeField] protected string mDefaultText;

    public string defaultText
    {
        get
        {
            Init();
            return mDefaultText;
        }
        set
        {
            Init();
            mDefaultText = value ?? "";
            UpdateLabel();
        }
    }

    public string value
    {
        get { return mValue; }
        set
        {
            Init();
            string v = Validate(value ?? "");
            if (characterLimit > 0 && v.Length > characterLimit)
            {
                v = v.Substring(0, characterLimit);
            }
            mValue = v;
            UpdateLabel();
        }
    }

    // The default text is what the label showed before any value was set.
    private void Init()
    {
        if (mDefaultText == null)
        {
            mDefaultText = label != null ? label.text : "";
        }
    }

    private void UpdateLabel()
    {
        if (label != null)
        {
            label.text = string.IsNullOrEmpty(mValue) ? mDefaultText : mValue;
        }
    }

    private string Validate(string text)
    {
        if (validation == Validation.None)
        {
            return text;
        }
        StringBuilder sb = new StringBuilder(text.Length);
        foreach (char ch in text)
        {
            // Integer: digits, with one minus sign in front.
            if ((ch >= '0' && ch <= '9') || (ch == '-' && sb.Length == 0))
            {
                sb.Append(ch);
            }
        }
        return sb.ToString();
    }
}

/// <summary>
/// Paragraphs shown in a label, the oldest dropped past the history size.
/// </summary>
public class UITextList : MonoBehaviour
{
    public UILabel textLabel;
    public int paragraphHistory = 100;

    protected List<string> mParagraphs = new List<string>();

    public void Add(string text)
    {
        mParagraphs.Add(text);
        while (mParagraphs.Count > paragraphHistory)
        {
            mParagraphs.RemoveAt(0);
        }
        if (textLabel != null)
        {
            textLabel.text = string.Join("\n", mParagraphs.ToArray());
        }
    }
}

/// <summary>
/// Shows the label's text a character at a time.
/// </summary>
public class TypewriterEffect : MonoBehaviour
{
    public int charsPerSecond = 20;

    private UILabel mLabel;
    private string mFullText = "";
    private int mOffset = 0;
    private float mNextChar = 0f;
    private bool mReset = true;

    public void ResetToBeginning()
    {
        mReset = true;
        enabled = true;
    }

    void Update()
    {
        if (mReset)
        {
            mReset = false;
            UILabel[] labels = GetComponents<UILabel>();
            mLabel = labels.Length > 0 ? labels[0] : null;
            mFullText = mLabel != null ? mLabel.text : "";
            mOffset = 0;
            mNextChar = Time.time;
        }
        if (mLabel == null)
        {
            enabled = false;
            return;
        }
        while (mOffset < mFullText.Length && mNextChar <= Time.time)
        {
            mOffset++;
            mNextChar += 1f / Mathf.Max(1, charsPerSecond);
        }
        mLabel.text = mFullText.Substring(0, mOffset);
        if (mOffset >= mFullText.Length)
        {
            enabled = false;
        }
    }
}
