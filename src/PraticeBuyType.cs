/// <summary>
/// Which practice slot a purchase buys.
/// </summary>
public enum PraticeBuyType
{
    Normal = 0,
    Special = 1,
}
