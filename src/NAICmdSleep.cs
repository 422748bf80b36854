/*
 * Walks a pet to a free item and plays its next action after it hops on. When yd_run starts, the
 * code claims the first type-4/sub-11 bag item that is in use and has petsId 0, targeting it with
 * 50, or otherwise sets a random position. It then walks there with Reached as the completion
 * callback. Reached tweens the pet onto the item while playing zl_tiaoshangshafa, then after 1.1
 * seconds (or 0 without a target) calls NAIUtils.PlayActionNext. It always clears the face mix.
 */
using System.Collections.Generic;
using UnityEngine;
using Com.Zalsafen.Game.Manager;


public class NAICmdSleep : NAICmdBase
{
    static Dictionary<string, int> dicMethodNameMap;
    public override void StartAction(NAICallbackDelegateParam param)
    {
        base.StartAction(param);
        #region V5.9
        switch (param.actionParam.name)
        {
            case NAIActionConst.ACTION_YD_RUN:
                List<BagItem> lstBagItems = BagMgr.i.GetItemsByTypeSub(UserMgr.i.strMyUserId, 4, 11);
                BagItem bagItem = null;

                if (lstBagItems != null)
                {
                    for (int i = 0; i < lstBagItems.Count; i++)
                    {
                        BagItem item = lstBagItems[i];
                        if (item.IsUsed == false)
                        {
                            continue;
                        }
                        if (item.petsId != 0)
                        {
                            continue;
                        }
                        bagItem = lstBagItems[i];
                        break;
                    }
                }
                if(bagItem != null)
                {
                    Transform source = GameHelper.GetPaintMgr().GetPaintItemTransform(bagItem);
                    // Storing the pet id marks the item as taken, so the petsId != 0 check
                    // excludes it from later scans.
                    bagItem.petsId = (int)pet.mPetData.m_PetId;
                    targetTf = source;
                    target = bagItem;
                    pet.SetTarget(pet.transform, targetTf, 50);

                }else
                {
                    Vector3 pos = PetAICtrl.i.GetRandomPos();
                    pet.SetTarget(pos);
                }

                
                pet.DoMove(PetMoveType.Walk, Reached);

                break;
            case "zl_tiaoshangshafa":
                break;
            case "px_idle":
                break;
        }
        #endregion
    }
    void Reached(object param)
    {
        if (targetTf != null)
        {
            Vector3 startPos = pet.transform.localPosition;
            Vector3 endPos = targetTf.position;
            // The end point is 30 units ahead of the item along its forward axis, then lifted by
            // the item's paintHeight.
            endPos += (targetTf.forward * 30);
            BagItem bagItem = this.target as BagItem;
            endPos = new Vector3(endPos.x, endPos.y + ItemMgr.i.GetStdItem(bagItem.sId).paintHeight, endPos.z);
            YXTweenTool.SetTweenPosition(pet.gameObject, 1.1f, startPos, endPos, null);
            // The hop-on action plays at the same time as the 1.1-second tween rather than after
            // it.
            NAIUtils.PlayAction(pet, NAIActionConst.ACTION_ZL_TIAOSHANGSHAFA);
            
                // The wait matches the tween length, so the next action begins once the pet lands.
                pet.StartCoroutine(WaitPlayNext(1.1f));
        }
        else
        {
            pet.StartCoroutine(WaitPlayNext(0));
        }
        // This runs after both branches, so the face mix is removed whether or not a target was
        // found.
        NAIAnimationPlayer.RemoveMix(pet, pet.lastFaceAnim);
    }

    System.Collections.IEnumerator WaitPlayNext(float delay)
    {
        yield return new WaitForSeconds(delay);
        // Control passes to NAIUtils.PlayActionNext only after the delay has elapsed.
        NAIUtils.PlayActionNext(pet);
    }
    void Sleep(NAICallbackDelegateParam param)
    {
    }
}
