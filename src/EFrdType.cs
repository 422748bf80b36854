/// <summary>
/// The friend lists, numbered as FrdMgr keeps them (1 friends, 2 nearby, 3 blocked, 4 blocked by);
/// const ints since the lists are keyed by int.
/// </summary>
public class EFrdType
{
    public const int EFT_FRD = 1;
    public const int EFT_NEAR = 2;
    public const int EFT_BLACK = 3;
    public const int EFT_BLACKED = 4;
    // a player who asked to be a friend
    public const int EFT_BE_INVITE = 5;
}
