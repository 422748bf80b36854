/// <summary>
/// Subs of the other items (type 6) whose use BagLogic answers.
/// </summary>
public enum OtherSubs
{
    // a pet, e.g. "60100101"
    Common_Use_AdoptPet = 1,
    Common_Use_AddMaxAdoptedNumber = 30,
    Common_Use_AddMaxMessageNumber = 31,
    // the bag-space card, "60500001" (BagItemAttr)
    Common_Extend_BagGrid = 5,
    Extend_WareHouse = 33,
    Common_Prop_Use_Double_Jingyandan = 34,
    Born_Card = 35,
    SuperVip = 36,
}
