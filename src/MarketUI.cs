/*
 * Opens and closes the market screen through UIParent. Opening closes the menu and bag first, and
 * closing removes the bag again. Awake stores the live instance for the static accessor.
 */
using Com.Zalsafen.Common.Tool;
using Com.Zalsafen.Game.Const;
using Com.Zalsafen.Game.Logic;
using Com.Zalsafen.Game.Manager;
using UnityEngine;

public class MarketUI : YxBaseUI
{
    static MarketUI _i;

    public static MarketUI i
    {
        get { return _i; }
    }

    public static void OpenUI()
    {
        UIParent.GetUI<MenuUI>().MenuClose();
        UIParent.RemoveUI<BagUI>();
        UIParent.AddUIToLayer<MarketUI>(UILayerDef.MiddleLayer);
    }

    public void CloseUI()
    {
        UIParent.RemoveUI<MarketUI>();
        UIParent.RemoveUI<BagUI>();
    }

    void Awake()
    {
        _i = this;
    }
}
