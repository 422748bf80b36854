/*
 * Drives one list row for combining an item from bag materials. SetData stores the row's data, and
 * InitUI shows each required item's icon with an owned/needed count from BagMgr, unmasking the
 * items the bag holds enough of. Combining is enabled only when every requirement is met.
 * OnClickItem asks for confirmation and then sends a combine request listing the bag keys of the
 * materials. On a successful reply, CombineCallBack deducts the materials locally, along with gold
 * or bone balances for those currency kinds. It then announces the result, refreshes TravelUI if
 * it is open and advances an exchange achievement.
 */
using UnityEngine;
using Com.Zalsafen.Common.Tool;
using Com.Zalsafen.Common.UI;
using Com.Zalsafen.Game.Manager;
using Com.Zalsafen.Game.Tool;

public class TravelCombineUIWrapItemAttr : YxWrapItemAttr
{
    /// <summary>
    /// Background sprite names for a material slot: this one when the bag holds too few, the next
    /// one when it holds enough.
    /// </summary>
    private const string STR_NORMAL_ICON_BG = "iconBox03";
    private const string STR_GET_ICON_BG = "mainIconBg";

    // item道具
    public GameObject[] m_arrItem;
    public UITexture[] m_arrItemTt;
    public UILabel[] m_arrItemNumLbl;
    public UISprite[] m_arrMaskSp;
    public UISprite[] m_arrSouvenirItemBg;

    //目标道具
    public UITexture m_finalPropTt;
    public UISprite m_rotateSrpite;
    public UISprite m_MaskSp;
    public UISprite m_finalBg;

    private bool bIsCanCombine = false;

    private TravelCombineItemData m_Data;

    public UIGrid grid;

    void Start()
    {
        FreshLanguage();
    }
    public override void SetData(YxWrapItemData data, int realIdx, int nIndex = 0)
    {
        base.SetData(data, realIdx, nIndex);
        // Data of another type keeps the previously stored row data.
        if (data is TravelCombineItemData)
        {
            m_Data = data as TravelCombineItemData;
        }
        InitUI();
    }

    public override void FreshLanguage()
    {
        base.FreshLanguage();
        GameTool.SetUILabelFont(m_arrItemNumLbl);
    }
    public void InitUI()
    {
        if (null == m_Data) return;
        // Counts the slots whose owned amount reaches the needed amount.
        int nNum = 0;

        for (int i = 0; i < m_arrItem.Length; i ++ )
        {
            // The label, texture, mask and background arrays are indexed with the same i, so each
            // must be at least as long as m_arrItem.
            if (i >= m_Data.itemLt.Count)
            {
                m_arrItem[i].SetActive(false);
            }
            else
            {
                m_arrItem[i].SetActive(true);
                TravelCombineItemStd itemStd = m_Data.itemLt[i];

                // 道具自身图标
                int itemCount = BagMgr.i.GetItemNumByItemId(itemStd.strItemId);
                // Example: owning 3 of 5 shows "3/5", keeps the mask on and uses the normal
                // background.
                m_arrItemNumLbl[i].text = CommonUtils.BuildString(itemCount, "/", itemStd.nNeedCount);

                UnityTools.GetRes<Texture>(GameTool.GetIcon(itemStd.strItemId), itemStd.strItemId, UnityTools.TextureCallBack, m_arrItemTt[i]);

                if(itemCount >= itemStd.nNeedCount) {
                    nNum ++;
                    m_arrMaskSp[i].gameObject.SetActive(false);
                    m_arrSouvenirItemBg[i].spriteName = STR_GET_ICON_BG;
                } else {
                    m_arrMaskSp[i].gameObject.SetActive(true);
                    m_arrSouvenirItemBg[i].spriteName = STR_NORMAL_ICON_BG;
                }

            }
        }

        // 加载目标道具图标
        UnityTools.GetRes<Texture>(GameTool.GetIcon(m_Data.strFinalPropId), m_Data.strFinalPropId, UnityTools.TextureCallBack, m_finalPropTt);

        // With an empty itemLt, 0 >= 0 makes the row combinable.
        if (nNum >= m_Data.itemLt.Count) {
            m_rotateSrpite.gameObject.SetActive(true);
            m_finalBg.gameObject.SetActive(false);
            m_MaskSp.gameObject.SetActive(false);
            bIsCanCombine = true;
        } else {
            m_rotateSrpite.gameObject.SetActive(false);
            m_finalBg.gameObject.SetActive(true);
            m_MaskSp.gameObject.SetActive(true);
            bIsCanCombine = false;
        }

        grid.Reposition();
    }

