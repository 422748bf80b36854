/// <summary>
/// How a furniture item sways when shaken, the number in its item table attribute.
/// </summary>
public enum PaintItemShakeType : byte
{
    ST_NONE = 0,
    ST_AXIS_X = 1,
    ST_AXIS_Z = 2,
    None = ST_NONE,
    // a strong sway
    Big = ST_AXIS_Z,
}
