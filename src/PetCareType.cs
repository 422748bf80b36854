/// <summary>
/// Kind of care that a dash action carries out.
/// </summary>
public enum PetCareType
{
}
