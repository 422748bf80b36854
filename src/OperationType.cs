/// <summary>
/// Last step made on a furniture item being placed. The Move_* numbers are MoveDirection's.
/// </summary>
public enum OperationType
{
    None = 0,
    Move_forward = 1,
    Move_back = 2,
    Move_left = 3,
    Move_right = 4,
    Rotate_left = 5,
    Rotate_right = 6,
}
