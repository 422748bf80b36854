/// <summary>
/// The sex an item or a user is for, as UserData.m_nGender holds it.
/// </summary>
public enum ItemSex
{
    SEX_BOY = 1,
    SEX_GIRL = 2,
}
