/// <summary>
/// Kind of race ("race_type" sent to the server; the key of the race award table).
/// </summary>
public enum RaceType
{
    NONE = 0,
    CHALLENGERACE = 1,
    PROMOTIONPRIMARYRACE = 2,
    PROMOTIONINTERMEDIATERACE = 3,
    PROMOTIONADVANCEDRACE = 4,
    PROMOTIONPROFESSIONRACE = 5,
    HURDlERACE = 6,
    BETRACE = 7,
}
