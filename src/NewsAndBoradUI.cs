/*
 * Runs the window that holds the message-board, fresh-news and sent-gift tabs. OpenUI saves the
 * open type in a static field before the window is added, and Awake uses it to choose the visible
 * tabs and the starting tab. Each tab change goes through FreshUI(object): the tab's value becomes
 * curType, which chooses the active wrap content and panel and the dto and logic that RequestDatas
 * uses. Server replies come back through FreshUI(BaseDto) and local-data replies through
 * FreshUILocal. Both rebuild the list from the matching manager's record. The static instance is
 * set in Awake and cleared in GC, and rows reach the window through it.
 */
using UnityEngine;
using System.Collections.Generic;
using Com.Zalsafen.Common.UI;
using Com.Zalsafen.Common.Data;
using Com.Zalsafen.Common.Tool;
using Com.Zalsafen.Game.Tool;
using Com.Zalsafen.Game.Manager;
using Com.Zalsafen.Game.Logic;
using Com.Zalsafen.Game.Data;
using Com.Zalsafen.Game.Const;
using Com.Zalsafen.Game.UI;

/// <summary>
/// Used only to choose which tab the window starts on.
/// </summary>
public enum NewsAndBoradUIOpenType
{
    MsgBorad=0,
    FreshNews=1
}
public class NewsAndBoradUI : YxBaseUI {

    /// <summary>
    /// Rows call through i, so it is null after GC until a new window wakes.
    /// </summary>
    private static NewsAndBoradUI _i;
	/// <summary>
	/// Both this and itemPanel point at the pair for the tab now shown. They are assigned only in
	/// ShowMsgBorad and ShowFreshNews, so they stay null until a tab has been shown.
	/// </summary>
	YxUIWrapContent uiWrapContent;
//	-- 设置界面打开类型
	private static NewsAndBoradUIOpenType openType; 
    UIPanel itemPanel;
    public YxUIWrapContent uiWrapContentNews;
    public UIPanel itemPanelNews;
    public YxUIWrapContent uiWrapContentBorad;
    public UIPanel itemPanelBorad;

    public UIToggle tabGift;
    public UIToggle tabMsgBorad;
    public UIToggle tabNews;


    public GameObject btnLeaveMsg;
    public GameObject btnClear;

    public MsgViewDialog msgViewDialog;

    /// <summary>
    /// The tabValue of the selected tab, compared with the MsgConst type strings to route requests
    /// and replies.
    /// </summary>
    string curType;
    public GameObject goNews;
    public GameObject goMsgBorad;
    public UIDragScrollView bgDragScrollView;

	public static NewsAndBoradUI i
	{
		get { return _i; }
	}

    /// <summary>
    /// 打开UI
    /// </summary>
    public static void OpenUI(NewsAndBoradUIOpenType type = NewsAndBoradUIOpenType.MsgBorad)
	{
		// Stored before the window is added so that Awake can find it.
		openType = type;
		UIParent.AddUIToLayer<NewsAndBoradUI>(UILayerDef.MiddleLayer);
	}
 
    /// <summary>
    /// Awake
    /// </summary>
    void Awake()
    {
        _i = this;
        // Both content roots start hidden; the first tab selection shows one of them.
        GameTool.SetActive(goNews, false);
        GameTool.SetActive(goMsgBorad, false);
        // In news mode the board tab is hidden, the news tab moves to the origin and the gift tab
        // sits 170 units to its right.
        if (openType == NewsAndBoradUIOpenType.FreshNews)
        {
            GameTool.SetActive(tabMsgBorad.gameObject, false);
            tabNews.transform.localPosition = Vector3.zero;
            tabGift.transform.localPosition = new Vector3(170, 0, 0);
            tabNews.startsActive = true;
        }
        else if (openType == NewsAndBoradUIOpenType.MsgBorad)
        {
            tabMsgBorad.startsActive = true;
        }
    }
    /// <summary>
    /// Start
    /// </summary>
    void Start()
    {
        Init();
    }

