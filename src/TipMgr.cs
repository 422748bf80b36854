/*
 * Queues dialog tips and shows them one at a time through a single TipUI. Every Alert and Confirm
 * overload builds a TipParam and passes it to AddTip, which appends it to the list; the first
 * entry is the tip on screen. Update shows that entry once after a tip lands in an empty list,
 * creating the TipUI when first needed. RemoveTip, called by TipUI when a button is pressed, drops
 * the finished tip and shows the next. GC discards the shared instance, so the next access starts
 * with an empty queue.
 */
using System;
using System.Collections.Generic;
using Com.Zalsafen.Common.Manager;
using Com.Zalsafen.Common.Tool;
using Com.Zalsafen.Game.Const;
using Com.Zalsafen.Game.Manager;
using UnityEngine;

public class TipMgr
{
    private TipUI m_tipUI;

    private List<TipParam> m_tipList;

    private static TipMgr _i;

    /// <summary>
    /// Set only when a tip is added to an empty list, and cleared once Update has shown it, so
    /// Update shows the head tip a single time.
    /// </summary>
    bool updateExecute = false;

    private TipMgr()
    {
        m_tipList = new List<TipParam>();
    }

    public static TipMgr i
    {
        get
        {
            if (_i == null)
            {
                _i = new TipMgr();
            }
            return _i;
        }
    }

    public void Alert(string title, string text, string ok, CallFunc callBack = null, object param = null, TipLevel lv = TipLevel.TIP)
    {
        TipParam tp = new TipParam(title, text, ok, callBack, param, lv);
        AddTip(tp);
    }

    /// <summary>
    /// The title is the hint text and the only button uses the confirm text, with no callback.
    /// </summary>
    public void Alert(string text)
    {
        TipParam tp = new TipParam(text);
        AddTip(tp);
    }

    public void Alert(string text, CallFunc callBack, object param = null)
    {
        TipParam tp = new TipParam(text);
        tp.m_OkCallFunc  = callBack;
        tp.m_OkParam = param;
        AddTip(tp);
    }

    public void Confirm(string text, string ok, CallFunc okCallBack, object okParam)
    {
        TipParam tp = new TipParam(LocalLang.HINT, text, ok, okCallBack, okParam, LocalLang.CANCEL, null, null,
            TipLevel.TIP);
        AddTip(tp);
    }
    public void Confirm(string text, CallFunc okCallBack, object okParam = null)
    {
        TipParam tp = new TipParam(LocalLang.HINT, text, LocalLang.CONFIRM, okCallBack, okParam, LocalLang.CANCEL,
            null, null, TipLevel.TIP);
        AddTip(tp);
    }

    /// <summary>
    /// Unlike the Confirm overloads, this builds a single-button OK layout.
    /// </summary>
    public void ConfirWithNoCancel(string text, CallFunc callBack, object param)
    {
        TipParam tp = new TipParam(LocalLang.HINT, text, LocalLang.OKBTN, callBack, param, TipLevel.TIP);
        AddTip(tp);
    }

    /// <summary>
    /// Uses an empty title. Besides what the no-title variant below does, this one also takes a
    /// cancel callback and its parameter.
    /// </summary>
    public void ConfirmWithCancel(string text, CallFunc okCallBack, object param = null, CallFunc cancelCallBack = null, object cancelParam = null)
    {
        TipParam tp = new TipParam(String.Empty, text, LocalLang.CONFIRM, okCallBack, param, LocalLang.CANCEL,
            cancelCallBack, cancelParam, TipLevel.TIP);
        AddTip(tp);
    }
    public void ConfirmWithNoTitle(string text, CallFunc okCallBack, object param = null)
    {
        TipParam tp = new TipParam(String.Empty, text, LocalLang.CONFIRM, okCallBack, param, LocalLang.CANCEL,
            null, null, TipLevel.TIP);
        AddTip(tp);
    }
    public void ConfirmWithTitle(string title, string text, CallFunc okCallBack, object param = null)
    {
        TipParam tp = new TipParam(title, text, LocalLang.CONFIRM, okCallBack, param, LocalLang.CANCEL,
            null, null, TipLevel.TIP);
        AddTip(tp);
    }

