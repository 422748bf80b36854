// Stand-in for the FingerGestures touch library: the gesture recognizers, the finger event detectors and the screen raycaster.
// Nothing reads touches here: a recognizer or detector fires when Raise is called with the gesture or event,
// whose finger is the engine's pointer (Input).
using System;
using UnityEngine;

public abstract class GestureRecognizer<T> : MonoBehaviour where T : Gesture
{
    /// <summary>
    /// The message sent to this object and to the selection; empty means the recognizer's default
    /// (a tap recognizer set to "OnDoubleTap" gives the double taps).
    /// </summary>
    public string EventMessageName = string.Empty;

    public event Action<T> OnGesture;

    protected abstract string DefaultEventMessageName { get; }

    /// <summary>
    /// Fires OnGesture, then sends the message with the gesture to this object and to the
    /// gesture's selection. A disabled recognizer recognizes nothing. The finger is down at the
    /// gesture's position meanwhile, and lifts after a tap, a swipe or a drag's end.
    /// </summary>
    public void Raise(T gesture)
    {
        Input.Point(gesture.Position);
        Input.Press(true);
        if (isActiveAndEnabled)
        {
            if (OnGesture != null)
            {
                OnGesture(gesture);
            }
            string msg = string.IsNullOrEmpty(EventMessageName) ? DefaultEventMessageName : EventMessageName;
            gameObject.SendMessage(msg, gesture, SendMessageOptions.DontRequireReceiver);
            if (gesture.Selection != null && gesture.Selection != gameObject)
            {
                gesture.Selection.SendMessage(msg, gesture, SendMessageOptions.DontRequireReceiver);
            }
        }
        ContinuousGesture continuous = gesture as ContinuousGesture;
        if (continuous == null || continuous.Phase == ContinuousGesturePhase.Ended)
        {
            Input.Press(false);
        }
    }
}

public class TapRecognizer : GestureRecognizer<TapGesture>
{
    protected override string DefaultEventMessageName { get { return "OnTap"; } }
}

public class DragRecognizer : GestureRecognizer<DragGesture>
{
    protected override string DefaultEventMessageName { get { return "OnDrag"; } }
}

public class PointCloudRegognizer : GestureRecognizer<PointCloudGesture>
{
    protected override string DefaultEventMessageName { get { return "OnCustomGesture"; } }
}

public abstract class FingerEventDetector<T> : MonoBehaviour where T : FingerEvent
{
    public event Action<T> OnFingerEvent;

    protected abstract string MessageName { get; }

    /// <summary>
    /// Fires OnFingerEvent, then sends the message with the event to this object and to the
    /// event's selection. The finger is at the event's position: down from a finger-down or a
    /// move, up after a finger-up.
    /// </summary>
    public void Raise(T e)
    {
        Input.Point(e.Position);
        if (e is FingerDownEvent || e is FingerMotionEvent)
        {
            Input.Press(true);
        }
        if (isActiveAndEnabled)
        {
            if (OnFingerEvent != null)
            {
                OnFingerEvent(e);
            }
            gameObject.SendMessage(MessageName, e, SendMessageOptions.DontRequireReceiver);
            if (e.Selection != null && e.Selection != gameObject)
            {
                e.Selection.SendMessage(MessageName, e, SendMessageOptions.DontRequireReceiver);
            }
        }
        if (e is FingerUpEvent)
        {
            Input.Press(false);
        }
    }
}

public class FingerDownDetector : FingerEventDetector<FingerDownEvent>
{
    protected override string MessageName { get { return "OnFingerDown"; } }
}

public class FingerUpDetector : FingerEventDetector<FingerUpEvent>
{
    protected override string MessageName { get { return "OnFingerUp"; } }
}

public class FingerMotionDetector : FingerEventDetector<FingerMotionEvent>
{
    protected override string MessageName { get { return "OnFingerMove"; } }
}

public class FingerHoverDetector : FingerEventDetector<FingerHoverEvent>
{
    protected override string MessageName { get { return "OnFingerHover"; } }
}

/// <summary>
/// Marks the object whose camera picks the selection of its recognizers' gestures.
/// </summary>
public class ScreenRaycaster : MonoBehaviour
{
}
