/*
 * Receives finger and gesture events for the travel scene and, after the base handler runs,
 * forwards each one to the ItemBaseFG component on the object the gesture selected. Events with no
 * selection, or whose selection lacks an ItemBaseFG, go no further. Drags keep state across calls:
 * Started records the object, its ItemBaseFG and the finger index, and later updates from that
 * finger are forwarded with a world position from GetWorldPos. Ended clears the object and
 * handler, and any other phase from the tracking finger clears all three fields.
 */
using System;
using UnityEngine;
using Com.Zalsafen.Common.Tool;
using Com.Zalsafen.Common.UI;
using Com.Zalsafen.Game.Tool;

/// <summary>
/// Unity adds these components when this one is attached; CheckEnable also requires a
/// ScreenRaycaster, which is not in this list.
/// </summary>
[RequireComponent(typeof(FingerHoverDetector))]
[RequireComponent(typeof(DragRecognizer))]
[RequireComponent(typeof(FingerMotionDetector))]
[RequireComponent(typeof(FingerDownDetector))]
[RequireComponent(typeof (FingerUpDetector))]
[RequireComponent(typeof (TapRecognizer))]

public class TravelFG : YxBaseFG
{
    public GameObject dragObject = null;
    public ItemBaseFG dragFg = null;
    /// <summary>
    /// -1 means no finger is tracking a drag.
    /// </summary>
    public int dragFingerIndex = -1;

    /// <summary>
    /// Checks the required components as soon as the object awakes.
    /// </summary>
    void Awake()
    {
    	CheckEnable();
    }

    public override void CheckEnable()
    {
        // If any one of these seven components is missing, a warning is logged and this component
        // disables itself.
        if (!GetComponent<ScreenRaycaster>() ||
            !GetComponent<FingerUpDetector>() ||
            !GetComponent<FingerDownDetector>() ||
            !GetComponent<FingerMotionDetector>() ||
            !GetComponent<FingerHoverDetector>() ||
            !GetComponent<DragRecognizer>() ||
            !GetComponent<TapRecognizer>())
        {
            DebugTool.LogWarning("缺少必须组件，无法启动");
            enabled = false;
        }
    }

	public override void OnFingerUpImpl (FingerUpEvent e)
	{
        base.OnFingerUpImpl (e);

        GameObject target = e.Selection;
        if (target != null)
        {
            ItemBaseFG tg = target.GetComponent<ItemBaseFG>();
            if (tg != null)
            {
                bool b = tg.CallOnFingerUp();
                if(b)
                {
                    return;
                }
            }
        }
    }

    public override void OnFingerDownImpl (FingerDownEvent e)
    {
        base.OnFingerDownImpl (e);

        GameObject target = e.Selection;
        if (target != null)
        {
            ItemBaseFG tg = target.GetComponent<ItemBaseFG>();
            if (tg != null)
            {
                bool b = tg.CallOnFingerDown(e);
                if (b)
                {
                    return;
                }
            }
        }
    }

    public override void OnFingerMoveImpl (FingerMotionEvent e)
    {
        base.OnFingerMoveImpl (e);

        GameObject target = e.Selection;
        if (target != null)
        {
            ItemBaseFG tg = target.GetComponent<ItemBaseFG>();
            if (tg != null)
            {
                // Moves are forwarded with the point where a ray from m_MainCamera through the
                // finger hits a collider within 5000 units; if nothing is hit, a warning is logged
                // and the item is not told.
                Ray ray = m_MainCamera.ScreenPointToRay(e.Position);
                RaycastHit hitInfo;
                if (Physics.Raycast(ray, out hitInfo, 5000))
                {
                    bool b = tg.CallOnFingerMove(e, hitInfo.point);
                    if (b)
                    {
                        return;
                    }
                }
                else
                {
                    DebugTool.LogWarning("Hit nothing!!!");
                }
            }
        }
    }

