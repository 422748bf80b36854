/*
 * Runs the family list screen. Awake registers the singleton and shows either the create/join
 * buttons or the enter button, depending on whether the player has a family. Start requests the
 * first page and hooks end-of-list scrolling to request more. Each request here passes FreshUI as
 * its callback, which dispatches on the reply's command: list pages, search results, join
 * confirmation, or opening the profile screen and removing this one. Selecting a row stores that
 * family for joining and shows its declaration.
 */
using System;
using Com.Zalsafen.Common.Manager;
using Com.Zalsafen.Common.Tool;
using Com.Zalsafen.Common.UI;
using Com.Zalsafen.Game.Logic;
using Com.Zalsafen.Game.Manager;
using Com.Zalsafen.Game.Tool;

using UnityEngine;

public class FamilyListUI : YxBaseUI
{
    /// <summary>
    /// 搜索家族，每次时间间隔10秒
    /// </summary>
    private const int SEARCH_DUAL_IN_SECOND = 10;

    /// <summary>
    /// 短信限制50字
    /// </summary>
    private const int LIMIT_JOIN_WORD = 50;

    /// <summary>
    /// 标题
    /// </summary>
    public UILabel lbTitle;

    /// <summary>
    /// 标题：家族宣言
    /// </summary>
    public UILabel lbFamilyDeclarationTitle;

    /// <summary>
    /// 家族宣言文字
    /// </summary>
    public UILabel lbFamilyDeclaration;

    /// <summary>
    /// 创建家族按钮
    /// </summary>
    public GameObject btnCreateFamily;

    /// <summary>
    /// 申请加入家族按钮
    /// </summary>
    public GameObject btnRequesJoin;

    /// <summary>
    /// 进入家族按钮，进入自己所在的家族
    /// </summary>
    public GameObject btnEnterFamily;

    /// <summary>
    /// 搜索家族输入框
    /// </summary>
    public UIInput inputSearchFamily;

    /// <summary>
    /// 家族列表数据
    /// </summary>
    public YxUIWrapContent wrapContent;

    public UIPanel uiPanel;

    public CreateFamilyUI createFamilyUI;

    /// <summary>
    /// 当前选中的家族item
    /// </summary>
    private FamilyInfoData curSelFamily;

    /// <summary>
    /// 上次搜索的时间
    /// </summary>
    private long lastSearchTime;

    /// <summary>
    /// Set in Awake and read by FamilyListItem through i; it is not cleared on destroy.
    /// </summary>
    public static FamilyListUI _i;

    public static FamilyListUI i
    {
        get
        {
            return _i;
        }
    }

    /// <summary>
    /// 打开UI
    /// </summary>
    public static void OpenUI()
    {
        UIParent.AddUIToLayer<FamilyListUI>(UILayerDef.MiddleLayer, false);
    }

    private void Awake()
    {
        _i = this;
        GameTool.SetActive(this.createFamilyUI.gameObject, false);
        // Only the player's family status at Awake decides these buttons; nothing on this screen
        // refreshes them later.
        FreshBtns();

        InitListParams();
    }

    /// <summary>
    /// 刷新按钮
    /// </summary>
    private void FreshBtns()
    {
        //没有家族
        GameTool.SetActive(this.btnCreateFamily, !UserMgr.i.MyUserData.HasFamily);
        GameTool.SetActive(this.btnRequesJoin, !UserMgr.i.MyUserData.HasFamily);
        //有家族
        GameTool.SetActive(this.btnEnterFamily, UserMgr.i.MyUserData.HasFamily);

    }

    private void InitListParams()
    {
        this.uiPanel.clipOffset = Vector2.zero;
        this.uiPanel.transform.localPosition = Vector3.zero;
        // Resetting the offset, position and clip center together scrolls back to the top while
        // keeping the clip size. The declaration text is cleared too, though curSelFamily keeps
        // its value.
        this.uiPanel.baseClipRegion = new Vector4(0, 0, this.uiPanel.baseClipRegion.z, this.uiPanel.baseClipRegion.w);

        lbFamilyDeclaration.text = string.Empty;

    }

    private void Start()
    {
        FreshLanguage();
        InitTxt();

        RequestDatas(false);

        // Scrolling to the end of the list calls EndFresh, which asks for the next page.
        wrapContent.gotoEndFreshDelegate = EndFresh;
    }

