/// <summary>
/// Travel map ids, as E_MAP_TYPE numbers them.
/// </summary>
public enum TravelMap
{
    DUA_FAN = 1,
    CHU_YI = 2,
    TIAN_ZHOU = 3,
    BIN_CHENG = 4,
}
