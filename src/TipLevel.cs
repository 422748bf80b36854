/// <summary>
/// How grave a tip box is: a plain hint or an error.
/// </summary>
public enum TipLevel
{
    TIP = 0,
    ERROR = 1,
}