    private void EndFresh()
    {
        RequestDatas(true);
    }

    /// <summary>
    /// 请求数据
    /// </summary>
    private void RequestDatas(bool endFresh = false)
    {
        FamilyDto paramDto = GameTool.GetDto<FamilyDto>();
        paramDto.uiCallback = FreshUI;
        paramDto.endFresh = endFresh;
        // Sends the number of families already cached, e.g. 20, as count; FreshUI later passes
        // this same value to MoveRelative after a load-more.
        paramDto.count = FamilyMgr.i.GetFamilyList().Count;
        this.GetLogic<FamilyLogic>().GetFamilyList(paramDto);
    }

    /// <summary>
    /// 初始化按钮标签
    /// </summary>
    private void InitTxt()
    {
        lbTitle.text = LocalLang.FAMILY_CLUB;
        lbFamilyDeclarationTitle.text = LocalLang.FAMILY_DECLARATION;
        inputSearchFamily.defaultText = LocalLang.INPUT_FAMILY_NO_HINT;
        inputSearchFamily.value = string.Empty;
        GameTool.SetBtnText(btnCreateFamily, LocalLang.CREATE_FAMILY);
        GameTool.SetBtnText(btnRequesJoin, LocalLang.REQUEST_JOIN);
        GameTool.SetBtnText(btnEnterFamily, LocalLang.ENTER_FAMILY);
    }

    public override void FreshLanguage()
    {
        base.FreshLanguage();
        GameTool.SetUILabelFont(lbTitle, lbFamilyDeclarationTitle, lbFamilyDeclaration);
        GameTool.SetBtnFont(btnCreateFamily, btnRequesJoin, btnEnterFamily);
        GameTool.SetInputFont(inputSearchFamily);
    }

    public override void FreshUI(BaseDto dto)
    {
        DebugTool.LogError("=========================FreshUI:" + dto.cmd);
        if (dto.IsSuccess)
        {
            switch (dto.cmd)
            {
                case "1"://加载更多
                    this.wrapContent.ItemList = FamilyMgr.i.GetFamilyList();
                    // Only end-of-list loads move the view, and the first page is shown without
                    // moving. The count passed is the cached total from before the request.
                    if (dto.ParseDto<FamilyDto>().endFresh)
                    {
                        this.wrapContent.MoveRelative( dto.ParseDto<FamilyDto>().count);
                    }
                    break;
                case "2"://搜索家族
                    // Search results replace the visible list but not FamilyMgr's family list,
                    // which an empty search restores.
                    InitListParams();
                    this.wrapContent.ItemList = dto.ParseDto<FamilyDto>().wrapDatas;
                    break;
                case "4"://加入家族
                    TipMgr.i.Alert(LocalLang.SEND_REQUEST_SUCC);
                    break;
                case "3":
                case "5"://获取家族信息成功
                    {
                        DebugTool.LogError("=========================获取家族信息:");
                        // With FamilyMgr.isTest set, sample data from
                        // FamilyInfoData.GenTestData(100) is shown instead of the player's own
                        // family.
                        if (FamilyMgr.isTest)
                        {
                            FamilyProfileUI.OpenUI(FamilyInfoData.GenTestData(100));
                        }
                        else
                        {
                            FamilyProfileUI.OpenUI(FamilyMgr.i.GetMyFamilyInfoData());
                        }
                        UIParent.RemoveUI<FamilyListUI>();
                    } break;
            }
        }
    }

    private void OnDestroy()
    {
        // current is static, so it must be cleared here; otherwise a new list would start holding
        // a row from the destroyed screen.
        FamilyListItem.current = null;
        FamilyMgr.i.ClearCache();
    }

    /// <summary>
    /// 选中一个家族信息
    /// </summary>
    /// <param name="listItem"></param>
    public void OnSelectItem(FamilyInfoData listItem)
    {
        this.curSelFamily = listItem;
        // Stores the family so that OnclickRequestJoin and CallBackRequestJoin know which family
        // to apply to.
        GameTool.SetUILabelText(this.lbFamilyDeclaration, this.curSelFamily.declaration);
    }

