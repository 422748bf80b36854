/*
 * Shows a notice list for one notice type at a time and lets the user publish a notice for a fee
 * of 5 bone. Selecting a tab passes a TabParam to FreshUI, which stores the tab's value in curType
 * and asks PublicNoticeLogic for notices of that type. Responses come back to FreshUI or
 * FreshUILocal, which rebuild the wrap list from PublicNoticeMgr's record, but only when the
 * response type still equals curType. Publishing goes through a confirm dialog, then an input
 * dialog, then PublishPublicNotice. The static instance is set in Awake and cleared in GC.
 */
using System.Collections.Generic;
using Com.Zalsafen.Common.Tool;
using Com.Zalsafen.Common.UI;
using Com.Zalsafen.Game;
using Com.Zalsafen.Game.Logic;
using Com.Zalsafen.Game.Manager;
using Com.Zalsafen.Game.Tool;
using Com.Zalsafen.Game.UI;
using UnityEngine;

public class PublicNoticeUI : YxBaseUI
{
    private static PublicNoticeUI _i;

    public GameObject btnPublish;
    public YxUIWrapContent uiWrapContent;
    public UIPanel itemPanel;
    public GameObject[] tabs;
    /// <summary>
    /// Notice type as a numeric string such as "1" or "2"; it is parsed to int for every request
    /// and when matching responses.
    /// </summary>
    private string curType;
    public UILabel labPublish;

    public static PublicNoticeUI i
    {
        get { return _i; }
    }

    public static void OpenUI()
    {
        UIParent.AddUIToLayer<PublicNoticeUI>(UILayerDef.MiddleLayer);
    }

    void Awake()
    {
        _i = this;
    }

    void Start()
    {
        Init();
    }

    private void Init()
    {
        FreshLanguage();
        InitTxt();
        // Scrolling the list back to its head refetches without the time limit, unlike a tab
        // switch.
        uiWrapContent.gotoHeadFreshDelegate = RequestDatasNotNeedLimitTime;
    }

    public override void FreshLanguage()
    {
        base.FreshLanguage();
        GameTool.SetBtnFont(tabs);
        GameTool.SetUILabelFont(labPublish);
    }

    private void InitTxt()
    {
        GameTool.SetUILabelText(labPublish, LocalLang.PUBLISH);
    }

    public void FreshUI(object param)
    {
        if (param == null)
            return;
        TabParam tabParam = param as TabParam;
        // Assumes param is a TabParam whose tabObj carries a YxTabButton; any other object type
        // makes tabParam null here.
        curType = tabParam.tabObj.GetComponent<YxTabButton>().tabValue;
        ShowNotice(curType);
    }

    void ShowNotice(string type)
    {
        // For type "1" the publish button is shown only to user id 10000; for every other type it
        // is shown to everyone.
        if (type == "1")
        {
            if (UserMgr.i.MyUserId == 10000)
            {
                GameTool.SetActive(btnPublish, true);
            }
            else
            {
                GameTool.SetActive(btnPublish, false);
            }
        }
        else
        {
            GameTool.SetActive(btnPublish, true);
        }
        curType = type;
        RequestDatasNeedLimitTime();
    }

    void ShowSystemNotice()
    {
        if (UserMgr.i.MyUserId == 10000)
        {
            GameTool.SetActive(btnPublish, true);
        }
        else
        {
            GameTool.SetActive(btnPublish, false);
        }
        curType = "1";
        RequestDatasNeedLimitTime();
    }

    void ShowPublicNotice()
    {
        GameTool.SetActive(btnPublish, true);
        curType = "2";
        RequestDatasNeedLimitTime();
    }

    /// <summary>
    /// 请求数据
    /// </summary>
    public void RequestDatas(bool limitTime)
    {
        PublicNoticeDto dto = GameTool.GetDto<PublicNoticeDto>();
        dto.uiCallback = FreshUI;
        // Lets the logic answer from local data through FreshUILocal, which skips the IsSuccess
        // check done in FreshUI.
        dto.uiLocalDataCallback = FreshUILocal;
        // True for tab switches, false for the head refresh.
        dto.needToLimitTime = limitTime;
        dto.type = CommonUtils.ParseInt(curType);
        GetLogic<PublicNoticeLogic>().GetPublicNoticeData(dto);
    }

