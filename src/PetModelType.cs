/// <summary>
/// Model variant of a body part ("A".."F" in the part table; Z a fur that is on, None none).
/// </summary>
public enum PetModelType
{
    None = 0,
    A,
    B,
    C,
    D,
    E,
    F,
    Z,
}
