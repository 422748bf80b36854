/*
 * Hosts the friend panel with three tabs numbered 1 to 3: friends, world and blacklist. OpenTab
 * and UpdateCurrTab load the tab's list from FrdMgr into m_list, appending an invite sentinel on
 * the friend tab. They then have the wrap content pick up that list. The static instance lets rows
 * report clicks so only one row menu stays open. Start must run InitTxt before opening tab 1,
 * because tab sprite setup reads the texts.
 */
using System.Collections.Generic;
using Com.Zalsafen.Common.Tool; using Com.Zalsafen.Common.UI; using Com.Zalsafen.Game.Data; using Com.Zalsafen.Game.Dto; using Com.Zalsafen.Game.Logic; using Com.Zalsafen.Game.Manager; using Com.Zalsafen.Game.Tool; using UnityEngine;

public class FrdListUI : YxBaseUI
{
    //第三级菜单显示的按钮
    public GameObject[] mBtnTab = new GameObject[3];

    public FrdListUIWrapContent mWrap;//滚动版

    public GameObject m_BtnOpenList;
    public GameObject m_BtnCloseList;
    public GameObject gFrdList;

    private static FrdListUI _i;

    /// <summary>
    /// UIGrid 的可视y轴最大最小范围
    /// </summary>
    public int nMin;
    /// <summary>
    /// Unused within this class.
    /// </summary>
    public int nMax;

    private string[] tabStr;
    /// <summary>
    /// Filled in Awake from the three tab buttons; index 0 to 2 matches tab number minus one.
    /// </summary>
    private UISprite[] mSpTab = new UISprite[3];
    const string TAB_SPR_NORMAL = "tab2_normal";
    const string TAB_SPR_SEL = "tab2_sel";

    /// <summary>
    /// -1 until a tab is opened; the mCurrTab property reads it as tab 1.
    /// </summary>
    private int _currTab = -1;         //当前选中按钮key

    /// <summary>
    /// Read by FrdListUIWrapContent.Init, so it must be assigned before mWrap.Init runs.
    /// </summary>
    public List<YxWrapItemData> m_list = new List<YxWrapItemData>();

    /// <summary>
    /// The row whose menu may be open, so it can be closed when another row opens its menu.
    /// </summary>
    private FrdItemAttr lastClickAttr;
    public static FrdListUI i
    {
        get { return _i; }
    }

    void Awake()
    {
        // Rows reach this panel through the static instance, which is set here before Start opens
        // tab 1.
        _i = this;
        mSpTab[0] = mBtnTab[0].GetComponent<UISprite>();
        mSpTab[1] = mBtnTab[1].GetComponent<UISprite>();
        mSpTab[2] = mBtnTab[2].GetComponent<UISprite>();
        //初始页
        DoOpenFrdList(true);
    }

    void Start()
    {
        FreshLanguage();
        InitTxt();
        ClickTab1();
        InitTabs();
    }

    /// <summary>
    /// 通知更新语言
    /// </summary>
	public override void FreshLanguage()
    {
        base.FreshLanguage();
        GameTool.SetBtnFont(mBtnTab);
    }

    /// <summary>
    /// 初始化Tab按钮上文字
    /// </summary>
    private void InitTxt()
    {
        // Order must match tab numbers: friends, world, blacklist.
        tabStr = new string[] { LocalLang.GOOD_FRIEND, LocalLang.WORLD, LocalLang.BLACK_LIST };
        for (int i = 0; i < mBtnTab.Length; i++)
        {
            GameTool.SetBtnText(mBtnTab[i], tabStr[i]);
        }
    }

    /// <summary>
    /// Tab numbers are 1-based, with the unset -1 read as 1.
    /// </summary>
    public int mCurrTab
    {
        get { if (_currTab == -1) return 1; else return _currTab; }
        set { _currTab = value; }
    }

    /// <summary>
    /// 初始化
    /// </summary>
    public void InitTabs()
    {
        for (int i = 0; i < this.mSpTab.Length; i++)
        {
            InitTabSprite(i);
        }
    }

    /// <summary>
    /// 选中对应的Tab
    /// </summary>
    /// <param name="index"></param>
    public void InitTabSprite(int index)
    {
        if (index < 0 || index >= mSpTab.Length)
        {
            return;
        }
        UIButton btn = mSpTab[index].GetComponent<UIButton>();
        if (null == btn)
        {
            return;
        }
        // The sprite name carries the tab index, so with tab 2 selected index 1 gets "tab2_sel1"
        // and depth 1. The others get "tab2_normal0" and "tab2_normal2" with depth -1.
        string sprite = TAB_SPR_NORMAL + index;
        if (index == mCurrTab - 1)
        {
            sprite = TAB_SPR_SEL + index;
            mSpTab[index].depth = 1;
            GameTool.SetBtnLabelTxt(mSpTab[index].gameObject, "[804000]" + tabStr[index] + "[-]");
        }
        else
        {
            mSpTab[index].depth = -1;
            GameTool.SetBtnLabelTxt(mSpTab[index].gameObject, "[804000]" + tabStr[index] + "[-]");
        }
        mSpTab[index].spriteName = sprite;
        btn.normalSprite = sprite;
        btn.hoverSprite = sprite;
        btn.pressedSprite = sprite;
        btn.disabledSprite = sprite;
    }

