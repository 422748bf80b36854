/// <summary>
/// Subs of the other items (type 6) that carry special attributes in the item table.
/// </summary>
public enum OtherTypes
{
    PET = 1,
}
