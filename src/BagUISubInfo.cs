/// <summary>
/// A sub-tab of a bag page, read from the bag screen's table (xml/bagUICfg).
/// </summary>
public class BagUISubInfo
{
    public BagUITypeDef typeIndex;

    public int subIndex;

    public string des;

    public string spriteName;
}
