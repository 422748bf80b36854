/// <summary>
/// Subs of the one-use cards (type 6).
/// </summary>
public enum DisposableItem
{
    // "60200001"
    ADOPT_CARD = 2,
}
