/// <summary>
/// Weather shown in the outdoor scenes.
/// </summary>
public enum WeatherType
{
    SunnyDay = 0,
    CloudyDay,
    RainyDay,
    SnowyDay,
}
