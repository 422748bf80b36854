/// <summary>
/// Subs of the clothes (type 1); PetDressMgr keeps the worn pieces by them.
/// </summary>
public enum ClothSubs
{
    NONE = 0,
    HAT = 1,
    GLASSES = 2,
    FACEMASK = 3,
    DRESS = 4,
    ARMOR = 5,
    BOOTS = 6,
    Mask = 7,
    Mask2 = 8,
    Skin = 9,
    EyeBall = 10,
    HairStyle = 11,
    HairCenter = 12,
    WingOutdoor = 13,
    CarrierSchoolbag = 14,
    PantRear = 15,
    Pre1 = 16,
}
