using UnityEngine;
using Com.Zalsafen.Common.Tool;

/// <summary>
/// Finger input of the street: holding a finger left or right of the screen centre walks the
/// player's pet that way (the street scrolls under it), and a press and release on the same
/// object taps it (another player's pet, a question mark or a treasure case). ZoneUnit clears
/// CanHeadLeft/CanHeadRight at the ends of the street.
/// </summary>
[RequireComponent(typeof(FingerUpDetector))]
[RequireComponent(typeof(FingerMotionDetector))]
[RequireComponent(typeof(FingerDownDetector))]
public class StreetFG : YxBaseFG
{
    public const float F_SCR_LEFT = 0.4f;
    public const float F_SCR_RIGHT = 0.6f;

    /// <summary>
    /// Drag speed divisor: a finger this far from the screen centre gives a velocity of 1 before
    /// the x7 boost.
    /// </summary>
    public static float FPARAM = Com.Zalsafen.Common.Const.Constants.screenWidth / 4.5f;

    private bool isMoving;
    public bool IsMoving
    {
        get { return isMoving; }
        set { isMoving = value; }
    }

    private float fVelocity;            // 速度，带符号
    public float FVelocity
    {
        get { return fVelocity; }
        set
        {
            fVelocity = value;
            // A finger right of the centre gives a negative velocity and heads right.
            IsHeadingRight = fVelocity <= 0;
        }
    }

    [HideInInspector]
    public bool IsHeadingRight = true;      // 移动方向，向右则为真
    [HideInInspector]
    public bool CanHeadRight = true;        // 街道尽头时由ZoneUnit关闭
    [HideInInspector]
    public bool CanHeadLeft = true;

    public Transform hDownTf;

    private static StreetFG _i;
    public static StreetFG i
    {
        get { return _i; }
    }

    private void Awake()
    {
        _i = this;
    }

    void OnDestroy()
    {
        if (_i == this)
        {
            _i = null;
        }
    }

    public void Start()
    {
        if (StreetScene.i != null && StreetScene.i.mainCamera != null)
        {
            m_MainCamera = StreetScene.i.mainCamera.camera;
        }
        CheckEnable();
    }

    /// <summary>
    /// Disables itself rather than throwing when a detector or ScreenRaycaster is missing.
    /// </summary>
    public override void CheckEnable()
    {
        if (!GetComponent<ScreenRaycaster>() || !GetComponent<FingerUpDetector>() || !GetComponent<FingerDownDetector>() || !GetComponent<FingerMotionDetector>())
        {
            DebugTool.LogWarning("缺少必须组件，无法启动");
            enabled = false;
        }
    }

    Transform RaycastAt(Vector2 screenPos)
    {
        if (m_MainCamera == null)
        {
            return null;
        }
        RaycastHit hit;
        Ray ray = m_MainCamera.ScreenPointToRay(screenPos);
        Physics.Raycast(ray, out hit);
        return hit.transform;
    }

    public override void OnFingerDownImpl(FingerDownEvent e)
    {
        base.OnFingerDownImpl(e);
        DebugTool.Log("[StreetFG.OnFingerDownImpl]");

        hDownTf = RaycastAt(e.Position);
        if (hDownTf != null)
        {
            DebugTool.Log("[StreetFG.OnFingerDownImpl] finger down on", hDownTf.name);
            ItemBase pItem = hDownTf.GetComponent<ItemBase>();
            // An item that handles the press consumes it, so no walk starts.
            if (pItem != null && pItem.CallOnFingerDown(e))
            {
                return;
            }
            // A pet, a question mark or a case is tapped on finger up.
            if (GetTapTarget(hDownTf) != null)
            {
                return;
            }
        }

        // 准备移动
        if (!IsMoving && StreetScene.i != null && StreetScene.i.m_curAI != null)
        {
            IsMoving = true;
            FVelocity = (Screen.width / 2 - (int)e.Position.x) / FPARAM;
            // The animation speed is taken before the x7 scale.
            float fForward = FVelocity * F_SCR_LEFT;
            FVelocity *= 7;
            StreetMgr.i.CallOnStartMove(fForward);
        }
    }

    public override void OnFingerUpImpl(FingerUpEvent e)
    {
        base.OnFingerUpImpl(e);
        DebugTool.Log("[StreetFG.OnFingerUpImpl]");

        Transform hUp = RaycastAt(e.Position);
        // Only a press and release on the same object counts as a tap.
        if (hDownTf != null && hUp == hDownTf)
        {
            Component target = GetTapTarget(hDownTf);
            if (target is StreetPet)
            {
                ((StreetPet)target).OnClickPet();
            }
            else if (target is QuestionMark)
            {
                ((QuestionMark)target).OnTap();
            }
            else if (target is TreasureCase)
            {
                ((TreasureCase)target).OnTap();
            }
        }

        if (IsMoving)
        {
            IsMoving = false;
            FVelocity = 0;
            if (StreetScene.i != null && StreetScene.i.m_curAI != null)
            {
                NAIUtils.SetState(StreetScene.i.m_curAI, "stand", "stand_idle");
                // Zero stops the walk without changing the animation there.
                StreetMgr.i.CallOnStartMove(0);
            }
        }
        hDownTf = null;
    }

    public override void OnFingerMoveImpl(FingerMotionEvent e)
    {
        base.OnFingerMoveImpl(e);
        if (IsMoving)
        {
            FVelocity = (Screen.width / 2 - (int)e.Position.x) / FPARAM;
            float fForward = FVelocity * F_SCR_RIGHT;
            FVelocity *= 7;
            StreetMgr.i.CallOnMoving(fForward);
        }
    }

    /// <summary>
    /// The tappable thing that the hit object belongs to, looked up the parents: a street pet, a
    /// question mark or a treasure case; null for anything else.
    /// </summary>
    Component GetTapTarget(Transform tf)
    {
        while (tf != null)
        {
            StreetPet pet = tf.GetComponent<StreetPet>();
            if (pet != null)
            {
                return pet;
            }
            QuestionMark mark = tf.GetComponent<QuestionMark>();
            if (mark != null)
            {
                return mark;
            }
            TreasureCase tc = tf.GetComponent<TreasureCase>();
            if (tc != null)
            {
                return tc;
            }
            tf = tf.parent;
        }
        return null;
    }
}
