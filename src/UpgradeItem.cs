/// <summary>
/// Holds one queued pop-up request: its display type, item, count and text.
/// </summary>
public class UpgradeItem
{
    public E_UPGRADE_UI_TYPE eType ;
    public StdItem item;
    public int num;
    public string strTxt = string.Empty;
}