    /// <summary>
    /// 打开
    /// </summary>
    public void OpenTab(int type)
    {
        // Reopening the current tab does nothing, so its list is not reloaded.
        if (this._currTab == type)
        {
            return;
        }
        int j = _currTab;
        _currTab = type;
        // The first call finds -1 here, so no previous tab sprite is reset.
        if (j != -1)
        {
            InitTabSprite(j - 1);   //关掉之前的Tab的打开状态
        }
        InitTabSprite(type - 1);   //打开现在的Tab

        m_list = FrdMgr.i.GetFrdListByType(type);
        if (type == 1 && null != m_list)
        {
            // The invite sentinel is appended only when the list is empty or its last entry is a
            // non-null non-sentinel, so repeated reloads do not stack sentinels.
            if (m_list.Count <= 0 || (null != m_list[m_list.Count - 1] && !((FrdItemData)m_list[m_list.Count - 1]).bIsLast))
            {
                FrdItemData lastData = new FrdItemData();
                lastData.bIsLast = true;
                m_list.Add(lastData);
            }
        }

        // Makes the wrap content take the freshly loaded m_list.
        mWrap.Init();
    }

    /// <summary>
    /// 当前显示列表刷新
    /// </summary>
    /// <param name="cmd"></param>
    public void UpdateCurrTab(string cmd)
    {
        // Command "1" refreshes only the friend or blacklist tab, and "6" only the world tab. Any
        // other command always reloads the current tab.
        if (cmd == "1" && mCurrTab != 1 && mCurrTab != 3)
        {
            return;
        }
        if (cmd == "6" && mCurrTab != 2)
        {
            return;
        }

        // Reloads and appends the sentinel the same way as OpenTab, but without touching tab
        // sprites.
        m_list = FrdMgr.i.GetFrdListByType(mCurrTab);
        if (mCurrTab == 1 && null != m_list)
        {
            if (m_list.Count <= 0 || (null != m_list[m_list.Count - 1] && !((FrdItemData)m_list[m_list.Count - 1]).bIsLast))
            {
                FrdItemData lastData = new FrdItemData();
                lastData.bIsLast = true;
                m_list.Add(lastData);
            }
        }
        mWrap.Init();
    }

    private void OnMouseOver(GameObject obj)
    {
        Transform t = obj.transform;
        if (obj == m_BtnOpenList)
        {
            ToolTip.i.SetTextR(LocalLang.MainUI.TIP_FRD_LIST, t, 40);
        }
    }

    /// <summary>
    /// 隐藏Tip
    /// </summary>
    private void OnMouseOut(GameObject obj)
    {
        ToolTip.i.Hide();
    }

    /// <summary>
    /// 响应界面按钮
    /// </summary>
    private void OnBtnClick(GameObject obj)
    {
        AudioFactory.i.PlayBtnClickOk();
        if (obj == mBtnTab[0])
        {
            ClickTab1();
        }
        else if (obj == mBtnTab[1])
        {
            ClickTab2();
        }
        else if (obj == mBtnTab[2])
        {
            ClickTab3();
        }
        else if (obj == m_BtnOpenList)
        {
            DoOpenFrdList(true);
        }
        else if (obj == m_BtnCloseList)
        {
            DoOpenFrdList(false);
        }
    }

    /// <summary>
    /// 点击Tab按钮1
    /// </summary>
    private void ClickTab1()
    {
        DebugTool.Log("ClickTab1");
        OpenTab(1);
    }

    /// <summary>
    /// 点击Tab按钮2
    /// </summary>
    private void ClickTab2()
    {
        DebugTool.Log("ClickTab2");
        OpenTab(2);
    }

    /// <summary>
    /// 点击Tab按钮3
    /// </summary>
    private void ClickTab3()
    {
        DebugTool.Log("ClickTab3");
        OpenTab(3);
    }

    /// <summary>
    /// 打开好友列表
    /// </summary>
    /// <param name="bOpen"></param> true为打开 false为关闭
    public void DoOpenFrdList(bool bOpen)
    {
        UnityTools.SetActive(bOpen, this.gFrdList);
        UnityTools.SetActive(!bOpen, this.m_BtnOpenList);
    }

    public void OnClickFrdItem(GameObject item)
    {
        DebugTool.Log("OnClickFrdItem ", item.name);
        FrdItemAttr clickAttr = item.GetComponent<FrdItemAttr>();
        // The first click only records the row, since no other menu can be open yet.
        if (null == this.lastClickAttr)
        {
            this.lastClickAttr = clickAttr;
            return;
        }

        // Clicking the same row again changes nothing here; the row itself toggles its own menu.
        if (null != this.lastClickAttr && this.lastClickAttr == clickAttr)
        {
            return;
        }
        else
        {
            // Closes the previous row's menu before recording the new row.
            this.lastClickAttr.HideMenu();
            this.lastClickAttr = clickAttr;
        }
    }

    /// <summary>
    /// 加载格子开始
    /// </summary>
    public void CallAtStart(BetterList<Transform> grids)
    {
        DebugTool.Log("grids : ", grids.size);
    }
}
