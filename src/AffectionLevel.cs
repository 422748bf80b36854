/// <summary>
/// Affection stage (AffectionState.GetStage).
/// </summary>
public enum AffectionLevel
{
    Invalid = -1,
    Friendship = 0,
    Love = 1,
    Dear = 2,
    ChiefInWife = 3,
    Marry = 4,
}