    /// <summary>
    /// 初始化
    /// </summary>
    void Init()
    {

        // The gift tab appears only when the visited user is the player.
        if (UserMgr.i.curVisitUserId == UserMgr.i.MyUserId)
        {
            GameTool.SetActive(tabGift.gameObject, true);
        }
        else
        {
            GameTool.SetActive(tabGift.gameObject, false);
        }
        FreshLanguage();
        InitTxt();
    }

    public override void FreshLanguage()
    {
        base.FreshLanguage();
        GameTool.SetBtnFont(new GameObject[] { btnLeaveMsg, btnClear });
    }

    private void InitTxt()
    {
        GameTool.SetBtnText(btnLeaveMsg, LocalLang.LEAVE_MSG);
        GameTool.SetBtnText(btnClear, LocalLang.CLEAR);
    }

    /// <summary>
    /// A null param is ignored. Any tab other than the message board goes to ShowFreshNews, so the
    /// news and gift tabs share goNews and its wrap content.
    /// </summary>
    public void FreshUI(object param)
    {
        if (param == null)
        {
            return;
        }
        TabParam tp = param as TabParam;
        curType = tp.tabObj.GetComponent<YxTabButton>().tabValue;
        DebugTool.Log("----------------------------------------------FreshNewsUI:curType: " + curType);
        if (curType == MsgConst.TYPE_MSG_BORAD)
        {
            ShowMsgBorad();
        }
        else
        {
            ShowFreshNews();
        }
    }

    void ShowMsgBorad()
    {
        GameTool.SetActive(goNews, false);
        GameTool.SetActive(goMsgBorad, true);
        // In the player's own room the clear button is shown. Elsewhere it is hidden and the
        // leave-message button moves to the origin to take its place.
        if (UserMgr.i.IsMyRoom)
        {
            GameTool.SetActive(btnClear, true);

        }
        else
        {
            GameTool.SetActive(btnClear, false);
            btnLeaveMsg.transform.localPosition = Vector3.zero;
        }
        bgDragScrollView.scrollView = itemPanelBorad.GetComponent<UIScrollView>();
        uiWrapContent = uiWrapContentBorad;
        itemPanel = itemPanelBorad;
        // Pulling the list back to its head re-requests without the time limit; a tab switch
        // requests with the limit.
        uiWrapContent.gotoHeadFreshDelegate = RequestDatasNotNeedLimitTime;
        RequestDatasNeedLimitTime();
    }

    void ShowFreshNews()
    {
        // Clears the open row so that no row from the previous list counts as current.
        FreshNewsItem.current = null;
        GameTool.SetActive(goNews, true);
        GameTool.SetActive(goMsgBorad, false);
        bgDragScrollView.scrollView = itemPanelNews.GetComponent<UIScrollView>();
        uiWrapContent = uiWrapContentNews;
        itemPanel = itemPanelNews;
        uiWrapContent.gotoHeadFreshDelegate = RequestDatasNotNeedLimitTime;
        RequestDatasNeedLimitTime();
    }

    public void AddToBlackList(UserData data)
    {
        DebugTool.LogError("===========================================lag黑：在UI：" +data.ToString());
        FrdMgr.i.OnClickSendBlack(data);
    }

