/*
 * Shows travel notices one at a time from a static queue filled by the Note overloads. Update
 * dequeues only when isFinish is set. PopUI fills the title and either the icon-and-content view
 * or the text-only view, plays the tween forward and plays it back after 2 seconds. The tween's
 * finished callback sets isFinish only after a reverse has been requested, so the end of the
 * forward play doesn't release the queue. OnCloseBtn lets the user start the reverse early.
 * CacheUI creates the instance on the top layer when none exists.
 */
using UnityEngine;
using System.Collections;
using Com.Zalsafen.Common.Const;
using Com.Zalsafen.Common.Tool;

public class TravelNoticeParam
{
    public string title;
    public string content;
    public string iconPath;

    public TravelNoticeParam(string ttTxt, string ctTxt, string path)
    {
        title = ttTxt;
        content = ctTxt;
        iconPath = path;
    }
    public TravelNoticeParam()
    {
    }
}

public class TravelNoticeUI : YxBaseUI
{
    public UILabel m_lblTitle;
    public UILabel m_lblContent;
    public UILabel m_lblonlyTxtContent;
    public UITexture m_ttIcon;
    public TweenPosition m_tween;
    public GameObject m_objIconBox;

    private bool isFinish = true;
    private bool isReverse = false;

    private static TravelNoticeUI _ins;
    public static TravelNoticeUI i { get { return _ins; } }
    public static System.Collections.Generic.Queue<TravelNoticeParam> m_queueNoticeParam = new System.Collections.Generic.Queue<TravelNoticeParam>();

    /// <summary>
    /// With no instance this returns true even if notices are still queued.
    /// </summary>
    public static bool IsAllDone
    {
        get
        {
            if (null == _ins)
            {
                return true;
            }
            return m_queueNoticeParam.Count <= 0 && _ins.isFinish;
        }
    }

    public static void Note(string title, string content, string iconPath)
    {
        TravelNoticeParam param = new TravelNoticeParam(title, content, iconPath);
        m_queueNoticeParam.Enqueue(param);
    }

    /// <summary>
    /// Queues with an empty title; unlike the one-argument overload, empty content is still queued.
    /// </summary>
    public static void Note(string content, string iconPath)
    {
        TravelNoticeParam param = new TravelNoticeParam(string.Empty, content, iconPath);
        m_queueNoticeParam.Enqueue(param);
    }

    /// <summary>
    /// 无标题无 icon
    /// </summary>
    public static void Note(string content)
    {
        if (CommonUtils.IsEmpty(content)) return;

        TravelNoticeParam param = new TravelNoticeParam(string.Empty, content, string.Empty);
        m_queueNoticeParam.Enqueue(param);
    }

    // Use this for initialization
    void Awake()
    {
        _ins = this;
    }

    void Start()
    {
        // Runs a reverse before any notice; isReverse is false then, so its finish leaves isFinish
        // unchanged.
        m_tween.PlayReverse();
        m_tween.AddOnFinished(OnFinish);
    }

    // Update is called once per frame
    void Update()
    {
        if (isFinish && m_queueNoticeParam.Count > 0)
        {
            isFinish = false;
            // Cleared so OnFinish ignores the end of the forward play.
            isReverse = false;
            PopUI(m_queueNoticeParam.Dequeue());
        }
    }
    void OnDestroy()
    {
        // Cleared so IsAllDone and CacheUI treat the UI as absent.
        _ins = null;
    }

    public static void CacheUI()
    {
        if (_ins == null)
        {
            UIParent.AddUIToLayer<TravelNoticeUI>(UILayerDef.TopLayer, false);
        }
    }

    public void OnFinish()
    {
        if (isReverse)
        {
            isFinish = true;
        }
    }

    public void OnCloseBtn()
    {
        // Ignored while the tween is playing or a reverse has started, so closing works only after
        // the forward play has finished.
        if (m_tween.enabled) return;

        if (!isReverse)
        {
            PlayReverse();
        }
    }

    private void PopUI(TravelNoticeParam param)
    {
        if (param == null || transform == null) return;

        m_lblTitle.text = param.title;


        // An empty icon path picks the text-only label; otherwise the content sits beside an icon
        // loaded with key "1".
        if (CommonUtils.IsEmpty(param.iconPath))
        {
            m_objIconBox.gameObject.SetActive(false);
            m_lblonlyTxtContent.gameObject.SetActive(true);
            m_lblonlyTxtContent.text = param.content;
            m_lblContent.gameObject.SetActive(false);
        }
        else
        {
            m_lblContent.gameObject.SetActive(true);
            m_lblContent.text = param.content;
            m_objIconBox.gameObject.SetActive(true);
            m_lblonlyTxtContent.gameObject.SetActive(false);
            UnityTools.GetRes<Texture>(param.iconPath, "1", UnityTools.TextureCallBack, m_ttIcon);
        }

        m_tween.PlayForward();

        AudioFactory.i.PlaySound("Audio/Sound/notice", false);
        StartCoroutine(WaitForReverse());
    }

    IEnumerator WaitForReverse()
    {
        yield return new WaitForSeconds(2.0f);

        PlayReverse();
    }
    private void PlayReverse()
    {
        // Set before the reverse starts so OnFinish at its end releases the queue.
        isReverse = true;
        m_tween.PlayReverse();
    }
}
