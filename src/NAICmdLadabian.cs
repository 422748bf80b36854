/*
 * Reacts to the actions of a behavior command for one pet. When a yd_run or yd_jog action starts,
 * it picks a destination and sets the pet moving. When the zl_ladabian action ends, it stamps
 * dateTimeShitTime, asks ShitLogic to create a shit record behind the pet, and plays goto_screen.
 * CreateShitToScene is passed as the creation callback and puts the returned shit into the House
 * scene.
 */
using UnityEngine;
using System;

using Com.Zalsafen.Common.Tool;
using Com.Zalsafen.Game.Tool;
using Com.Zalsafen.Game.Logic;
using Com.Zalsafen.Game.Manager;
using Com.Zalsafen.Game.Dto;

public class NAICmdLadabian : NAICmdBase
{
    public NAICmdLadabian()
        : base()
    {
    }

    // 动作开始播放前回调函数
    public override void StartAction(NAICallbackDelegateParam param)
    {

        base.StartAction(param);

       
        switch (param.actionParam.name)
        {
            case NAIBehaviorMgr.yd_run:
                {
                    pet.SetTarget(PetAICtrl.i.GetRandomPosInCameraView(true));
                    pet.DoMove(PetMoveType.Run);
                    break;
                }
            case NAIBehaviorMgr.yd_jog:
                {
                    // The random result is turned into a horizontal offset. A result of 0 targets
                    // 80 units to the right of the current position, and any other result targets
                    // 80 units to the left.
                    int fangxiang = CommonUtils.GetRandomInt(0, 2);

                    if (fangxiang == 0)
                    {
                        fangxiang = 80;
                    }
                    else
                    {
                        fangxiang = -80;
                    }
                    // Only x changes, so the jog stays on the pet's current depth and height.
                    pet.SetTarget(pet.transform.position + UnityEngine.Vector3.right * fangxiang);
                    pet.DoMove(PetMoveType.Jog);
                    break;
                }
            case NAIBehaviorMgr.zl_ladabian:
                {
                    break;
                }
            default:
                break;
        }
    }

    // 动作播放结束时回调函数
    public override void EndAction(NAICallbackDelegateParam param)
    {
        base.EndAction(param);
        switch (param.actionParam.name)
        {
            case NAIBehaviorMgr.yd_run:
                {
                    break;
                }
            
            
            case NAIBehaviorMgr.zl_ladabian:
                {
                    this.pet.mPetData.dateTimeShitTime = System.DateTime.Now;
                    // The spawn point is 10 units behind the pet (forward times -10). The time is
                    // stamped before the request goes out, so it marks when the action ended
                    // rather than when the reply arrives.
                    GameBridge.logicMgr.GetLogic<ShitLogic>().CreateShit(UserMgr.i.curVisitUserId, this.pet.mPetData.m_PetId, this.pet.transform.position + this.pet.transform.forward * -10f,  CreateShitToScene);
                    // goto_screen is played right after the request, without waiting for
                    // CreateShitToScene.
                    NAIUtils.PlayBehavior(this.pet, NAIBehaviorMgr.goto_screen);
                    break;
                }
            default:
                break;
        }
      
    }

    // 行为结束回调函数
    public override void EndBehavior(NAICallbackDelegateParam param)
    {
        base.EndBehavior(param);
    }

    /// <summary>
    /// Parses the reply as a ShitDto and hands its shit to House. When House.i is null, the reply
    /// is dropped.
    /// </summary>
    private void CreateShitToScene(BaseDto dto)
    {
        if (House.i != null) {
            House.i.CreateShit(dto.ParseDto<ShitDto>().shit);
        }
    }
}
