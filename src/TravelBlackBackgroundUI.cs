/*
 * Full-screen UI kept as one static instance: Awake records it, OpenUI adds it to the full-screen
 * layer, and CloseUI removes it only while an instance is recorded, then clears the reference.
 */
using Com.Zalsafen.Common.UI;

public class TravelBlackBackgroundUI : YxBaseUI
{
    private static TravelBlackBackgroundUI _ins;
    public static TravelBlackBackgroundUI i
    {
        get { return TravelBlackBackgroundUI._ins; }
    }

    public static void OpenUI()
    {
        UIParent.AddUIToLayer<TravelBlackBackgroundUI>(UILayerDef.FullScreenLayer);
    }

    public static void CloseUI()
    {
        if (null != _ins)
        {
            UIParent.RemoveUI<TravelBlackBackgroundUI>();
            _ins = null;
        }
    }

    void Awake()
    {
        _ins = this;
    }
}
