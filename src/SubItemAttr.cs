/*
 * Drives one sub-tab button in the bag UI. SetData binds a BagUISubInfo and hides the button when
 * it is null. Otherwise it shows the selected or unselected background by comparing the info's
 * subIndex with BagUI.gNowSub. A click makes BagUI switch sub-tab, then broadcasts Select from the
 * parent to every component beneath it, so each sibling button highlights only if its subIndex
 * matches the clicked one. The click also plays a sound and advances the user guide when the
 * OpenBag guide is the current step.
 */
using UnityEngine;
using Com.Zalsafen.Game.Manager;

public class SubItemAttr : MonoBehaviour
{
    [SerializeField]
    UISprite sub_tag;

    [SerializeField]
    UISprite sprite_selectedbg;
    [SerializeField]
    UISprite sprite_unSelectedbg;
    [SerializeField]
    UISprite spriteUnTag;
    private BagUISubInfo mData;

    public void SetData(BagUISubInfo data)
    {

        mData = data;
        if (data == null)
        {
            gameObject.SetActive(false);
            return;
        }
        else
        {
            gameObject.SetActive(true);

        }
        sub_tag.spriteName = mData.spriteName;
        // gNowSub is static on BagUI, so a freshly bound button reflects whichever sub-tab was
        // last selected.
        if (BagUI.gNowSub == mData.subIndex)
        {
            Select(mData);
        }
        else
        {
            UnSelect(mData);
        }
    }

    void OnClick()
    {
        UIParent.GetUI<BagUI>().SelectSub(mData.typeIndex, mData.subIndex);
        transform.parent.BroadcastMessage("Select", mData, SendMessageOptions.DontRequireReceiver);

        AudioFactory.i.PlaySound("Audio/Sound/shop_bag_sub_chg", false);
        if (UserGuideMgr.i.IsGuideGoing && UserGuideMgr.i.guideRecord.nCurrentGuideID == (int)EGuideType.OpenBag)
        {
            UserGuideMgr.i.DoNextStep();
        }
    }
    public void Select(BagUISubInfo sub)
    {
        bool isSelect = sub.subIndex == mData.subIndex;
        if (isSelect)
        {
            sprite_selectedbg.gameObject.SetActive(true);
            sub_tag.gameObject.SetActive(true);
            sprite_unSelectedbg.gameObject.SetActive(false);
            spriteUnTag.gameObject.SetActive(false);
        }
        else
        {
            sprite_selectedbg.gameObject.SetActive(false);
            sub_tag.gameObject.SetActive(true);
            sprite_unSelectedbg.gameObject.SetActive(true);
            spriteUnTag.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Resets visuals only when the given info carries this button's own subIndex; any other
    /// subIndex leaves the button unchanged.
    /// </summary>
    public void UnSelect(BagUISubInfo sub)
    {
        if (sub.subIndex == mData.subIndex)
        {
            sprite_selectedbg.gameObject.SetActive(false);
            sub_tag.gameObject.SetActive(true);
            sprite_unSelectedbg.gameObject.SetActive(true);
            spriteUnTag.gameObject.SetActive(false);
        }

    }
}
