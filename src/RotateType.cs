/// <summary>
/// A turn of a furniture item being placed. The numbers line up with OperationType's Rotate_*
/// values (after the four moves), since PaintMgr compares the two.
/// </summary>
public enum RotateType
{
    None = 0,
    Left = 5,
    Right = 6,
}
