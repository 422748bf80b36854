/// <summary>
/// Notice kind of a travel mark event (noticeType of the mark table), numbered as
/// E_TRAVEL_EVENT_NOTICE_TYPE: a note, a gold or bone payment, a gift.
/// </summary>
public enum TravelMarkType
{
    TM_NOTE = 1,
    TM_PAY_GOLD = 2,
    TM_PAY_COIN = 3,
    TM_GIFT = 4,
}
