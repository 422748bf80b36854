namespace Com.Zalsafen.Common.Def
{
    /// <summary>
    /// Subs of the consumable items (BagItemTypes.ItemTypeFood).
    /// </summary>
    public enum ItemFoodTypes
    {
        // practice items, e.g. "20301001"
        FoodTypeTrain = 3,
        FoodTypeBall = 12,
        FoodTypeRacket = 13,
        // the robot's battery
        FoodType17 = 17,
        FoodTypeBathRelated = 20,
        FoodTypeDryingChannel = 21,
        // past the subs that ConsumablesSubs gives the bath's, the room's and the pets' items
        // (BagUI hands the others to BagMgr, which sets a balloon, a gift or confetti down)
        FoodTypeMagnify = 41,
        FoodTypeRestore = 42,
        FoodTypeDerage = 43,
        FoodTypeShapooofree = 44,
        FoodTypeIncrease = 45,
        FoodTypeBeauty = 46,
        FoodTypeRejuvenate = 47,
        // the blessings, e.g. "21201001" (PetDonateMgr.GetBlessingItemId)
        FoodBirth = 18,
    }
}
