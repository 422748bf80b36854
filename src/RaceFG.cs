/*
 * Turns race-scene input into race actions. In bet races every handler returns after the base
 * call. Otherwise tap, finger down, finger up and drag go to the ItemBaseFG under the finger, and
 * finger motion is read as gestures. A short motion allows a jump, a vertical swipe in hurdle
 * races changes track, and rightward strokes while a boost mat is touched accelerate the racer. It
 * shares isMatTouched, isJiasubiaoTouched and jiasubiao with RaceAccelerator, and isCanJump with
 * RaceBarrier.
 */
using UnityEngine;
using Com.Zalsafen.Common.Tool;
using Com.Zalsafen.Game.Tool;
using Com.Zalsafen.Game.Logic;

public class RaceFG : YxBaseFG
{
    /// <summary>
    /// Used by both the hurdle track-change swipe and the mat acceleration stroke.
    /// </summary>
    Vector3 startPos = Vector3.zero;
    Vector3 currPos = Vector3.zero;
    Vector3 endPos = Vector3.zero;

    /// <summary>
    /// Start and end of a motion, compared with GetJumpOffset to tell a tap-like touch from a drag.
    /// </summary>
    Vector3 startTouchPos = Vector3.zero;
    Vector3 endTouchPos = Vector3.zero;
    private float swapLength = 0;
    public bool isMatTouched = false;
    /// <summary>
    /// Cleared at every motion event and read on finger up. When false, a finger up re-arms it
    /// instead of jumping.
    /// </summary>
    public bool isCanJump = false;
    public bool isJiasubiaoTouched = false;
    public RaceAccelerator jiasubiao;
    public GameObject dragObject;
    public ItemBaseFG dragFg;
    public int dragFingerIndex = -1;

    public override void OnTapImpl(TapGesture gesture)
    {
        base.OnTapImpl(gesture);
        if (GameBridge.logicMgr.GetLogic<RaceLogic>().GetCurrentRaceType() == RaceType.BETRACE)
        {
            return;
        }

        GameObject go = gesture.Selection;      
        if (go != null)
        {
            ItemBaseFG fg = go.GetComponent<ItemBaseFG>();
            if (fg != null)
            {
                fg.CallOnTap();
                return;
            }
        }  
    }

    public override void OnFingerMoveImpl(FingerMotionEvent e)
    {
        base.OnFingerMoveImpl(e);
        if (GameBridge.logicMgr.GetLogic<RaceLogic>().GetCurrentRaceType() == RaceType.BETRACE)
        {
            return;
        }
        // A motion is jump-eligible again only if it ends within the jump offset of its start and
        // the race has started.
        this.isCanJump = false;               
        
        if (e.Phase == FingerMotionPhase.Started)
        {
            this.startTouchPos = Input.mousePosition;
        }
        else if (e.Phase == FingerMotionPhase.Ended)
        {
            this.endTouchPos = Input.mousePosition;
            if (Vector3.Distance(this.endTouchPos, this.startTouchPos) <= GameBridge.logicMgr.GetLogic<RaceLogic>().GetJumpOffset() && RaceScene.i.IsStartRace)
            {
                this.isCanJump = true;
            }
        }

        if (GameBridge.logicMgr.GetLogic<RaceLogic>().GetCurrentRaceType() == RaceType.HURDlERACE)
        {
            if (e.Phase == FingerMotionPhase.Started)
            {
                this.startPos = Input.mousePosition;
            }
            else if (e.Phase == FingerMotionPhase.Ended)
            {
                this.endPos = Input.mousePosition;
                // Screen y grows upward, so an upward swipe of at least GetValidMoveDistance moves
                // up a track and a downward one moves down.
                if (this.endPos.y - this.startPos.y >= GameBridge.logicMgr.GetLogic<RaceLogic>().GetValidMoveDistance())
                {
                    GameBridge.logicMgr.GetLogic<RaceLogic>().ChangeTrackUp();
                }
                else if (this.endPos.y - this.startPos.y <= -GameBridge.logicMgr.GetLogic<RaceLogic>().GetValidMoveDistance())
                {
                    GameBridge.logicMgr.GetLogic<RaceLogic>().ChangeTrackDown();
                }
            }
            // Hurdle races return here, so they never use mat acceleration.
            return;
        }

        if (!this.isMatTouched)
        {
            return;
        }

        if (e.Phase == FingerMotionPhase.Started)
        {
            this.startPos = Vector3.zero;
            this.endPos = Vector3.zero;
            this.currPos = Vector3.zero;
            this.startPos = Input.mousePosition;
        }
        else if (e.Phase == FingerMotionPhase.Ended || e.Phase == FingerMotionPhase.Updated)
        {
            Vector3 mousPos = Input.mousePosition;
            // A stroke is counted only when the finger stops moving right (x at or below the last
            // sample), and its length is measured from startPos. For example, a start at x 100
            // with moves to 300 and then 290 gives 290 - 100 = 190 to AccelerateRacer, and the
            // next stroke starts from 290.
            if (mousPos.x <= this.currPos.x)
            {
                swapLength = mousPos.x - this.startPos.x;
                DebugTool.Log("swapLength : ", this.swapLength);
                if (this.swapLength > 0)
                {
                    GameBridge.logicMgr.GetLogic<RaceLogic>().AccelerateRacer(swapLength);
                }
                this.startPos = mousPos;
            }
            // currPos is zeroed at Started, so the first update only counts if the finger sits at
            // x = 0.
            this.currPos = mousPos;
        }
    }

