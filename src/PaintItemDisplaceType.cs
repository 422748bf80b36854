/// <summary>
/// How a placed furniture item may be moved.
/// </summary>
public enum PaintItemDisplaceType
{
    Normal = 0,
}
