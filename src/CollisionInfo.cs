using UnityEngine;

/// <summary>
/// A touch between a furniture item being placed and another collider, with the operation that
/// brought it about.
/// </summary>
public class CollisionInfo
{
    public bool isInCollision;

    public GameObject collisionTarget;

    public OperationType lastOptType;
}
