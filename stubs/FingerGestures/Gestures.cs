// Stand-in for the FingerGestures touch library: the finger, the gesture and finger-event classes and their enums.
using System.Collections.Generic;
using UnityEngine;

public class FingerGestures
{
    public enum SwipeDirection
    {
        None = 0,
        Right = 1,
        Left = 2,
        Up = 4,
        Down = 8,
        UpperLeftDiagonal = 16,
        UpperRightDiagonal = 32,
        LowerRightDiagonal = 64,
        LowerLeftDiagonal = 128,
        UpLeft = UpperLeftDiagonal,
        UpRight = UpperRightDiagonal,
        DownRight = LowerRightDiagonal,
        DownLeft = LowerLeftDiagonal,
    }

    public class Finger
    {
        public int Index;

        public Finger(int index)
        {
            Index = index;
        }
    }

    /// <summary>
    /// The direction of a move among the 8 sectors of 45 degrees. tolerance (0..1) is the share
    /// of each sector's half width that counts; a move outside it, or no move, is None.
    /// </summary>
    public static SwipeDirection GetSwipeDirection(Vector2 dir, float tolerance)
    {
        if (dir.x == 0 && dir.y == 0)
        {
            return SwipeDirection.None;
        }
        float halfWidth = System.Math.Max(System.Math.Min(tolerance, 1f), 0f) * 22.5f;
        double angle = System.Math.Atan2(dir.y, dir.x) * 180.0 / System.Math.PI;
        if (angle < 0)
        {
            angle += 360.0;
        }
        // Sectors counter-clockwise from the right.
        SwipeDirection[] sectors =
        {
            SwipeDirection.Right, SwipeDirection.UpperRightDiagonal, SwipeDirection.Up, SwipeDirection.UpperLeftDiagonal,
            SwipeDirection.Left, SwipeDirection.LowerLeftDiagonal, SwipeDirection.Down, SwipeDirection.LowerRightDiagonal,
        };
        int sector = (int)System.Math.Round(angle / 45.0) % 8;
        double off = System.Math.Abs(angle - sector * 45.0);
        if (off > 180.0)
        {
            off = 360.0 - off;
        }
        if (off > halfWidth + 0.0001)
        {
            return SwipeDirection.None;
        }
        return sectors[sector];
    }
}

public enum ContinuousGesturePhase
{
    None = 0,
    Started,
    Updated,
    Ended,
}

public enum GestureRecognitionState
{
    Ready = 0,
    Started,
    InProgress,
    Failed,
    Recognized,
}

public enum FingerMotionPhase
{
    None = 0,
    Started,
    Updated,
    Ended,
}

/// <summary>
/// What a screen raycast hit: a 3D collider or a 2D one.
/// </summary>
public struct ScreenRaycastData
{
    public bool Is2D;
    public RaycastHit Hit3D;
}

public abstract class Gesture
{
    public Vector2 Position;
    public GameObject Selection;
    public ScreenRaycastData Raycast;
    public GestureRecognitionState State;
    public List<FingerGestures.Finger> Fingers = new List<FingerGestures.Finger>();
}

public abstract class ContinuousGesture : Gesture
{
    public ContinuousGesturePhase Phase;
}

public class TapGesture : Gesture
{
}

public class SwipeGesture : Gesture
{
}

public class DragGesture : ContinuousGesture
{
    /// <summary>Move since the last update.</summary>
    public Vector2 DeltaMove;
    /// <summary>Move since the drag started.</summary>
    public Vector2 TotalMove;
}

public class PinchGesture : ContinuousGesture
{
}

/// <summary>
/// A drawn shape; its name is the gesture's name.
/// </summary>
public class PointCloudGestureTemplate : Object
{
}

public class PointCloudGesture : Gesture
{
    public PointCloudGestureTemplate RecognizedTemplate;
    /// <summary>0..1, how well the drawing matched the template.</summary>
    public float MatchScore;

    public override string ToString()
    {
        return "PointCloudGesture " + (RecognizedTemplate != null ? RecognizedTemplate.name : "none") + " score " + MatchScore + " state " + State;
    }
}

public abstract class FingerEvent
{
    public Vector2 Position;
    public GameObject Selection;
}

public class FingerDownEvent : FingerEvent
{
}

public class FingerUpEvent : FingerEvent
{
}

public class FingerMotionEvent : FingerEvent
{
    public FingerMotionPhase Phase;
}

public class FingerHoverEvent : FingerEvent
{
}
