/*
 * Shows short notice texts one at a time in a banner, through one static instance. INote and
 * INoteForever build a NoticeParam, and AddNoticeParam drops duplicates and inserts the rest into
 * a queue ordered by level. When the previous notice is finished, Update takes the queue head and
 * plays the tween forward. For ONCE notices it also starts a four-second wait that plays the tween
 * in reverse; FOREVER notices stay until OnClose. OnFinish marks completion only after a reverse
 * play, which lets Update take the next notice.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;
using Com.Zalsafen.Common.Tool;
using Com.Zalsafen.Game.Const;
using Com.Zalsafen.Game.Tool;

public class NoticeUI : YxBaseUI
{
    const string m_PrefabPath = "Prefab/UI/NoticeUI";
    /// <summary>
    /// Set in Awake and cleared in OnDestroy; the static INote methods dereference it, so an
    /// instance must exist before any notice is posted.
    /// </summary>
    private static NoticeUI i;

    public UILabel labText;
    public TweenPosition playTween;

    public enum NoticeType
    {
        ONCE,
        FOREVER
    }

    /// <summary>
    /// Higher values are shown earlier: AddNoticeParam orders the queue by this value, highest
    /// first.
    /// </summary>
    public enum NoticeLevel
    {
        TOP_HEIGHT = 4,
        HEIGHT = 3,
        MID = 2,
        LOWER = 1,
    }

    public class NoticeParam
    {
        public string desc;
        public NoticeLevel noticeLevel;
        public NoticeType noticeType;

        public NoticeParam(NoticeType noticeType, NoticeLevel noticeLevel, string desc)
        {
            this.noticeType = noticeType;
            this.noticeLevel = noticeLevel;
            this.desc = desc;
        }

        /// <summary>
        /// Two params are equal when type, level and text all match; AddNoticeParam uses this to
        /// skip duplicates.
        /// </summary>
        public override bool Equals(object param)
        {
            if (param == null || param.GetType() != typeof(NoticeParam))
                return false;
            NoticeParam otherP = param as NoticeParam;
            return this.noticeLevel == otherP.noticeLevel && this.noticeType == otherP.noticeType && this.desc == otherP.desc;
        }
    }

    private bool isReverse = false;
    private NoticeParam curParam;
    private List<NoticeParam> noticeQue = new List<NoticeParam>();
    /// <summary>
    /// True while no notice is showing; Update dequeues only while it is true.
    /// </summary>
    private bool isFinish = true;
    private Coroutine waitCoroutine;

    void Awake()
    {
        i = this;
    }

    /// <summary>
    /// Creates the UI once; later calls return while the static instance exists.
    /// </summary>
    public static void GenerateUI()
    {
        if (i != null)
        {
            return;
        }

        var inst = UnityTools.GetResources<GameObject>(UIConst.GetUIPath("NoticeUI"), true);
        inst.transform.localPosition = Vector3.zero;
        inst.name = "NoticeUI";
        UIParent.AddUIToLayer<NoticeUI>(UILayerDef.TopLayer, inst.transform);
    }

    void OnDestroy()
    {
        i = null;
        noticeQue.Clear();
        noticeQue = null;
        labText = null;
        playTween = null;
        curParam = null;
    }

    public static void INote(string txt)
    {
        INote(txt, NoticeLevel.LOWER);
    }

    public static void INote(string txt, NoticeLevel noticeLevel)
    {
        if (CommonUtils.IsEmpty(txt))
        {
            DebugTool.Log("INote txt is Empty");
            return;
        }
        i.AddNoticeParam(new NoticeParam(NoticeType.ONCE, noticeLevel, txt));
    }

    public static void INoteForever(string txt)
    {
        INoteForever(txt, NoticeLevel.MID);
    }

    public static void INoteForever(string txt, NoticeLevel noticeLevel)
    {
        if (CommonUtils.IsEmpty(txt))
        {
            DebugTool.Log("INoteForever txt is Empty");
            return;
        }
        i.AddNoticeParam(new NoticeParam(NoticeType.FOREVER, noticeLevel, txt));
    }

    private void AddNoticeParam(NoticeParam noticeParam)
    {
        if (noticeParam == null)
        {
            DebugTool.Log("AddNoticeParam");
            return;
        }
        // A notice equal to the one on screen or to any queued one is dropped.
        if (curParam != null && noticeParam.Equals(curParam))
            return;

        for (int i = 0; i < noticeQue.Count; i++)
        {
            NoticeParam param = noticeQue[i];
            if (param.Equals(noticeParam))
                return;
        }


        // Scans from the tail for the last entry whose level is at or above the new one and
        // inserts after it, so higher levels go first and equal levels keep arrival order.
        // Example: with levels [4,2,1] and a new 2, index 2 (1) is lower and skipped, index 1 (2)
        // matches, and the insert at 2 gives [4,2,2,1].
        for (int i = noticeQue.Count - 1; i >= 0; i--)
        {
            if (noticeParam.noticeLevel > noticeQue[i].noticeLevel)
                continue;
            else
            {
                if (i + 1 < noticeQue.Count)
                    noticeQue.Insert(i + 1, noticeParam);
                else
                    noticeQue.Add(noticeParam);
                return;
            }
        }
        // No queued entry has an equal or higher level, so the notice goes to the front.
        noticeQue.Insert(0, noticeParam);
    }

    public override void FreshLanguage()
    {
        base.FreshLanguage();
        GameTool.SetUILabelFont(labText);
    }

    void Update()
    {
        if (isFinish && noticeQue.Count > 0)
        {
            isFinish = false;
            curParam = noticeQue[0];
            noticeQue.RemoveAt(0);
            labText.text = curParam.desc;
            playTween.PlayForward();
            isReverse = false;
            // Only ONCE notices get the timed reverse; FOREVER notices wait for OnClose.
            if (curParam.noticeType != NoticeType.FOREVER)
                waitCoroutine = StartCoroutine(WaitToDisplay());

            AudioFactory.i.PlaySound("Audio/Sound/notice");
        }
    }

    IEnumerator WaitToDisplay()
    {
        yield return new WaitForSeconds(4);
        PlayReverse();
    }

    /// <summary>
    /// Only a reverse play ends the notice; at the end of the forward play isReverse is false, so
    /// nothing changes.
    /// </summary>
    public void OnFinish()
    {
        if (isReverse)
        {
            curParam = null;
            isFinish = true;
        }
    }

    void OnClose()
    {
        //防止重复点击
        if (playTween.enabled)
            return;
        // Stopping the wait coroutine keeps it from calling PlayReverse a second time on a notice
        // that is already closing.
        if (!isReverse)
        {
            if (waitCoroutine != null)
            {
                StopCoroutine(waitCoroutine);
                waitCoroutine = null;
            }
            PlayReverse();
        }
    }

    /// <summary>
    /// isReverse is set before the reverse play, so OnFinish treats the next tween end as
    /// completion.
    /// </summary>
    void PlayReverse()
    {
        isReverse = true;
        playTween.PlayReverse();
    }

    // Use this for initialization
    void Start()
    {
        FreshLanguage();
    }
}
