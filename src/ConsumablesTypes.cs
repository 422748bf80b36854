/// <summary>
/// Subs of the consumable items (type 2) that carry special attributes in the item table.
/// </summary>
public enum ConsumablesTypes
{
    // power, e.g. "20501001"
    ENERGY = 5,
    // blessing beads, ids 0x212SSTTT
    BLESSING = 18,
    // the bath's brush (ConsumablesSubs.BATH, ItemTypeDef.BRUSH), which adds its cleanliness
    // as the bath brushes (BasePetScript.StartBathing)
    ATTR_ENHANCE = 21,
    HAIR_DYE = 9,
    BABY = 10,
    // the bath's soap (ConsumablesSubs.BATHUP, ItemTypeDef.CLEAN), which adds its cleanliness
    WASH = 20,
}
