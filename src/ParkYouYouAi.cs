/*
 * Drives the shared YouYou facility: a pet jumps on via beginMover, rides a ping-pong rotation
 * tween, and jumps off via endMover. The static ins, set in Awake, lets other code ask whether a
 * transform is riding and force it off. _canUse stays false from StartAI until OnJumpedOffYouYou,
 * which runs the StartAI and QuitAIState callbacks. Update stops a shake once ten seconds have
 * passed or a click came, but only when the tween is back near level. It also ends a ride that has
 * sat still for ten seconds.
 */
using Com.Zalsafen.Common.Data;
using Com.Zalsafen.Game.Dto;
using Com.Zalsafen.Game.Logic;
using Com.Zalsafen.Game.Manager;
using Com.Zalsafen.Game.Tool;
using UnityEngine;

public class ParkYouYouAi : ParkBaseAI
{
    public delegate void EndYouYouAiCall(object pram);
    /// <summary>
    /// isShaking is true while the tween runs; shakingClick records a stop request for Update;
    /// shkTime is when the current shake began.
    /// </summary>
    bool isShaking = false;
    bool shakingClick = false;
    System.DateTime shkTime = System.DateTime.Now;

    public Transform target;
    Vector3 fromVect = new Vector3(30, 0, 0);
    Vector3 toVect = new Vector3(-30, 0, 0);


    public TweenRotation rotationTweener;
    public ParkBazierMover beginMover;
    public ParkBazierMover endMover;

    static ParkYouYouAi ins;
    bool _canUse = true;
    EndYouYouAiCall quitCall;
    private object quitParam;

    Transform targetOrgParent;
    /// <summary>
    /// When the swing last came to rest or the ride began; drives the ten-second idle timeout.
    /// </summary>
    System.DateTime stopShakeTime = System.DateTime.Now;
    public override bool CanUse()
    {
        return _canUse;
    }

    public static bool IsInYouYouState(Transform tf)
    {
        if (ins == null) { return false; }
        // True only while the facility is occupied and the rider's transform name matches; it
        // compares names, not references.
        return ins._canUse == false && ins.target.name == tf.name;
    }

    /// <summary>
    /// Ends the ride at once and stores a quit callback, which OnJumpedOffYouYou invokes once and
    /// then clears.
    /// </summary>
    public static void QuitAIState(EndYouYouAiCall quitCall, object quitParam)
    {
        if (ins == null) { return; }
        ins.EndAI();
        ins.quitCall = quitCall;
        ins.quitParam = quitParam;
    }

    public static void QuitAIState()
    {
        if (ins == null) { return; }
        ins.EndAI();
    }

    void Awake()
    {
        ins = this;
        rotationTweener.enabled = false;
        transform.localEulerAngles = Vector3.zero;
    }
    void OnJumpedOnYouYou()
    {
        // Reparents the pet to the tweened transform so it rotates with it, at a fixed local
        // offset of (0, -4, 1) with zero rotation.
        target.transform.parent = rotationTweener.transform;
        var tarAngle = target.transform.localEulerAngles;
        tarAngle.x = 0;
        tarAngle = Vector3.zero;
        target.transform.localEulerAngles = tarAngle;

        target.transform.localPosition = new Vector3(0, -4f, 1f);
        NAIUtils.SetState(target.GetComponent<NNPetAI>(), "ai", "dz_ai", null, null);
        // The ride begins with an immediate shake.
        Shake();
        _canUse = false;
    }

    void OnJumpedOffYouYou()
    {
        Debug.LogError("退出秋千=======================");
        target.parent = targetOrgParent;

        var angle = target.transform.localEulerAngles;
        angle.x = 0;
        angle.z = 0;
        target.transform.localEulerAngles = angle;
        rotationTweener.enabled = false;
        rotationTweener.transform.localEulerAngles = Vector3.zero;
        NAIUtils.SetState(target.GetComponent<NNPetAI>(), "stand", "stand_idle", null, null);

        // Each callback is cleared after it is invoked, so it runs only once per ride.
        if (callBack != null)
        {
            callBack(param);
            callBack = null;
            param = null;
        }
        if (quitCall != null)
        {
            quitCall(quitParam);
            quitCall = null;
            quitParam = null;
        }
        _canUse = true;
    }

