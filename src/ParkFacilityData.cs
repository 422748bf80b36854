/// <summary>
/// One park facility of the facility table: the emotion it gives and the AI class that plays it.
/// </summary>
public class ParkFacilityData
{
    public int id;
    public string name;
    public int emotion;
    public string ai;
}
