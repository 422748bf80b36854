/// <summary>
/// Where a paint item in the bag stands: FREE_OFF is an item taken off the scene, which the bag
/// keeps at Location.None.
/// </summary>
public class PaintItemLocation
{
    public const Location FREE_OFF = Location.None;
}
