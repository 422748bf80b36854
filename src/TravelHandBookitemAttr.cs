/*
 * Shows one souvenir cell in the handbook. SetData stores a TravelGoodsItem, redraws the cell and
 * clears its highlight. The drawing shows the owned count from BagMgr, or a mask when none is
 * owned, and loads the icon from the item's standard definition. A click sends the item to
 * TravelHandBookUI.FreshCombineAttr, with combine data when TravelMgr has an entry for its id, and
 * makes this cell the window's current selection.
 */
using UnityEngine;
using Com.Zalsafen.Common.Tool;
using Com.Zalsafen.Game.Manager;
using Com.Zalsafen.Game.Tool;
using Com.Zalsafen.Common.UI;
using Com.Zalsafen.Common.Const;

public class TravelHandBookitemAttr : YxBaseUI
{
    const string STR_NORMAL_ICON_BG = "iconBox02";
    const string STR_GET_ICON_BG = "iconBox04";

    public UILabel m_lblNum;
    public UISprite m_spMask;
    public UITexture m_Icon;
    public UISprite m_Bg;
    public UISprite m_normBg;
    public UISprite m_selSp;

    private TravelGoodsItem m_data;

    private void Start()
    {

    }

    private void Update()
    {

    }

    public void SetData(TravelGoodsItem data)
    {
        m_data = data;
        InitUI();
        UnSelect();
    }

    public void OnClickItem()
    {
        StdItem item = ItemMgr.i.GetStdItem(m_data.strId);
        // ContainsKey guards the dictionary index, which would throw for a missing id.
        if (TravelMgr.i.m_combineItemDataDict.ContainsKey(m_data.strId))
        {
            TravelHandBookUI.i.FreshCombineAttr(TravelMgr.i.m_combineItemDataDict[m_data.strId], m_data.item);

        }
        else
        {
            TravelHandBookUI.i.FreshCombineAttr(null, m_data.item);
        }

        this.Select();
    }

	/// <summary>
	/// 初始化ui
	/// </summary>
	private void InitUI()
	{
        // A null item hides the whole cell; TravelHandBookUIWrapItemAttr relies on this for empty
        // slots.
        if (m_data == null)
        {
            gameObject.SetActive(false);
            return;
        }

        gameObject.SetActive(true);

        int nNum = BagMgr.i.GetItemNumByItemId(m_data.strId);

        // Owned items show the count and the highlighted background; unowned ones show the mask
        // and the normal background.
        if (nNum > 0)
        {
            this.m_spMask.gameObject.SetActive(false);
            this.m_lblNum.gameObject.SetActive(true);
            m_lblNum.text = nNum.ToString();

            this.m_normBg.gameObject.SetActive(false);
            this.m_Bg.gameObject.SetActive(true);
        }
        else
        {
            this.m_spMask.gameObject.SetActive(true);
            this.m_lblNum.gameObject.SetActive(false);

            this.m_normBg.gameObject.SetActive(true);
            this.m_Bg.gameObject.SetActive(false);
        }

        StdItem item = ItemMgr.i.GetStdItem(m_data.strId);
        // Without a standard item the icon is left as it was.
        if (item == null)
            return;

        UnityTools.GetRes<Texture>(GameTool.GetIcon(item.iconId), item.iconId, UnityTools.TextureCallBack, m_Icon);
    }

    public void Select()
    {
        // The previous selection loses its marker before this cell takes its place in
        // currentSelAttr.
        if (null != TravelHandBookUI.i.currentSelAttr)
        {
            TravelHandBookUI.i.currentSelAttr.UnSelect();
            TravelHandBookUI.i.currentSelAttr = this;
            m_selSp.gameObject.SetActive(true);
        }
        else
        {
            TravelHandBookUI.i.currentSelAttr = this;
            m_selSp.gameObject.SetActive(true);
        }
    }

    public void UnSelect()
    {
        m_selSp.gameObject.SetActive(false);
    }
}
