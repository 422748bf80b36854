using UnityEngine;

/// <summary>
/// An object moving in a straight line to destPos at speed units a second; call gets param on
/// arrival.
/// </summary>
public class TargetRunInfo
{
    public Transform target;

    public Vector3 destPos;

    public float speed;

    public VoidObjectDelegate call;

    public object param;
}
