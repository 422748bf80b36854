/*
 * Ranking screen with tabs for ranking types. FreshTab parses the tab's type, updates the fourth
 * column title, clears the list and requests data through PhbLogic. FreshUI ignores replies for a
 * tab that is no longer selected, loads the manager's stored record into the wrap content and
 * shows the viewer's rank. Scrolling to the end requests more with isMust set. The static instance
 * is set in Awake and cleared in GC.
 */
using UnityEngine;
using System.Collections.Generic;
using Com.Zalsafen.Game.Manager;
using Com.Zalsafen.Game.Tool;
using Com.Zalsafen.Game.Logic;
using Com.Zalsafen.Game.Dto;
using Com.Zalsafen.Common.Tool;
using Com.Zalsafen.Common.UI;
using Com.Zalsafen.Game.UI;

public class PhbUI : YxBaseUI
{
    public GameObject[] btnTabs;
    public UILabel[] titles;

    private int curType;
    private string[] fourTitles;

    public YxUIWrapContent wrapContent;
    public UIPanel panel;
    public UILabel myBank;

    /// <summary>
    /// Instance used by PhbItem rows; set in Awake and cleared in GC.
    /// </summary>
    private static PhbUI _i;

    public static PhbUI i
    {
        get
        {
            return _i;
        }
    }

    /// <summary>
    /// An existing instance is torn down before a new one is added, so only one ranking UI sits on
    /// the layer.
    /// </summary>
    public static void OpenUI()
    {
        if (UIParent.GetUI<PhbUI>() != null)
        {
            UIParent.GetUI<PhbUI>().GC();
        }
        UIParent.AddUIToLayer<PhbUI>(UILayerDef.MiddleLayer);
    }

    void Awake()
    {
        _i = this;
        // The list asks for its next page when scrolled to its end.
        wrapContent.gotoEndFreshDelegate = RequestMore;
    }

	void Start () {
        FreshLanguage();
        titles[0].text = LocalLang.ShowTime.MLXC_RANK;
        titles[1].text = LocalLang.ShowTime.MLXC_PLATE;
        titles[2].text = LocalLang.NICK_NAME;
        // Indexed by type minus one, so types 1 to 4 map to these four titles.
        fourTitles = new string[] { "LV", LocalLang.GOLD, LocalLang.POPULARITY, LocalLang.CARE };
        GameTool.SetBtnText(btnTabs[0], fourTitles[0]);
    }
    private void RequestMore()
    {
        RequestDatas(true);
    }

    private void RequestDatas(bool isMust = false)
    {       
        PhbDto dto = GameTool.GetDto<PhbDto>();
        dto.type = curType;
        dto.isMust = isMust;
        dto.uiCallback = FreshUI;
        GetLogic<PhbLogic>().GetDatas(dto);
    }

    public override void FreshLanguage()
    {
        base.FreshLanguage();
        GameTool.SetUILabelFont(myBank);
        GameTool.SetUILabelFont(titles);
        GameTool.SetBtnFont(btnTabs);
    }

    public void FreshTab(object param)
    {
        if (param == null)
            return;
        TabParam tabParam = param as TabParam;
        curType = CommonUtils.ParseInt(tabParam.tabParam);
        FreshTitles(curType);
        InitItems();
        RequestDatas(false);
    }

    private void FreshTitles(int curType)
    {
        // Types start at 1: type 2 selects fourTitles[1], the gold title; a type above the array
        // length leaves the title unchanged.
        if(curType<=fourTitles.Length)
            titles[3].text = fourTitles[curType-1];
    }

    public override void FreshUI(BaseDto dto)
    {
        if (dto.IsSuccess)
        {
            PhbDto realDto = dto as PhbDto;
            // A reply for the previously selected tab can arrive after a switch; it is ignored so
            // it does not overwrite the current list.
            if (realDto.type != curType)
                return;
            // Rows come from PhbMgr's stored record for the type, not from the reply dto, and
            // ItemListLast receives the full list each time.
            PhbRecord record = PhbMgr.i.GetRecord(curType);
            List<YxWrapItemData> list = new List<YxWrapItemData>();
            for (int i = 0; i < record.datas.Count; i++)
            {
                PhbData data = record.datas[i];
                list.Add(data);
            }
            wrapContent.ItemListLast = list;
            // A positive rank shows the formatted rank; zero or less shows the after-100 text.
            if (record.myRank > 0)
            {
                myBank.text = string.Format(LocalLang.MY_RANK, record.myRank.ToString());
            }
            else
            {
                myBank.text = LocalLang.MY_RANK_AFTER_100;
            }
        }
    }

    /// <summary>
    /// Empties the list, hides every reused row and returns the panel to its start position before
    /// new data arrive.
    /// </summary>
    public void InitItems()
    {
        wrapContent.ItemList = new List<YxWrapItemData>();
        for (int i = 0; i < wrapContent.mChildren.Count; i++)
        {
            YxWrapItemAttr item = wrapContent.mChildren[i];
            GameTool.SetActive(false, item.gameObject);
        }
        panel.transform.localPosition = Vector3.zero;
        panel.clipOffset = Vector2.zero;
        myBank.text = string.Empty;
    }

    public void HideBtns()
    {
        for (int i = 0; i < wrapContent.mChildren.Count; i++)
        {
            YxWrapItemAttr item = wrapContent.mChildren[i];
            if (GameTool.IsActive(item.gameObject))
                item.GetComponent<PhbItem>().HideBtns();
        }
    }

	// Update is called once per frame
	void Update () {
	
	}

    public void OnClose()
    {
        GC();
    }

    public override void GC()
    {
        // The static instance is cleared before removal, so PhbUI.i is null afterwards.
        base.GC();
        _i = null;
        UIParent.RemoveUI<PhbUI>();
    }
}
