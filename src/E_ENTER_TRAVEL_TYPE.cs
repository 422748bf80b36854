/// <summary>
/// How a travel is entered ("enter_type"): with a ticket, or by paying bones for the board.
/// </summary>
public enum E_ENTER_TRAVEL_TYPE
{
    E_TICKET = 1,
    E_THE_STONE_BOARD = 2,
}
