/*
 * Gives access to a lazily created top-layer ExpEffectUI. Its ShowExpEffect loads the expStars
 * conductor once, places it under starParent at the given local position with unit scale, and
 * restarts the star burst.
 */
using UnityEngine;
using Com.Zalsafen.Common.Tool;

public class ExpEffectUI : YxBaseUI
{
    static ExpEffectUI _i;
    public static ExpEffectUI i
    {
        get
        {
            if (_i == null)
            {
                // The first access adds the UI to the top layer and then fetches it by the name
                // ExpEffectUI.
                UIParent.AddUIToLayer<ExpEffectUI> (UILayerDef.TopLayer, false, null, null);
                _i = UIParent.GetUI<ExpEffectUI> ("ExpEffectUI");
            }
            return _i;
        }
    }

    public Transform starParent;
    ExpEffectConductor effectConductor;
    public void ShowExpEffect(Vector3 pos)
    {
        if (effectConductor == null)
        {
            var refectExpObj = UnityTools.GetResources<GameObject>("Prefab/expStars", true);
            effectConductor = refectExpObj.GetComponent<ExpEffectConductor>();
        }
        effectConductor.transform.parent = starParent;
        effectConductor.transform.localPosition = pos;
        effectConductor.transform.localScale = Vector3.one;
        effectConductor.MoveAnim();
    }
}
