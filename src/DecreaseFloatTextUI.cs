/*
 * Shows queued number pop-ups one at a time. Any caller adds a type and amount to a static queue
 * through INote, and the live instance's Update takes the next entry only when the previous
 * animation has ended. Each entry sets the icon and label, moves this UI under MainUI's power
 * object, and plays a 2.5-second drift downward together with a fade out. OnFinish stops and
 * resets the tweens, hides the object and sets the flag that lets Update dequeue again.
 */
using UnityEngine;
using System.Collections;
using Com.Zalsafen.Game.Tool;
using Com.Zalsafen.Common.Tool;
using System.Collections.Generic;
using Com.Zalsafen.Game.Manager;

/// <summary>
/// Carries one pop-up request: a type that may pick the icon sprite, and the number written on the
/// label.
/// </summary>
public class DecreaseFloatParam
{
    public int nType;
    public int nNum;

    public DecreaseFloatParam()
    {

    }

    public DecreaseFloatParam(int type, int num)
    {
        nType = type;
        nNum = num;
    }
}

public class DecreaseFloatTextUI : YxBaseUI
{

    public UISprite m_icon;
    public UILabel m_lblNum;
    public GameObject m_obj;

    TweenPosition m_tweenPos;
    TweenAlpha m_tweenAlpha;

    Vector3 m_vEnergyPos;

    private static DecreaseFloatTextUI _ins;
    /// <summary>
    /// Returns null until an instance has run Awake.
    /// </summary>
    public static DecreaseFloatTextUI i { get { return _ins; } }

    /// <summary>
    /// True while no pop-up is playing; Update checks it so at most one entry is shown at a time.
    /// </summary>
    private bool isFinish = true;
    /// <summary>
    /// Static, so requests from any caller collect here even before an instance exists, and they
    /// wait until one runs Update.
    /// </summary>
    private static Queue<DecreaseFloatParam> m_queueFloatParam = new Queue<DecreaseFloatParam>();

    private static void OpenUI()
    {
        UIParent.AddUIToLayer<DecreaseFloatTextUI>(UILayerDef.FullScreenLayer, false);
    }

    public static void INote(int type, int num)
    {
        DecreaseFloatParam param = new DecreaseFloatParam(type, num);
        // Only enqueues; nothing appears until an instance's Update dequeues the entry.
        m_queueFloatParam.Enqueue(param);
    }

    // Use this for initialization
    void Awake()
    {
        _ins = this;
        // Reuses tweens already on m_obj and adds them only if missing; both stay disabled until
        // AddTweenAnim turns them on.
        m_tweenPos = m_obj.GetComponent<TweenPosition>();
        m_tweenAlpha = m_obj.GetComponent<TweenAlpha>();
        if (null == m_tweenPos)
        {
            m_tweenPos = m_obj.AddComponent<TweenPosition>();
        }
        if (null == m_tweenAlpha)
        {
            m_tweenAlpha = m_obj.AddComponent<TweenAlpha>();
        }

        m_tweenPos.enabled = false;
        m_tweenAlpha.enabled = false;

        m_obj.SetActive(false);
        
        // 固定坐标--能量icon值
        m_vEnergyPos = new Vector3(51, -38, 0);
    }

    void Start()
    {
        FreshLanguage();
    }

    // Update is called once per frame
    void Update()
    {
        // Example: three INote calls in one frame show the first entry now and the second only
        // after OnFinish, about 2.5 seconds later.
        if (isFinish && m_queueFloatParam.Count > 0)
        {
            isFinish = false;
            FloatUI(m_queueFloatParam.Dequeue());
        }
    }

    public override void FreshLanguage()
    {
        base.FreshLanguage();
        GameTool.SetUILabelFont(new UILabel[] { m_lblNum});
    }
    private void FloatUI(DecreaseFloatParam param)
    {
        if (param == null) return;

        int type = param.nType;

        // Only type 1 sets the sprite; any other type keeps whichever sprite an earlier pop-up
        // set.
        switch (type)
        {
            case 1://节操
                m_icon.spriteName = "nengliang";
                break;
            default:
                break;
        }

        m_lblNum.text = param.nNum.ToString(); ;

        AddTweenAnim();
    }

    private void AddTweenAnim()
    {
        // Reparents under MainUI's power object on every pop-up, so MainUI.i must exist whenever
        // an entry is shown.
        this.transform.parent = MainUI.i.m_powerObj.transform;

        this.transform.localPosition = Vector3.zero;
        
        // 起点
        m_tweenPos.from = m_vEnergyPos;
        // The end point is 50 units below the start, from (51, -38) to (51, -88).
        m_tweenPos.to = new Vector3(m_vEnergyPos.x, m_vEnergyPos.y - 50, 0);
        m_tweenPos.style = UITweener.Style.Once;
        m_tweenPos.duration = 2.5f;
        m_tweenPos.ResetToBeginning();
        // Only the position tween reports completion; the alpha tween has the same 2.5-second
        // duration, so both end together.
        m_tweenPos.AddOnFinished(OnFinish);

        m_tweenAlpha.from = 1;
        m_tweenAlpha.to = 0;
        m_tweenAlpha.style = UITweener.Style.Once;
        m_tweenAlpha.duration = 2.5f;
        m_tweenAlpha.ResetToBeginning();

        m_tweenPos.enabled = true;
        m_tweenAlpha.enabled = true;

        m_obj.SetActive(true);
    }

    void OnFinish()
    {
        m_tweenPos.enabled = false;
        m_tweenAlpha.enabled = false;

        // Puts the object back at the tween's start and sets the icon alpha to the fade's start
        // value before the next entry.
        m_obj.transform.localPosition = m_tweenPos.from;
        m_icon.alpha = m_tweenAlpha.from;

        // Releases Update to show the next queued entry.
        isFinish = true;

        m_obj.SetActive(false);
    }
}
