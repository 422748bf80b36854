/// <summary>
/// Colour of a blessing particle effect (the blessing item's type).
/// </summary>
public enum PetBlessingType
{
    LANSE = 1,
    LVSE = 2,
    QINGSE = 3,
    CHENGSE = 4,
    HONGSE = 5,
    ZISE = 6,
    YINSE = 7,
    JINSE = 8,
    FENSE = 9,
}
