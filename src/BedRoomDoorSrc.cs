/*
 * Opens the first-floor bedroom door on a swipe and moves the player between the lobby and the
 * bedroom. One rotation tween serves both sides: each open method rewrites its Y target before
 * playing it. OnTweenFinish changes room after the door opens, then reverses the door to close it.
 */
using Com.Zalsafen.Common.Tool;
using Com.Zalsafen.Game.Manager;
using UnityEngine;

public class BedRoomDoorSrc : ItemBaseFG {
    public TweenRotation bedRoomDoorTweenRot;

    private bool isTip;

    void Awake()
    {
        if (null == bedRoomDoorTweenRot)
        {
            bedRoomDoorTweenRot = this.gameObject.AddComponent<TweenRotation>();
        }
        bedRoomDoorTweenRot.from = Vector3.zero;
        bedRoomDoorTweenRot.to = Vector3.up * 90f;
        bedRoomDoorTweenRot.eventReceiver = gameObject;
        bedRoomDoorTweenRot.callWhenFinished = "OnTweenFinish";
        bedRoomDoorTweenRot.enabled = false;
    }

    public override bool CallOnDrag(DragGesture gesture, Vector3 position)
    {
        // While the tween plays, the drag is a no-op that still reports itself as handled.
        if (!bedRoomDoorTweenRot.enabled)
        {
            var direc = FingerGestures.GetSwipeDirection(gesture.TotalMove, 1);
            if (GlobalParameters.CurLocation == Location.Lobby)
            {
                // From the lobby only rightward swipes count; while the guide runs they open
                // nothing but still return true, so the drag is consumed.
                if (direc == FingerGestures.SwipeDirection.Right || direc == FingerGestures.SwipeDirection.UpRight || direc == FingerGestures.SwipeDirection.DownRight)
                {
					if(!UserGuideMgr.i.IsGuideGoing){
                        // Painting blocks the door and leaves the drag unconsumed.
                        if (GameHelper.GetPaintMgr().isInPaintState)
						{
							return false;
						}
						DoOpenBedRoom();
					}
                }
                else
                    return false;
            }
            else
            {
                if (direc == FingerGestures.SwipeDirection.Left || direc == FingerGestures.SwipeDirection.UpLeft || direc == FingerGestures.SwipeDirection.DownLeft)
                {
                    DoOpenLobby();
                }
                else
                    return false;
            }
        }
        return true;
    }

    void OnClickOK(object param)
    {
        isTip = false;
    }

    void DoOpenBedRoom()
    {
        Vector3 to = bedRoomDoorTweenRot.to;
        // A target of +90 swings the door one way to enter the bedroom, while DoOpenLobby uses -90
        // for the way back, so the target must be set on every open.
        bedRoomDoorTweenRot.to = new Vector3(to.x, 90, to.z);
        bedRoomDoorTweenRot.PlayForward();
        AudioFactory.i.PlaySound("Audio/Sound/open_door", false);
    }

    void DoOpenLobby()
    {
        Vector3 to = bedRoomDoorTweenRot.to;
        bedRoomDoorTweenRot.to = new Vector3(to.x, -90, to.z);
        bedRoomDoorTweenRot.PlayForward();
        AudioFactory.i.PlaySound("Audio/Sound/open_door", false);
    }

    void OnTweenFinish()
    {
        // Only a finished forward play changes room; the reverse play started below calls back
        // with Reverse and does nothing.
        if (bedRoomDoorTweenRot.direction == AnimationOrTween.Direction.Forward)
        {
            if (GlobalParameters.CurLocation == Location.Lobby)
            {
                House.i.EnterFloor1BedRoom();
            }
            else
            {
                House.i.EnterFloor1Lobby();
            }
            bedRoomDoorTweenRot.PlayReverse();
        }
    }
}
