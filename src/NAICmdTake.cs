/*
 * Makes a pet carry the item in targetTf and makes other pets at that pot react. yd_run moves the
 * pet toward targetTf, so targetTf must already be set before this command starts. When
 * zl_take_start ends, TakeItem parents the item under the pet. If the item is a FoodPot or
 * WaterPot, every other pet listed on it switches to the zl_ai state, turns angry and faces this
 * pet. ReleaseItem runs when zl_take_end ends, on Interrupt and on EndBehavior.
 */
using UnityEngine;
using System.Collections.Generic;
public class NAICmdTake : NAICmdBase
{
    static Dictionary<string, int> dicMethodNameMap;
    static Dictionary<string, int> dicEndMethodNameMap;
    public override void StartAction(NAICallbackDelegateParam param)
    {
        base.StartAction(param);
        switch (param.actionParam.name)
        {

            case NAIActionConst.ACTION_YD_RUN:
                // targetTf is not assigned anywhere in this class, so it must be set before yd_run
                // starts.
                pet.SetTarget(pet.transform, targetTf, 20);
                pet.DoMove(PetMoveType.None);
                break;
            case NAIActionConst.ACTION_ZL_TAKE_START:
                break;
            case NAIActionConst.ACTION_ZL_TAKE_LOOP:
                break;

            case NAIActionConst.ACTION_ZL_TAKE_END:
                break;
        }
    }
    public override void EndAction(NAICallbackDelegateParam param)
    {
        base.EndAction(param);
        switch (param.actionParam.name)
        {
            case NAIActionConst.ACTION_ZL_TAKE_START:
                TakeItem();
                break;
            case NAIActionConst.ACTION_ZL_TAKE_LOOP:
                
                break;
            case NAIActionConst.ACTION_ZL_TAKE_END:
                ReleaseItem();
                break;
        }
    }

    void TakeItem()
    {

        if (targetTf == null)
        {
            return;
        }

        // Parenting to tfTakeParent makes the item follow the pet. It then sits at local (5,0,5)
        // with its rotation reset.
        targetTf.parent = pet.tfTakeParent;
        targetTf.localPosition = new Vector3(5,0,5);
        targetTf.localEulerAngles = Vector3.zero;

        ItemBase itemBase = targetTf.GetComponent<ItemBase>();
        List<NNPetAI> pets = null;
        // Only FoodPot and WaterPot provide a pet list. Any other item is carried without
        // triggering a reaction.
        if (itemBase is FoodPot)
        {
            pets = (itemBase as FoodPot).GetPets();
        }
        else if (itemBase is WaterPot)
        {
            pets = (itemBase as WaterPot).GetPets();
        }

        if (pets != null)
        {
            for (int i = 0; i < pets.Count; i++)
            {
                NNPetAI pet1 = pets[i];
                // The carrying pet is skipped, so only the others react.
                if (pet1 == this.pet)
                {
                    continue;
                }
                NAIUtils.SetState(pet1, "ai", "zl_ai");
                NAIUtils.PlayAction(pet1, "zl_angry");
                NAIUtils.PlayMix(pet1, NAIActionConst.ACTION_F_ANGRY, 30);
                pet1.transform.LookAt(pet.transform);
            }
        }
    }
    public override void Interrupt(NAICallbackDelegateParam param)
    {
        base.Interrupt(param);
        // Releasing on interrupt keeps the item from staying attached to a pet whose command was
        // cut short.
        ReleaseItem();
    }
    public void ReleaseItem()
    {
        if (targetTf == null)
        {
            return;
        }
        if (targetTf.GetComponent<FoodPot>() != null)
        {
            targetTf.GetComponent<FoodPot>().isTake = false;
        }
        else if (targetTf.GetComponent<WaterPot>() != null)
        {
            targetTf.GetComponent<WaterPot>().isTake = false;
        }
        else
        {
            // For an item that is neither pot, this returns before reparenting and leaves targetTf
            // set.
            return;
        }

        targetTf.parent = GlobalParameters.Instance.itemTier;
        Vector3 pos = targetTf.localPosition;
        // Setting Transform.parent keeps the world position, so this localPosition is already
        // relative to itemTier. Zeroing y drops the item to that layer's floor, for example
        // (12,8,30) becomes (12,0,30).
        pos.y = 0;
        targetTf.localPosition = pos;
        targetTf.localEulerAngles = Vector3.zero;
        // Clearing targetTf makes any later call return at the null guard. This matters because
        // zl_take_end, Interrupt and EndBehavior can all call ReleaseItem in turn.
        targetTf = null;

    }
    public override void EndBehavior(NAICallbackDelegateParam param)
    {
        base.EndBehavior(param);
        ReleaseItem();
    }
}
