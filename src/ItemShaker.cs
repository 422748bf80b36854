using UnityEngine;

/// <summary>
/// Marks a furniture item that may be shaken; the swing itself is run by ItemManager.ShakeItem
/// with the item's PaintItemShakeType.
/// </summary>
public class ItemShaker : MonoBehaviour
{
}
