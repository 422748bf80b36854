/// <summary>
/// Which of a park facility's two sides a pet takes.
/// </summary>
public enum LeftRightDef
{
    Left = 0,
    Right = 1,
}
