/// <summary>
/// Body parts of the pet model, each with its model variant in PetPartData.
/// </summary>
public enum PetPartType
{
    head = 0,
    ear,
    eye,
    eyeball,
    eyelid,
    tongue,
    chest,
    bottom,
    arm,
    leg,
    foot,
    tail,
    fur,
}
