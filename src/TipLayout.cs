/// <summary>
/// The buttons of a tip box: OK alone, or OK and Cancel.
/// </summary>
public enum TipLayout
{
    OK = 0,
    OKCANCEL = 1,
}
