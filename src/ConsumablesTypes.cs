/// <summary>
/// Subs of the consumable items (type 2) that carry special attributes in the item table.
/// </summary>
public enum ConsumablesTypes
{
    // power, e.g. "20501001"
    ENERGY = 5,
    // blessing beads, ids 0x212SSTTT
    BLESSING = 18,
    ATTR_ENHANCE = 8,
    HAIR_DYE = 9,
    BABY = 10,
    // the bath's soap (ConsumablesSubs.BATH), which adds its cleanliness
    WASH = 20,
}
