namespace Com.Zalsafen.Common.Enum
{
    /// <summary>
    /// What a socket event reply meant; the first value of a SMART_EVENT dispatch.
    /// </summary>
    public enum SmartEvent
    {
        EVENT_CONNECT_SUCCESS,
        EVENT_CONNECT_FAIL,
        EVENT_LOGIN_SUCCESS,
        EVENT_LOGIN_FAIL,
        EVENT_JOIN_ROOM,
        EVENT_EXIT_ROOM,
    }
}
