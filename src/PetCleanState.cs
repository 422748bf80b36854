/// <summary>
/// Cleanliness stage (CleanState.GetStage); stages 0 and 1 are a need.
/// </summary>
public enum PetCleanState
{
    Invalid = -1,
    Dirty = 0,
    ASmell = 1,
    Clean = 2,
    Cleaner = 3,
}
