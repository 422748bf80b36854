/*
 * Shows a value that can be edited, using two labels: lbValue shows the saved value and
 * lbInputValue holds the pending edit. Init fills both labels, hides parts by type and returns to
 * the read-only view. OnClickInput opens an input dialog, and CallBackInput puts the dialog's
 * result into lbInputValue. SaveSucc then copies that text into lbValue. HasModify compares the
 * two labels' text.
 */
using UnityEngine;
using Com.Zalsafen.Game.Tool;
/// <summary>
/// 带编辑功能的文本对
/// </summary>
public class CommonInputAblePair : YxBaseUI
{
    public UILabel lbValue;
    public UILabel lbInputValue;
    public UILabel lbName;
    public UISprite sprIcon;
    public UISprite sprBg;

    public GameObject btnInput;
    public InputPairType type;
    /// <summary>
    /// Init sets this value, and OnClickInput passes it to the input dialog as its limit.
    /// </summary>
    private int limitWord = 0;

    /// <summary>
    /// 初始化数据
    /// </summary>
    /// <param name="value"></param>
    /// <param name="limitWord"></param>
    /// <param name="name"></param>
    public void Init(string value, int limitWord,string name = "")
    {
        lbName.text = name;
        lbValue.text = value;
        lbInputValue.text = value;
        this.limitWord = limitWord;
        // Icon hides the name label, Lable hides the icon, and None hides both. Any other type
        // leaves both visible.
        if (type == InputPairType.Icon)
        {
            GameTool.SetActive(lbName.gameObject, false);
        }
        else if (type == InputPairType.Lable)
        {
            GameTool.SetActive(sprIcon.gameObject, false);
        }
        else if (type == InputPairType.None)
        {
            GameTool.SetActive(lbName.gameObject, false);
            GameTool.SetActive(sprIcon.gameObject, false);
        }

        this.CancelModify();
    }

    void Start()
    {
        this.FreshLanguage();
    }

    public override void FreshLanguage()
    {
        base.FreshLanguage();
        GameTool.SetUILabelFont(lbName, lbValue, lbInputValue);
    }

    /// <summary>
    /// 使用输入
    /// </summary>
    public void ShowModify()
    {
        GameTool.SetActive(btnInput, true);
        GameTool.SetActive(lbValue.gameObject, false);
    }
    /// <summary>
    /// 取消修改
    /// </summary>
    public void CancelModify()
    {
        // This only toggles visibility. lbInputValue keeps any edited text, so HasModify can still
        // return true after cancelling.
        GameTool.SetActive(btnInput, false);
        GameTool.SetActive(lbValue.gameObject, true);
    }

    /// <summary>
    /// 保存成功
    /// </summary>
    public void SaveSucc()
    {
        lbValue.text = lbInputValue.text;
        this.CancelModify();
    }

    /// <summary>
    /// 判断是否已经修改过了
    /// </summary>
    /// <returns></returns>
    public bool HasModify()
    {
        return lbValue.text != lbInputValue.text;
    }
    /// <summary>
    /// 获取输入对应的值
    /// </summary>
    /// <returns></returns>
    public string GetInputValue()
    {
        return lbInputValue.text;
    }
    /// <summary>
    /// 获取值
    /// </summary>
    /// <returns></returns>
    public string GetValue()
    {
        return lbValue.text;
    }



    public void OnClickInput()
    {
        // The dialog starts from the current pending text, not from the saved value.
        InputDialogUI.OpenUI(new CallFunc(CallBackInput), LocalLang.SAVE, limitWord, string.Empty, lbInputValue.text,false);
    }

    public void CallBackInput(object param)
    {
        // A non-string result makes the cast throw, and a null result sets the text to null.
        lbInputValue.text = (string)param;
    }
}
