/*
 * After a birth, shows up to two baby pets from BabyData so the player can pick one. OpenUI stores
 * the BabyData in a static field before adding the UI, and Init, run from Start, reads it to fill
 * each slot's colour, background, blood, icon and gender sprite. The choice toggles are shown only
 * when CanChoose is true. The toggle callbacks set curPetData, and Send hands BabyData and the
 * chosen pet to InputPetNameUI, or shows an alert when choosing is not allowed. The static _i
 * holds the open instance from Awake until OnClose, which also calls BabyMgr.Check.
 */
using Com.Zalsafen.Common.UI;
using Com.Zalsafen.Game.Data;
using Com.Zalsafen.Game.Manager;
using Com.Zalsafen.Common.Tool;
using Com.Zalsafen.Game.Tool;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 选择狗狗ui
/// </summary>
public class SelectPetUI : YxBaseUI
{
    /// <summary>
    /// 背景条_男
    /// </summary>
    private const string SPR_NAME_SEX_BG_NAN = "33";
    /// <summary>
    /// 背景条_女
    /// </summary>
    private const string SPR_NAME_SEX_BG_NV = "34";
    /// <summary>
    /// 男性icon
    /// </summary>
    private const string SPR_NAME_SEX_NAN = "37";
    /// <summary>
    /// 女性icon
    /// </summary>
    private const string SPR_NAME_SEX_NV = "38";
    /// <summary>
    /// 女性颜色
    /// </summary>
    private Color COLOR_NV = new Color(229 / 255f, 22 / 255f, 138 / 255f, 1);
    /// <summary>
    /// 男性颜色
    /// </summary>
    private Color COLOR_NAN = new Color(2 / 255f, 160 / 255f, 232 / 255f, 1);
    /// <summary>
    /// 标题
    /// </summary>
    public UILabel labTitle;
    /// <summary>
    /// 描述
    /// </summary>
    public UILabel labDesc;
    /// <summary>
    /// 狗狗1血量
    /// </summary>
    public UILabel labBlood1;
    /// <summary>
    /// 狗狗2血量
    /// </summary>
    public UILabel labBlood2;
    /// <summary>
    /// 狗狗1icon
    /// </summary>
    public UISprite icon1;
    /// <summary>
    /// 狗狗1性别icon
    /// </summary>
    public UISprite sex1;
    /// <summary>
    /// 狗狗2icon
    /// </summary>
    public UISprite icon2;
    /// <summary>
    /// 狗狗2性别icon
    /// </summary>
    public UISprite sex2;
    /// <summary>
    /// 性别label1
    /// </summary>
    public UILabel lab1Sex;
    /// <summary>
    /// 血量label1
    /// </summary>
    public UILabel lab1BloodTitle;
    /// <summary>
    /// 狗狗1背景条
    /// </summary>
    public UISprite spr1Bg;
    /// <summary>
    /// 性别label2
    /// </summary>
    public UILabel lab2Sex;
    /// <summary>
    /// 血量标题2
    /// </summary>
    public UILabel lab2BloodTitle;
    /// <summary>
    /// 狗狗2背景条
    /// </summary>
    public UISprite spr2Bg;
    /// <summary>
    /// 游戏物体1
    /// </summary>
    public GameObject gameO1;
    /// <summary>
    /// 游戏物体2
    /// </summary>
    public GameObject gameO2;
    /// <summary>
    /// 发送按钮
    /// </summary>
    public GameObject gameOSend;
    /// <summary>
    /// 狗狗1选择开关
    /// </summary>
    public UIToggle togg1;
    /// <summary>
    /// 狗狗2选择开关
    /// </summary>
    public UIToggle togg2;
    /// <summary>
    /// 出生的数据
    /// </summary>
    private static BabyData babyData;
    /// <summary>
    /// 当前选择的狗狗
    /// </summary>
    private PetData curPetData;

    /// <summary>
    /// 显示出的数据
    /// </summary>
    private List<PetData> showDatas;

    /// <summary>
    /// Set in Awake and cleared in OnClose, so it is null while no instance is open.
    /// </summary>
    public static SelectPetUI _i;
    public static SelectPetUI i
    {
        get
        {
            return _i;
        }
    }

    /// <summary>
    /// babyData is static, so it must be set here before Start runs Init; a null argument is logged
    /// and no UI opens.
    /// </summary>
    public static void OpenUI(BabyData babyData)
    {
        if (babyData == null)
        {
            DebugTool.LogError("===============================================出生数据为空");
            return;
        }
        SelectPetUI.babyData = babyData;
        UIParent.AddUIToLayer<SelectPetUI>(UILayerDef.MiddleLayer);
    }

    /// <summary>
    /// Both pet slots start hidden and are shown only for entries that exist.
    /// </summary>
    void Awake()
    {
        _i = this;
        GameTool.SetActive(gameO1, false);
        GameTool.SetActive(gameO2, false);
    }

    void Start()
    {
        Init();
    }

