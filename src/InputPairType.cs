/// <summary>
/// What a name/value input pair shows beside its value: nothing, an icon, or a name label.
/// </summary>
public enum InputPairType
{
    None = 0,
    Icon = 1,
    Lable = 2,
}
