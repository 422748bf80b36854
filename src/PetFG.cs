using UnityEngine;

/// <summary>
/// Sits on a collider of a pet's body part and names the pet it belongs to, so that a trigger
/// touched by the part can find the pet (race items take mTargetGo as the racer).
/// </summary>
public class PetFG : MonoBehaviour
{
    /// <summary>
    /// The pet's root object.
    /// </summary>
    public GameObject mTargetGo;
}