    /// <summary>
    /// 刷新数据
    /// </summary>
    /// <param name="limitTime">如果需要这个让时间太近的不发消息就要设为true</param>
    public void RequestDatas(bool limitTime)
    {
        if (curType == MsgConst.TYPE_FRESH_NEWS)
        {
            var dto = GameTool.GetDto<FreshNewsDto>();
            dto.uiCallback = FreshUI;
            dto.uiLocalDataCallback = FreshUILocal;
            dto.needToLimitTime = limitTime;
            dto.type = curType;           
            this.GetLogic<FreshNewsLogic>().GetFreshNewsData(dto);
        }
        else if (curType == MsgConst.TYPE_SEND_GIFT)
        {

            var dto = GameTool.GetDto<GiftDto>();
            dto.uiCallback = FreshUI;
            dto.uiLocalDataCallback = FreshUILocal;
            dto.needToLimitTime = limitTime;
            dto.type = curType;
            this.GetLogic<GiftLogic>().GetFreshNewsData(dto);
        }
        else if (curType == MsgConst.TYPE_MSG_BORAD)
        {
            
            var dto = GameTool.GetDto<MsgBoradDto>();
            dto.uiCallback = FreshUI;
            dto.uiLocalDataCallback = FreshUILocal;
            dto.needToLimitTime = limitTime;       
            this.GetLogic<MsgBoradLogic>().GetMsgBoradData(dto);
        }
    }
    public void RequestDatasNotNeedLimitTime()
    {
        RequestDatas(false);
    }
    public void RequestDatasNeedLimitTime()
    {
        RequestDatas(true);
    }

    /// <summary>
    /// Null or failed replies are dropped; successful ones take the same path as local data.
    /// </summary>
    public void FreshUI(BaseDto dto)
    {
        if (dto == null)
        {
            return;
        }
        if (!dto.IsSuccess)
        {
            return;
        }
        DebugTool.Log("--------------------------------FreshUI: curType:" + curType);
        FreshUILocal(dto);
    }

    /// <summary>
    /// UI上显示的数据是本地数据，有本地规则控制
    /// </summary>
    /// <param name="dto"></param>
    void FreshUILocal(BaseDto dto)
    {
        if (dto is FreshNewsDto)
        {

            var newDto = dto.ParseDto<FreshNewsDto>();
            if (newDto.type == curType)
            {
                switch (newDto.cmd)
                {
                    case "1":
                        {
                            ResetItemPanelPosition();
                            FreshNewsRecord record = FreshNewsMgr.i.GetRecord();
                
                            DebugTool.Log("--------------------------------record:" + record.datas.Count);
                            var it = new List<YxWrapItemData>();
                            
                            for (var i = 0; i < record.datas.Count; ++i)
                            {                              
                                it.Add(record.datas[i]);
                            }     
                     
                            uiWrapContent.ItemList = it;
                            break;
                        }
            }
        }

        }
        else if (dto is GiftDto)
        {

            var newDto = dto.ParseDto<GiftDto>();
            if (newDto.type == curType)
            {
                switch (newDto.cmd)
                {
                    case "1":
                        {
                            ResetItemPanelPosition();
                            SendGiftRecord record = GiftMgr.i.GetRecord();
                            DebugTool.Log("--------------------------------record:" + record.datas.Count);
                            var it = new List<YxWrapItemData>();
                            for (var i = 0; i < record.datas.Count; ++i)
                            {
                                it.Add(record.datas[i]);
                            }
                          
                            uiWrapContent.ItemList = it;
                            break;
                        }
                }
            }

        }
        else if (dto is MsgBoradDto)
        {

			var newDto = dto.ParseDto<MsgBoradDto>();
            // Commands "1", "2" and "4" reset the panel to the top and rebuild. Command "3"
            // rebuilds without the reset. It moves by idx only if the list has more than three
            // items and idx is positive: 10 items with idx 5 calls MoveRelative(5), while 3 items
            // or idx 0 leaves the view where it is.
            switch (newDto.cmd)
            {
                case "2":
                case "1":
                case "4":
                    {
                        ResetItemPanelPosition();
                        MsgBoradRecord record = MsgBoradMgr.i.GetRecord();

                        var it = new List<YxWrapItemData>();
                        for (var i = 0; i < record.datas.Count; ++i)
                        {                            
                            it.Add(record.datas[i]);
                        }
                        uiWrapContent.ItemList = it;
                        break;
                    }
                case "3":
                    {

                        MsgBoradRecord record = MsgBoradMgr.i.GetRecord();
                        var it = new List<YxWrapItemData>();
                        for (var i = 0; i < record.datas.Count; ++i)
                        {
                            it.Add(record.datas[i]);
                        }
                        uiWrapContent.ItemList = it;
                        if (it.Count > 3 && newDto.idx>0)
                        {
                            uiWrapContent.MoveRelative(newDto.idx);
                        }
                        break;
                    }
			
			}
        }
    }