    public void Confirm(string title, string text, string ok, CallFunc okCallBack, object okParam, string cancel, CallFunc cancelCallBack = null, object cancelParam = null, TipLevel lv = TipLevel.TIP)
    {
        TipParam tp = new TipParam(title, text, ok, okCallBack, okParam, cancel, cancelCallBack, cancelParam, lv);
        AddTip(tp);
    }

    public void Update()
    {
        if (!updateExecute)
        {
            return;
        }
        // Nothing appears until Update is called while the flag is set and a tip is waiting.
        if (m_tipList.Count <= 0)
        {
            return;
        }
        if (m_tipUI == null)
        {
            GenerateTipUI();
        }
        this.m_tipUI.ShowTip(m_tipList[0]);
        updateExecute = false;

    }

    public void AddTip(TipParam param)
    {
        if (param == null)
        {
            return;
        }

        // Only the first tip of an idle queue triggers Update. Later tips wait in order and are
        // shown by RemoveTip.
        if (m_tipList.Count == 0)
        {
            m_tipList.Add(param);
            updateExecute = true;
        }
        else
        {
            m_tipList.Add(param);
        }
    }

    /// <summary>
    /// Removes by reference. Example: with tips A and B queued, if A's OK callback queues C, the
    /// list becomes A, B, C. Removing A then shows B directly, without waiting for Update, and C
    /// stays behind it.
    /// </summary>
    public void RemoveTip(TipParam param)
    {
        m_tipList.Remove(param);

        if (m_tipList.Count != 0)
        {
            this.m_tipUI.ShowTip(m_tipList[0]);
        }
    }

    private void GenerateTipUI()
    {
        // The prefab is placed under the top UI layer and hidden until ShowTip turns it on.
        GameObject goPrefab = UnityTools.GetResources<GameObject>(UIConst.GetUIPath("TipUI"), true);

        goPrefab.transform.localPosition = Vector3.zero;

        goPrefab.name = "TipUI";

        m_tipUI = UIParent.AddUIToLayer<TipUI>(UILayerDef.TopLayer,goPrefab.transform);

        m_tipUI.IsAct = false;

    }

    public void GC()
    {
        _i = null;
    }

}

public class TipParam
{
    public TipLevel m_lv;

    public TipLayout m_lay;

    public String m_strTitle;

    public String m_strText;

    public String m_strOk;

    public String m_strCancel;

    public CallFunc m_OkCallFunc;

    public CallFunc m_CancelCallFunc;

    public object m_OkParam;

    public object m_CancelParam;

    /// <summary>
    /// Single-text tip: hint title, confirm button, no callback and OK layout.
    /// </summary>
    public TipParam(String text) : this(LocalLang.HINT, text, LocalLang.CONFIRM, null, null, TipLevel.TIP)
    {

    }


    /// <summary>
    /// The constructor chosen fixes the layout: this one gives OK with an empty cancel text, and
    /// the one below gives OKCANCEL.
    /// </summary>
    public TipParam(String title, String text, String ok, CallFunc callBack, object param, TipLevel lv = TipLevel.TIP)
    {
        this.Init(title, text, ok, callBack, param, String.Empty, null, null, lv, TipLayout.OK);
    }

    public TipParam(String title, String text, String ok, CallFunc okCallBack, object okParam, String cancel,
        CallFunc cancelCallBack, object cancelParam, TipLevel lv = TipLevel.TIP)
    {
        this.Init(title, text, ok, okCallBack, okParam, cancel, cancelCallBack, cancelParam, lv, TipLayout.OKCANCEL);
    }

    private void Init(String title, String text, String ok, CallFunc okCallBack, object okParam, String cancel,
        CallFunc cancelCallBack, object cancelParam, TipLevel lv, TipLayout lay)
    {
        m_lv = lv;

        m_lay = lay;

        m_strTitle = title;

        m_strText = text;

        m_strOk = ok;

        m_OkCallFunc  = okCallBack;

        m_OkParam = okParam;

        m_strCancel = cancel;

        m_CancelCallFunc = cancelCallBack;

        m_CancelParam = cancelParam;
    }

}
