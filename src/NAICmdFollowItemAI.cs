/*
 * Checks the followed item every 0.5 seconds while follow_item_ai is the current behavior. A food
 * or water pot that is no longer dragged switches the pet to feed. An item more than 40 units from
 * an idle pet sends it back to follow_item. Because follow_item uses 30 and this check uses 40, an
 * item between those distances keeps the pet in this state.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class NAICmdFollowItemAI : NAICmdBase
{

    public NAICmdFollowItemAI()
    {
    }

    public override void StartAction(NAICallbackDelegateParam param)
    {
        base.StartAction(param);
        pet.StartCoroutine(ChkItemMove(pet.curPetAIParam));
    }

    private IEnumerator ChkItemMove(NPetAIParam param)
    {
        yield return new WaitForSeconds(0.5f);
        if (targetTf == null)
        {
            NAIUtils.SetState(pet, "ai", string.Empty);
            yield break;
        }

        if (pet.curPetAIParam.curPlayBehavior.name == "follow_item_ai")
        {
            var item = targetTf.GetComponent<ItemBase>();
            if (item != null && !item.isDraged)
            {
                if (item is FoodPot || item is WaterPot)
                {
                    NAIUtils.SetState(pet, "humer", "feed");
                    yield break;
                }
            }

            if (pet.isMoving == false
                && (targetTf.position - pet.transform.position).sqrMagnitude > 40.0f * 40.0f)
            {
                NAIUtils.SetState(pet, "humer", "follow_item");
                yield break;
            }

            pet.StartCoroutine(ChkItemMove(param));
        }
    }
}
