using Com.Zalsafen.Common.Tool;
using Com.Zalsafen.Game.Manager;

/// <summary>
/// Reads the parts of an item id. An id is a hex number (CommonUtils.ParseInt16): bits 28-30 are
/// the type, bits 20-27 the sub. Blessing beads are 0x212SSTTT: stage SS in bits 12-19 and
/// blessing type TTT in bits 0-11 (see PetDonateMgr.GetBlessingItemId).
/// </summary>
public class ItemConstants
{
    public static ItemTypes GetItemTypeById(int id)
    {
        return (ItemTypes)((id & 0x70000000) >> 28);
    }

    public static int GetItemSubById(int id)
    {
        return (id >> 20) & 0xFF;
    }

    public static int GetBlessingTypeById(int id)
    {
        return id & 0xFFF;
    }

    public static int GetBlessingTypeById(string itemId)
    {
        return GetBlessingTypeById(CommonUtils.ParseInt16(itemId));
    }

    public static int GetBlessingStageById(int id)
    {
        return (id >> 12) & 0xFF;
    }

    public static int GetBlessingStageById(string itemId)
    {
        return GetBlessingStageById(CommonUtils.ParseInt16(itemId));
    }
}
