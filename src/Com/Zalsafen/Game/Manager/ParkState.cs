namespace Com.Zalsafen.Game.Manager
{
    /// <summary>
    /// What the player's pet is busy with in the park.
    /// </summary>
    public enum ParkState
    {
        NONE = 0,
        INTER,
        FACILITY,
        ERR,
    }
}
