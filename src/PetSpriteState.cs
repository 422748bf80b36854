/// <summary>
/// Mood stage (EmotionState.GetStage). Stages 0 and 1 are a need (BasePetScript.CheckAndShowState);
/// the lowercased name is the mood sprite.
/// </summary>
public enum PetSpriteState
{
    Invalid = -1,
    Dispirited = 0,
    Unhappy = 1,
    Normal = 2,
    Happy = 3,
}
