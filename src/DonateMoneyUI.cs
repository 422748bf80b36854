/*
 * Shows a donation panel for the player's money. Show fills in the player's Bone balance and
 * resets the amount to zero, and typing refreshes a conversion hint. The donate button checks the
 * amount and asks for confirmation; on confirm, it deducts the money locally and then passes the
 * amount to FamilyProfileUI. Show must run each time the panel opens, because Start only sets the
 * static texts once.
 */
using Com.Zalsafen.Common.Tool;
using Com.Zalsafen.Game.Manager;
using Com.Zalsafen.Game.Tool;
using UnityEngine;

/// <summary>
/// 捐献UI
/// </summary>
public class DonateMoneyUI : YxBaseUI 
{
    public UILabel lbDonateTitle;

    public UILabel lbDonate;

    public UILabel lbDeclaration;

    public UILabel lbBoneNum;

    public UILabel lbConvertToDonateNum;

    public UIInput iptDonateMoney;

    public GameObject btnDonate;

    public override void FreshLanguage()
    {
        base.FreshLanguage();
        GameTool.SetUILabelFont(lbBoneNum, lbConvertToDonateNum, lbDeclaration, lbDonate, lbDonateTitle);
        GameTool.SetInputFont(iptDonateMoney);
        GameTool.SetBtnFont(btnDonate);
    }

    private void Start()
    {
        FreshLanguage();
        lbDonateTitle.text = LocalLang.DONATE.BTN_DONATE;
        lbDonate.text = LocalLang.DONATE.BTN_DONATE;
        GameTool.SetBtnText(btnDonate, LocalLang.DONATE.BTN_DONATE);
        this.lbDeclaration.text = LocalLang.DONATE_DECLARATION;
    }

    /// <summary>
    /// 显示UI
    /// </summary>
    public void Show()
    {
        this.lbBoneNum.text = UserMgr.i.MyUserData.moneyData.Bone.ToString();
        iptDonateMoney.value = "0";
        this.setLbConvertToDonateNum(0);
    }

    /// <summary>
    /// 输入捐献钱数输入框改变时触发
    /// </summary>
    public void OnInputChange()
    {
        setLbConvertToDonateNum(GetInputMoney());
    }

    /// <summary>
    /// 刷新获得的捐献值
    /// </summary>
    /// <param name="donateMoney"></param>
    private void setLbConvertToDonateNum(int donateMoney)
    {
        // The same amount fills both format slots, so the hint shows the entered money and the
        // donation value as equal numbers, e.g. an input of 50 gives 50 for both.
        lbConvertToDonateNum.text = string.Format(LocalLang.DONATE_COVERT_HINT, donateMoney, donateMoney);
    }

    /// <summary>
    /// 获取用户输入的钱数
    /// </summary>
    /// <returns></returns>
    private int GetInputMoney()
    {
        return CommonUtils.ParseInt(iptDonateMoney.value);
    }

    /// <summary>
    /// 关闭UI界面
    /// </summary>
    public void OnClickClose()
    {
        GameTool.SetActive(false, this.gameObject);
    }

    /// <summary>
    /// 点击捐献按钮时触发
    /// </summary>
    public void OnClickDonate()
    {
        int inputMoney = GetInputMoney();
        if (inputMoney == 0)
        {
            //捐献的钱数为0时，提示钱数不能为0
            TipMgr.i.Alert(LocalLang.DONATE_MONEY_ZERO);
            return;
        }
        // The amount is checked against a limit before any confirmation appears; when the check
        // fails, nothing else happens here.
        if (GameTool.CheckMyOptionLimit(0, GetInputMoney(), false))
        {
            //提示用户是否确认捐赠
            TipMgr.i.Confirm(string.Format(LocalLang.DONATE_MONEY_CONFIRM, GetInputMoney()),
                CallBackDonateMoney, inputMoney);
        }
    }

    private void CallBackDonateMoney(object param)
    {
        // The amount arrives as the object handed to Confirm, so this cast relies on it being the
        // boxed int from OnClickDonate. Money is subtracted here before the profile panel is told
        // about the donation.
        GameTool.SubMyMoney(0, (int)param, false);
        FamilyProfileUI.i.DonateMoney((int)param);
    }
}
