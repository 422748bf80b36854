/*
 * Dialog panel that displays one TipParam at a time for TipMgr. ShowTip stores the tip, shows the
 * panel, hides or shows the cancel button by layout and writes the texts. A button press hides the
 * panel and runs the matching callback with its parameter. It then tells TipMgr to remove the tip,
 * which shows the next one if any.
 */
using Com.Zalsafen.Common.Tool;
using UnityEngine;
using Com.Zalsafen.Game.Tool;
using Sfs2X.Entities.Data;
using Com.Zalsafen.Game.Const;
using Com.Zalsafen.Game.Manager;
using Com.Zalsafen.Game.Logic;

public class TipUI : YxBaseUI {

    const int LOCAL_WIDTH = 54;

    public Transform m_bg;

    public GameObject m_BtnOK;

    public GameObject m_BtnCancel;

    public UILabel m_lblTitle;

    public UILabel m_lblText;

    private TipParam m_currParam;

    private bool m_isAct;

    /// <summary>
    /// Setting it also turns the panel's GameObject on or off to match.
    /// </summary>
    public bool IsAct
    {
        get
        {
            return m_isAct;
        }
        set
        {
            this.m_isAct = value;
            UnityTools.SetActive(m_isAct, gameObject);
        }
    }

    public override void FreshLanguage()
    {
        base.FreshLanguage();
        GameTool.SetUILabelFont(new UILabel[] { m_lblTitle, m_lblText });
        GameTool.SetBtnFont(new GameObject[] { m_BtnOK, m_BtnCancel });

    }

    private void InitTxt()
    {
        GameTool.SetUILabelText(this.m_lblTitle, this.m_currParam.m_strTitle);

        GameTool.SetUILabelText(this.m_lblText, this.m_currParam.m_strText);

        // Button texts are only written when non-empty, so an OK-layout tip leaves the hidden
        // cancel button with its previous text.
        if (!CommonUtils.IsEmpty(this.m_currParam.m_strOk))
        {
            GameTool.SetBtnText(this.m_BtnOK, this.m_currParam.m_strOk);
        }
        if (!CommonUtils.IsEmpty(this.m_currParam.m_strCancel))
        {
            GameTool.SetBtnText(this.m_BtnCancel, this.m_currParam.m_strCancel);
        }
    }

    public void ShowTip(TipParam param)
    {
        m_currParam = param;

        IsAct = true;

        switch (this.m_currParam.m_lay)
        {
            case TipLayout.OK:

                UnityTools.SetActive(false, m_BtnCancel);

                break;

            case TipLayout.OKCANCEL:

                UnityTools.SetActive(true, m_BtnCancel);

                break;
        }
        this.FreshLanguage();
        this.InitTxt();
    }

    private void OnBtnClick(GameObject obj)
    {
        if (obj == this.m_BtnOK)
        {
            IsAct = false;

            // The callback runs before RemoveTip, so a tip queued inside it is placed after any
            // tips already waiting.
            if (m_currParam.m_OkCallFunc != null)
            {
                m_currParam.m_OkCallFunc(m_currParam.m_OkParam);
            }
            TipMgr.i.RemoveTip(m_currParam);

            AudioFactory.i.PlayBtnClickOk();
        }
        else if (obj == this.m_BtnCancel)
        {
            OnCancel();
            AudioFactory.i.PlayBtnClickCancel();
        }
    }


    /// <summary>
    /// 取消
    /// </summary>
    public void OnCancel()
    {
        // Public so the cancel path can run without the button. This path does not play the cancel
        // sound itself.
        IsAct = false;
        if (m_currParam.m_CancelCallFunc != null)
        {
            m_currParam.m_CancelCallFunc(m_currParam.m_CancelParam);
        }
        TipMgr.i.RemoveTip(m_currParam);
    }

}
