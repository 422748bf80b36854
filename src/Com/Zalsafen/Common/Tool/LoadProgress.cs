namespace Com.Zalsafen.Common.Tool
{
    /// <summary>
    /// The steps of the loading screen, in their order.
    /// </summary>
    public enum LoadProgress
    {
        HAND_SHAKE = 0,
        LOADED_ROOT,
        LOGIN,
        UPD_RES_ING,
        LOADED_UPD_RES,
        LOAD_ACHIEVE,
        LOAD_USER,
        LOAD_BAG,
        LOAD_LVL,
    }
}
