using UnityEngine;
using Com.Zalsafen.Game.Tool;

/// <summary>
/// The text area kept at the bottom of the screen once the game has loaded; its label shows
/// whatever text the screen is given.
/// </summary>
public class CommonTextAreaUI : YxBaseUI
{
    public UILabel lbText;

    private static CommonTextAreaUI _i;
    public static CommonTextAreaUI i
    {
        get { return _i; }
    }

    /// <summary>
    /// Opens the area on the bottom layer; a second call keeps the one already open.
    /// </summary>
    public static void OpenUI()
    {
        UIParent.AddUIToLayer<CommonTextAreaUI>(UILayerDef.BottomLayer);
    }

    void Awake()
    {
        _i = this;
        FreshLanguage();
    }

    void OnDestroy()
    {
        if (_i == this)
        {
            _i = null;
        }
    }

    public override void FreshLanguage()
    {
        base.FreshLanguage();
        GameTool.SetUILabelFont(new UILabel[] { lbText });
    }
}
