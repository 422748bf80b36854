/// <summary>
/// Item types as the numbers that BaseItem.Type holds (see ItemTypes); const ints so that they
/// compare with Type directly.
/// </summary>
public class ItemType
{
    // bath things: soap and brush (ItemTypeDef)
    public const int ITEM_TYPE_SPECEALS = 2;
    public const int Souvenir = 3;
    public const int Paint = 4;
    public const int PAINT = 4;
    // sub 1 is a pet
    public const int Pet = 6;
    public const int BoneIncrease = 7;
}