    public override Vector3 PreStartPosition(Vector3 selfPos)
    {
        return beginMover.transform.parent.FindChild("Points").FindChild("Point1").position;
    }

    public override void StartAI(Transform tar, SimpleCall callBack, object param)
    {
        // A StartAI while the facility is occupied is ignored.
        if (!_canUse) { return; }
        _canUse = false;
        // Resets the idle clock, so the ten-second timeout counts from the start of the ride.
        stopShakeTime = System.DateTime.Now;
        this.userKey = tar.name;
        target = tar;
        NAIUtils.PlayAction(target.GetComponent<NNPetAI>(), "zl_jump");
        target.GetComponent<NNPetAI>().mIsInYouYou = true;
        beginMover.gameObject.SetActive(true);
        endMover.gameObject.SetActive(false);

        targetOrgParent = tar.transform.parent;

        beginMover.enabled = true;
        endMover.enabled = false;

        tar.transform.parent = beginMover.transform;
        tar.transform.localPosition = Vector3.zero;
        tar.transform.localEulerAngles = Vector3.zero;
        this.callBack = callBack;
        this.param = param;
    }


    /// <summary>
    /// Moves the pet from the begin mover onto the end mover and plays the jump again; the rotation
    /// tween keeps its state here and is stopped in OnJumpedOffYouYou.
    /// </summary>
    public override void EndAI()
    {
        this.userKey = string.Empty;
        beginMover.gameObject.SetActive(false);
        endMover.gameObject.SetActive(true);

        target.transform.parent = endMover.transform;
        target.transform.localPosition = Vector3.zero;
        target.transform.localEulerAngles = Vector3.zero;
        beginMover.enabled = false;
        endMover.enabled = true;

        isShaking = false;
        shakingClick = false;

        NAIUtils.PlayAction(target.GetComponent<NNPetAI>(), "zl_jump");
        target.GetComponent<NNPetAI>().mIsInYouYou = false;
    }

    public void Update()
    {
        //不晃了，回归原点
        if (!isShaking)
        {
            // Idle case: while occupied and not shaking, more than 10 seconds since stopShakeTime
            // ends the ride; EndAI clears userKey, so this fires only once.
            if (!_canUse && !string.IsNullOrEmpty(this.userKey))
            {
                //秋千10秒没人玩，跳下来
                if ( (System.DateTime.Now.Subtract(stopShakeTime).TotalSeconds) > (10d))
                {
                    EndAI();
                }
            }
            return;
        }

        //晃了10秒，或者点击了
        if ((System.DateTime.Now.Subtract(shkTime).TotalSeconds) > 10 || shakingClick)
        {
            // Stops only when x is within about one degree of level (above 359 or at most 1,
            // because Euler angles wrap to 0-360); otherwise the check repeats next frame.
            if (rotationTweener.transform.localEulerAngles.x > 359 || rotationTweener.transform.localEulerAngles.x <= 1)    //等待晃回去
            {
                rotationTweener.transform.localEulerAngles = Vector3.zero;
                rotationTweener.enabled = false;
                isShaking = false;
                stopShakeTime = System.DateTime.Now;
                shakingClick = false;
            }
        }
    }

    /// <summary>
    /// A click while shaking only asks Update to stop; otherwise it starts a new shake.
    /// </summary>
    public void OnClick()
    {
        Debug.Log("[Qiuqian.FingerTouchEnd] start.");
        if (isShaking)
        {
            shakingClick = true;
            return;
        }

        Shake();
    }

    public void Shake()
    {
        Debug.Log("[Qiuqian.Shake] start.");
        shakingClick = false;
        isShaking = true;
        shkTime = System.DateTime.Now;

        rotationTweener.enabled = true;
        // Swings back and forth between 30 and -30 degrees about x until the tween is disabled.
        rotationTweener.from = fromVect;
        rotationTweener.to = toVect;
        rotationTweener.style = UITweener.Style.PingPong;
    }
}
