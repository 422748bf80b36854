/*
 * Sends the pet to a random point around the camera view whenever one of the four movement actions
 * starts, and hands control back through ResetAI on arrival. ResetAI either runs a continuation
 * stored in target as an object array of callback and argument, or resets the pet's AI and plays
 * dz_ai. DoRandFollow starts a follow behavior aimed at this pet on the other pets of the same
 * list. It skips everything in the park, or when this pet is outside STATE_AI or already
 * following.
 */
using UnityEngine;
using System.Collections.Generic;

using Com.Zalsafen.Common.Tool;
using Com.Zalsafen.Game.Manager;

public class NAICmdMove : NAICmdBase
{
    public NAICmdMove()
        : base()
    {
    }

    // 动作开始播放前回调函数
    public override void StartAction(NAICallbackDelegateParam param)
    {

        base.StartAction(param);

       
        switch (param.actionParam.name)
        {
           
            // All four movement names share one branch, so they all move at Run speed to the same
            // kind of random point.
            case NAIBehaviorMgr.yd_run:
            case NAIBehaviorMgr.yd_walk:
            case NAIBehaviorMgr.yd_sadwalk:
            case NAIBehaviorMgr.yd_jog:
                {
                    DebugTool.Log("[NAICmdEat.PreStartAction] param.curPlayAction.name " +  param.actionParam.name);

                    //目标position
                    Vector3 pos = PetAICtrl.i.GetRandomPosAroundCameraView(pet, true);

                    pet.SetTarget(pos);
                    // ResetAI is the arrival callback, so the next step only begins once the pet
                    // reaches pos.
                    pet.DoMove(pet.mMoveTargetTf, PetMoveType.Run, new CallFunc(ResetAI));
                    break;
                }
            default:
                break;
        }
    }


    private void DoRandFollow() {
        if (GlobalParameters.CurLocation == Location.Park)
            return;

        if (pet.curPetAIParam.curPlayState.name != NPetAI.STATE_AI || pet.curPetAIParam.curPlayBehavior.name == NAIBehaviorMgr.follow)
            return;

        List<string> petKeyArr = PetAICtrl.i.mMyPetList;
        // When the current user is visiting another room, their own pet's companions are looked up
        // in mOtherPetList instead of mMyPetList.
        if (!UserMgr.i.IsMyRoom && UserMgr.i.MyUserId == pet.mPetData.userId) {
            petKeyArr = PetAICtrl.i.mOtherPetList;
        }

        int randNum = CommonUtils.GetRandomInt(0, 100);
        if (randNum < 100) {
            for (int i = 0; i < petKeyArr.Count; ++i) {
                string tmpPetKey = petKeyArr[i];
                int tmpPetId = PetDataMgr.i.PetKeyToPetId(tmpPetKey);

                // The pet itself appears in the list, so it is skipped by comparing ids.
                if (tmpPetId == pet.mPetData.m_PetId)
                    continue;

                NNPetAI tmpPet = PetAICtrl.i.GetBind(tmpPetKey);
                // A pet is skipped only when it is both outside STATE_AI and not already
                // following.
                if (tmpPet.curPetAIParam.curPlayState.name != NPetAI.STATE_AI && tmpPet.curPetAIParam.curPlayBehavior.name != NAIBehaviorMgr.follow)
                    continue;

                NAICmdBase cmd = NAICmdMgr.i.GetAICmd(tmpPet, NAIBehaviorMgr.follow);
                // tarPet is set before PlayBehvior, so the follow command has its target in place
                // when it starts.
                cmd.tarPet = this.pet;

                cmd.PlayBehvior();
            }
        }
    }

    private void ResetAI(object param)
    {
        // In the park, the pet is first put back into STATE_AI and then the usual continuation
        // logic below still runs.
        if (GlobalParameters.CurLocation == Location.Park)
        {
            pet.ChangeState(NPetAI.STATE_AI);
        }

        if (this.target != null)
        {
            // target must be an object[] with a CallFunc at index 0 and its argument at index 1. A
            // null callback falls back to the default reset.
            object[] targetParam = this.target as object[];
            CallFunc targetFunc = targetParam[0] as CallFunc;
            object targetParamTmp = targetParam[1];

            if (targetFunc != null)
            {
                targetFunc(targetParamTmp);
            }
            else
            {
                pet.ResetAI();
                NAIUtils.PlayBehavior(this.pet, NAIBehaviorMgr.dz_ai);
            }
        }
        else
        {
            pet.ResetAI();
            NAIUtils.PlayBehavior(this.pet, NAIBehaviorMgr.dz_ai);
        }
    }
}
