/*
 * Chat panel controller that turns messages into HTML lines through ChatTextBuilder and shows them
 * in an NGUIHTML view. The lines build up in a rolling buffer that shows only the most recent
 * entries. Typed text and recorded voice from the local user are not shown here but passed to
 * subscribers of SayText and SayRecord. Voice clips are stored under a running index written into
 * the chat line, and a clicked voice link comes back through OnClickVoiceSymble to play the
 * matching clip. ClickChatContent toggles between a small and a big panel with a tween, and
 * FinishTweenPosition must run after each toggle to release the click lock.
 */
using Com.Zalsafen.Common.Data;
using Com.Zalsafen.Common.Tool;
using Com.Zalsafen.Game.Tool;
using UnityEngine;
using System.Collections.Generic;
using HTMLEngine.NGUI;
using HTMLEngine;
using Com.Zalsafen.Game.Manager;
using System.Text;

public class ChatUI : YxBaseUI
{
    public ChatUI() { }
    public enum ChatState { None, SmallChatWindow, BigChatWindow, Face};
    public enum BigChatWindowState { None, Input, Record };

    public delegate void VoidStringStringDelegate(string userid, string txt);
    public delegate void VoidStringAudioClipDelegate(string userid, List<float[]> list, float clipLen);

    /// <summary>
    /// strBuild keeps at most RECORD_LIMIT entries, and only the last RECORD_DISPLAY_LIMIT of them
    /// are shown.
    /// </summary>
    const int RECORD_LIMIT = 100;
    const int RECORD_DISPLAY_LIMIT = 50;

    const string ARR_DOWN = "arrowdown";
    const string ARR_UP = "arrowup";
    const string BG_CLOSE = "bg_close";
    const string BG_OPEN = "bg_close";

    [SerializeField]
    private Transform bigChatWindoow;
    [SerializeField]
    private Transform faceWindow;
    [SerializeField]
    private Transform btnSend;
    [SerializeField]
    private Transform inputRoot;
    [SerializeField]
    private Transform recoardRoot;
    [SerializeField]
    private UIInput inpitBox;
    [SerializeField]
    public VoiceRecorder recorder;
    [SerializeField]
    private UISprite sprArrrow;
    [SerializeField]
    private UISprite sprBg;

    private ChatTextBuilder m_text_builder = null;
    /// <summary>
    /// Length of each entry in strBuild, in the same order, so curStartIndex can be advanced by
    /// whole entries.
    /// </summary>
    private List<int> chatLength = new List<int>();

    /// <summary>
    /// Key of the most recent voice clip; it runs from 1 to 0xffffff and then wraps back to 1.
    /// </summary>
    private int audioClipIndex = 0;

    private Dictionary<int, AudioClipInfo> audioClipDic = new Dictionary<int, AudioClipInfo>();

    public TweenPosition contentTwPos;
    public NGUIHTML html;
    public UIPanel worldPanel;

    private StringBuilder strBuild = new StringBuilder();
    /// <summary>
    /// Character offset in strBuild where the displayed part begins.
    /// </summary>
    private int curStartIndex = 0;
    /// <summary>
    /// Count of entries added since this component was created; it never resets and only drives the
    /// scroll choice in CheckHtmlArea.
    /// </summary>
    private int addCount = 0;

    [HideInInspector]
    public bool chatContentSmall = true;

    /// <summary>
    /// Set by ClickChatContent and cleared by FinishTweenPosition, so a second toggle is ignored
    /// while the tween runs.
    /// </summary>
    bool isClicking = false;

    /// <summary>
    /// 文字 UserId, Txt 
    /// </summary>
    public event VoidStringStringDelegate SayText;
    /// <summary>
    /// 录音 UserId, 采样数据片段 , 时间长度
    /// </summary>
    public event VoidStringAudioClipDelegate SayRecord;

    void Awake()
    {
        contentTwPos.enabled = false;
        
        // Paired with the unsubscribe in OnDestroy.
        recorder.OnClipGenerated += OnClipGenerated;

        m_text_builder = new ChatTextBuilder(GetMyUserName());

        HtEngine.RegisterLogger(new HTMLEngine.Unity3D.Unity3DLogger());
        HtEngine.RegisterDevice(new NGUIDevice());
        HtEngine.LinkHoverColor = HtColor.Parse("#FF4444");
        HtEngine.LinkPressedFactor = 0.5f;
        // This name matches LableCharacterSelecter.onLinkClicked, which forwards voice link text
        // to OnClickVoiceSymble.
        HtEngine.LinkFunctionName = "onLinkClicked";

        audioClipDic.Clear();

        sprArrrow.spriteName = ARR_UP;
        sprBg.spriteName = BG_CLOSE;

        InitUipanelSmall();
        html.autoScroll = NGUIHTML.AutoScrollType.AUTO_TOP;
    }

