/*
 * Pairs a fixed name label with a value that can be edited in place: the value label keeps the
 * committed text and the input keeps the draft. Edit mode is marked by showing the background
 * sprite rather than swapping its image. SaveSucc copies the draft into the label before returning
 * to display mode.
 */
using UnityEngine;

using Com.Zalsafen.Common.Data;
using Com.Zalsafen.Common.Tool;
using Com.Zalsafen.Game.Data;
using Com.Zalsafen.Game.Dto;
using Com.Zalsafen.Game.Manager;
using Com.Zalsafen.Game.Tool;

public class InputAblePair : YxBaseUI
{
    public UILabel lbValue;
    public UILabel lbName;
    public UISprite sprBg;
    public UIInput input;
	// Use this for initialization
	void Awake () 
	{
	}

    public void Init(string name, string value)
    {
        FreshLanguage();
        lbName.text = name;
        lbValue.text = value;
        // Seeding the draft from the label before CancelModify makes HasModify false right after
        // Init.
        input.value = lbValue.text;
        CancelModify();
    }



    public override void FreshLanguage()
    {
        base.FreshLanguage();
        GameTool.SetUILabelFont(new UILabel[] { lbName, lbValue });
        GameTool.SetInputFont(new UIInput[] { input });
    }




    public void ShowModify()
    {
        sprBg.gameObject.SetActive(true);
        GameTool.SetActive(lbValue.gameObject, false);
        GameTool.SetActive(input.gameObject, true);
        input.value = lbValue.text;
    }
    public void CancelModify()
    {
        sprBg.gameObject.SetActive(false);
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
        // True only after the user has typed something that differs from the committed label text;
        // CancelModify and SaveSucc both bring it back to false.
        return lbValue.text != input.value;
    }

	// Use this for initialization
	void Start () 
	{
	}
	
	// Update is called once per frame
	void Update () 
	{
	}
}
