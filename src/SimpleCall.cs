/// <summary>
/// A call back with one param.
/// </summary>
public delegate void SimpleCall(object param);
