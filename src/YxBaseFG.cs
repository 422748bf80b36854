/*
 * Base for a camera-side gesture handler. Each public On... method takes a finger event or gesture
 * and forwards it to a virtual ...Impl hook for subclasses. OnFingerDown raycasts the UI and
 * records in isFirstOnUI whether the press started on UI. Later up, move, tap, double-tap and drag
 * events are then dropped, or for finger-up handed to uiStopUPDelegate, so the scene ignores
 * touches that began on UI. Hover, swipe, pinch and custom gestures skip that check. A tap outside
 * UI first closes open panels through CancelUIEvent.
 */
using Com.Zalsafen.Common.Tool;
using Com.Zalsafen.Common.UI;
using Com.Zalsafen.Game.Logic;
using Com.Zalsafen.Game.Tool;
using Com.Zalsafen.Game.UI;
using UnityEngine;

/// <summary>
/// ScreenRaycaster must sit on the same object. CheckEnable disables this component when it is
/// missing.
/// </summary>
[RequireComponent(typeof(ScreenRaycaster))]
public class YxBaseFG : MonoBehaviour
{
    /// <summary>
    /// 要调用的主摄像头
    /// </summary>
    public Camera m_MainCamera;

    /// <summary>
    /// CheckEnable clears both delegates. When uiStopUPDelegate is set, it receives finger-up
    /// events for touches that began on UI.
    /// </summary>
    protected UIStopGestureDelegate uiStopDelegate;
    protected UIStopFingerEventDelegate uiStopUPDelegate;

    /// <summary>
    /// 是否第一次点击UI,在第一次点击时会为true，其余为false
    /// <para>
    /// 1.此组件的逻辑,必须走到此方法才能处理手势事件.如果为UI上的事件则此属性为true
    /// </para>
    /// </summary>    
    private bool isFirstOnUI;

    protected bool IsFisrtOnUI
    {
        get { return isFirstOnUI; }
    }


    /// <summary>
    /// Turns off the point-cloud recognizer before any input arrives. OnFingerDown does this again
    /// on every press outside UI.
    /// </summary>
    private void Awake()
    {
        DisablePointClould();
    }

    /// <summary>
    /// 检验相机上相应的的基础组件
    /// </summary>
    public virtual void CheckEnable()
    {
        uiStopDelegate = null;
        uiStopUPDelegate = null;
        if (this.GetComponent<ScreenRaycaster>() == null)
        {
            DebugTool.LogWarning("缺少必须组件，无法启动");
            enabled = false;
        }
    }

    /// <summary>
    /// A press that began on UI never reaches OnFingerUpImpl. It goes to uiStopUPDelegate if one is
    /// set, and is dropped otherwise.
    /// </summary>
    public void OnFingerUp(FingerUpEvent e)
    {
        if (isFirstOnUI)
        {
            if (uiStopUPDelegate != null) uiStopUPDelegate(e);
            return;
        }
        OnFingerUpImpl(e);
    }

    public virtual void OnFingerUpImpl(FingerUpEvent e)
    {
    }
    /// <summary>
    /// Sets isFirstOnUI on every press, so the flag always reflects the latest touch. Because
    /// DownCancel runs before OnFingerDownImpl, subclasses see the press after the street bag has
    /// already been closed.
    /// </summary>
    public void OnFingerDown(FingerDownEvent e)
    {
        if (UICamera.Raycast(e.Position))
        {
            isFirstOnUI = true;
            return;
        }
        isFirstOnUI = false;



        DisablePointClould();
        DownCancel();
        OnFingerDownImpl(e);
    }

    /// <summary>
    /// Only on the street is an open BagUI closed and removed as soon as the scene is pressed.
    /// Elsewhere the bag stays open until a tap reaches CancelUIEvent.
    /// </summary>
    private void DownCancel()
    {
        BagUI bagUI = UIParent.GetUI<BagUI>();
        if (bagUI != null && GlobalParameters.CurLocation == Location.Street)
        {
            bagUI.OnClickClose(null);
            UIParent.RemoveUI<BagUI>();
            return;
        }
    }

