/*
 * Sends a sick pet to a free item with a slow walk, then settles it into sleep or idle. When
 * yd_run starts, the code scans the user's type-4/sub-11 bag items for the first one that is in
 * use and has no pet. It claims that item by writing this pet's id and targets its transform; if
 * none qualifies, the pet walks to a random position instead. Reached tweens the pet onto the item
 * and waits for the tween, or waits zero seconds when there is no item. It then plays stand2sleep,
 * whose end callback picks px_sleep or px_idle.
 */
using System.Collections.Generic;
using UnityEngine;
using Com.Zalsafen.Game.Manager;
using Com.Zalsafen.Common.Tool;

public class NAICmdSick : NAICmdBase
{
    static Dictionary<string, int> dicMethodNameMap;
    static Dictionary<string, int> dicEndMethodNameMap;
    public override void StartAction(NAICallbackDelegateParam param)
    {
        base.StartAction(param);
        switch (param.actionParam.name)
        {
            case "yd_run":
                List<BagItem> listPaints = BagMgr.i.GetItemsByTypeSub(UserMgr.i.strMyUserId, 4, 11);
                BagItem bagItem = null;
                if (listPaints != null)
                {
                    for (int i = 0; i < listPaints.Count; i++)
                    {
                        BagItem item = listPaints[i];
                        // An item qualifies only if it is in use and still has petsId 0. The loop
                        // stops at the first match, so the earliest such entry wins.
                        if (item.IsUsed == false)
                        {
                            continue;
                        }
                        if (item.petsId != 0)
                        {
                            continue;
                        }
                        bagItem = listPaints[i];
                        break;
                    }
                }
                if (bagItem != null)
                {
                    Transform source = GameHelper.GetPaintMgr().GetPaintItemTransform(bagItem);
                    // Writing the pet id claims the item. Any later scan with this same filter
                    // skips it, because petsId is no longer 0.
                    bagItem.petsId = (int)pet.mPetData.m_PetId;
                    targetTf = source;
                    target = bagItem;
                    pet.SetTarget(pet.transform, targetTf, 30);
                }
                else
                {
                    Vector3 pos = PetAICtrl.i.GetRandomPos();
                    pet.SetTarget(pos);
                }
                // Reached runs when the walk completes, on both the item branch and the
                // random-position branch.
                pet.DoMove(PetMoveType.SadWalk, Reached);
                break;
            case "zl_tiaoshangshafa":
                break;
            case "px_idle":
                break;
        }
    }

    void Reached(object param)
    {
        // On the random-position branch target stays unassigned, so control falls to the
        // zero-delay path.
        if (targetTf != null && target!=null)
        {
            Vector3 startPos = pet.transform.localPosition;
            Vector3 endPos = targetTf.position;
            // This offsets the end point 30 units along the item's forward axis, then raises it by
            // the item's paintHeight. For example, an item at (100,0,200) facing +z with
            // paintHeight 40 gives (100,40,230).
            endPos += (targetTf.forward * 30);
            BagItem bagItem = this.target as BagItem;
            endPos = new Vector3(endPos.x, endPos.y + ItemMgr.i.GetStdItem(bagItem.sId).paintHeight, endPos.z);
            YXTweenTool.SetTweenPosition(pet.gameObject, 1.1f, startPos, endPos, null);
            // The delay equals the 1.1-second tween, so stand2sleep starts once the pet has
            // arrived.
            pet.StartCoroutine(WaitPlayNext(1.1f));
        }
        else
        {
            pet.StartCoroutine(WaitPlayNext(0));
        }
    }

    System.Collections.IEnumerator WaitPlayNext(float delay)
    {
        yield return new WaitForSeconds(delay);
        NAIUtils.PlayAction(pet, NAIActionConst.ACTION_STAND2SLEEP, EndStand2Sleep);
    }
    void EndStand2Sleep(NAICallbackDelegateParam param)
    {
        EndPx();
    }
    void EndPx()
    {
        // px_sleep needs both the sick flag and sleep time. Any other combination ends in px_idle.
        if (pet.mPetData.m_IsSick && pet.mPetData.IsSleepTime)
        {
            // The current face mix is removed before the sleep action plays.
            NAIAnimationPlayer.RemoveMix(pet, pet.lastFaceAnim);
            NAIUtils.PlayAction(pet, NAIActionConst.ACTION_PX_SLEEP);

        }
        else
        {
            NAIUtils.PlayAction(pet, NAIActionConst.ACTION_PX_IDLE);
        }
    }
    public override void EndAction(NAICallbackDelegateParam param)
    {
        base.EndAction(param);
        switch (param.actionParam.name)
        {
            case NAIActionConst.ACTION_YD_RUN:
                break;
            case NAIActionConst.ACTION_PX_IDLE:
                if (pet.mPetData.m_IsSick)
                {
                    if (!CommonUtils.IsEmpty(pet.mPetData.sickSleepTime))
                    {
                    }
                }
                break;
        }

    }
}
