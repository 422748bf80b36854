/*
 * Runs a two-tab family panel for upgrade and management, using the same pattern as the member tab
 * panel. Show stores FamilyInfoData, activates the panel and selects the upgrade tab. OnClickBtn
 * plays a click sound and calls SwitchBtn, which hides both sub-panels, swaps the tab styling and
 * shows the matching panel with infoData. curBtn holds the selected tab and is cleared on disable,
 * so the next Show opens the upgrade panel again.
 */
using Com.Zalsafen.Common.Data;
using UnityEngine;
using Com.Zalsafen.Common.Tool;
using Com.Zalsafen.Common.UI;
using Com.Zalsafen.Game.Logic;
using Com.Zalsafen.Game.Tool;

public class FamilyMgrTotalUI : YxBaseUI
{
    private const string TAB_SPR_NAME_SEL = "tab_press";
    private const string TAB_SPR_NAME_UNSEL = "tab_normal";
    public GameObject btnUpgrade;
    public GameObject btnMgr;

    public FamilyUpgradeUI upgradeUI;
    public FamilyMgrUI mgrUI;

	public FamilyInfoData infoData;
    private GameObject curBtn;

    public void Show(FamilyInfoData infoData)
    {
        this.infoData = infoData;
        GameTool.SetActive(gameObject, true);
        SwitchBtn(btnUpgrade);
    }

	void Start () {
        FreshLanguage();
        // Labels are set after FreshLanguage has applied the button fonts.
        GameTool.SetBtnLabelTxt(btnUpgrade, LocalLang.VIP.VIP_UPD);
        GameTool.SetBtnLabelTxt(btnMgr, LocalLang.MANAGER);
	}

    void Awake()
    {
	}

    public override void FreshLanguage()
    {
        base.FreshLanguage();
        GameTool.SetBtnFont(btnUpgrade, btnMgr);
    }

	// Update is called once per frame
	void Update () {
	
	}

    void OnDisable()
    {
        if (curBtn != null)
        {
            UnSel(curBtn);
            curBtn = null;
        }
    }

    private void HideAllUI()
    {
        GameTool.SetActive(false, upgradeUI.gameObject, mgrUI.gameObject);
    }

    private void SwitchBtn(GameObject btn)
    {
        // A repeat click on the current tab is ignored.
        if (btn == curBtn)
        {
            return;
        }
        HideAllUI();
        // UnSel returns on null, so the first switch with no selection is safe.
        UnSel(curBtn);
        Sel(btn);
        if (btnUpgrade == btn)
        {
            upgradeUI.Show(infoData);
        }
        else if (btnMgr == btn)
        {
            mgrUI.Show(infoData);
        }
    }

    /// <summary>
    /// A null button logs an error and returns early, so curBtn keeps pointing at the button that
    /// UnSel has just restyled.
    /// </summary>
    private void Sel(GameObject btn)
    {
        if (btn == null)
        {
            DebugTool.LogError("=====================选中空的");
            return;
        }
        curBtn = btn;
        GameTool.InitBtnSprName(btn.GetComponent<UIButton>(), TAB_SPR_NAME_SEL);
        btn.GetComponent<UISprite>().depth = 3;
    }

    private void UnSel(GameObject btn)
    {
        if (btn == null)
        {
            return;
        }
        // Depth 1 places unselected tabs behind the selected tab at depth 3.
        GameTool.InitBtnSprName(btn.GetComponent<UIButton>(), TAB_SPR_NAME_UNSEL);
        btn.GetComponent<UISprite>().depth = 1;
    }

    public void OnClickBtn(GameObject btn)
    {
        AudioFactory.i.PlaySound("Audio/Sound/msg_btn_click", false);
        SwitchBtn(btn);
    }
}
