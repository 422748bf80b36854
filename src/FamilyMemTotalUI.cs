/*
 * Runs a three-tab family panel for members, positions and requests, where each tab button opens
 * its matching sub-panel with the shared FamilyInfoData. Show stores the data, activates the panel
 * and selects the member tab. Clicks go through OnClickBtn to SwitchBtn, which hides all three
 * sub-panels, restyles the old and new buttons and shows the matching panel. curBtn is the only
 * selection state. OnDisable clears it so the next Show is not skipped as a repeat selection.
 */
using Com.Zalsafen.Common.Data;
using UnityEngine;
using Com.Zalsafen.Common.Tool;
using Com.Zalsafen.Common.UI;
using Com.Zalsafen.Game.Logic;
using Com.Zalsafen.Game.Tool;

public class FamilyMemTotalUI : YxBaseUI
{
    private const string TAB_SPR_NAME_SEL = "tab_press";
    private const string TAB_SPR_NAME_UNSEL = "tab_normal";

    public GameObject btnMem;
    public GameObject btnPosition;
    public GameObject btnRequest;

    public FamilyMemUI memUI;
    public FamilyPositionUI positionUI;
    public FamilyRequestUI requestUI;

    /// <summary>
    /// Set by Show and handed to whichever sub-panel is opened, so Show has to run before any tab
    /// switch.
    /// </summary>
    public FamilyInfoData infoData;
	private GameObject curBtn;


    public void Show(FamilyInfoData infoData)
    {
        this.infoData = infoData;
        GameTool.SetActive(gameObject, true);
        // Called after infoData is stored because SwitchBtn passes infoData straight to
        // memUI.Show.
        SwitchBtn(btnMem);
    }

    void Start()
    {
        FreshLanguage();
        GameTool.SetBtnLabelTxt(btnMem, LocalLang.GROUP_MEM);
        GameTool.SetBtnLabelTxt(btnPosition, LocalLang.POSITION);
        GameTool.SetBtnLabelTxt(btnRequest, LocalLang.REQUEST);
    }

    void Awake()
    {
	}

    public override void FreshLanguage()
    {
        base.FreshLanguage();
        GameTool.SetBtnFont(btnMem, btnPosition, btnRequest);
    }

	// Update is called once per frame
	void Update () {
	
	}

    void OnDisable()
    {
        // SwitchBtn ignores a button equal to curBtn, so without this reset reopening the panel
        // through Show would not call memUI.Show again.
        if (curBtn != null)
        {
            UnSel(curBtn);
            curBtn = null;
        }
    }

    private void HideAllUI()
    {
        GameTool.SetActive(false, memUI.gameObject, positionUI.gameObject, requestUI.gameObject);
    }

    private void SwitchBtn(GameObject btn)
    {
        // Clicking the tab that is already selected neither restyles nor reloads its panel.
        if (btn == curBtn)
        {
            return;
        }
        // All panels are hidden first, so only the newly selected one ends up active.
        HideAllUI();
        // UnSel returns on null, which covers the first switch when nothing is selected yet.
        UnSel(curBtn);
        Sel(btn);
        // Only the three tab buttons open a panel; any other button is only restyled.
        if (btnMem == btn)
        {
            memUI.Show(infoData);
        }
        else if (btnRequest == btn)
        {
            requestUI.Show(infoData);
        }
        else if (btnPosition == btn)
        {
            positionUI.Show(infoData);
        }
    }

    private void Sel(GameObject btn)
    {
        if (btn == null)
        {
            DebugTool.LogError("=====================选中空的");
            return;
        }
        curBtn = btn;
        GameTool.InitBtnSprName(btn.GetComponent<UIButton>(), TAB_SPR_NAME_SEL);
        // Depth 3 against the depth 1 set in UnSel draws the selected tab above its neighbours.
        btn.GetComponent<UISprite>().depth = 3;
    }

    private void UnSel(GameObject btn)
    {
        if (btn == null)
        {
            return;
        }
        GameTool.InitBtnSprName(btn.GetComponent<UIButton>(), TAB_SPR_NAME_UNSEL);
        btn.GetComponent<UISprite>().depth = 1;
    }

	public void OnClickBtn(GameObject btn)
	{
	    // The click sound plays even on the already selected tab, because the repeat check is
	    // inside SwitchBtn.
	    AudioFactory.i.PlaySound("Audio/Sound/msg_btn_click", false);
        SwitchBtn(btn);
	}
}
