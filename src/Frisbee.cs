using UnityEngine;
using Com.Zalsafen.Common.Tool;

/// <summary>
/// A thrown frisbee that a pet runs after: the pet carries it in its mouth once caught and drops
/// it in front of the screen.
/// </summary>
public class Frisbee : MonoBehaviour
{
    /// <summary>
    /// Height above the pet's origin at which the frisbee is held.
    /// </summary>
    public float holdHeight = 20f;

    private Transform mOldParent;

    /// <summary>
    /// The pet takes the frisbee: it stops flying and follows the pet.
    /// </summary>
    public void CatchFrisbee(NNPetAI pet)
    {
        if (pet == null)
        {
            return;
        }
        DebugTool.Log("[Frisbee.CatchFrisbee]", pet.name);
        if (rigidbody != null)
        {
            rigidbody.isKinematic = true;
            rigidbody.useGravity = false;
        }
        mOldParent = transform.parent;
        transform.parent = pet.transform;
        transform.localPosition = Vector3.up * holdHeight;
    }

    /// <summary>
    /// The pet lets the frisbee go where it stands.
    /// </summary>
    public void ReleaseFrisbee(NNPetAI pet)
    {
        DebugTool.Log("[Frisbee.ReleaseFrisbee]");
        Vector3 pos = transform.position;
        transform.parent = mOldParent;
        if (pet != null)
        {
            pos = pet.transform.position;
        }
        transform.position = pos;
        AudioFactory.i.PlaySound(AudioConst.FRISBEE_END, false);
    }
}
