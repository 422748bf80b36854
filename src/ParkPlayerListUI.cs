/*
 * Panel listing the players in the park. OpenUI adds it to the middle layer, and Start applies
 * fonts, writes the localized column titles and fills the wrap content from ParkMgr's player list.
 * OnClickClose removes it.
 */
using UnityEngine;
using Com.Zalsafen.Common.UI;
using Com.Zalsafen.Game.Logic;
using Com.Zalsafen.Game.Tool;
using Com.Zalsafen.Game.Manager;
using Com.Zalsafen.Game.Dto;

public class ParkPlayerListUI : YxBaseUI
{

    /// <summary>
    /// 等级  访问  昵称  狗名  加好友  禁止
    /// </summary>
    [SerializeField]
    UILabel[] lbTitles;

    [SerializeField]
    YxUIWrapContent wrapContent;

    /// <summary>
    /// Matched to lbTitles by index; Start loops over lbTitles, so there must be no more labels
    /// than these six titles.
    /// </summary>
    static string[] titles = new string[] { LocalLang.LEVEl, LocalLang.StreetUI.VISIT, LocalLang.NICK_NAME, LocalLang.DOG, LocalLang.StreetUI.ADD_FRD, LocalLang.FORBID };

    public static void OpenUI()
    {
        UIParent.AddUIToLayer<ParkPlayerListUI>(UILayerDef.MiddleLayer);
    }
   

    void Awake()
    {
    }


    public override void FreshLanguage()
    {
        base.FreshLanguage();
        GameTool.SetUILabelFont(lbTitles);
    }
    // Use this for initialization
    void Start()
    {
        FreshLanguage();
        for (int i = 0; i < lbTitles.Length; i++)
        {
            lbTitles[i].text = titles[i];
        }
        wrapContent.ItemList = ParkMgr.i.GetParkPlayerList();
    }

    void OnDestroy()
    {

    }

    public void OnClickClose()
    {
        UIParent.RemoveUI<ParkPlayerListUI>();
    }
}
