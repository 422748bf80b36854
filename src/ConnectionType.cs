/// <summary>
/// Two-value enum; Connection is 0, so it is the default for an unset field.
/// </summary>
public enum ConnectionType
{
    Connection = 0,
    ModifyNode = 1
}