    /// <summary>
    /// The panel's position and its clip offset are both zeroed together, so the list returns to
    /// its start.
    /// </summary>
    void ResetItemPanelPosition()
    {
        itemPanel.transform.localPosition = new Vector3(0, 0, 0);
        itemPanel.clipOffset = new Vector2(0, 0);
    }

    /// <summary>
    /// Only active children of the type that matches the current tab are hidden: board rows on the
    /// board, news rows otherwise.
    /// </summary>
    public void HideAllBtns()
    {
        if (curType == MsgConst.TYPE_MSG_BORAD)
        {

			var items = uiWrapContent.mChildren;
			for (var i = 0; i < items.Count; ++i)
            {
				var o = items[i];
				if (GameTool.IsActive(o.gameObject) && o is MsgBoradItem)
                {
					var item = o as MsgBoradItem;
					item.HideBtns();
                }
			}
        }
        else
        {
			var items = uiWrapContent.mChildren;
			for (var i = 0; i < items.Count; ++i)
			{
				var o = items[i];
				if (GameTool.IsActive(o.gameObject) && o is FreshNewsItem)
                {
					var item = o as FreshNewsItem;
					item.HideBtns();
                }
			}
		}
	}
	
    public void OnClickClose()
    {
        GC();
    }
    /// <summary>
    /// GC
    /// </summary>
	public override void GC()
    {
        base.GC();
		GameTool.SetActive(gameObject, false);
		UIParent.RemoveUI<NewsAndBoradUI> ();
		AudioFactory.i.PlaySound("Audio/Sound/btn_xx");
		_i = null;
	}

    public void AddToBlackList(MsgBoradData data)
    {
        FrdMgr.i.OnClickSendBlack(data.userData);
    }

    /// <summary>
    /// The message is removed from the local record first. The request then carries the id and the
    /// row's realIndex as idx, and the reply comes back through FreshUI.
    /// </summary>
    public void DelMsg(MsgBoradData data)
    {
        MsgBoradMgr.i.DelData(data.id);

        MsgBoradDto dto = GameTool.GetDto<MsgBoradDto>();
        dto.id = data.id;
        dto.idx = data.realIndex;
        dto.uiCallback = FreshUI;
        this.GetLogic<MsgBoradLogic>().DelMsg(dto);
    }

    public void OnLeaveMsg()
    {
        OpenLeaveMsgDialog(LocalLang.INPUT_HINT);
    }

    public void OpenLeaveMsgDialog(string hintTxt)
    {
        InputDialogUI.OpenUI(CallBackLeaveMsg, LocalLang.LEAVE_MSG, 50, hintTxt);
    }
    public void CallBackLeaveMsg(object str)
    {
        // Input that is not a string leaves content null.
        string st = str as string;
        MsgBoradDto dto = GameTool.GetDto<MsgBoradDto>();
        dto.content = st;
        dto.uiCallback = FreshUI;
        this.GetLogic<MsgBoradLogic>().LeaveMsg(dto);
    }

    public void OnClickClearMsg()
    {
        // Only the confirm button calls CallBackOk; cancel has no callback.
        TipMgr.i.Confirm(LocalLang.HINT,LocalLang.CLEAR_MSG_BORAD_HINT, LocalLang.CONFIRM, CallBackOk, null, LocalLang.CANCEL, null, null, TipLevel.TIP);
    }

    public void CallBackOk(object param)
    {
        MsgBoradDto dto = GameTool.GetDto<MsgBoradDto>();
        dto.uiCallback = FreshUI;
        this.GetLogic<MsgBoradLogic>().ClearMsg(dto);
    }

    public void OpenViewDialog(MsgBoradData msgBoradData)
    {
        msgViewDialog.Open(msgBoradData);
    }
}