    protected void Start()
    {
        FreshLanguage();
    }

    public override void FreshLanguage()
    {
        base.FreshLanguage();
        GameTool.SetInputFont(new UIInput[] { inpitBox });
    }

    void OnDestroy()
    {
        recorder.OnClipGenerated -= OnClipGenerated;
    }

    string GetMyUserName()
    {
        return UserMgr.i.MyUserData.m_NickName;
    }

    /// <summary>
    /// With refreshTicket false the line is only built and returned, not shown.
    /// </summary>
    public string AddText(UserData user, string txt, bool refreshTicket = false)
    {
        string text = m_text_builder.GetChatText(user, txt);
        if (refreshTicket)
        {
            AddTo(text);
        }
        return text;
    }


    /// <summary>
    /// Empty text returns before the sound plays or any counter changes.
    /// </summary>
    void AddTo(string txt, bool isVoice = false)
    {
        if (CommonUtils.IsEmpty(txt))
        {
            return;
        }

        if (isVoice)
        {
            AudioFactory.i.PlaySound("Audio/Sound/park_chat_voice");
        }
        else
        {
            AudioFactory.i.PlaySound("Audio/Sound/park_chat_txt");
        }

        // Trace: at 100 stored entries, curStartIndex already equals the length of the first 50.
        // The next add drops those 50 lengths and characters, resets the offset, and appends entry
        // 51. Because the count is now over 50, the offset then moves past one entry, so the last
        // 50 remain visible.
        addCount++;
        if (chatLength.Count >= RECORD_LIMIT)
        {
            chatLength.RemoveRange(0, RECORD_DISPLAY_LIMIT);
            strBuild.Remove(0, curStartIndex);
            curStartIndex = 0;
        }
        chatLength.Add(txt.Length);
        strBuild.Append(txt);
        if (chatLength.Count > RECORD_DISPLAY_LIMIT)
        {
            curStartIndex += chatLength[chatLength.Count - RECORD_DISPLAY_LIMIT - 1];
        }
        CheckHtmlArea();

    }

    /// <summary>
    /// The small panel stays top-aligned only for the first entry and the big panel for the first
    /// seven; after that both follow the newest line.
    /// </summary>
    void CheckHtmlArea()
    {
        if (chatContentSmall)
        {
            if (addCount <= 1)
            {
                html.autoScroll = NGUIHTML.AutoScrollType.AUTO_TOP;
            }
            else
            {
                html.autoScroll = NGUIHTML.AutoScrollType.AUTO_BOTTOM;
            }
        }
        else
        {
            if (addCount <= 7)
            {
                html.autoScroll = NGUIHTML.AutoScrollType.AUTO_TOP;
            }
            else
            {
                html.autoScroll = NGUIHTML.AutoScrollType.AUTO_BOTTOM;
            }
        }
        // The whole visible window is reassigned on every call.
        html.html = strBuild.ToString().Substring(curStartIndex);
    }

    public string AddHintText(string txt)
    {
        string text = m_text_builder.GetHintText(txt);
        AddTo(text);
        return text;
    }

    /// <summary>
    /// With refreshTicket false the index is not advanced and the built line is thrown away, so
    /// nothing is shown or stored.
    /// </summary>
    public void AddVoice(UserData user, AudioClip clip, float clipDuration, bool refreshTicket = false)
    {
        if (refreshTicket)
        {
            audioClipIndex++;
            if (audioClipIndex > 0xffffff)
            {
                audioClipIndex = 1;
            }
        }
        // The key is written with CommonUtils.ToString(..., 16) and read back with
        // CommonUtils.ParseInt16 in OnClickVoiceSymble, so both must use the same format.
        string text = m_text_builder.GetChatVoice(user, "<img src='ParkUIAtlas/voice'>", CommonUtils.ToString(audioClipIndex, 16), Mathf.RoundToInt(clipDuration).ToString() + " \"");
        if (refreshTicket)
        {
            AddTo(text, true);
            // After the index wraps, a reused key replaces the older clip.
            audioClipDic[audioClipIndex] = new AudioClipInfo(clip, clipDuration);
        }
        
    }

    #region override
    #endregion

    #region private
    //OnClick

