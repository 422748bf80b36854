/*
 * Shows one country entry in a scrolling travel list. SetData keeps the entry's TravelCountryData,
 * and InitUI fills the labels, loads the map texture and asks TravelMgr whether the country is
 * open and, for entries with an unlock type, whether it is still locked. Those two flags decide
 * what OnClickItem does: it shows a notice for a closed or locked country, or else passes the map
 * id to TravelUI.SelectType. Select and UnSelect only swap the background sprite.
 */
using UnityEngine;
using Com.Zalsafen.Common.Const;
using Com.Zalsafen.Common.Tool;
using Com.Zalsafen.Common.UI;
using Com.Zalsafen.Game.Tool;

public class TravelCountryUIWrapItemAttr : YxWrapItemAttr
{
    public UILabel m_lblName;
    public UILabel m_lblEnName;
    public UILabel m_lblUnLock;
    public UILabel m_lblOpenSoon;
    public UITexture m_mapTexture;
    public UISprite m_Bg;
    public GameObject m_objUnlock;
    public GameObject m_objOpenSoon;
    
    [HideInInspector]
    public TravelCountryData m_Data;

    private bool bIsOpen = false;
    private bool bIsLock = false;

    public override void SetData(YxWrapItemData data, int realIdx, int nIndex = 0)
    {
        base.SetData(data, realIdx, nIndex);
        
        // Data of any other type leaves the item showing whatever it held before.
        if (data is TravelCountryData)
        {
            m_Data = data as TravelCountryData;
            
            InitUI();
        }
    }

    public override void FreshLanguage()
    {
        base.FreshLanguage();
        GameTool.SetUILabelFont(new UILabel[] {m_lblName, m_lblEnName, m_lblUnLock, m_lblOpenSoon});
    }

    private void InitUI()
    {
        if (m_Data == null)
        {
            return;
        }
        
        FreshLanguage();
        
        m_lblName.text = m_Data.strName;
        // The English-name label is filled from strSpriteName, the same value that names the
        // texture folder.
        m_lblEnName.text = m_Data.strSpriteName;
        m_lblOpenSoon.text = LocalLang.OPEN_SOON;
        m_lblUnLock.text = TravelMgr.i.GetTheCountryLockCondition(m_Data.nMapId);
        
        // For a sprite name S the path is Texture/TravelSceneTt/S/S.
        string strTextUrl = "Texture/TravelSceneTt/" + m_Data.strSpriteName + "/" + m_Data.strSpriteName;
        
        UnityTools.GetRes<Texture>(strTextUrl, m_Data.strSpriteName, UnityTools.TextureCallBack, m_mapTexture);

        if (!TravelMgr.i.IsTheCoutryOpen(m_Data.nMapId))
        {
            m_objUnlock.gameObject.SetActive(false);
            m_objOpenSoon.SetActive(true);
            bIsOpen = false;
        }
        else
        {
            m_objUnlock.gameObject.SetActive(false);
            m_objOpenSoon.SetActive(false);

            bIsOpen = true;
            bIsLock = false;
        }

        // Only open countries with a positive unlock type get a lock check; OnClickItem tests
        // bIsOpen first, so bIsLock matters only for open countries.
        if (m_Data.nUnlockType > 0 && bIsOpen)
        {
            m_objUnlock.gameObject.SetActive(true);
            m_objOpenSoon.SetActive(false);
            
            if (!TravelMgr.i.IsTheCountryLocked(m_Data.nMapId))
            {
                m_objUnlock.gameObject.SetActive(false);
                m_objOpenSoon.SetActive(false);

                bIsLock = false;
            }
            else
            {
                m_objUnlock.gameObject.SetActive(true);
                m_objOpenSoon.SetActive(false);

                bIsLock = true;
            }
        }
    }

    public void OnClickItem()
    {
        DebugTool.LogError("OnClick ===================== ",m_Data.strName);

        // Open is tested before lock, so a closed country shows the open-soon notice whatever its
        // lock state.
        if (!bIsOpen)
        {
            NoticeUI.INote(LocalLang.OPEN_SOON);
            return;
        }

        if (bIsLock)
        {
            NoticeUI.INote(TravelMgr.i.GetTheCountryLockCondition(m_Data.nMapId));
            return;
        }
        
        TravelUI.i.SelectType(m_Data.nMapId);
    }

    public void Select()
    {
        m_Bg.spriteName = "selGoalBg";
    }
    
    public void UnSelect()
    {
        m_Bg.spriteName = "goalBg";
    }
}
