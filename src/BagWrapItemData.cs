/*
 * Holds one bag item for a wrapped list cell, plus a flag marking the last cell.
 */
using Com.Zalsafen.Common.UI;

public class BagWrapItemData : YxWrapItemData
{
    public BagItem item;
    public bool isLast;
}
