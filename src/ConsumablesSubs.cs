/// <summary>
/// Subs of the consumable and gift items; MONEY and COIN are the gold ("60a00101") and bone
/// ("60b00101") items of type 6.
/// </summary>
public enum ConsumablesSubs
{
    // the pots set down in the house, which pets eat and drink from (FoodPot, WaterPot; ItemManager)
    FOOD_POT = 1,
    WATER_POT = 2,
    OTHER = 3,
    // a full meal used on a pet (BagLogic), e.g. "20400101"
    Food = 4,
    MONEY = 10,
    COIN = 11,
    // the bath's brush (ItemTypeDef.BRUSH) and shampoo (ItemTypeDef.CLEAN), as BagMgr reads them
    BATH = 21,
    BATHUP = 20,
    BATHPET = 22,
    BALLOON = 23,
    LOVE_BALLOON = 24,
    GIFT = 25,
    BUBBLE = 26,
    CONFETTI = 27,
    BLESS_CARD = 28,
    CONFETTIPET = 29,
    LOVE_BALLOONPET = 30,
    BUBBLEPET = 31,
    FODDERPET = 32,
    ANALGESIC = 33,
    // the robot's battery, the sub that RobotUI and BagUI give it (ItemSubType.ANGING_BATTERY)
    MEWREFRIGERANT = 17,
    Goldstone = 35,
    amulet = 36,
    RemoveBomeEffect = 37,
    Growth_Special_Large = 38,
    Growth_Special_Quit = 39,
    Growth_Special_Reset = 40,
}
