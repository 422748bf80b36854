/*
 * Feeds one row of the handbook souvenir list. TravelHandBookWrapItemData holds a row's
 * TravelGoodsItem entries, and the row attribute passes each one in order to its
 * TravelHandBookitemAttr slots, giving null to leftover slots so they hide.
 */
using UnityEngine;
using Com.Zalsafen.Common.UI;
using Com.Zalsafen.Common.Const;
using System.Collections.Generic;

public class TravelHandBookWrapItemData : YxWrapItemData
{
    public List<TravelGoodsItem> mBagItems;

    public TravelHandBookWrapItemData(List<TravelGoodsItem> ls)
    {
        // Copies the entries, so later changes to the caller's list do not reach the row.
        mBagItems = new List<TravelGoodsItem>();
        mBagItems.AddRange(ls);
    }
}

public class TravelHandBookUIWrapItemAttr : YxWrapItemAttr
{
	private TravelHandBookWrapItemData m_data;

    public TravelHandBookitemAttr[] handBookItems;

	void Start()
	{
	}

	void Update()
	{
	}

    public override void SetData(YxWrapItemData data, int realIdx, int nIndex = 0)
    {
        if (data is TravelHandBookWrapItemData)
        {
            m_data = data as TravelHandBookWrapItemData;
        }

        InitUI();
    }

    public override void FreshLanguage()
    {
        base.FreshLanguage();

    }

	public void OnClickBtn()
	{

	}

	public void InitUI()
	{
	    int nIndex = 0;
	    for (; nIndex < m_data.mBagItems.Count; nIndex++)
	    {
	        // Items beyond the slot count are skipped.
	        if (nIndex >= handBookItems.Length)
	            continue;

	        handBookItems[nIndex].SetData(m_data.mBagItems[nIndex]);
	    }

	    // With one item and two slots, the first slot gets the item and the second gets null.
	    if (nIndex < handBookItems.Length)
	    {
	        for (; nIndex < handBookItems.Length; nIndex++)
	        {
	            handBookItems[nIndex].SetData(null);
	        }
	    }
	}
}
