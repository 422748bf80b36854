/*
 * Runs the travel main screen as a single instance reached through i. Awake collects the combine
 * items under the grid. Start hides the main UI's option button and loads the current map's
 * country data, and InitUI fills one item per data entry and hides the rest. The colour buttons
 * switch every item's colour display and swap the two background panels. Exiting asks for
 * confirmation while any item can be combined, ShowHandBookBlink flashes the handbook sprite for
 * one second, and CloseUI restores the option button that Start hid.
 */
using System.Collections;
using System.Collections.Generic;
using Com.Zalsafen.Common.UI;
using Com.Zalsafen.Common.Const;
using Com.Zalsafen.Common.Tool;
using Com.Zalsafen.Game.Manager;
using Com.Zalsafen.Game.Tool;
using UnityEngine;

public class TravelMainUI : YxBaseUI
{
	public UISprite handBookRotateSprite;
	public UIGrid grid;

	public Transform closeBgTrans;
	public Transform openBgTrans;

    private TravelCountryData m_data;
    private List<TravelColorCombineUIWrapItemAttr> arrItemLt;

    private static TravelMainUI _ins;

    public static TravelMainUI i
    {
        get { return _ins; }
    }

    public static void OpenUI()
    {
        UIParent.AddUIToLayer<TravelMainUI>(UILayerDef.MiddleLayer);
    }

    public static void CloseUI()
    {
        // Clearing _ins keeps a second call from removing the window again.
        if (null != _ins)
        {
            if (null != MainUI.i)
            {
                MainUI.i.getOptionBtn.gameObject.SetActive(true);
            }

            UIParent.RemoveUI(_ins);
            _ins = null;
        }
    }

    private void Awake()
    {
        _ins = this;
        arrItemLt = new List<TravelColorCombineUIWrapItemAttr>();
        // The item list follows the grid's child order, which is the order InitUI hands data to
        // the items.
        for (int i = 0; i < grid.transform.childCount; i++)
        {
            arrItemLt.Add(grid.transform.GetChild(i).GetComponent<TravelColorCombineUIWrapItemAttr>());
        }

        // The screen starts with the closed background shown and the handbook flash hidden.
        closeBgTrans.gameObject.SetActive(true);
        openBgTrans.gameObject.SetActive(false);

        handBookRotateSprite.gameObject.SetActive(false);
    }

	void Start ()
    {
        MainUI.i.getOptionBtn.gameObject.SetActive(false);

		this.FreshLanguage ();
	    // Without data for the current map, InitUI leaves the items untouched.
	    m_data = TravelMgr.i.GetCountryDataByMapId(TravelMgr.i.m_nCurrentMapId);
        this.InitUI();
	}

    public override void FreshLanguage()
    {
        base.FreshLanguage();
    }

    public void OnClickGo()
    {
        TravelMapScene.i.DoRand();
    }

    public void OnClickHandBook()
    {
        TravelHandBookUI.OpenUI();
    }

	public void GetColor(int type)
	{
	    for (int index = 0; index < arrItemLt.Count; index++)
	    {
	        arrItemLt[index].GetColor(type);
	    }
	}

    /// <summary>
    /// 关闭按色彩选择界面
    /// </summary>
    public void OnClickCloseColorBg()
    {
        // This and OnClickOpenColorBg mirror each other: each sets every item's colour display and
        // shows one of the two panels while hiding the other.
        for (int index = 0; index < arrItemLt.Count; index++)
        {
            arrItemLt[index].SetShowColor(false);
        }

        this.closeBgTrans.gameObject.SetActive(false);
        this.openBgTrans.gameObject.SetActive(true);
    }

    /// <summary>
    /// 打开按色彩选择界面
    /// </summary>
    public void OnClickOpenColorBg()
    {
        for (int index = 0; index < arrItemLt.Count; index++)
        {
            arrItemLt[index].SetShowColor(true);
        }

        this.closeBgTrans.gameObject.SetActive(true);
        this.openBgTrans.gameObject.SetActive(false);
    }

	public void OnClickExit()
	{
	    for (int index = 0; index < arrItemLt.Count; index++)
	    {
	        // The first item that can be combined opens the confirmation, and its callback does
	        // the exit; with no such item the exit happens at once.
	        if (!arrItemLt[index].CanBeCombine) continue;

	        TipMgr.i.Confirm(LocalLang.IF_EXIT_WILL_CLEAR_COLOR, (param) => { TravelMapScene.i.ExitManual(); });

	        return;
	    }

	    TravelMapScene.i.ExitManual();
	}

    public void FreshColorUI()
    {
        InitUI();
    }

    public void ShowHandBookBlink()
    {
        handBookRotateSprite.gameObject.SetActive(true);
        // WaitForRotate hides the sprite again one second later.
        StartCoroutine(WaitForRotate());
    }
    IEnumerator WaitForRotate()
    {
        yield return new WaitForSeconds(1);
        handBookRotateSprite.gameObject.SetActive(false);
    }

    private void InitUI()
    {
        if (m_data == null)
        {
            return;
        }
        
        // The data count decides visibility: with 3 entries and 5 items, items 0 to 2 get data and
        // items 3 and 4 are hidden.
        List<YxWrapItemData> arr = TravelMgr.i.GetTravelCombineWrapDataDict(TravelMgr.i.m_nCurrentMapId, 2);

        for (int index = 0; index < arrItemLt.Count; index++)
	    {
	        if (index >= arr.Count)
	        {
                this.arrItemLt[index].gameObject.SetActive(false);
	        }
	        else
	        {
                this.arrItemLt[index].gameObject.SetActive(true);

                arrItemLt[index].SetData(arr[index], index, 0);
            }
	    }

        // Reposition lays the grid out again after the visibility changes.
        grid.Reposition();
    }
}
