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
        FoodTypeMagnify = 22,
        FoodTypeRestore = 23,
        FoodTypeDerage = 24,
        FoodTypeShapooofree = 25,
        FoodTypeIncrease = 26,
        FoodTypeBeauty = 27,
        FoodTypeRejuvenate = 28,
        // the blessings, e.g. "21201001" (PetDonateMgr.GetBlessingItemId)
        FoodBirth = 18,
    }
}
