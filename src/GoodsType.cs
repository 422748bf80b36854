/// <summary>
/// Item types of the goods listed by BagMgr.GetItemsByType (BaseItem.Type numbers).
/// </summary>
public class GoodsType
{
    public const int GOODS_TYPE_MAJIC = 2;
    public const int GOODS_TYPE_PAINT = 4;
}