    public override void OnFingerDownImpl(FingerDownEvent e)
    {
        base.OnFingerDownImpl(e);
        if (GameBridge.logicMgr.GetLogic<RaceLogic>().GetCurrentRaceType() == RaceType.BETRACE)
        {
            return;
        }
        GameObject go = e.Selection;
                
        if (go != null)
        {
            ItemBaseFG fg = go.GetComponent<ItemBaseFG>();
            if (fg != null)
            {               
                fg.CallOnFingerDown(e);
                return;
            }
        }
    }
    

    public override void OnFingerUpImpl(FingerUpEvent e)
    {
        base.OnFingerUpImpl(e);
        if(GameBridge.logicMgr.GetLogic<RaceLogic>().GetCurrentRaceType() == RaceType.BETRACE || !RaceScene.i.IsStartRace)
        {
            return;
        }
        // A pending boost marker takes this finger up. It applies the bonus and skips both the
        // item forwarding and the jump.
        if(this.isJiasubiaoTouched && this.jiasubiao != null)
        {     
       
            this.jiasubiao.AddSpeed();
            this.isJiasubiaoTouched = false;
            this.jiasubiao = null;
            return;
        }
        GameObject go = e.Selection;
        
        if (go != null)
        {
            ItemBaseFG fg = go.GetComponent<ItemBaseFG>();
            if (fg != null)
            {
                // An item that returns true takes the touch. The jump is re-armed but not done.
                bool hasCatch = fg.CallOnFingerUp();
                if (hasCatch)
                {
                    if(RaceScene.i.IsStartRace)
                    {
                        this.isCanJump = true;
                    }                   
                    return;
                }
            }
        }

        if(RaceScene.i.IsStartRace)
        {
            if (this.isCanJump)
            {
                DebugTool.Log("OnFingerUp");
                GameBridge.logicMgr.GetLogic<RaceLogic>().RacerJump();
            }
            else
            {
                // The finger up after a long motion or a barrier touch only re-arms the jump.
                this.isCanJump = true;
            }
        }
    }

    public override void OnDragImpl(DragGesture gesture)
    {
        base.OnDragImpl(gesture);
        if (GameBridge.logicMgr.GetLogic<RaceLogic>().GetCurrentRaceType() == RaceType.BETRACE)
        {
            return;
        }

        // Only the first finger of the gesture is tracked.
        FingerGestures.Finger finger = gesture.Fingers[0];
        // check for the beginning of a dragging sequence
        if (gesture.Phase == ContinuousGesturePhase.Started)
        {
            // make sure the drag starts on our target object
            GameObject go = gesture.Selection;
            if (go == null)
            {
                return;
            }


            ItemBaseFG dragItem = go.GetComponent<ItemBaseFG>();
            if (dragItem == null)
            {
                return;
            }


            dragObject = go;
            dragFg = dragItem;
            // dragFingerIndex ties later updates to the finger that started the drag.
            bool needDrag = this.dragFg.CallOnDragStart(gesture);
            dragFingerIndex = finger.Index;

        }
        else if (gesture.Phase == ContinuousGesturePhase.Ended)
        {
            {
                // dragging ended
                if (dragFg != null)
                {
                    bool result = dragFg.CallOnDragEnd();
                    dragObject = null;
                    dragFg = null;
                }
            }
        }
        else
        {
            // check for updated event for the finger that triggered this action
            // if not, we can just ignore this update
            if (finger.Index != dragFingerIndex)
            {
                return;            
            }


            // make sure the drag didn't end without us noticing
            if (gesture.Phase != ContinuousGesturePhase.Updated)
            {
                dragFingerIndex = -1;
                dragObject = null;
                dragFg = null;
            }
            else
            {                
                if (dragFg != null)
                {
                    bool needDrag = dragFg.CallOnDrag(gesture, GetWorldPos(gesture.Position));                    
                    if(needDrag)
                    {
                        return;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Casts through the screen point onto the z = 0 plane. For example, a ray from z = -10 with a
    /// direction z of 0.5 gives t = 20 and meets z = 0 there.
    /// </summary>
    public static Vector3 GetWorldPos(Vector2 screenPos)
    {
        Ray ray = Camera.main.ScreenPointToRay(screenPos);

        // solve for intersection with z = 0 plane
        float t = -ray.origin.z / ray.direction.z;
        return ray.GetPoint(t);
    }

}
