/*
 * Settings panel that toggles music and sound effects, switches accounts according to the current
 * platform, and opens the about page or the first-charge panel. Start copies the audio flags from
 * AudioFactory, then sets fonts, label texts and sprites, in that order. Each toggle flips its
 * flag, saves it to PlayerPrefs as 1 or 0, pushes it back to AudioFactory and redraws the icons.
 * Switching accounts takes one of three routes: platform "2100" submits player info and opens the
 * game center; web and platform "602" only show an alert; every other platform confirms first and
 * then logs out through the platform or clears the saved local account.
 */
using Com.Zalsafen.Common.Dto.Impl;
using Com.Zalsafen.Common.Manager;
using Com.Zalsafen.Common.Plat;
using Com.Zalsafen.Common.Tool;
using Com.Zalsafen.Game.Manager;
using Com.Zalsafen.Game.Tool;
using System.Collections;
using UnityEngine;


public class SettingUI : YxBaseUI
{
    public UILabel music_lbl;//音乐设置
    public UILabel effect_lbl;//效果音乐设置
    public UILabel aboutUs_lbl;//关于我们
    public UILabel switchAccountlbl;//切换账号
    public UILabel setting_Title;//设置标题
    public UIButton switchAccountBtn;//切换账号按钮
    public UIButton firstChargeBtn;//充值双倍按钮 //已改为首充转盘

    public UISprite musicSprite;//音乐设置
    public UISprite musicForbiddenSprite;//禁止图标 //此次把显示和禁用设置成一个按钮 图片在这里

    public UISprite effectSprite;//音效
    public UISprite effectForbiddenSprite;//禁止音效

    static SettingUI ins;
    public static SettingUI i { get { return ins; } }

    /// <summary>
    /// These defaults are replaced in Start by AudioFactory's current flags.
    /// </summary>
    private bool IsHaveMusic = true;
    private bool IsHaveEffect = true;

    #region 打开与关闭
    //打开界面
    public static void OpenUI()
    {
        UIParent.AddUIToLayer<SettingUI>(UILayerDef.MiddleLayer);
    }
    #endregion

    #region 按钮响应事件
    //点击切换账号
    public void OnClickSwitchAccount()
    {
        // On "2100" the button submits nickname, plate and level to native code rather than
        // switching accounts; InitUI relabels the button to match.
        if (PrisaLin.GetPlat() == "2100")
        {
            NativeDto dto = GameTool.GetDto<NativeDto>();
            dto.realMethod = "submitInfo";
            dto.nickName = UserMgr.i.MyUserData.m_NickName;
            dto.plate = UserMgr.i.MyUserData.nPlate;
            dto.level = UserMgr.i.MyUserData.m_nLv.ToString();
            PrisaLin.CallNativeJSON("submitInfo", dto);
            PrisaLin.CallNativeJSON("showGameCenter");
            return;
        }
        else if (PrisaLin.GetCurrentPlatform().WebPlat())
        {
            TipMgr.i.Alert("web" + LocalLang.CANT_OPT);
            return;
        }
        else if (PrisaLin.GetPlat() == "602")
        {
            TipMgr.i.Alert("facebook" + LocalLang.CANT_OPT);
            return;
        }
        // The confirm prompt leads to OnClickOk. Its cancel handler is empty, so cancelling does
        // nothing.
        var t = new TipParam(string.Empty, LocalLang.CANCEL_CURRENT_USER, LocalLang.CONFIRM, new CallFunc(OnClickOk), null, LocalLang.CANCEL, new CallFunc(OnClickCancel), null, TipLevel.TIP);
        TipMgr.i.AddTip(t);
    }

    public void OnClickFirstCharge()
    {
        UIParent.AddUIToLayer<LoginAwardsUI>(UILayerDef.MiddleLayer);
        // LoginAwardsUI.i is read right after AddUIToLayer, so that call must already have created
        // the panel.
        LoginAwardsUI.i.mState = LoginAwardsUI.State.LoginAwards;
        CloseUI();
    }

    //点击关于我们
    public void OnClickAboutUs()
    {
        Application.OpenURL(YxCfgMgr.i.yxCfgData.aboutURL);
        return;
    }

    //点击确认
    void CallBackConfirmMinuPlatLogout(object param)
    {
        PlatLogout();
    }

    /// <summary>
    /// Logs out through the platform, runs Global's GC and flags the loading screen for an account
    /// switch.
    /// </summary>
    void PlatLogout()
    {
        PrisaLin.GetCurrentPlatform().Logout();
        Global.i.GC();
        LoadUI.isSwitchAccount = true;
    }

