/// <summary>
/// Guard robot setting, stored as a byte like CareRobotType: the server's "type" of the defend
/// robot. Auto_Pick_Coin | Prevent_Stranger = Prevent_Stranger_Pick_Coin. Leaf: not loaded yet.
/// </summary>
public enum GuardRobotType : byte
{
    None = 0,
    Prevent_Stranger = 1,
    Auto_Pick_Coin = 2,
    Prevent_Stranger_Pick_Coin = 3,
    Leaf = 4,
}
