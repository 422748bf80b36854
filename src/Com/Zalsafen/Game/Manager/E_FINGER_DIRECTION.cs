namespace Com.Zalsafen.Game.Manager
{
    /// <summary>
    /// The way the guide finger points and sways; the numbers are the arrow directions of the guide
    /// table (1 up, 2 down, 3 left, 4 right).
    /// </summary>
    public enum E_FINGER_DIRECTION
    {
        E_UP = 1,
        E_DOWN = 2,
        E_LEFT = 3,
        E_RIGHT = 4,
    }
}
