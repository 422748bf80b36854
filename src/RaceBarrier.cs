/*
 * A banana obstacle. Outside bet races, a touch on it clears RaceFG.isCanJump so the touch does
 * not also make the racer jump, and a finger down throws it off the track. On collision the result
 * depends on the race type. In hurdle races a hit by the player's pet ends the race unless a
 * shield is up. Bet races pass the hit to DoBetAI, and every other race type passes it to
 * DoBarrier. Both canCollider and the disabled BoxCollider keep the barrier from firing twice.
 */
using UnityEngine;
using System.Collections;
using Com.Zalsafen.Game.Tool;
using Com.Zalsafen.Common.Tool;
using Com.Zalsafen.Game.Logic;

public class RaceBarrier : RaceBaseItem
{
    /// <summary>
    /// Cleared on the first hit, so later trigger events return at once.
    /// </summary>
    [HideInInspector]
    public bool canCollider = true;
    private RaceFG raceFG;

    void Awake()
    {
        raceFG = RaceScene.i.transform.FindChild("_RaceFG").GetComponent<RaceFG>();
        // Forces the banana type whatever SetRaceItemType set before.
        this.type = RaceItem.XIANGJIAO;
    }

    public override bool CallOnTap()
    {
        if(GameBridge.logicMgr.GetLogic<RaceLogic>().GetCurrentRaceType() == RaceType.BETRACE)
        {
            return true;
        }        
        raceFG.isCanJump = false;
        return true;
    }

    public override bool CallOnFingerDown(FingerDownEvent e)
    {
        if (GameBridge.logicMgr.GetLogic<RaceLogic>().GetCurrentRaceType() == RaceType.BETRACE)
        {
            return true;
        }
        raceFG.isCanJump = false;
        // A finger down both blocks the jump and starts the throw-away animation.
        StartCoroutine(AnimBarrier());
        return true;
    }

    public override bool CallOnDrag(DragGesture gesture, Vector3 position)
    {
        return true;
    }

    public override bool CallOnDragStart(DragGesture gesture)
    {
        DebugTool.LogError(new object[] { "CallOnDragStart" });
        return true;
    }

    public override bool CallOnFingerUp()
    {
        if (GameBridge.logicMgr.GetLogic<RaceLogic>().GetCurrentRaceType() == RaceType.BETRACE)
        {
            return true;
        }
        // RaceFG.OnFingerUpImpl sees the true return and exits before RacerJump. Lifting a finger
        // on the banana therefore never jumps, while isCanJump is re-armed for the next touch.
        raceFG.isCanJump = true;
        return true;
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.tag.CompareTo("shit") == 0 || !canCollider)
        {
            return;
        }
        // If the collider has neither a CharacterController nor a PetFG, the collider's own object
        // is used as the racer.
        GameObject go = other.gameObject;
        CharacterController cr = other.gameObject.GetComponent<CharacterController>();
        if (cr == null)
        {
            PetFG pfg = other.gameObject.GetComponent<PetFG>();
            if (pfg != null)
            {
                go = pfg.mTargetGo;
            }         
        }
        
        if (GameBridge.logicMgr.GetLogic<RaceLogic>().GetCurrentRaceType() == RaceType.HURDlERACE)
        {
            // In hurdle races only the player's pet reacts, and other racers pass through.
            if(go == RaceScene.i.racePet.gameObject)
            {
                GetComponent<BoxCollider>().enabled = false;
                canCollider = false;
                if(!RaceScene.i.IsInShield)
                {
                    GameBridge.logicMgr.GetLogic<RaceLogic>().DoRaceEnd();
                }
                else
                {
                    // With a shield the barrier is just removed and the race goes on. The collider
                    // is already off, so it cannot hit again before destruction.
                    Destroy(this.gameObject);
                }   
            }           
        }
        else if (GameBridge.logicMgr.GetLogic<RaceLogic>().GetCurrentRaceType() == RaceType.BETRACE)
        {
            GetComponent<BoxCollider>().enabled = false;
            canCollider = false;
            GameBridge.logicMgr.GetLogic<RaceLogic>().DoBetAI(gameObject.gameObject, this.type, go, idx);
        }
        else
        {
            DebugTool.Log("hit banana");
            GetComponent<BoxCollider>().enabled = false;
            canCollider = false;
            GameBridge.logicMgr.GetLogic<RaceLogic>().DoBarrier(gameObject.gameObject, this.type, go);
        }       
    }

    public void ThrowBarrier()
    {
        StartCoroutine(AnimBarrier());
    }

    IEnumerator AnimBarrier()
    {
        GetComponent<BoxCollider>().enabled = false;
        // Barriers at or beyond the Z of barrierPositionZ[2] fly toward z = 180, and the others
        // fly toward -180. Both also shift 26 along x.
        int tandardZ = RaceMgr.i.barrierPositionZ[2];
        Vector3 fromPos = this.transform.localPosition;
        Vector3 targetPos = fromPos;
        targetPos.x += 26;
        if (targetPos.z >= tandardZ)
        {
            targetPos.z = 180;
        }
        else
        {
            targetPos.z = -180;
        }


        YXTweenTool.SetTweenPosition(this.gameObject, 1.0f, fromPos, targetPos);
        // Two full turns (720 degrees) over the same 1 second as the position tween. The object is
        // destroyed after the matching 1 second wait.
        YXTweenTool.SetTweenRotation(this.gameObject, 0f, 1f, Vector3.zero, Vector3.forward * 720, UITweener.Method.EaseInOut);

        yield return new WaitForSeconds(1.0f);
        Destroy(this.gameObject);
    }
}
