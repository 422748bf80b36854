/*
 * Hosts three tab buttons, each opening one sub-panel (notice, dynamic, message board) for the
 * family passed to Show. Show opens the declaration tab. SwitchBtn hides all sub-panels, restyles
 * the old and new tabs and shows the matching sub-panel with the stored family data. curBtn is the
 * only shared state: Sel sets it, and OnDisable clears it so the next Show is not skipped as a
 * repeat click.
 */
using Com.Zalsafen.Common.Tool;
using Com.Zalsafen.Game.Tool;
using UnityEngine;

/// <summary>
/// 宣言UI，包括：通知、动态、留言板
/// </summary>
public class FamilyDeclarationUI : YxBaseUI
{
    /// <summary>
    /// 选中状态
    /// </summary>
    private const string TAB_SPR_NAME_SEL = "tab_press";
    /// <summary>
    /// 未选中状态
    /// </summary>
    private const string TAB_SPR_NAME_UNSEL = "tab_normal";

    public GameObject btnDeclaration;

    public GameObject btnMsgBorad;

    public GameObject btnDynamic;

    public FamilyNoticeUI noticeUI;

    public FamilyDynamicUI dynamicUI;

    public FamilyMsgBoradUI msgBoradUI;

    public FamilyInfoData infoData;

    // 当前选中按钮
    private GameObject curBtn;

    /// <summary>
    /// 显示UI
    /// </summary>
    /// <param name="infoData"></param>
    public void Show(FamilyInfoData infoData)
    {
        this.infoData = infoData;
        GameTool.SetActive(this.gameObject, true);
        //默认展开“宣言”界面
        SwitchBtn(this.btnDeclaration);
    }

    private void Start()
    {
    }

    private void Awake()
    {

    }

    private void Update()
    {

    }

    private void OnDisable()
    {
        // Without this reset, reopening the panel would find curBtn still equal to btnDeclaration.
        // SwitchBtn would then return before showing any sub-panel with the new infoData.
        if (this.curBtn != null)
        {
            UnSel(this.curBtn);
            this.curBtn = null;
        }
    }

    /// <summary>
    /// 隐藏所有UI
    /// </summary>
    private void HideAllUI()
    {
        GameTool.SetActive(false, this.noticeUI.gameObject, this.dynamicUI.gameObject, this.msgBoradUI.gameObject);
    }

    /// <summary>
    /// 根据标签按钮，切换相应的UI
    /// </summary>
    /// <param name="btn"></param>
    private void SwitchBtn(GameObject btn)
    {
        // Clicking the tab that is already selected does nothing, so its sub-panel is not
        // reloaded.
        if (btn == this.curBtn)
        {
            return;
        }

        //首先隐藏所有UI
        HideAllUI();
        //然后将上一个选中按钮变为灰色
        UnSel(curBtn);
        //将当前按钮变为标签选中模式
        Sel(btn);

        //判断按钮的类型，为每种类型展开相应的UI界面
        if (this.btnDeclaration == btn)
        {
            //宣言界面
            this.noticeUI.Show(this.infoData);
        }
        else if (this.btnDynamic == btn)
        {
            //动态界面
            this.dynamicUI.Show(this.infoData);
        }
        else if (this.btnMsgBorad == btn)
        {
            //留言板界面
            this.msgBoradUI.Show(this.infoData);
        }
    }

    /// <summary>
    /// 将按钮点变为标签选中模式
    /// </summary>
    /// <param name="btn">需要改变的按钮</param>
    private void Sel(GameObject btn)
    {
        if (btn == null)
        {
            DebugTool.LogError("=====================选中空的");
            return;
        }

        // curBtn is updated only for a non-null button, and UnSel never clears it. The depth of 3
        // set below draws the selected tab over the others, which UnSel puts at depth 1.
        this.curBtn = btn;
        //改变按钮的背景图资源
        GameTool.InitBtnSprName(btn.GetComponent<UIButton>(), TAB_SPR_NAME_SEL);
        //改变按钮UI图的层次为上
        btn.GetComponent<UISprite>().depth = 3;
    }

    /// <summary>
    /// 将标签按钮变为未选中状态
    /// </summary>
    /// <param name="btn">需要改变的按钮</param>
    private void UnSel(GameObject btn)
    {
        // On the first switch after Show, curBtn is null; this guard lets SwitchBtn call UnSel
        // without checking.
        if (btn == null)
        {
            return;
        }

        //改变按钮的背景图资源
        GameTool.InitBtnSprName(btn.GetComponent<UIButton>(), TAB_SPR_NAME_UNSEL);

        //改变按钮UI图的层次为下
        btn.GetComponent<UISprite>().depth = 1;
    }

    /// <summary>
    /// 点击宣言、留言板、动态时触发
    /// </summary>
    /// <param name="btn"></param>
    public void OnClickBtn(GameObject btn)
    {
        AudioFactory.i.PlaySound("Audio/Sound/msg_btn_click");
        SwitchBtn(btn);
    }
}
