/*
 * Drives one country tab in the handbook's tab strip. SetData shows a TravelCountryData name in
 * the unselected colour, and a click hands the country's map id to TravelHandBookUI.SelectType,
 * which then calls Select or UnSelect on the tabs so the chosen one is enlarged and recoloured.
 */
using UnityEngine;
using Com.Zalsafen.Common.UI;
using Com.Zalsafen.Common.Const;

public class TravelHandBookTypeUIInfoItemType : YxWrapItemData
{
    public int typeIndex;
    public string des;
    public string spriteName;
}

public class TravelHandBookTypeUIWrapAttr : YxWrapItemAttr
{
    public UILabel lbl_name;
    public UISprite m_Bg;

    [HideInInspector]
    public TravelCountryData m_data;

    private void Start()
    {

    }

    private void Update()
    {

    }

    public override void SetData(YxWrapItemData data, int realIdx, int nIndex = 0)
    {
        // Other data types return before any label is touched.
        if (data is TravelCountryData)
        {
            m_data = data as TravelCountryData;
        }
        else
        {
            return;
        }

        lbl_name.text = m_data.strName;

        lbl_name.color = new Color(109f / 255f, 54f / 255f, 15f / 255f);
    }

    public override void FreshLanguage()
    {
        base.FreshLanguage();

        Com.Zalsafen.Game.Tool.GameTool.SetUILabelFont(new UILabel[] { this.lbl_name });
    }

    public void OnClickBtn()
    {
        TravelHandBookUI.i.SelectType(m_data.nMapId);
    }

    public void Select()
    {
        // Select and UnSelect set scale and colour as a pair, and UnSelect's colour matches the
        // one SetData applies.
        transform.localScale = Vector3.one * 1.2f;
        lbl_name.color = new Color(218f / 255f, 122f / 255f, 55f / 255f);
    }

    public void UnSelect()
    {
        transform.localScale = Vector3.one;
        lbl_name.color = new Color(109f / 255f, 54f / 255f, 15f / 255f);
    }
}
