/*
 * Runs the create-family form. Show clears both inputs, writes the hints and sets the notice
 * character limit by language. CallBackChangeContent keeps the counter label in step as the notice
 * is typed. OnClickCreateConfirm needs a non-empty name and a passed cost check before it opens a
 * confirm dialog. That dialog's CallBackConfirm deducts the gold and bone on the client and sends
 * the create request through FamilyLogic. In FamilyMgr test mode, Start loads the language text
 * itself and opens the form.
 */
using Com.Zalsafen.Common.Plat;
using Com.Zalsafen.Game.Logic;
using Com.Zalsafen.Game.Manager;
using Com.Zalsafen.Game.Tool;
using Com.Zalsafen.Common.Manager;
using Com.Zalsafen.Common.Tool;
using UnityEngine;
using Com.Zalsafen.Game.Dto;

public class CreateFamilyUI : YxBaseUI
{
    public const int INPUT_NOTICE_LIMIT = 50;
    public const int GOLD_LIMIT = 5000;
    public const int BONE_LIMIT = 100;
    /// <summary>
    /// Character limit shown in the counter; Show sets it together with
    /// inputPublicNotice.characterLimit so the two stay equal.
    /// </summary>
    int REAL_LIMIT = INPUT_NOTICE_LIMIT;

    public UILabel lbInputLimit;

    public UILabel lbCreateFamilyHint;

    public UIInput inputName;

    public UIInput inputPublicNotice;

    public UIButton btnConfirmCreate;

    void Start()
    {
        if (FamilyMgr.isTest)
        {
            LangMgr.xml = UnityTools.GetResources<string> ("xml/lan/cn/txt", true);
            Show();
        }
        FreshLanguage();
    }

    public void Show()
    {
        GameTool.SetActive(true, gameObject);
        inputName.value = string.Empty;
        inputName.defaultText = LocalLang.INPUT_FAMILY_NAME_HINT;
        inputPublicNotice.value = string.Empty;
        inputPublicNotice.defaultText = LocalLang.INPUT_FAMILY_NOTICE_HINT;

        // The same literal 35 is passed to CheckMyOptionLimit in OnClickCreateConfirm, so the hint
        // and the check should change together.
        lbCreateFamilyHint.text = string.Format(LocalLang.CREATE_FAMILY_LIMIT_HINT, 35, GOLD_LIMIT, BONE_LIMIT);
        GameTool.SetBtnText(btnConfirmCreate.gameObject, LocalLang.CREATE_FAMILY_CONFIRM);

        // Languages other than TW and CN get 100 characters, reusing the value of BONE_LIMIT,
        // while TW and CN get 50.
        if (!(PrisaLin.GetLang() == Com.Zalsafen.Common.Enum.Lang.TW || PrisaLin.GetLang() == Com.Zalsafen.Common.Enum.Lang.CN))
        {
            inputPublicNotice.characterLimit = BONE_LIMIT;
            REAL_LIMIT = BONE_LIMIT;
        }
        else
        {
            inputPublicNotice.characterLimit = INPUT_NOTICE_LIMIT;
            REAL_LIMIT = INPUT_NOTICE_LIMIT;
        }

        InitLimitLb(0);
    }

    private void InitLimitLb(int curWordNum)
    {
        // With a limit of 50 and 12 characters typed, this shows 12/50.
        lbInputLimit.text = string.Format("{0}/{1}", curWordNum, REAL_LIMIT);
    }

    public override void FreshLanguage()
    {
        base.FreshLanguage();
        GameTool.SetBtnFont(btnConfirmCreate.gameObject);
        GameTool.SetInputFont(inputName, inputPublicNotice);
        GameTool.SetUILabelFont(lbInputLimit);
    }

    /// <summary>
    /// 关闭.
    /// </summary>
    public void OnClickClose()
    {
        GameTool.SetActive(false, gameObject);
    }

    /// <summary>
    /// 确认创建.
    /// </summary>
    public void OnClickCreateConfirm()
    {
        if (CommonUtils.IsEmpty(inputName.value))
        {
            TipMgr.i.Alert(LocalLang.INPUT_FAMILY_NAME_HINT);
            return;
        }

        if (!GameTool.CheckMyOptionLimit(GOLD_LIMIT, BONE_LIMIT, false, 35))
        {
            return;
        }

        TipMgr.i.Confirm(string.Format(LocalLang.CREATE_FAMILY_TIP, GOLD_LIMIT, BONE_LIMIT), CallBackConfirm);
    }

    private void CallBackConfirm(object param)
    {
        // Money is deducted on the client before the request goes out, using the same amounts the
        // confirm dialog showed.
        GameTool.SubMyMoney(GOLD_LIMIT, BONE_LIMIT, false);
        FamilyDto dto = GameTool.GetDto<FamilyDto>();
        dto.familyName = inputName.value;
        // An empty notice is sent as the localized NOTHING text instead of an empty string.
        if (CommonUtils.IsEmpty(inputPublicNotice.value))
        {
            dto.familyDeclaration = LocalLang.NOTHING;
        }
        else
        {
            dto.familyDeclaration = inputPublicNotice.value;
        }
        // The reply from the create request is routed to the family list so it can refresh.
        dto.uiCallback = FamilyListUI.i.FreshUI;
        GetLogic<FamilyLogic>().CreateFamily(dto);
    }

    /// <summary>
    /// inputPublic发生修改时.
    /// </summary>
    public void CallBackChangeContent()
    {
        InitLimitLb(inputPublicNotice.value.Length);
    }
}
