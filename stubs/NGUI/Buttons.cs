// Stand-in for the NGUI interface kit: buttons, button messages and toggles.
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A button's look in each state; the tween target is the object that shows it.
/// </summary>
public class UIButtonColor : MonoBehaviour
{
    public enum State
    {
        Normal,
        Hover,
        Pressed,
        Disabled,
    }

    // Not a placeholder child: a missing prefab's button shows its state on itself.
    [System.NonSerialized] public GameObject tweenTarget;

    protected State mState = State.Normal;
    protected bool mInitDone = false;

    public virtual bool isEnabled
    {
        get { return enabled; }
        set { enabled = value; }
    }

    /// <summary>
    /// Done on enable (and on first need): derived buttons declare their own Awake and Start.
    /// </summary>
    protected virtual void OnInit()
    {
        mInitDone = true;
        if (tweenTarget == null)
        {
            tweenTarget = gameObject;
        }
    }

    protected virtual void OnEnable()
    {
        if (!mInitDone)
        {
            OnInit();
        }
        if (isEnabled)
        {
            SetState(State.Normal);
        }
    }

    protected virtual void OnPress(bool isPressed)
    {
        if (isEnabled)
        {
            SetState(isPressed ? State.Pressed : State.Normal);
        }
    }

    protected virtual void OnHover(bool isOver)
    {
        if (isEnabled)
        {
            SetState(isOver ? State.Hover : State.Normal);
        }
    }

    public virtual void SetState(State state)
    {
        if (!mInitDone)
        {
            OnInit();
        }
        mState = state;
    }
}

/// <summary>
/// A clickable button: a click runs onClick while the button is enabled, and the sprite follows
/// the state.
/// </summary>
public class UIButton : UIButtonColor
{
    public List<EventDelegate> onClick = new List<EventDelegate>();

    [SerializeField] protected string mNormalSprite;
    [SerializeField] protected string mHoverSprite;
    [SerializeField] protected string mPressedSprite;
    [SerializeField] protected string mDisabledSprite;

    protected UISprite mSprite;

    /// <summary>
    /// Enabled while the behaviour is on and its collider, if it has one, is on.
    /// </summary>
    public override bool isEnabled
    {
        get
        {
            if (!enabled)
            {
                return false;
            }
            Collider[] cols = GetComponents<Collider>();
            return cols.Length == 0 || cols[0].enabled;
        }
        set
        {
            if (isEnabled == value)
            {
                return;
            }
            Collider[] cols = GetComponents<Collider>();
            if (cols.Length > 0)
            {
                cols[0].enabled = value;
            }
            else
            {
                enabled = value;
            }
            SetState(value ? State.Normal : State.Disabled);
        }
    }

    public string normalSprite
    {
        get
        {
            if (!mInitDone)
            {
                OnInit();
            }
            return mNormalSprite;
        }
        set
        {
            if (!mInitDone)
            {
                OnInit();
            }
            mNormalSprite = value;
            if (mState == State.Normal)
            {
                SetSprite(value);
            }
        }
    }

    public string hoverSprite { get { return mHoverSprite; } set { mHoverSprite = value; } }

    public string pressedSprite { get { return mPressedSprite; } set { mPressedSprite = value; } }

    public string disabledSprite { get { return mDisabledSprite; } set { mDisabledSprite = value; } }

    protected override void OnInit()
    {
        base.OnInit();
        mSprite = tweenTarget.GetComponent<UISprite>();
        if (mSprite != null && string.IsNullOrEmpty(mNormalSprite))
        {
            mNormalSprite = mSprite.spriteName;
        }
    }

    protected override void OnEnable()
    {
        if (!mInitDone)
        {
            OnInit();
        }
        SetState(isEnabled ? State.Normal : State.Disabled);
    }

    void OnClick()
    {
        if (isEnabled)
        {
            EventDelegate.Execute(onClick);
        }
    }

    public override void SetState(State state)
    {
        base.SetState(state);
        switch (state)
        {
            case State.Hover: SetSprite(mHoverSprite); break;
            case State.Pressed: SetSprite(mPressedSprite); break;
            case State.Disabled: SetSprite(mDisabledSprite); break;
            default: SetSprite(mNormalSprite); break;
        }
    }

    protected void SetSprite(string sp)
    {
        if (mSprite != null && !string.IsNullOrEmpty(sp))
        {
            mSprite.spriteName = sp;
        }
    }
}

/// <summary>
/// Sends a message to a target object when its own object is clicked.
/// </summary>
public class UIButtonMessage : MonoBehaviour
{
    public GameObject target;
    public string functionName;

    void OnClick()
    {
        if (!enabled || string.IsNullOrEmpty(functionName))
        {
            return;
        }
        GameObject go = target != null ? target : gameObject;
        go.SendMessage(functionName, gameObject, SendMessageOptions.DontRequireReceiver);
    }
}

/// <summary>
/// A check box or a tab. Toggles sharing a group number are exclusive: turning one on turns the
/// others off. onChange runs with current set to the toggle that changed.
/// </summary>
public class UIToggle : MonoBehaviour
{
    public static List<UIToggle> list = new List<UIToggle>();
    public static UIToggle current;

    public int group = 0;
    public bool startsActive = false;
    public bool optionCanBeNone = false;
    public List<EventDelegate> onChange = new List<EventDelegate>();

    [SerializeField] protected bool mIsActive = true;
    protected bool mStarted = false;

    /// <summary>
    /// Before the toggle starts, setting the value only sets the state it starts in.
    /// </summary>
    public bool value
    {
        get { return mStarted ? mIsActive : startsActive; }
        set
        {
            if (!mStarted)
            {
                startsActive = value;
            }
            else if (group == 0 || value || optionCanBeNone)
            {
                Set(value);
            }
        }
    }

    void OnEnable()
    {
        list.Add(this);
    }

    void OnDisable()
    {
        list.Remove(this);
    }

    void Start()
    {
        mIsActive = !startsActive;
        mStarted = true;
        Set(startsActive);
    }

    void OnClick()
    {
        if (enabled)
        {
            value = !value;
        }
    }

    protected void Set(bool state)
    {
        if (!mStarted)
        {
            mIsActive = state;
            startsActive = state;
            return;
        }
        if (mIsActive == state)
        {
            return;
        }
        // Turning one on turns off the others of its group first.
        if (group != 0 && state)
        {
            for (int i = 0; i < list.Count; )
            {
                UIToggle other = list[i];
                if (other != this && other.group == group)
                {
                    other.Set(false);
                }
                if (list.Count > i && list[i] == other)
                {
                    i++;
                }
            }
        }
        mIsActive = state;
        if (current == null)
        {
            UIToggle before = current;
            current = this;
            EventDelegate.Execute(onChange);
            current = before;
        }
    }
}