    public override void OnFingerHoverImpl (FingerHoverEvent e)
    {
        base.OnFingerHoverImpl (e);

        GameObject target = e.Selection;
        if (target != null)
        {
            ItemBaseFG tg = target.GetComponent<ItemBaseFG>();
            if (tg != null)
            {
                bool b = tg.CallOnFingerHover();
                if (b)
                {
                    return;
                }
            }
        }
    }

    public override void OnTapImpl (TapGesture gesture)
    {
        base.OnTapImpl (gesture);

        GameObject target = gesture.Selection;
        if (target != null)
        {
            ItemBaseFG tg = target.GetComponent<ItemBaseFG>();
            if (tg != null)
            {
                bool b = tg.CallOnTap();
                if (b)
                {
                    return;
                }
            }
        }
    }

    public override void OnDoubleTapImpl (TapGesture gesture)
    {
        base.OnDoubleTapImpl (gesture);

        GameObject target = gesture.Selection;
        if (target != null)
        {
            ItemBaseFG tg = target.GetComponent<ItemBaseFG>();
            if (tg != null)
            {
                // The double tap is turned into a 3D position relative to the selected object's
                // transform by GameTool.CovertToVector3 before being forwarded.
                bool b = tg.CallOnDoubleTap(GameTool.CovertToVector3(gesture, gesture.Selection.transform, m_MainCamera));
                if (b)
                {
                    return;
                }
            }
        }
    }

    public override void OnDragImpl (DragGesture gesture)
    {
        base.OnDragImpl (gesture);

        var fingers = gesture.Fingers;
        // Only the gesture's first finger decides which finger owns the drag.
        FingerGestures.Finger cursor = fingers[0];
        // Started records drag state only when the selection has an ItemBaseFG; otherwise the
        // earlier record is left untouched.
        if (gesture.Phase == ContinuousGesturePhase.Started)
        {
            GameObject obj = gesture.Selection;
            if(obj == null)
            {
                return;
            }

            ItemBaseFG tg = obj.GetComponent<ItemBaseFG>();
            if(tg == null)
            {
                return;
            }

            dragObject = obj;
            dragFg = tg;
            bool b = dragFg.CallOnDragStart(gesture);
            dragFingerIndex = cursor.Index;
        }
        else if (gesture.Phase == ContinuousGesturePhase.Ended)
        {
            // Ended clears the object and handler but leaves dragFingerIndex as it was until the
            // next Started sets it.
            if (dragFg != null)
            {
                bool b = dragFg.CallOnDragEnd();
                dragObject = null;
                dragFg = null;
            }
        } 
        else if (cursor.Index == dragFingerIndex)
        {
            // Updates from a different finger are ignored; an update from the tracking finger
            // sends its screen position mapped onto the z = 0 plane.
            if(gesture.Phase == ContinuousGesturePhase.Updated)
            {
                if(dragFg != null)
                {
                    
                    bool b = dragFg.CallOnDrag(gesture, GetWorldPos(gesture.Position));
                    if (b)
                    {
                        return;
                    }
                }
            }
            else
            {
                // Any phase other than Updated from the tracking finger drops the whole drag
                // record.
                dragFingerIndex = -1;
                dragObject = null;
                dragFg = null;
            }
        }
    }

    public override void OnSwipeImpl (SwipeGesture gesture)
    {
        base.OnSwipeImpl (gesture);
        
        GameObject target = gesture.Selection;
        if (target != null)
        {
            ItemBaseFG tg = target.GetComponent<ItemBaseFG>();
            if (tg != null)
            {
                bool b = tg.CallOnSwipe(gesture);
                if (b)
                {
                    return;
                }
            }
        }
    }

    /// <summary>
    /// Intersects the main camera's ray with the z = 0 plane: t is the distance along the ray at
    /// which z reaches 0, so origin z -10 and direction z 0.5 give t = 20. This uses Camera.main,
    /// while finger moves use m_MainCamera.
    /// </summary>
    public static Vector3 GetWorldPos(Vector2 screenPos)
    {
        Ray ray = Camera.main.ScreenPointToRay(screenPos);
        float t = -ray.origin.z / ray.direction.z;
        return ray.GetPoint(t);
    }
}
