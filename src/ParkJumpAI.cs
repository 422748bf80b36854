/*
 * Variant of ParkRandomLRAI that reuses its nearest-side mover selection and placement. On top of
 * that it plays zl_jump at start and flags the pet as playing in the park. OnJumpFinish puts the
 * pet back on its original parent, levels it, sets stand idle, frees the facility and invokes the
 * stored callback.
 */
using UnityEngine;

/// <summary>
/// 跳跳球ai.它和ParkRandomLRAI的区别只是播放的动作不一样
/// </summary>
public class ParkJumpAI : ParkRandomLRAI
{
    public override Vector3 PreStartPosition(Vector3 selfPos)
    {
        return base.PreStartPosition(selfPos);
    }

    public override void StartAI(Transform tar, SimpleCall callBack, object param)
    {
        this.userKey = tar.name;
        Debug.LogError("ParkJumpAi StartAI");
        base.StartAI(tar, callBack, param);
        NAIUtils.PlayAction(tar.GetComponent<NNPetAI>(), "zl_jump");
        target.GetComponent<NNPetAI>().IsPlayInPark = true;
        this.callBack = callBack;
        this.param = param;
    }

    public override void EndAI()
    {
        target.GetComponent<NNPetAI>().IsPlayInPark = false;
        this.userKey = string.Empty;
        base.EndAI();
    }



    void OnJumpFinish()
    {
        EndAI();
        Debug.LogError("OnJumpFinish");
        target.parent = targetOrgParent;
        // Local height is reset to 0 and only the y rotation is kept, so the pet stands upright on
        // its original parent.
        var tarPos = target.localPosition;
        tarPos.y = 0;
        target.localPosition = tarPos;

        var angles = target.transform.localEulerAngles;
        angles.x = 0;
        angles.z = 0;
        target.transform.localEulerAngles = angles;


        NAIUtils.SetState(target.GetComponent<NNPetAI>(), "stand", "stand_idle", null, null);

        _canUse = true;
        if (callBack != null)
        {
            callBack(param);
        }
    }

}
