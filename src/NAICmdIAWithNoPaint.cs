/*
 * On yd_run, moves the pet and passes target through the move as an action name. When the move
 * ends, the pet stops calling, enters dz_ai for a SIT action or zl_ai otherwise, and then plays
 * that action.
 */
using Com.Zalsafen.Common.Tool;
using UnityEngine;

public class NAICmdIAWithNoPaint : NAICmdBase
{
    public NAICmdIAWithNoPaint()
    {
    }

    public override void StartAction(NAICallbackDelegateParam param)
    {
        base.StartAction(param);

        switch (param.actionParam.name)
        {
            case "yd_run":
                pet.DoMove(PetMoveType.None, CallFun_PlayAction, target);
                break;
        }
    }

    //移动结束后的回调处理
    private void CallFun_PlayAction(object param)
    {
        DebugTool.Log("[NAICmdIAWithNoPaint.CallFun_PlayAction]", pet.PetKey);
        pet.mIsCalling = false;
        // A null name ends the command with only mIsCalling cleared.
        if (param != null)
        {
            string name = param as string;
            if (NAIActionMgr.i.GetActionProp(name).actionType == NEActionType.SIT)
            {
                NAIUtils.SetState(pet, "ai", "dz_ai");
            }
            else
            {
                NAIUtils.SetState(pet, "ai", "zl_ai");
            }

            //播放动作
            NAIUtils.PlayAction(pet, name);
        }
    }
}
