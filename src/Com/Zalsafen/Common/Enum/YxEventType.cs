namespace Com.Zalsafen.Common.Enum
{
    /// <summary>
    /// The client's events; one listener each (YxClient.AddEventListener).
    /// </summary>
    public enum YxEventType
    {
        NET_UNABLE,
        HTTP_RESPONSE,
        HAND_SHAKE,
        HAND_SHAKE_NATIVE,
        VER_UPDATE,
        VER_UPDATE_MUST,
        STOP_SERVER,
        TIME_WRONG,
        LOGIN_ANOTHER,
        LOADED_ROOT_ONE_RES,
        LOADED_ROOT_ALL,
        LOADED_UPD_RES,
        PAY_SUCCESS,
        SMART_EVENT,
        PLAT_LOGIN_CALLLBACK,
        PLAT_SWITCH_ACCOUNT_CALLLBACK,
        WEB_MULT_CLIENT,
    }
}
