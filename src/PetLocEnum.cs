/// <summary>
/// Part of a pet's body that a touch lands on.
/// </summary>
public enum PetLocEnum
{
    Body = 0,
    Head,
    HeadL,
    HeadR,
    EarL,
    EarR,
    EyeL,
    EyeR,
    Nose,
    Back,
    Hip,
    Tail,
    LegL,
    LegR,
    FootL,
    FootR,
}
