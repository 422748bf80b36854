/*
 * Dialog for sending a baby-birth request to the visited user. Init stores the interaction data
 * and fills the labels, including my nickname and the visited user's nickname. Two toggles set
 * babyState to 2 or 3. Send passes the data and state to InterLogic, records the state on the
 * interaction data, and hides the dialog.
 */
using Com.Zalsafen.Common.UI;
using Com.Zalsafen.Game.Const;
using Com.Zalsafen.Game.Data;
using Com.Zalsafen.Game.Dto;
using Com.Zalsafen.Game.Logic;
using Com.Zalsafen.Game.Manager;
using Com.Zalsafen.Game.Tool;
using UnityEngine;
/// <summary>
/// 请求生娃ui
/// </summary>
public class RequestBabyUI : YxBaseUI
{
    /// <summary>
    /// 标题
    /// </summary>
    public UILabel labTitle;
    /// <summary>
    /// 描述
    /// </summary>
    public UILabel labDesc;
    /// <summary>
    /// 选择分配文字
    /// </summary>
    public UILabel labSelect;
    /// <summary>
    /// 自己文字
    /// </summary>
    public UILabel labSelfLeft;
    /// <summary>
    /// 对方文字
    /// </summary>
    public UILabel labOtherLeft;
    /// <summary>
    /// 自己名字
    /// </summary>
    public UILabel labSelfCode;
    /// <summary>
    /// 自己优先文字
    /// </summary>
    public UILabel labSelfRight;
    /// <summary>
    /// 对方优先文字
    /// </summary>
    public UILabel labOtherRight;
    /// <summary>
    /// 对方名字
    /// </summary>
    public UILabel labOtherCode;
    /// <summary>
    /// 发送文字
    /// </summary>
    public UILabel labSend;

    /// <summary>
    /// 交互数据
    /// </summary>
    private InterData interData;
    /// <summary>
    /// 生娃状态
    /// </summary>
    private int babyState = 2;

    void Start()
    {

    }

    /// <summary>
    /// Must run before OnClickSend, which reads interData; it also applies fonts before setting any
    /// text.
    /// </summary>
    public void Init(InterData interData)
    {
        this.interData = interData;
        FreshLanguage();
        labTitle.text = LocalLang.REQUEST_BABY_BIRTH_TITLE;
        labDesc.text = LocalLang.BABY_BIRTH_DESC;
        labSelect.text = LocalLang.SELECT_BIRTH_ALLOCATION;
        labSelfLeft.text = LocalLang.SELF;
        labOtherLeft.text = LocalLang.OTHER;
        labOtherRight.text = LocalLang.PRIORITY;
        labSelfRight.text = LocalLang.PRIORITY;
        labSend.text = LocalLang.SEND;
        labSelfCode.text = UserMgr.i.MyUserData.m_NickName;
        labOtherCode.text = UserMgr.i.VisitData.m_NickName;
    }

    public override void FreshLanguage()
    {
        base.FreshLanguage();
        GameTool.SetUILabelFont(new UILabel[] { labTitle, labDesc, labSelect, labSelfLeft, labOtherLeft, labSend, labOtherRight, labSelfRight, labSelfCode, labOtherCode });
    }

    /// <summary>
    /// 点击发送按钮 - 请求生娃
    /// </summary>
    public void OnClickSend()
    {
        // babyState starts at 2, so sending without touching a toggle uses the first option;
        // interData.baby is set only after the request is issued.
        var interDto = GameTool.GetDto<InterDto>();
        interDto.interData = interData;
        interDto.babyState = babyState;
        GetLogic<InterLogic>().SenBabyReq(interDto);
        interData.baby = babyState;
        OnClose();
    }

    /// <summary>
    /// 选中分配第一个
    /// </summary>
    public void OnValueChange1()
    {
        // Only the toggle being switched on changes the state; off-events are ignored.
        if (UIToggle.current.value)
        {
            babyState = 2;
        }
    }

    /// <summary>
    /// 选中分配第二个
    /// </summary>
    public void OnValueChange2()
    {
        // Same as the first toggle, but picks state 3.
        if (UIToggle.current.value)
        {
            babyState = 3;
        }
    }

    void Update()
    {

    }

    /// <summary>
    /// 关闭ui
    /// </summary>
    public void OnClose()
    {
        // Closing only deactivates the object; it is not removed from UIParent here.
        GameTool.SetActive(false, gameObject);
    }
}
