/// <summary>
/// How the park lobby joins a room: the first free one, or the one chosen.
/// </summary>
public enum JoinRoomType
{
    QuickEnter = 0,
    Specified = 1,
}
