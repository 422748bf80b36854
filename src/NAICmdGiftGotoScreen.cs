/*
 * Walks a pet carrying a gift to the screen center, turns it to face forward, then opens the gift
 * and removes the pet. yd_walk aims at the center and re-aims every half second. zl_papingmu
 * tweens the rotation, and when it ends the pet's current AI param goes to CallBackEndMove, which
 * acts only on GiftData.
 */
using System.Collections;
using System.Collections.Generic;
using Com.Zalsafen.Common.Tool;
using Com.Zalsafen.Game;
using Com.Zalsafen.Game.Logic;
using Com.Zalsafen.Game.Manager;
using Com.Zalsafen.Game.Tool;
using UnityEngine;

public class NAICmdGiftGotoScreen : NAICmdBase
{

    public NAICmdGiftGotoScreen()
    {
    }

    public override void StartAction(NAICallbackDelegateParam param)
    {
        base.StartAction(param);

        switch (param.actionParam.name)
        {
            case "yd_walk":
                Vector3 pos = PetAICtrl.i.GetSceenCenterPos();
                pet.SetTarget(pos);
                pet.DoMove(PetMoveType.Jog);
                pet.StartCoroutine(ResetTarget(param));
                break;
            case "zl_papingmu":
                // Turns the short way to a y of 0 or 360. At y 270 it tweens to 360, a 90-degree
                // turn, rather than 270 degrees back to 0.
                if(pet.transform.localEulerAngles.y%360f >= 180f)
                    YXTweenTool.SetTweenRotation(pet.transform, 0f, 0.5f, pet.transform.localEulerAngles,
                        new Vector3(0f, 360f, 0f));
                else
                    YXTweenTool.SetTweenRotation(pet.transform, 0f, 0.5f, pet.transform.localEulerAngles, Vector3.zero);
                break;
        }
    }

    private IEnumerator ResetTarget(NAICallbackDelegateParam param)
    {
        yield return new WaitForSeconds(0.5f);
        // Repeats while the action name in the param it was given is yd_walk, reading the center
        // again each time.
        switch (param.actionParam.name)
        {
            case "yd_walk":
                Vector3 pos = PetAICtrl.i.GetSceenCenterPos();
                pet.SetTarget(pos);
                pet.StartCoroutine(ResetTarget(param));
                break;
        }
    }

    public override void EndAction(NAICallbackDelegateParam param)
    {
        base.EndAction(param);

        switch (param.actionParam.name)
        {
            case "zl_papingmu":
                CallBackEndMove(pet.curPetAIParam.param);
                break;
        }
    }

    public void CallBackEndMove(object param)
    {
        if (param == null || !(param is GiftData))
        {
            // Anything other than GiftData leaves the pet in place and starts no next gift.
            return;
        }
        GiftData gift = param as GiftData;
        StdItem item = ItemMgr.i.GetStdItem(gift.itemId);
        if(item != null)
        {
            // Type 6, Sub 1 items open the pet-receiving UI. Neither UI opens while a user guide
            // is running.
            if (item.Type == 6 && item.Sub == 1)
            {
                if (!UserGuideMgr.i.IsGuideGoing)
                {
                    ReceivePetFromGiftUI.OpenUI(gift);
                }
            }
            else
            {
                //不是宠物相关的  拆开
                if (!UserGuideMgr.i.IsGuideGoing)
                {
                    GiftReceiveUI.OpenUI(gift);
                }

                // States 110 and 101 send no open request. State 5 sends cmd "7" and every other
                // state sends "4".
                if (gift.state != 110 && gift.state != 101)
                {
                    GiftDto hallDto = GameTool.GetDto<GiftDto>();
                    hallDto.id = gift.id;
                    hallDto.tUserId = gift.userData.userId;
                    if (gift.state == 5)
                    {
                        hallDto.cmd = "7";
                    }
                    else
                    {
                        hallDto.cmd = "4";
                    }
                    GameBridge.yxClient.logicMgr.GetLogic<GiftLogic>().OpenGift(hallDto);
                }

            }
        }

        // The pet is destroyed and the next gift requested even when no StdItem matches the
        // itemId.
        GameTool.Destroy(pet.gameObject);
        House.i.DealNextGift();
    }
}
