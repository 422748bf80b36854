/*
 * Hands the wrap list FrdListUI's current m_list.
 */
using Com.Zalsafen.Common.UI;

public class FrdListUIWrapContent : YxUIWrapContent
{
    public void Init()
    {
        this.ItemList = FrdListUI.i.m_list;
    }
}
