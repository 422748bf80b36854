/// <summary>
/// Subs of the street buildings (ItemTypes.STREET_BUILD) with special item table attributes.
/// </summary>
public enum StreetBuildDefaultType
{
    TV = 1,
    PHOTO_ALBUM = 2,
    GREEN_CRYSTAL = 3,
    BULE_CRYSTAL = 4,
    RED_CRYSTAL = 5,
}
