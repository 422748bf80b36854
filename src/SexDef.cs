/// <summary>
/// Pet sex as the server sends it ("pets_sex"): 1 male, 2 female, as PetData.m_Gender "1"/"2".
/// </summary>
public enum SexDef
{
    None = 0,
    Male = 1,
    Female = 2,
}
