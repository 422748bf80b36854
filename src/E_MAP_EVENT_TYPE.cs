/// <summary>
/// Event of a travel board square (eventData.type), numbered as E_MAP_CHECK_EVENT_TYPE.
/// </summary>
public enum E_MAP_EVENT_TYPE
{
    E_NOTHING = 0,
    E_ITEM = 4,
    E_MARK_YELLOW = 5,
    E_MARK_PURPLE = 6,
    E_ENERGY = 7,
    E_EXP = 8,
    E_SHOP = 9,
    E_PHOTO = 10,
    E_COLOR_SIGN = 11,
    E_NEXT = 12,
    E_DESK_GIFT = 13,
    E_GOLD = 14,
    E_BACK = 15,
    E_COIN = 16,
    E_TIMES = 17,
    E_CONSTELLATION = 18,
    E_NOTE_NO_CHANGE = 19,
    E_NEXT_COLOR = 20,
    E_TWO_DICE = 21,
    E_DIRTY = 22,
    E_RANDOM_GOODS = 23,
}