    public void RequestDatasNotNeedLimitTime()
    {
        RequestDatas(false);
    }

    public void RequestDatasNeedLimitTime()
    {
        RequestDatas(true);
    }

    public void FreshUI(BaseDto dto)
    {
        if (dto == null)
            return;
        PublicNoticeDto getDto = dto.ParseDto<PublicNoticeDto>();
        if (!getDto.IsSuccess)
            return;
        DebugTool.Log("--------------------------------FreshUI: curType:" + curType);
        FreshUILocal(getDto);
    }

    void FreshUILocal(BaseDto dto)
    {
        PublicNoticeDto getDto = dto.ParseDto<PublicNoticeDto>();
        switch (getDto.cmd)
        {
            case "2":
            case "1":
            case "3":
                // Drops responses for a type other than the open tab, e.g. a type 2 reply that
                // arrives after switching to tab "1".
                if (CommonUtils.ParseInt(curType) == getDto.type)
                {
                    // Resets the scroll position and clip offset so the rebuilt list starts at its
                    // top.
                    itemPanel.transform.localPosition = new Vector3(0.0f, 50f, 0);
                    itemPanel.clipOffset = new Vector2(0f, 0f);
                    PublicNoticeRecord record = PublicNoticeMgr.i.GetRecord(getDto.type);
                    DebugTool.Log("--------------------------------record:" + record.datas.Count);
                    // Copies the records into a list of the base item type before assigning it to
                    // ItemList.
                    List<YxWrapItemData> objs = new List<YxWrapItemData>();
                    for (int i = 0; i < record.datas.Count; i++)
                    {
                        objs.Add(record.datas[i]);
                    }
                    uiWrapContent.ItemList = objs;
                }
                break;
        }
    }

    /// <summary>
    /// 隐藏所有是删除按钮
    /// </summary>
    public void HideAllBtns()
    {
        //遍历列表设置为不是删除按钮状态
        foreach (YxWrapItemAttr item in uiWrapContent.mChildren)
        {
            // Only active children that are PublicNoticeItem get their buttons hidden; inactive
            // children are skipped.
            if (GameTool.IsActive(item.gameObject) && item is PublicNoticeItem)
            {
                PublicNoticeItem temp = item as PublicNoticeItem;
                temp.HideBtns();
            }
        }
    }

    //点击发布
    public void OnClickPublish()
    {
        //弹出公共输入框
        if (UserMgr.i.MyUserData.moneyData.HasEnoughBone(5))
            TipMgr.i.Confirm(string.Format(LocalLang.PUBLISH_NOTICE_CONFIRM, 5), CallBackConfirmPublish);
        else TipMgr.i.Alert(string.Format(LocalLang.BUY_USE_BONE_LACK, UserMgr.i.MyUserData.moneyData.TotalBone, 5));
    }

    /// <summary>
    /// 确认发布
    /// </summary>
    void CallBackConfirmPublish(object param)
    {
        InputDialogUI.OpenUI(CallBackPublish, LocalLang.PUBLISH, 0, LocalLang.PLEASE_INPUT_NOTICE);
    }

    void CallBackPublish(object param)
    {
        // The 5 bone are subtracted locally before the publish request is sent; OnClickPublish
        // checks the same amount beforehand.
        GameTool.SubMyBone(5);
        string str = param as string;
        PublicNoticeDto dto = GameTool.GetDto<PublicNoticeDto>();
        // The notice is published under whichever tab type is open when the input is confirmed.
        dto.type = CommonUtils.ParseInt(curType);
        dto.content = str;
        dto.uiCallback = FreshUI;
        GetLogic<PublicNoticeLogic>().PublishPublicNotice(dto);
    }

    //关闭
    public void OnClickClose()
    {
        GC();
    }

    public override void GC()
    {
        base.GC();
        GameTool.SetActive(gameObject, false);
        UIParent.RemoveUI<PublicNoticeUI>();
        // After this, i returns null until a new panel runs Awake.
        _i = null;
    }
}
