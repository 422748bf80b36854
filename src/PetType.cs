/// <summary>
/// Pet kinds that the code treats apart, by their type id in the pet type table (petid).
/// </summary>
public enum PetType
{
    CandyDog = 2,
    SugarDog = 3,
    WebstarDog = 4,
}
