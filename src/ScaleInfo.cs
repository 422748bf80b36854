/// <summary>
/// Holds a scale direction (Magnify or Shrink), a value, and the constant PerfectScale of 0.8.
/// </summary>
public class ScaleInfo
{
    public const float PerfectScale = 0.8f;

    public ScaleType type;
    public float value;

    public enum ScaleType
    {
        Magnify = 0,
        Shrink = 1,
    }
}
