/*
 * Runs the travel handbook window as a single instance reached through i. InitUI fills the country
 * tabs from TravelMgr and selects type 1. SelectType then loads that type's souvenirs, packs them
 * two per row into TravelHandBookWrapItemData for the souvenir list, hides the description and
 * highlights the matching tab. Souvenir cells call FreshCombineAttr to show an item's name and
 * description, and they keep the current selection in currentSelAttr.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using Com.Zalsafen.Common.UI;
using Com.Zalsafen.Common.Tool;
using Com.Zalsafen.Common.Const;
using Com.Zalsafen.Game.Manager;
using Com.Zalsafen.Game.Tool;

public class TravelHandBookUI : YxBaseUI
{
	const int MAX_SHOP_ITEM_PER_ROW = 2;
	public UILabel m_lblTitle;

    public YxUIWrapContent m_CountryContent;
    public YxUIWrapContent m_SouvenirContent;

    public UILabel m_lblDes;

    /// <summary>
    /// Static, so the selected type outlives the window until OnClickClose resets it to 1.
    /// </summary>
    private static int nCurrentType = 1;

    [HideInInspector]
    public TravelHandBookTypeUIWrapAttr typeWrapAttr;

    [HideInInspector]
    public TravelHandBookitemAttr currentSelAttr;

    private static TravelHandBookUI _ins;
    public static TravelHandBookUI i
    {
        get { return _ins; }
    }

    public static void OpenUI()
    {
        UIParent.AddUIToLayer<TravelHandBookUI>(UILayerDef.MiddleLayer);
    }

    private void Awake()
    {
        _ins = this;
    }

	void Start ()
    {
		this.FreshLanguage ();

        FreshCombineAttr(null, null);

        InitUI();
	}

    /// <summary>
    /// update
    /// </summary>
    void Update()
    {

    }

    public override void FreshLanguage()
    {
        base.FreshLanguage();

        Com.Zalsafen.Game.Tool.GameTool.SetUILabelFont(new UILabel[] { m_lblTitle, m_lblDes });
    }

    public void InitUI()
	{
		m_lblTitle.text = LocalLang.HAND_BOOK;
        
        List<YxWrapItemData> currentData = TravelMgr.i.GetCountryWrapDataLt();
        m_CountryContent.ItemList = currentData;

        SelectType(1);
	}

    public void SelectType(int nType)
    {
        TravelHandBookUI.nCurrentType = nType;
        
        List<TravelGoodsItem> arrData = TravelMgr.i.GetTravelHandBookItemDataLtByType(nType);

        // Rows are rounded up: 5 items give 5 / 2 = 2 rows plus one for the remainder, laid out as
        // [0,1], [2,3], [4].
        int childNum = arrData.Count / MAX_SHOP_ITEM_PER_ROW;

        if (arrData.Count % MAX_SHOP_ITEM_PER_ROW != 0)
            ++childNum;

        List<YxWrapItemData> warpDataList = new List<YxWrapItemData>();
        for (int i = 0; i < childNum; ++i)
        {
            List<TravelGoodsItem> ls = new List<TravelGoodsItem>();
            for (int index = 0; index < MAX_SHOP_ITEM_PER_ROW; ++index)
            {
                int dataIdx = i * MAX_SHOP_ITEM_PER_ROW + index;

                // The last row may be short; its missing slots are left out here and hidden by the
                // row item.
                if (dataIdx >= arrData.Count)
                    continue;



                // Null entries are dropped, which can leave a row with fewer items than slots.
                if (arrData[dataIdx] != null)
                {
                    ls.Add(arrData[dataIdx]);
                }
            }

            warpDataList.Add(new TravelHandBookWrapItemData(ls));
        }
        m_SouvenirContent.ItemList = warpDataList;

        this.m_SouvenirContent.ScrollView.horizontalScrollBar.alpha = 1;

        FreshCombineAttr(null, null);

        // Tabs are matched to the type by their country's map id.
        for (int i = 0; i < this.m_CountryContent.transform.childCount; i++)
        {
            GameObject itemObj = this.m_CountryContent.transform.GetChild(i).gameObject;
            TravelHandBookTypeUIWrapAttr item = itemObj.GetComponent<TravelHandBookTypeUIWrapAttr>();
            // The loop stops at the first child without the tab component or data, and later tabs
            // keep their previous highlight.
            if (null == item || item.m_data == null)
            {
                return;
            }

            if (TravelHandBookUI.nCurrentType == item.m_data.nMapId)
            {
                item.Select();
            }
            else
            {
                item.UnSelect();
            }
        }
    }

    public void FreshCombineAttr(TravelCombineItemData data, StdItem item)
    {
        // With an item the label shows name:description; with null it is hidden, which is how
        // Start and SelectType clear it.
        if (item != null)
        {
            this.m_lblDes.gameObject.SetActive(true);

            string strDes = CommonUtils.BuildString(item.name, ":", item.des);
            this.m_lblDes.text = strDes;
        }
        else
        {
            this.m_lblDes.gameObject.SetActive(false);   
        }
        
    }

    public void OnClickClose()
    {
        nCurrentType = 1;
        AudioFactory.i.PlaySound("Audio/Sound/btn_xx", false);
        UIParent.RemoveUI(this);
    }
}
