/*
 * Opens the first-floor bathroom door on a swipe and moves the player between the lobby and the
 * bathroom. CallOnDrag checks the swipe direction and the current location, then starts the
 * rotation tween; from the lobby outside the guide it only shows a tip instead. OnTweenFinish
 * changes room once the door is open, then swings it shut.
 */
using Com.Zalsafen.Common.Tool;
using Com.Zalsafen.Game.Manager;
using UnityEngine;

public class BathRoomDoorSrc : ItemBaseFG {
    public TweenRotation bathRoomDoorTweenRot;

    private bool isTip;

    /// <summary>
    /// Makes sure a tween exists and sets it to swing from 0 to 90 degrees about Y, calling
    /// OnTweenFinish when done; it stays disabled until a swipe plays it.
    /// </summary>
    void Awake()
    {
        if (null == bathRoomDoorTweenRot)
        {
            bathRoomDoorTweenRot = this.gameObject.AddComponent<TweenRotation>();
        }
        bathRoomDoorTweenRot.from = Vector3.zero;
        bathRoomDoorTweenRot.to = Vector3.up * 90f;
        bathRoomDoorTweenRot.eventReceiver = gameObject;
        bathRoomDoorTweenRot.callWhenFinished = "OnTweenFinish";
        bathRoomDoorTweenRot.enabled = false;
    }

    public override bool CallOnDrag(DragGesture gesture, Vector3 position)
    {
        // An enabled tween means the door is still moving, so the drag does nothing here but is
        // still swallowed by the final return true.
        if (!bathRoomDoorTweenRot.enabled) {
            var direc = FingerGestures.GetSwipeDirection (gesture.TotalMove, 1);
            // The lobby side accepts only leftward swipes and the bathroom side only rightward
            // ones; any other direction returns false so the drag is not consumed.
            if (GlobalParameters.CurLocation == Location.Lobby) {
				if (direc == FingerGestures.SwipeDirection.Left || direc == FingerGestures.SwipeDirection.UpLeft || direc == FingerGestures.SwipeDirection.DownLeft)
				{
					// During the guide, only the bath guide may use this door: it opens into the
					// bathroom (OnTweenFinish), whose entry moves the guide on.
					if(UserGuideMgr.i.IsGuideGoing){
                        if (UserGuideMgr.i.IsDoingBath())
                        {
                            UserGuideMgr.i.CloseGuideUI();
                            DoOpenLobby();
                        }
                        else
                        {
                            return false;
                        }
                    }else{
                        // Outside the guide a swipe from the lobby never opens this door: it is
                        // ignored while painting and otherwise only shows the tip.
                        if (GameHelper.GetPaintMgr().isInPaintState)
						{
							return false;
						}
                        DoOpenBathRoom();
                    }
                } else
                    return false;
            } else {
                if (direc == FingerGestures.SwipeDirection.Right || direc == FingerGestures.SwipeDirection.UpRight || direc == FingerGestures.SwipeDirection.DownRight)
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

    void DoOpenBathRoom()
    {
        if (isTip)
        {
            return;
        }
        // Keeps a single tip on screen until OnClickOK clears the flag.
        isTip = true;
        TipMgr.i.Alert(LocalLang.DONT_OPEN, new CallFunc(OnClickOK), null);
    }

    void DoOpenLobby()
    {
        Vector3 to = bathRoomDoorTweenRot.to;
        bathRoomDoorTweenRot.to = new Vector3(to.x, 90, to.z);
        bathRoomDoorTweenRot.PlayForward();
        AudioFactory.i.PlaySound("Audio/Sound/open_door",false);
    }

    void OnTweenFinish()
    {
        // PlayReverse fires this callback again with a Reverse direction, which this check skips,
        // so the room changes once per opening.
        if (bathRoomDoorTweenRot.direction == AnimationOrTween.Direction.Forward)
        {
            if (GlobalParameters.CurLocation == Location.Lobby)
            {
                House.i.EnterFloor1BathRoom();
            }
            else
            {
                House.i.EnterFloor1Lobby();
            }
            bathRoomDoorTweenRot.PlayReverse();
        }
    }
}