    /// <summary>
    /// 搜索点击
    /// </summary>
    public void OnClickSearch()
    {
        AudioFactory.i.PlaySound("Audio/Sound/msg_btn_click");
        //搜索输入为空
        if (CommonUtils.IsEmpty(inputSearchFamily.value))
        {
            InitListParams();
            this.wrapContent.ItemList = FamilyMgr.i.GetFamilyList();
            return;
        }

        // Environment.TickCount counts milliseconds, and integer division floors the gap to whole
        // seconds. For example, 3500 ms since the last search gives 3, so the alert asks the
        // player to wait 7 more seconds.
        long curSec = (Environment.TickCount - lastSearchTime) / 1000;
        if (curSec < SEARCH_DUAL_IN_SECOND)
        {
            TipMgr.i.Alert(string.Format(LocalLang.FRESH_TOO_FREQUENTLY_IN_SECOND, SEARCH_DUAL_IN_SECOND - curSec));
            return;
        }

        // The timestamp is only updated when a search is actually sent, so empty searches and
        // refused attempts don't restart the wait.
        lastSearchTime = Environment.TickCount;
        FamilyDto paramDto = GameTool.GetDto<FamilyDto>();
        // The search box holds a family number, which is parsed as an int into familyId.
        paramDto.familyId = CommonUtils.ParseInt(inputSearchFamily.value);
        paramDto.uiCallback = FreshUI;
        this.GetLogic<FamilyLogic>().Search(paramDto);
    }

    /// <summary>
    /// 点击创建家族时响应
    /// </summary>
    public void OnClickCreateFamily()
    {
        AudioFactory.i.PlaySound("Audio/Sound/msg_btn_click");
        this.createFamilyUI.Show();
    }

    /// <summary>
    /// 点击“进入家族”按钮
    /// 目的： 触发请求自己家族的信息事件，通过返回的家族信息打开家族信息界面
    /// </summary>
    public void OnClickEnterFamily()
    {
        AudioFactory.i.PlaySound("Audio/Sound/msg_btn_click");
        FamilyDto paramDto = GameTool.GetDto<FamilyDto>();
        // The reply comes back through FreshUI, whose commands "3" and "5" open the profile
        // screen.
        paramDto.familyId = UserMgr.i.MyUserData.m_nFamilyId;
        paramDto.uiCallback = FreshUI;
        this.GetLogic<FamilyLogic>().GetFamilyInfo(paramDto);
    }

    /// <summary>
    /// 点击申请加入
    /// </summary>
    public void OnclickRequestJoin()
    {
        AudioFactory.i.PlaySound("Audio/Sound/msg_btn_click");
        // 用户未选中任何一个家族
        if (this.curSelFamily == null)
        {
            TipMgr.i.Alert(LocalLang.NOT_SEL_JOIN_FAMILY_HINT);
            return;
        }

        //用户已经有家族时，无法加入
        if (UserMgr.i.MyUserData.HasFamily)
        {
            TipMgr.i.Alert(LocalLang.REPEAT_JOIN_FAMILY);
            return;
        }
        // Passes LIMIT_JOIN_WORD as the dialog's length limit, and the entered text comes back to
        // CallBackRequestJoin.
        InputDialogUI.OpenUI(CallBackRequestJoin, LocalLang.SEND, LIMIT_JOIN_WORD, LocalLang.PLEASE_INPUT_SELF_INTRODUCE, string.Empty, true);
    }

    /// <summary>
    /// 申请加入回调
    /// </summary>
    /// <param name="str">输入的文字</param>
    public void CallBackRequestJoin(object str)
    {
        string inputWord = str as string;
        if (CommonUtils.IsEmpty(inputWord))
        {
            // An empty introduction is replaced by a localized placeholder, so the request always
            // carries some text.
            inputWord = LocalLang.NOTHING;
        }

        FamilyLogic logic = GameTool.GetLogic<FamilyLogic>();
        FamilyDto paramDto = GameTool.GetDto<FamilyDto>();
        paramDto.word = inputWord;
        paramDto.uiCallback = FreshUI;
        // Uses the family that is selected when the dialog returns, not when it was opened.
        paramDto.familyId = this.curSelFamily.id;
        logic.RequestJoin(paramDto);
    }

    /// <summary>
    /// 关闭界面
    /// </summary>
    public void OnClose()
    {
        AudioFactory.i.PlaySound("Audio/Sound/btn_xx");
        UIParent.RemoveUI<FamilyListUI>();
    }
}
