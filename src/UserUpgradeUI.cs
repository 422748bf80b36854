/*
 * Shows one pop-up for level-up and prize notices, queuing requests in a static queue so they
 * appear one after another. OpenUIStdItem ignores calls made during the guide or before entering
 * the game, enqueues each request, and creates the UI only when no instance exists. The head of
 * the queue is what is on screen: Start applies fonts and draws it, and each confirm calls
 * CloseUI, which dequeues that entry and then redraws with the next one or removes the UI.
 * OnDestroy clears the queue and the instance reference, so the next request creates a fresh UI.
 */
using UnityEngine;
using System.Collections;
               
using Com.Zalsafen.Common.Tool;
using Com.Zalsafen.Game.Manager;
using Com.Zalsafen.Game.Tool;
using System.Collections.Generic;

///玩家升级UI

public class UserUpgradeUI:YxBaseUI
{
    #region 变量

    public UILabel normal_Title;
    public UILabel normal_CongratulateContent;

    public UILabel prize_Title;
    public UILabel prize_CongratulateContent;

    public UIButton normal_confirmBtn;
    public UIButton normal_shareBtn;

    public UIButton prize_confirmBtn;
    public UIButton prize_shareBtn;

    public UITexture prizeIcon; //exp or item

    public GameObject normalPanel;
    public GameObject prizePanel;

    /// <summary>
    /// Only written by CloseUI, which resets it to E_NONE when the queue is already empty; the
    /// panel choice reads m_updItem.eType instead.
    /// </summary>
    private static  E_UPGRADE_UI_TYPE eType = E_UPGRADE_UI_TYPE.E_NONE;

    /// <summary>
    /// The entry currently drawn; InitUI dereferences it at once, so it must be set before InitUI
    /// runs.
    /// </summary>
    private static UpgradeItem m_updItem; //中奖物品

    /// <summary>
    /// Static, so pending entries outlive one UI instance until OnDestroy clears them; the head is
    /// the entry on screen.
    /// </summary>
    private static Queue<UpgradeItem> upgradeItemQueue = new Queue<UpgradeItem>();

    private static UserUpgradeUI ins;
    /// <summary>
    /// Null while no instance exists; OpenUIStdItem uses this to decide whether to create the UI or
    /// only append.
    /// </summary>
    public static UserUpgradeUI i
    {
        get
        {
            return ins;
        }
    }
    #endregion

    /// <summary>
    /// Forwards the item's std data, so item must not be null.
    /// </summary>
    public static void OpenUI(E_UPGRADE_UI_TYPE eUType,BaseItem item, string strTxt = "", int num = 0)
    {
        OpenUIStdItem(eUType, item.std, strTxt, num);
    }

    public static void OpenUIStdItem(E_UPGRADE_UI_TYPE eUType ,StdItem item, string strTxt = "", int num = 0)
    {
        // Requests that arrive during the guide or before entering the game are dropped rather
        // than queued, so they are never shown later.
        if (UserGuideMgr.i.IsGuideGoing)
        {
            return;
        }
        if (!GameBridge.yxClient.IsEnterGame)
        {
            return;
        }

        // No instance yet: the new entry becomes the displayed one before the UI is created,
        // because Start draws m_updItem.
        if (null == ins)
        {
            UpgradeItem temp = new UpgradeItem();
            temp.eType = eUType;
            temp.item = item;
            temp.num = num;
            temp.strTxt = strTxt;

            if (upgradeItemQueue.Contains(temp))
            {
                return;
            }
           
            upgradeItemQueue.Enqueue(temp);
            m_updItem = temp;
            UIParent.AddUIToLayer<UserUpgradeUI>(UILayerDef.TopLayer);
        }
        else
        {
            // An instance is already showing, so the entry is only appended and appears after the
            // entries ahead of it are confirmed.
            UpgradeItem temp = new UpgradeItem();
            temp.eType = eUType;
            temp.item = item;
            temp.num = num;
            temp.strTxt = strTxt;
            if (upgradeItemQueue.Contains(temp))
            {
                return;
            }
            upgradeItemQueue.Enqueue(temp);
        }
    }
   
    public override void FreshLanguage()
    {
        GameTool.SetBtnFont(normal_confirmBtn.gameObject, normal_confirmBtn.gameObject);
        GameTool.SetBtnFont(normal_shareBtn.gameObject, normal_shareBtn.gameObject);
        GameTool.SetBtnFont(prize_confirmBtn.gameObject, prize_confirmBtn.gameObject);
        GameTool.SetBtnFont(prize_shareBtn.gameObject, prize_shareBtn.gameObject);
        GameTool.SetUILabelFont(normal_CongratulateContent);
        GameTool.SetUILabelFont(normal_Title);
        GameTool.SetUILabelFont(prize_CongratulateContent);
        GameTool.SetUILabelFont(prize_Title);
    }
    /// <summary>
    /// 关闭自己
    /// </summary>
    public void CloseUI()
    {
        // Example: with queue [A, B] and A shown, A is dequeued, B becomes m_updItem and the same
        // instance redraws. With only [A], the queue empties and the UI is removed.
        if (upgradeItemQueue.Count > 0)
        {
            upgradeItemQueue.Dequeue();

            if (upgradeItemQueue.Count > 0)
            {
                UpgradeItem temp = upgradeItemQueue.Peek();
                if (null != temp)
                {
                    m_updItem = temp;
                }
                InitUI();
            }
            else
            {
                m_updItem = null;
                UIParent.RemoveUI<UserUpgradeUI>();
            }
        }
        else
        {
            // The queue is already empty, so state is cleared and the UI is removed anyway.
            m_updItem = null;
            eType = E_UPGRADE_UI_TYPE.E_NONE;
            UIParent.RemoveUI<UserUpgradeUI>();
        }
    }
    #region 确认按钮点击
    public void OnConfirmBtnClick()
    {
        CloseUI();
    }
    #endregion

