/*
 * Draws one slot of a wrapped pet list and handles that slot's add button. Each PetIconData either
 * holds a pet, whose icon sprite name comes from GameTool, or is flagged as the trailing slot,
 * which shows the plus sprite instead. Tapping the plus compares the player's adopt limit with the
 * number of pets kept outside storage. If there is room, it leaves the self-info panel, asking
 * about unsaved edits first, and opens adoption. If there is no room, it offers to spend an owned
 * adopt card or to buy one.
 */
using System.Collections.Generic;
using Com.Zalsafen.Common.UI;
using Com.Zalsafen.Game.Manager;
using Com.Zalsafen.Game.Tool;
using Logic = Com.Zalsafen.Game.Logic;

public class PetIconItem : YxWrapItemAttr
{
    public UISprite sprIcon;

    public bool bIsLast;

    public UISprite addPlus;

    public override void SetData(YxWrapItemData data, int realIdx, int nIndex = 0)
    {
        if (data == null)
        {
            return;
        }
        PetIconData slotData = data as PetIconData;
        // The trailing slot returns before slotData.data is read, so it needs no pet.
        if (slotData.bIsLast)
        {
            addPlus.gameObject.SetActive(true);
            sprIcon.gameObject.SetActive(false);
            return;
        }

        // Both objects are set on every call, so an item that last showed the plus shows an icon
        // again.
        sprIcon.gameObject.SetActive(true);
        addPlus.gameObject.SetActive(false);
        if (data is PetIconData)
        {
            var petData = slotData.data;
            sprIcon.spriteName = GameTool.GetPetIconSpriteName(petData);
        }

    }

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void OnClickAdd()
    {
        // There is room only while the limit is strictly greater. For example, a limit of 3 with 2
        // pets outside storage opens adoption, while a limit of 3 with 3 pets goes to the card
        // branch.
        if (UserMgr.i.MyUserData.maxAdoptNumber > UserMgr.i.MyUserData.CalcMyPetsNotInStorageCnt())
        {
            if (SelfInfoUI.i.HasModify())
            {
                TipMgr.i.Confirm(
                    LocalLang.HINT,
                    LocalLang.SAVE_INFO_CONFIRM,
                    LocalLang.OKBTN, SelfInfoUI.i.CallBackSave,
                    null,
                    LocalLang.CANCEL, SelfInfoUI.i.CallBackClose,
                    null,
                    TipLevel.TIP);
            }
            else
            {
                SelfInfoUI.i.CallBackClose(null);
                AdoptUI.OpenUI(true);
            }
        }
        else
        {
            List<BagItem> guideBg = BagMgr.i.GetItemsByTypeSub(UserMgr.i.strMyUserId, RealBagType.DISPOSABLE_ITEM, (int)DisposableItem.ADOPT_CARD);
            // The StdItem is needed only for its name in the prompt; if it is not found, the click
            // does nothing.
            StdItem std = ItemMgr.i.GetStdItem("60200001");
            if (std == null)
            {
                return;
            }
            if (guideBg != null && guideBg.Count > 0)
            {
                TipMgr.i.Confirm(string.Format(LocalLang.SURE_TO_USE_ITEM_NO_TARGET, std.name), LocalLang.CONFIRM, (object param) =>
                {
                    //领养卡最大限值
                    var card = BagMgr.i.GetDataByItemId("60200001");
                    // The limit is checked only after the player confirms. The card is looked up
                    // by item id at that moment rather than taken from guideBg, then used with the
                    // current pet AI's data, and its count is lowered locally.
                    if (UserMgr.i.MyUserData.maxAdoptNumberForever >= GlobalParameters.ADOPT_CARD_MAX)
                    {
                        TipMgr.i.Alert(LocalLang.ADOPT_CARD_GET_MAX);
                        return;
                    }
                    GameBridge.logicMgr.GetLogic<Logic.BagLogic>().UseDisposableBagItem(card, PetAICtrl.i.CurrPetAI.mPetData);
                    BagMgr.i.DecreaseItemNum(card);
                }, null);
            }
            else
            {
                // With no card owned, confirming goes to ShopMgr.OpenAdoptCard.
                TipMgr.i.Confirm(LocalLang.BUP_PET_NOT_SPACE, LocalLang.CONFIRM, ShopMgr.i.OpenAdoptCard, null);
            }
        }
    }


}

/// <summary>
/// Data for one slot; when bIsLast is set, the item shows the plus and ignores data.
/// </summary>
public class PetIconData : YxWrapItemData
{
    public PetData data;

    public bool bIsLast;

}
