/// <summary>
/// Hunger stage (EatState.GetStage); stages 0 and 1 are a need.
/// </summary>
public enum PetHungerState
{
    Invalid = -1,
    Bad = 0,
    NotWell = 1,
    Good = 2,
    Full = 3,
}