    /// <summary>
    /// Runs on a scene tap before OnTapImpl. Off the street it passes the tap to BagUI.OnClickBG
    /// and exits an active InterUI interaction. In the park it closes any ParkInterUI under the
    /// pets root and calls ClickChatContent when chatContentSmall is false. In train mode it calls
    /// OnclickCover when the train UI is active and IsForward returns true.
    /// </summary>
    private void CancelUIEvent()
    {
        if (UIParent.GetUI<BagUI>() != null)
        {
            if (GlobalParameters.CurLocation != Location.Street)
                UIParent.GetUI<BagUI>().OnClickBG();
        }
        if (UIParent.GetUI<InterUI>() != null)
        {
            if (UIParent.GetUI<InterUI>().IsShowInter())
                UIParent.GetUI<InterUI>().ExitInter();
        }

        if (Park.ins != null)
        {
            ParkInterUI pr = Park.ins.petsTrnsfrmRoot.GetComponentInChildren<ParkInterUI>();
            if (pr != null)
            {
                pr.OnClose();
            }
            if (!Park.ins.parkUi.chatContentSmall)
            {
                Park.ins.parkUi.ClickChatContent();
            }
        }
        if (GlobalParameters.IsTrainMode)
        {
            if (GameTool.IsActive(PracticeUI.i.trainUI.gameObject) && PracticeUI.i.trainUI.IsForward())
            {
                PracticeUI.i.trainUI.OnclickCover();
                return;
            }
        }
    }

    public virtual void OnFingerDownImpl(FingerDownEvent e)
    {
    }
    /// <summary>
    /// Move events from UI-started touches are dropped, with no delegate as there is for finger-up.
    /// </summary>
    public void OnFingerMove(FingerMotionEvent e)
    {
        if (isFirstOnUI)
        {
            return;
        }
        OnFingerMoveImpl(e);
    }
    public virtual void OnFingerMoveImpl(FingerMotionEvent e)
    {
    }
    public void OnFingerHover(FingerHoverEvent e)
    {
        OnFingerHoverImpl(e);
    }
    public virtual void OnFingerHoverImpl(FingerHoverEvent e)
    {
    }
    public void OnTap(TapGesture gesture)
    {
        if (isFirstOnUI)
        {
            return;
        }
        // Panels are dismissed before the subclass handles the tap, so OnTapImpl always sees the
        // scene with them already closed.
        CancelUIEvent();
        OnTapImpl(gesture);
    }
    public virtual void OnTapImpl(TapGesture gesture)
    {
    }
    public void OnDoubleTap(TapGesture gesture)
    {
        if (isFirstOnUI)
        {
            return;
        }

        OnDoubleTapImpl(gesture);
    }
    public virtual void OnDoubleTapImpl(TapGesture gesture)
    {
    }
    public void OnDrag(DragGesture gesture)
    {
        if (isFirstOnUI)
        {
            return;
        }
        OnDragImpl(gesture);
    }
    public virtual void OnDragImpl(DragGesture gesture)
    {
    }

    public void OnSwipe(SwipeGesture gesture)
    {
        OnSwipeImpl(gesture);
    }
    public virtual void OnSwipeImpl(SwipeGesture gesture)
    {
    }

    public void OnPinch(PinchGesture gesture)
    {
        OnPinchImpl(gesture);
    }
    public virtual void OnPinchImpl(PinchGesture gesture)
    {
    }

    public void OnCustomGesture(PointCloudGesture gesture)
    {
        OnCustomGestureImpl(gesture);
    }
    /// <summary>
    /// Acts only when GlobalParameters.CanShowPointCloudRegognizer returns true. The recognizer on
    /// this object is disabled, not removed.
    /// </summary>
    private void DisablePointClould()
    {
        if (GlobalParameters.CanShowPointCloudRegognizer())
        {
            PointCloudRegognizer pcr = this.transform.GetComponent<PointCloudRegognizer>();
            if (pcr != null)
            {
                pcr.enabled = false;
            }
        }
    }
    public virtual void OnCustomGestureImpl(PointCloudGesture gesture)
    {
    }
    /// <summary>
    /// Static helpers using the same UICamera.Raycast test as OnFingerDown. They return true when
    /// the position hits UI, and CheckUIStop and CheckUIStopUP behave identically.
    /// </summary>
    public static bool CheckUIStop(FingerEvent e)
    {
        if (UICamera.Raycast(e.Position))
        {
            return true;
        }
        return false;
    }

    public static bool CheckUIStopUP(FingerEvent e)
    {
       
        if (UICamera.Raycast(e.Position))
        {
            return true;
        }
        return false;
    }
    public static bool CheckUIStop(Gesture gesture)
    {
        if (UICamera.Raycast(gesture.Position))
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Camera dragging is refused while GlobalParameters.IsDressMode is set. Subclasses can
    /// override this to add further conditions.
    /// </summary>
    public virtual bool CanDragCamera()
    {
        return !GlobalParameters.IsDressMode;
    }
}