    private void Init()
    {
        FreshLanguage();
        labTitle.text = LocalLang.CONGRATULATION;
        // Picks one of four texts by IsMyFirst and by whether petsDict has exactly two entries;
        // this count is separate from the valid pets shown below.
        labDesc.text = babyData.IsMyFirst ? (babyData.petsDict.Count == 2 ? LocalLang.SLT_BABY_TWO : LocalLang.SLT_BABY_ONE) : (babyData.petsDict.Count == 2 ? LocalLang.SLT_BABY_TWO_TA : LocalLang.SLT_BABY_ONE_TA);
        showDatas = babyData.GetValidPetDatas();
        // With no valid pets, both slots stay hidden and the labels keep their defaults.
        if (showDatas == null || showDatas.Count == 0) { return; }
        DebugTool.LogError("--------------------------------------------SelectPetUI: 1" + showDatas[0].ToString());
        GameTool.SetActive(gameO1, true);
        // Slot 1 is styled for male or female only; any other Sex value leaves the colour and
        // background unchanged.
        if (showDatas[0].Sex == SexDef.Male)
        {
            labBlood1.color = COLOR_NAN;
            spr1Bg.spriteName = SPR_NAME_SEX_BG_NAN;
        }
        else if (showDatas[0].Sex == SexDef.Female)
        {
            labBlood1.color = COLOR_NV;
            spr1Bg.spriteName = SPR_NAME_SEX_BG_NV;
        }
        GameTool.SetPetBlood(showDatas[0], lab1BloodTitle, labBlood1);
        icon1.spriteName = GameTool.GetPetIconSpriteName(showDatas[0]);
        sex1.spriteName = GetPetSexIconSpriteName(showDatas[0]);
        lab1Sex.text = LocalLang.GENDER;
        GameTool.SetActive(togg1.gameObject, babyData.CanChoose);

        // Slot 2 is filled only when exactly two pets are valid; any entries past two are not
        // shown.
        if (showDatas.Count == 2)
        {
            DebugTool.LogError("--------------------------------------------SelectPetUI: 2" + showDatas[1].ToString());
            GameTool.SetActive(gameO2, true);
            // Unlike slot 1, any value that is not male gets the female styling here.
            if (showDatas[1].Sex == SexDef.Male)
            {
                labBlood2.color = COLOR_NAN;
                spr2Bg.spriteName = SPR_NAME_SEX_BG_NAN;
            }
            else
            {
                labBlood2.color = COLOR_NV;
                spr2Bg.spriteName = SPR_NAME_SEX_BG_NV;
            }
            GameTool.SetPetBlood(showDatas[1], lab2BloodTitle, labBlood2);
            icon2.spriteName = GameTool.GetPetIconSpriteName(showDatas[1]);
            lab2Sex.text = LocalLang.GENDER;
            sex2.spriteName = GetPetSexIconSpriteName(showDatas[1]);
            GameTool.SetActive(togg2.gameObject, babyData.CanChoose);
        }
    }

    public override void FreshLanguage()
    {
        base.FreshLanguage();
        GameTool.SetUILabelFont(new UILabel[] { labTitle, labDesc, labBlood1, labBlood2, lab1BloodTitle, lab1Sex, lab2BloodTitle, lab2Sex });
    }


    void Update()
    {

    }

    /// <summary>
    /// 获取狗狗性别对应的图标名称
    /// </summary>
    /// <param name="data"></param>
    /// <returns></returns>
    public static string GetPetSexIconSpriteName(PetData data)
    {
        // Maps m_Gender "1" to the male icon; "2", any other value and null data all give the
        // female icon.
        if (data == null) { return SPR_NAME_SEX_NV; }
        if ("1" == data.m_Gender)
        {
            return SPR_NAME_SEX_NAN;
        }
        else if ("2" == data.m_Gender)
        {
            return SPR_NAME_SEX_NV;
        }
        return SPR_NAME_SEX_NV;
    }

    /// <summary>
    /// 狗狗1被选中
    /// </summary>
    public void OnValueChange1()
    {
        // Off-events are ignored, so curPetData keeps the last pet switched on.
        if (UIToggle.current.value)
        {
            curPetData = showDatas[0];
        }
    }

    /// <summary>
    /// 狗狗2被选中
    /// </summary>
    public void OnValueChange2()
    {
        if (UIToggle.current.value)
        {
            curPetData = showDatas[1];
        }
    }

    /// <summary>
    /// 发送按钮
    /// </summary>
    public void OnSend()
    {
        // With choosing allowed but no pet picked, shows an alert and keeps the dialog open;
        // otherwise hands off to InputPetNameUI and closes. When CanChoose is false, only the
        // OTHER_PRIORITY alert is shown.
        if (babyData.CanChoose)
        {
            if (curPetData == null)
            {
                TipMgr.i.Alert(LocalLang.LACK_SLT_DOG);
                return;
            }
            InputPetNameUI.OpenUI(babyData, curPetData);
            OnClose();
        }
        else
        {
            TipMgr.i.Alert(LocalLang.OTHER_PRIORITY);
        }
    }
    /// <summary>
    /// 关闭ui
    /// </summary>
    public void OnClose()
    {
        // Clears the static instance before removal; BabyMgr.Check runs after this UI is removed.
        _i = null;
        GameTool.SetActive(gameObject, false);
        UIParent.RemoveUI<SelectPetUI>();
        BabyMgr.i.Check();
    }
}
