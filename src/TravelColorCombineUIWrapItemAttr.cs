/*
 * Drives one list row for combining an item from collected colours. SetData stores the row's data,
 * and InitUI maps each required colour type to its slot sprite and lights the colours whose count
 * in TravelMgr.i.m_colorSignDict is at least 1. The row becomes combinable only when every mapped
 * colour is collected. GetColor runs as a colour is gained: it recolours that slot, re-checks the
 * row and, when the row is complete, sends a combine request by itself after one second.
 * OnClickItem sends the same request behind a confirmation dialog. CombineCallBack announces
 * success and marks the row as got.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Com.Zalsafen.Common.Tool;
using Com.Zalsafen.Common.Const;
using Com.Zalsafen.Game.Manager;
using Com.Zalsafen.Game.Tool;
using Com.Zalsafen.Common.UI;

public class TravelColorCombineUIWrapItemAttr : YxWrapItemAttr {

    public UISprite[] m_arrColorSp;
    public UISprite m_rotateSp;
    public UISprite m_iconBg;
    public UISprite m_maskSp;
    public UITexture m_icon;
    public UIGrid grid;

    private bool bIsCanCombine = false;
    /// <summary>
    /// Set only by a successful combine reply; from then on CanBeCombine is false for this data.
    /// </summary>
    private bool bIsGot = false;
    /// <summary>
    /// True from the start of the delayed send until any reply arrives.
    /// </summary>
    private bool bIsWaitCombine = false;
    private TravelCombineItemData m_Data;

    /// <summary>
    /// Maps a colour type to its slot sprite. InitUI rebuilds it, and it holds only the types of
    /// visible slots.
    /// </summary>
    Dictionary<int, UISprite> colorTransDict = new Dictionary<int, UISprite>();

    public bool CanBeCombine {
        get { return bIsCanCombine && !bIsGot; }
    }

    public override void SetData(YxWrapItemData data, int realIdx, int nIndex = 0)
    {
        base.SetData(data, realIdx, nIndex);
        if (data is TravelCombineItemData )
        {
            // Compares references: binding the same data object again keeps the got and waiting
            // state, while a different object resets both.
            if (m_Data != data)
            {
                bIsGot = false;
                bIsWaitCombine = false;
            }
            m_Data = data as TravelCombineItemData;
        }

        // Runs even when data is of another type, and then redraws with the previously stored
        // data, if there is any.
        InitUI();
    }

    public void OnClickItem()
    {
        if (CanBeCombine)
        {
            StdItem stdItem = ItemMgr.i.GetStdItem(m_Data.strFinalPropId);
            if (null == stdItem)
            {
                return;
            }
            TipMgr.i.ConfirmWithNoTitle(string.Format(LocalLang.IF_COMBINE, stdItem.name), (object param) =>
            {
                TravelDto dto = GameBridge.dtoMgr.GetDto<TravelDto>();
                dto.nId = m_Data.nId;
                dto.nMapId = TravelMgr.i.m_nCurrentMapId;
                dto.uiCallback = CombineCallBack;
                GameBridge.logicMgr.GetLogic<TravelLogic>().SendCombineItem(dto);
            }, null);
        }
    }

    private void CombineCallBack(BaseDto dto)
    {
        // Cleared before the checks, so a null or failed reply lets the next GetColor call try
        // again.
        bIsWaitCombine = false;
        if (null == m_Data || null == dto) return;
        if (dto.IsFail) return;

        StdItem stdItem = ItemMgr.i.GetStdItem(m_Data.strFinalPropId);
        if (stdItem != null)
        {
            TravelNoticeUI.Note(CommonUtils.BuildString(LocalLang.MiniGames.FANFANLE_TIPS_SUCC, stdItem.name, "x", m_Data.nNum), GameTool.GetIcon(m_Data.strFinalPropId));
        }
        TravelMainUI.i.FreshColorUI();

        AudioFactory.i.PlaySound("Audio/Sound/pay", false);

        bIsGot = true;
    }

    public void SetShowColor(bool bIsShow = false)
    {
        grid.gameObject.SetActive(bIsShow);
    }

    /// <summary>
    /// 获取颜色
    /// </summary>
    public void GetColor(int type)
    {
        // A type this row doesn't use changes nothing here, but the check below can still start a
        // send if the row is already complete.
        if (colorTransDict.ContainsKey(type))
        {
            colorTransDict[type].spriteName = GetColorSpName(type, false);

            Dictionary<int, int> dict = TravelMgr.i.m_colorSignDict;

            int num = 0;
            // Counts this row's colour types with a count of at least 1. Example: the row needs 1,
            // 2 and 3, and the dictionary holds {1:1, 2:2, 3:0}, so num is 2 and combining stays
            // off.
            foreach (int key in colorTransDict.Keys)
            {
                if(dict.ContainsKey(key) && dict[key] >= 1) {
                    num ++;
                }
            }

            if(num >= colorTransDict.Count) {
                bIsCanCombine = true;
                m_iconBg.gameObject.SetActive(false);
                m_rotateSp.gameObject.SetActive(true);
                m_maskSp.gameObject.SetActive(false);
            } else {
                m_iconBg.gameObject.SetActive(true);
                m_rotateSp.gameObject.SetActive(false);
                m_maskSp.gameObject.SetActive(true);
                bIsCanCombine = false;
            }
        }

        if (CanBeCombine && !bIsWaitCombine)
        {
            // Only one delayed send runs until the reply arrives, because bIsGot is set only then.
            bIsWaitCombine = true;
            StartCoroutine(WaitForCombineMsg());
        }
    }

    IEnumerator WaitForCombineMsg()
    {
        // After one second, sends the same request as the click path but without a confirmation
        // dialog.
        yield return new WaitForSeconds(1f);
        TravelDto dto = GameBridge.dtoMgr.GetDto<TravelDto>();
        dto.nId = m_Data.nId;
        dto.nMapId = TravelMgr.i.m_nCurrentMapId;
        dto.uiCallback = CombineCallBack;
        GameBridge.logicMgr.GetLogic<TravelLogic>().SendCombineItem(dto);
    }

    void InitUI()
    {
        if (null == m_Data) return;

        colorTransDict.Clear();

        // Sprites beyond the required count are hidden. For example, with four sprites and two
        // requirements, slots 2 and 3 are hidden.
        for (int i = 0; i < m_arrColorSp.Length; i++)
        {
            if (i >= m_Data.itemLt.Count)
            {
                m_arrColorSp[i].gameObject.SetActive(false);
            }
            else
            {
                m_arrColorSp[i].gameObject.SetActive(true);
                TravelCombineItemStd itemStd = m_Data.itemLt[i];
                // The item id is parsed as the colour type; GetColorSpName also turns it into a
                // sprite name.
                int type = CommonUtils.ParseInt(itemStd.strItemId);
                if (TravelMgr.i.m_colorSignDict.ContainsKey(type))
                {
                    if (TravelMgr.i.m_colorSignDict[type] >= 1)
                    {
                        m_arrColorSp[i].spriteName = GetColorSpName(type, false);
                    }
                    else
                    {
                        m_arrColorSp[i].spriteName = GetColorSpName(type, true);
                    }
                }
                else
                {
                    m_arrColorSp[i].spriteName = GetColorSpName(type, true);
                }

                // If a type appears twice, the later slot replaces the earlier one here, so
                // GetColor recolours only that later slot, and the count below sees the type once.
                colorTransDict[type] = m_arrColorSp[i];
            }
        }

        StdItem finalItemStd = ItemMgr.i.GetStdItem(m_Data.strFinalPropId);
        if (finalItemStd != null)
        {
            UnityTools.GetRes<Texture>(GameTool.GetIcon(finalItemStd.iconId), finalItemStd.iconId, UnityTools.TextureCallBack, m_icon);
        }

        m_rotateSp.gameObject.SetActive(false);
        m_iconBg.gameObject.SetActive(true);
        grid.Reposition();

        Dictionary<int, int> dict = TravelMgr.i.m_colorSignDict;

        int num = 0;
        foreach (int key in colorTransDict.Keys)
        {
            if (dict.ContainsKey(key) && dict[key] >= 1)
            {
                num++;
            }
        }

        // When itemLt is empty, the map is empty and 0 >= 0, so the row counts as combinable.
        if (num >= colorTransDict.Count)
        {
            bIsCanCombine = true;
            m_iconBg.gameObject.SetActive(false);
            m_rotateSp.gameObject.SetActive(true);
            m_maskSp.gameObject.SetActive(false);
        }
        else
        {
            m_iconBg.gameObject.SetActive(true);
            m_rotateSp.gameObject.SetActive(false);
            m_maskSp.gameObject.SetActive(true);
            bIsCanCombine = false;
        }

    }

    /// <summary>
    /// Uses the enum member name for a collected colour and adds "_01" for the uncollected look. A
    /// value with no defined member prints as its digits, such as "7_01".
    /// </summary>
    string GetColorSpName(int type, bool bIsDefault = false)
    {
        if (bIsDefault)
        {
            return CommonUtils.BuildString(((E_MAP_CHECK_COLOR_TYPE)type).ToString(), "_01");
        }
        else
        {
            return ((E_MAP_CHECK_COLOR_TYPE)type).ToString();
        }
    }
}
