/*
 * Opens the pet care panel: gets the PetCareUI object from resources and places it under the
 * bottom UI layer's camera at the origin with no rotation. It then passes the care type and pet AI
 * to its PetCareUI component, if it has one.
 */
using Com.Zalsafen.Common.Tool;
using Com.Zalsafen.Game.Const;
using Com.Zalsafen.Game.Dto;
using Com.Zalsafen.Game.Logic;
using Com.Zalsafen.Game.Manager;
using Com.Zalsafen.Game.Tool;
using UnityEngine;

public class PetCareUIMgr
{
    private static PetCareUIMgr _i;

    public static PetCareUIMgr i
    {
        get
        {
            if (_i == null)
                _i = new PetCareUIMgr();

            return _i;
        }
    }

    public void SetCareItem(AttributeType type, NNPetAI petAi)
    {
        GameObject itemGO = UnityTools.GetResources<GameObject>(UIConst.GetUIPath("PetCareUI"), true);
        itemGO.transform.parent = UIParent.GetUICamera(UILayerDef.BottomLayer).transform;
        itemGO.transform.localPosition = Vector3.zero;
        itemGO.transform.eulerAngles = Vector3.zero;
        itemGO.name = "PetCareUI";

        PetCareUI careUI = itemGO.GetComponent<PetCareUI>();
        if (careUI != null)
            careUI.SetCareItem(type, petAi);
    }
}