    #region Share按钮点击
    public void OnShareBtnClick()
    {
        switch (m_updItem.eType)
        {
            case E_UPGRADE_UI_TYPE.E_UPGRADE_NO_PRIZE:
                break;
            case E_UPGRADE_UI_TYPE.E_UPGRADE_WITH_PRIZE:
                break;
            case E_UPGRADE_UI_TYPE.E_GOT_PRIZE:
                break;

            case E_UPGRADE_UI_TYPE.E_NONE:
                break;
        }
    }
    #endregion

    #region Unity内置函数
    void Awake()
    {
        ins = this;
        // Plays once per created instance, not once per queued entry, since later entries reuse
        // this instance.
        AudioFactory.i.PlaySound("Audio/Sound/up_level");
    }
    
    void Start()
    {
        FreshLanguage();
        // Fonts first, then the head entry that OpenUIStdItem stored in m_updItem is drawn.
        InitUI();
    }
    
    void OnDestroy()
    {
        m_updItem = null;
        // Clears the static queue, so entries left unconfirmed are discarded rather than shown by
        // the next instance.
        upgradeItemQueue.Clear();
        ins = null;
    }
    #endregion

    #region 私有方法
    private void InitUI()
    {
        // Level-ups without a prize use the normal panel; both prize types share the prize panel
        // but fill it differently; E_NONE hides both.
        switch (m_updItem.eType)
        {
            case E_UPGRADE_UI_TYPE.E_UPGRADE_NO_PRIZE:
                normalPanel.SetActive(true);
                prizePanel.SetActive(false);
                InitNormalUI();
                break;
            case E_UPGRADE_UI_TYPE.E_UPGRADE_WITH_PRIZE:
                normalPanel.SetActive(false);
                prizePanel.SetActive(true);
                InitUpdPrizeUI();
                break;
            case E_UPGRADE_UI_TYPE.E_GOT_PRIZE:
                normalPanel.SetActive(false);
                prizePanel.SetActive(true);
                InitGotPrizeUI();
                break;
            case E_UPGRADE_UI_TYPE.E_NONE:
                normalPanel.SetActive(false);
                prizePanel.SetActive(false);
                break;
        };
    }

    void InitNormalUI()
    {
        //title
        normal_Title.text = LocalLang.UPGRADE;
		//content
		normal_CongratulateContent.text = m_updItem.strTxt;
		//btn'text
		GameTool.SetBtnText(normal_confirmBtn.gameObject, LocalLang.CONFIRM);
		GameTool.SetBtnText(normal_shareBtn.gameObject, LocalLang.SHARE);
    }

    void InitGotPrizeUI()
    {
        //content
        if (CommonUtils.IsEmpty(m_updItem.strTxt))
        {

            // With no custom text, the message is built from the tips text, the item's name, "x"
            // and num (for example 5).
            prize_CongratulateContent.text = CommonUtils.BuildString(LocalLang.MiniGames.FANFANLE_TIPS_SUCC, m_updItem.item.std.name, "x", m_updItem.num);
            
        }
        else
        {
            prize_CongratulateContent.text =  m_updItem.strTxt;
        }
        //title
        prize_Title.text = LocalLang.CONGRATULATION;
        //btn
        GameTool.SetBtnText(prize_confirmBtn.gameObject, LocalLang.CONFIRM);
        GameTool.SetBtnText(prize_shareBtn.gameObject, LocalLang.SHARE);
        //icon
        if (null != m_updItem)
        {

			// Loads the texture named by iconId under "icon/" and hands it to prizeIcon through
			// the callback.
			UnityTools.GetRes<Texture>("icon/" + m_updItem.item.std.iconId, m_updItem.item.std.iconId, UnityTools.TextureCallBack, prizeIcon);
        }

    }

    void InitUpdPrizeUI()
    {
        prize_Title.text = LocalLang.UPGRADE;
        // The level-up prize message comes only from strTxt; unlike InitGotPrizeUI, nothing is
        // built when it is empty.
        prize_CongratulateContent.text = m_updItem.strTxt;

        //btn
        GameTool.SetBtnText(prize_confirmBtn.gameObject, LocalLang.CONFIRM);
        GameTool.SetBtnText(prize_shareBtn.gameObject, LocalLang.SHARE);
        //icon
        if (null != m_updItem)
        {
			UnityTools.GetRes<Texture>("icon/" + m_updItem.item.std.iconId, m_updItem.item.std.iconId, UnityTools.TextureCallBack, prizeIcon);
        }

    }
    #endregion
}