    //点击确认
    public void OnClickOk(object param)
    {
        // On platform-login builds, "800" confirms and then logs out through PlatLogout. "900"
        // only shows a hint and does not log out. Every other platform of this kind logs out
        // immediately.
        if (PrisaLin.GetCurrentPlatform().PlatLogin())
        {
            if (PrisaLin.GetPlat() == "800")
            {
                TipMgr.i.Confirm(LocalLang.SWITCH_ACCOUNT_HINT_MINU, CallBackConfirmMinuPlatLogout);
            }
            else if (PrisaLin.GetPlat() == "900")
            {
                TipMgr.i.Alert(LocalLang.SWITCH_ACCOUNT_HINT_HUWEI);
            }
            else
            {
                PrisaLin.GetCurrentPlatform().Logout();
                Global.i.GC();
                LoadUI.isSwitchAccount = true;
            }
            return;
        }

        string username = string.Empty;
        string password = string.Empty;

        LoadMgr.i.TryGetAccount(out username, out password);
    
        // Only when both the saved username and password are empty does the user bind an account
        // first. If just one is empty, the switch proceeds.
        if (CommonUtils.IsEmpty(username) && CommonUtils.IsEmpty(password))
        {
            BindAccountUI.OpenUI(BindCallBack);
            return;
        }

        LoadUI.isSwitchAccount = true;
        LoadMgr.i.ClearAccount();
        Global.i.GC();
    }

    public void BindCallBack(object param)
    {
        // Waits one second after binding before closing and switching.
        StartCoroutine(WaitForSecondsSwitch());
    }

    IEnumerator WaitForSecondsSwitch()
    {
        yield return new WaitForSeconds(1);
        CloseUI();
        LoadUI.isSwitchAccount = true;
        LoadMgr.i.ClearAccount();
        Global.i.GC();
    }

    //点击取消
    public void OnClickCancel(object param)
    {

    }

    //音乐按钮点击事件
    public void OnClickMusicBtn()
    {
        if (IsHaveMusic)
        {
            IsHaveMusic = false;
        }
        else
        {
            IsHaveMusic = true;
        }
        int state = IsHaveMusic ? 1 : 0 ;
        // Music is saved under "IsPlaySound" and effects under "IsPlayEffect", as 1 for on and 0
        // for off.
        UnityTools.SetPlayerPrefsInt("IsPlaySound", state);
        AudioFactory.m_bMusicPlay = IsHaveMusic;
        FreshUI();
    }

    public void OnClickEffectBtn()
    {
        if (IsHaveEffect)
        {
            IsHaveEffect = false;
        }
        else
        {
            IsHaveEffect = true;
        }
        int state = IsHaveEffect ? 1 : 0;
        UnityTools.SetPlayerPrefsInt("IsPlayEffect", state);
        AudioFactory.m_bSoundPlay = IsHaveEffect;
        FreshUI();
    }
    #endregion

    #region 关闭面板
    //关闭面板
    public void CloseUI()
    {
        UIParent.RemoveUI<SettingUI>();
        // The close sound plays after the panel is removed.
        AudioFactory.i.PlaySound("Audio/Sound/btn_xx");
    }
    #endregion

    void Awake()
    {
        ins = this;
    }

    void Start()
    {
        IsHaveEffect = AudioFactory.m_bSoundPlay;
        IsHaveMusic = AudioFactory.m_bMusicPlay;
        FreshLanguage();
        InitUI();
        FreshUI();
    }


    #region 初始化界面
    //初始化界面
    private void InitUI()
    {
        music_lbl.text = LocalLang.MUSIC;
        effect_lbl.text = LocalLang.SOUND_EFFECT;
        setting_Title.text = LocalLang.SETTINGS;
        GameTool.SetUILabelText(switchAccountlbl, PrisaLin.GetPlat() == "2100" ? LocalLang.SUBMIT_INFO : LocalLang.SWITCH_ACCOUNT);
        GameTool.SetUILabelText(aboutUs_lbl, LocalLang.ABOUT_US);
    }
    #endregion

    private void FreshUI()
    {
        // Each icon shows its normal sprite when the flag is on and its "forbidden" sprite when it
        // is off.
        if (IsHaveMusic)
        {
            musicSprite.spriteName = "Music";
        }
        else
        {
            musicSprite.spriteName = "forbiddenMusic";
        }
        if (IsHaveEffect)
        {
            effectSprite.spriteName = "Effect";
        }
        else
        {
            effectSprite.spriteName = "forbiddenEffect";
        }
    }
    /// <summary>
    /// Only reassigns label fonts; the label texts are set once in InitUI.
    /// </summary>
    public override void FreshLanguage()
    {
        GameTool.SetUILabelFont(music_lbl, effect_lbl, setting_Title, aboutUs_lbl, switchAccountlbl);
    }
}
