/*
 * Opens the yard when the door is dragged leftward, by playing a 90 degree tween about the y axis.
 * When the forward tween finishes, OnTweenFinish tells House.i whether the opening was manual and
 * plays the tween back; the finish of the reverse play is ignored. The drag handler's return value
 * decides whether RoomFG still pans the camera.
 */
using Com.Zalsafen.Game.Manager;
using UnityEngine;

public class YardDoorSrc : ItemBaseFG
{
    public TweenRotation yardRoomDoorTweenRot;

    private bool isManual;

    private void Awake()
    {
        // A missing tween is created here. It starts disabled, so it runs only when DoOpenYard
        // plays it, and it reports finishing through OnTweenFinish.
        if (null == yardRoomDoorTweenRot)
        {
            yardRoomDoorTweenRot = gameObject.AddComponent<TweenRotation>();
        }
        yardRoomDoorTweenRot.from = Vector3.zero;
        yardRoomDoorTweenRot.to = Vector3.up * 90f;
        yardRoomDoorTweenRot.eventReceiver = gameObject;
        yardRoomDoorTweenRot.callWhenFinished = "OnTweenFinish";
        yardRoomDoorTweenRot.enabled = false;
    }

    public override bool CallOnDrag(DragGesture gesture, Vector3 position)
    {
        // While the door is turning, or outside the Lobby, the drag is swallowed by returning
        // true. An open bath UI or a swipe that is not leftward returns false, so the camera can
        // move.
        if (!yardRoomDoorTweenRot.enabled && GlobalParameters.CurLocation == Location.Lobby)
        {
            if (BatheUI.i != null)
            {
                return false;
            }

            FingerGestures.SwipeDirection direction = FingerGestures.GetSwipeDirection(gesture.TotalMove, 1f);
            if (direction == FingerGestures.SwipeDirection.Left ||
                direction == FingerGestures.SwipeDirection.UpperLeftDiagonal ||
                direction == FingerGestures.SwipeDirection.LowerLeftDiagonal)
            {
                // A leftward drag during the guide, in train mode or while painting is swallowed
                // without opening the door.
                if (!UserGuideMgr.i.IsGuideGoing && !GlobalParameters.IsTrainMode && !GameHelper.GetPaintMgr().isInPaintState)
                {
                    DoOpenYard(true);
                }
            }
            else
            {
                return false;
            }
        }
        return true;
    }

    public void DoOpenYard(bool isManual)
    {
        this.isManual = isManual;
        Vector3 to = yardRoomDoorTweenRot.to;
        // Only the y target is reset to 90; x and z keep their values.
        yardRoomDoorTweenRot.to = new Vector3(to.x, 90f, to.z);
        yardRoomDoorTweenRot.PlayForward();
        AudioFactory.i.PlaySound("Audio/Sound/open_door", false);
    }

    private void OnTweenFinish()
    {
        if (yardRoomDoorTweenRot.direction == AnimationOrTween.Direction.Reverse)
        {
            return;
        }
        if (House.i == null)
        {
            return;
        }
        House.i.CallBackOpenYardDoor(isManual);
        yardRoomDoorTweenRot.PlayReverse();
    }
}
