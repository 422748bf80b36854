/// <summary>
/// Where the player is. The house rooms are single bits, because a paint item's
/// paintOccurScene is a mask of them (PaintMgr), and they run from Lobby up to YardMax
/// (House groups placed items by walking that range). None is an item placed nowhere (0 from the
/// server's "location"); the scenes outside the house follow YardMax.
/// </summary>
public enum Location
{
    Invalid = -1,
    None = 0,
    Lobby = 1,
    BedRoom = 2,
    BathRoom = 4,
    Lobby2 = 8,
    Yard = 16,
    YardMax = 17,
    Street = 32,
    Park = 33,
    Beauty = 34,
    CharmShowTime = 35,
    BroadJump = 36,
    Race = 37,
    Travel = 38,
}
