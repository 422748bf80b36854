/*
 * Shows a single text value as a label and lets it be edited in place through an input field,
 * swapping the background sprite between display and edit looks. The label holds the committed
 * value and the input holds the draft. ShowModify and CancelModify switch between the two,
 * HasModify compares them, and SaveSucc copies the draft into the label.
 */
using UnityEngine;

using Com.Zalsafen.Common.Tool;
using Com.Zalsafen.Game.Tool;

public class ChangeAbleInput : YxBaseUI {

    public UILabel lbValue;
    public UISprite sprBg;
    public UIInput input;
    static string BG_NORMAL_NAME = "tab1_normal";
    static string BG_MODIFY_NAME = "input2";
	// Use this for initialization
	void Awake () {
    }

    public void Init(string value)
    {
        FreshLanguage();
        lbValue.text = value;
        input.value = lbValue.text;
        // Init leaves the widget in display mode with the draft equal to the new value, so
        // HasModify starts out false.
        CancelModify();
    }

    public override void FreshLanguage()
    {
        base.FreshLanguage();
        GameTool.SetUILabelFont(new UILabel[] { lbValue });
        GameTool.SetInputFont(new UIInput[] { input });
    }

    public void ShowModify()
    {
        sprBg.spriteName = BG_MODIFY_NAME;
        GameTool.SetActive(lbValue.gameObject, false);
        GameTool.SetActive(input.gameObject, true);
        input.value = lbValue.text;
    }
    public void CancelModify()
    {
        sprBg.spriteName = BG_NORMAL_NAME;
        input.value = lbValue.text;
        GameTool.SetActive(lbValue.gameObject, true);
        GameTool.SetActive(input.gameObject, false);
    }

    public void SaveSucc()
    {
        lbValue.text = input.value;
        CancelModify();
    }

    public string GetNewValue()
    {
        return input.value;
    }

    public bool HasModify()
    {
        return lbValue.text != input.value;
    }
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}
}
