/// <summary>
/// Furniture subs (BaseItem.Sub numbers of paint items) that decide where an item may stand;
/// const ints so that they compare with Sub directly.
/// </summary>
public class PaintItemSubType
{
    public const int Floor = 38;
    public const int Door = 60;
    public const int Window = 22;
    public const int Curtain = 61;
    public const int Table = 62;
    public const int Sofa = 63;
    public const int Wall = 64;
    public const int Skirting = 65;
    public const int Rug = 66;
    public const int Rug_Holder = 67;
    public const int Wall_Decoration = 68;
    public const int WallPaper_Wall = 69;
    public const int WallPaper_Floor = 70;
    public const int WallPaper_Skirting = 71;
    public const int Air_conditioner = 72;
    public const int AirconditionOut = 73;
    public const int BulletScreen = 74;
    public const int ImperialCrown = 75;
    public const int YardLightGlow = 76;
}
