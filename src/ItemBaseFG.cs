using UnityEngine;

/// <summary>
/// Base of the scene objects that take finger gestures. The scene's gesture component (RoomFG,
/// TravelFG, RaceFG...) finds it on the selection and calls the matching CallOn method; a true
/// return means the item handled the gesture and the scene does nothing more with it.
/// </summary>
public class ItemBaseFG : MonoBehaviour
{
    public ItemBaseFG()
    {
    }

    /// <summary>
    /// Names the kind of item for the pet AI, e.g. "food" or "furniture"; empty for a plain item.
    /// </summary>
    public virtual string GetKey()
    {
        return string.Empty;
    }

    public virtual bool CallOnTap()
    {
        return false;
    }

    public virtual bool CallOnDoubleTap(Vector3 pos)
    {
        return false;
    }

    public virtual bool CallOnFingerDown(FingerDownEvent e)
    {
        return false;
    }

    public virtual bool CallOnFingerUp()
    {
        return false;
    }

    public virtual bool CallOnFingerHover()
    {
        return false;
    }

    public virtual bool CallOnFingerMove(FingerMotionEvent e, Vector3 pos)
    {
        return false;
    }

    public virtual bool CallOnSwipe(SwipeGesture gesture)
    {
        return false;
    }

    public virtual bool CallOnDragStart(DragGesture gesture)
    {
        return false;
    }

    public virtual bool CallOnDrag(DragGesture gesture, Vector3 position)
    {
        return false;
    }

    public virtual bool CallOnDragEnd()
    {
        return false;
    }
}