    public void OnClickItem()
    {
        DebugTool.LogError("if to combine ================= ");
        if (bIsCanCombine)
        {
            StdItem stdItem = ItemMgr.i.GetStdItem(m_Data.strFinalPropId);
            if (null == stdItem)
            {
                return;
            }
            TipMgr.i.ConfirmWithNoTitle(string.Format(LocalLang.IF_COMBINE, stdItem.name), (object param) =>
            {
                // Joins the bag keys with commas in itemLt order and skips items not in the bag;
                // keys 11 and 12 give "11,12".
                string strBagItem = string.Empty;
                for (int i = 0; i < m_Data.itemLt.Count; i ++ )
                {
                    BagItem bagItem = BagMgr.i.GetDataByItemId(m_Data.itemLt[i].strItemId);
                    if(null == bagItem) continue;

                    if(CommonUtils.IsEmpty(strBagItem)) {
                        strBagItem = CommonUtils.BuildString(strBagItem, bagItem.key);
                    } else {
                        strBagItem = CommonUtils.BuildString(strBagItem, ",", bagItem.key);
                    }
                }

                TravelDto dto = GameBridge.dtoMgr.GetDto<TravelDto>();
                dto.nId = m_Data.nId;
                // Uses the row's own map id for the request.
                dto.nMapId = m_Data.nMapId;
                dto.strBagItem = strBagItem;
                dto.uiCallback = CombineCallBack;
                GameBridge.logicMgr.GetLogic<TravelLogic>().SendCombineItem(dto);
            }, null);
        }
    }

    private void CombineCallBack(BaseDto dto) 
    {
        if (null == m_Data || null == dto) return;
        if (dto.IsFail) return;

        for (int i = 0; i < m_Data.itemLt.Count; i ++ )
        {
            if (null == m_Data.itemLt[i]) continue;

            StdItem stdItem = ItemMgr.i.GetStdItem(m_Data.itemLt[i].strItemId);
            BagItem bagItem = BagMgr.i.GetDataByItemId(m_Data.itemLt[i].strItemId);
            // Reduces each material's bag count by its needed amount on the client side.
            BagMgr.i.DecreaseItemNum(bagItem, m_Data.itemLt[i].nNeedCount);

            if (stdItem != null)
            {
                // Gold-type items of these two sub-types also reduce the user's gold balance or
                // pay through PayBone.
                if (bagItem.Type == (ushort)E_CURRENCY_TYPE.GOLD && bagItem.Sub == (ushort)E_GOLD_TYPE.GOLD_E_GOLD)
                {
                    // 减金币
                    UserMgr.i.MyUserData.moneyData.Gold -= m_Data.itemLt[i].nNeedCount;
                }

                if (bagItem.Type == (ushort)E_CURRENCY_TYPE.GOLD && bagItem.Sub == (ushort)E_GOLD_TYPE.GOLD_E_SOUVENIRS)
                {
                    // 减饭票
                    UserMgr.i.PayBone(m_Data.itemLt[i].nNeedCount);
                }
            }
        }

        StdItem finalItemStd = ItemMgr.i.GetStdItem(m_Data.strFinalPropId);
        if (finalItemStd != null)
        {
            NoticeUI.INote(CommonUtils.BuildString(LocalLang.MiniGames.FANFANLE_TIPS_SUCC, finalItemStd.name, "x", m_Data.nNum));
        }

        AudioFactory.i.PlaySound("Audio/Sound/pay", false);

        if (null != TravelUI.i)
        {
            TravelUI.i.FreshUI();
        }

        // Counts one exchange toward the achievement on every successful combine.
        AchievementMgr.i.UpdateAchievementProgress(ETaskActionType.E_EXCHANGE_WITH_SOUVENIR, 1, true);
    }
}
