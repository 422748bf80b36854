/// <summary>
/// Kind of a travel board square (nType), numbered as E_MAP_CHECK_MOVE_TYPE: 5 the last square.
/// </summary>
public enum E_TRAVEL_MAP_TYPE
{
    E_END = 5,
}
