/*
 * Holds one blessing slot on the pet-birth panel. SetItem stores a bag item and shows its icon,
 * loaded from "icon/" plus the item's sId, and ClearItem empties both. A click forwards the slot
 * to PetBirthUI.i, which must exist at that time.
 */
using UnityEngine;
using Sfs2X.Entities.Data;
using Com.Zalsafen.Game.Dto;
using Com.Zalsafen.Game.Logic;
using Com.Zalsafen.Game.Manager;
using Com.Zalsafen.Game.Data;
using Com.Zalsafen.Game.Tool;
using Com.Zalsafen.Common.Data;
using Com.Zalsafen.Common.Tool;
using Com.Zalsafen.Common.JSON;
using Com.Zalsafen.Common.UI;

public class ChooseBlessingArr : YxBaseUI {
    public UITexture texIcon;
    private BagItem item;

    /// <summary>
    /// A null item is ignored, leaving the slot as it was.
    /// </summary>
    public void SetItem(BagItem item)
    {
        if(item == null)
        {
            return;
        }
        this.item = item;
        texIcon.mainTexture = UnityTools.GetResources<Texture>("icon/"+item.sId);
    }

    public void OnSelectBlessing()
    {
        PetBirthUI.i.OnSelectBlessing(this);
    }

    public BagItem GetBlessingItem()
    {
        return item;
    }

    public void ClearItem()
    {
        item = null;
        texIcon.mainTexture = null;
    }

}
