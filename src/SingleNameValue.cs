/*
 * Fills a read-only pair of name and value labels, applying the current font first through
 * FreshLanguage.
 */
using UnityEngine;

using Com.Zalsafen.Game.Tool;
public class SingleNameValue : YxBaseUI
{
    public UILabel lbName;
    public UILabel lbValue;

    public void Init(string name, string value)
    {
        FreshLanguage();
        lbName.text = name;
        lbValue.text = value;
    }

    public override void FreshLanguage()
    {
        base.FreshLanguage();
        GameTool.SetUILabelFont(new UILabel[] { lbName, lbValue });
    }
}
