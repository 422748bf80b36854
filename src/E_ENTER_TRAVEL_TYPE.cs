/// <summary>
/// How a travel is entered ("enter_type"): by paying bones for the board (1), or with a ticket (2),
/// as TravelUI sends them.
/// </summary>
public enum E_ENTER_TRAVEL_TYPE
{
    E_THE_STONE_BOARD = 1,
    E_TICKET = 2,
}