    public void OnClickFace()
    {
        if (GameTool.IsActive(faceWindow.gameObject))
            GameTool.SetActive(faceWindow.gameObject, false);
        else
            GameTool.SetActive(faceWindow.gameObject, true);
    }

    void OnClickChat()
    {
        UIParent.HideUI<MenuUI>();
    }

    void OnClickInput()
    {
        GameTool.SetActive(recoardRoot.gameObject, false);
        GameTool.SetActive(inputRoot.gameObject, true);
    }

    void OnClickVoice()
    {
        GameTool.SetActive(recoardRoot.gameObject, true);
        GameTool.SetActive(inputRoot.gameObject, false);
    }

    /// <summary>
    /// The box is cleared before filtering; nothing is added to the chat view here, only the
    /// SayText event fires.
    /// </summary>
    void OnClickSend()
    {
        string text = inpitBox.value;
        if (string.IsNullOrEmpty(text))
        {//如果消息为空 不作处理
            return;
        }
        inpitBox.value = string.Empty;
        string txt = m_text_builder.FilterCharacters(text);
        if (SayText != null)
        {
            SayText.Invoke(UserMgr.i.strMyUserId, txt);
        }
    }

    void OnClipGenerated(List<float[]> list, float clipLen)
    {
        if (SayRecord != null)
        {
            SayRecord.Invoke(UserMgr.i.strMyUserId, list, clipLen);
        }
        // Drops the recorder's clip reference once subscribers have had the sample list.
        recorder.RecordClip = null;
    }

    void OnClickBigChatWindow()
    {

    }

    public void OnClickVoiceSymble(string voiceStr)
    {
        Debug.Log("click audio:::" + voiceStr);
        // Parses the key written into the voice link by AddVoice; unknown keys are logged instead
        // of played.
        int key = CommonUtils.ParseInt16(voiceStr);
        Debug.Log(voiceStr + " : " + key);
        if (audioClipDic.ContainsKey(key))
        {
            AudioFactory.i.StartPlayVoice(audioClipDic[key].clip);
        }
        else
        {
            Debug.LogError("错误的音频序号");
        }

    }

    void OnBigWindowClose()
    {
        UIParent.RevealUI<MenuUI>();
    }

    #endregion

    #region 小窗口动态缩放

    /// <summary>
    /// Ignored until FinishTweenPosition clears isClicking.
    /// </summary>
    public void ClickChatContent()
    {
        if (isClicking) return;
        isClicking = true;
        if (chatContentSmall)
        {
            contentTwPos.PlayForward();
            sprArrrow.spriteName = ARR_DOWN;
            sprBg.spriteName = BG_CLOSE;

            InitUipanelBig();
            MenuUI.i.Hide();
        }
        else
        {
            sprArrrow.spriteName = ARR_UP;
            sprBg.spriteName = BG_CLOSE;
            contentTwPos.PlayReverse();

            InitUipanelSmall();
            GameTool.SetActive(faceWindow.gameObject, false);                     
        }
        // Flipped after the panel change so that CheckHtmlArea uses the new size for its scroll
        // threshold.
        chatContentSmall = !chatContentSmall;

        CheckHtmlArea();
    }

    /// <summary>
    /// MenuUI is shown again only once the panel has returned to the small size.
    /// </summary>
    public void FinishTweenPosition()
    {
        isClicking = false;

        if (chatContentSmall)
        {
            UIParent.RevealUI<MenuUI>();
        }
    }
    /// <summary>
    /// Same 740 width as the small panel but 280 high and moved down, with the clip offset reset so
    /// the view starts at the top.
    /// </summary>
    private void InitUipanelBig()//保持聊天区字体大小不变，显示聊天面板画布大小
    {       
        worldPanel.transform.localPosition = new Vector3(30, -100, 0);
        worldPanel.baseClipRegion = new Vector4(0, 0, 740, 280);
        worldPanel.clipOffset = Vector2.zero;
    }

    /// <summary>
    /// 设置聊天面板画布大小
    /// </summary>
    private void InitUipanelSmall()
    {
        worldPanel.transform.localPosition = new Vector3(30, 5, 0);
        worldPanel.baseClipRegion = new Vector4(0, 0, 740, 80);
        worldPanel.clipOffset = Vector2.zero;
    }


    #endregion

    #region 气泡暂时定在这？
    public void OpenBubbleUI()
    {
        BubbleUI.OpenUI();
    }
    #endregion

    #region 要开的界面
    /// <summary>
    /// 在线玩家列表
    /// </summary>
    public void OpenPlayerListUI()
    {
        ParkPlayerListUI.OpenUI();
    }

    #endregion
}
