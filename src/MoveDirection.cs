/// <summary>
/// A step of a furniture item being placed. The numbers line up with OperationType's Move_*
/// values, since PaintMgr compares the two to refuse a move that repeats the one that hit a wall.
/// </summary>
public enum MoveDirection
{
    None = 0,
    Forward = 1,
    Back = 2,
    Left = 3,
    Right = 4,
}
