/*
 * Handles boost items on the race track. When a racer enters the trigger on the player's track, it
 * sets flags on the shared RaceFG so that RaceFG's touch handlers know a boost mat or boost marker
 * is under the pet. RaceFG later calls AddSpeed, which turns the distance the pet has moved since
 * touching the marker into a speed bonus. On other tracks the racer is handed to RaceAIScript. In
 * bet races the logic goes to RaceLogic.DoBetAI instead. objCollider holds the single racer
 * currently inside, so any other entrant is ignored until it leaves.
 */
using UnityEngine;
using Com.Zalsafen.Game.Tool;
using Com.Zalsafen.Game.Logic;
using Com.Zalsafen.Common.Tool;

public class RaceAccelerator : RaceBaseItem
{
    private RaceFG raceFG;
    private GameObject objCollider;
    /// <summary>
    /// Width of the window, in local x units, that AddSpeed splits into three reward bands.
    /// </summary>
    const int length = 93;
    private Vector3 touchPosition = Vector3.zero;
    /// <summary>
    /// Set on the first marker touch and never cleared in this class, so a marker can give its
    /// bonus only once.
    /// </summary>
    private bool hasAddSpeed = false;
    void Awake()
    {
        // Needs the RaceScene singleton and its _RaceFG child to exist before this item wakes.
        raceFG = RaceScene.i.transform.FindChild("_RaceFG").GetComponent<RaceFG>();
        objCollider = null;
    }

    public override bool CallOnSwipe(SwipeGesture gesture)
    {
        return true;
    }

    public override bool CallOnFingerMove(FingerMotionEvent e, Vector3 pos)
    {
        return true;
    }

    /// <summary>
    /// The collider is either the racer's CharacterController or a proxy with a PetFG component,
    /// whose mTargetGo is the racer object that gets used.
    /// </summary>
    void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("shit"))
        {
            return;
        }
        GameObject go = null;
        CharacterController cr = other.gameObject.GetComponent<CharacterController>();
        if (cr == null)
        {
            PetFG pfg = other.gameObject.GetComponent<PetFG>();
            go = pfg.mTargetGo;
        }
        else
        {
            go = other.gameObject;
        }
        NNPetAI nnai = go.GetComponent<NNPetAI>();
        // Only the first racer is recorded. On AI tracks and in bet races OnTriggerExit never
        // clears objCollider, so the item reacts once there.
        if (this.objCollider)
        {
            return;
        }
        this.objCollider = go;
        if (GameBridge.logicMgr.GetLogic<RaceLogic>().GetCurrentRaceType() != RaceType.BETRACE)
        {
            if (this.trackId != RaceMgr.i.PalyerTrackId)
            {
                RaceAIScript.i.DoAcceleratorAI(this.trackId, nnai);
                return;
            }
            // A set mat flag lets RaceFG.OnFingerMoveImpl turn rightward swipes into acceleration.
            if (raceFG.isMatTouched == false && this.type == RaceItem.JIASUDIAN)
            {
                raceFG.isMatTouched = true;
            }
            else if (this.type == RaceItem.JIASUBIAO && !hasAddSpeed)
            {
                raceFG.isJiasubiaoTouched = true;
                raceFG.jiasubiao = this;
                // AddSpeed measures the pet's later x position against this touch point.
                touchPosition = go.transform.localPosition;
                hasAddSpeed = true;
            }
            
        }
        else
        {
            GameBridge.logicMgr.GetLogic<RaceLogic>().DoBetAI(gameObject.gameObject, this.type, go, this.idx);
        }
    }

    void OnTriggerExit(Collider other)
    {
        if (other.CompareTag("shit"))
        {
            return;
        }
        GameObject go = null;
        CharacterController cr = other.gameObject.GetComponent<CharacterController>();
        if (cr == null)
        {
            PetFG pfg = other.gameObject.GetComponent<PetFG>();
            go = pfg.mTargetGo;
        }
        else
        {
            go = other.gameObject;
        }
        // Only the racer recorded on enter clears the flags. On the player's track this re-arms
        // the item for the next entry.
        if (objCollider == go)
        {
            if (GameBridge.logicMgr.GetLogic<RaceLogic>().GetCurrentRaceType() != RaceType.BETRACE)
            {
                if (this.trackId != RaceMgr.i.PalyerTrackId)
                {
                }
                else if (this.type == RaceItem.JIASUDIAN)
                {
                    raceFG.isMatTouched = false;
                    objCollider = null;
                }
                else if (this.type == RaceItem.JIASUBIAO)
                {                   
                    raceFG.isJiasubiaoTouched = false;
                    objCollider = null;
                }
            }
        }
    }

    public void AddSpeed()
    {
        int speed = 0;
        // Bands come from length 93. A change of 0 to 23.25 gives 80, above 23.25 up to 60.45
        // gives 40, and above 60.45 up to 93 gives 20. A negative change or one over 93 gives 0.
        // For example, a pet that moved 30 units gets 40.
        float change = RaceScene.i.racePet.localPosition.x - touchPosition.x;
        if (change >= 0 && change <= 0.25f * length)
        {
            speed = 80;
        }
        else if (change > 0.25f * length && change <= 0.65f * length)
        {
            speed = 40;
        }
        else if (change > 0.65f * length && change <= length)
        {
            speed = 20;
        }
        RaceMgr.i.AddSpeed(speed);
    }
}
