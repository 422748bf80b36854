/*
 * Runs after animation each frame to bend each segment's bone chain toward target, measured in
 * rootNode's frame. ReInitRotation, called from Start, counts each chain and stores its rest
 * rotations; LateUpdate needs those and skips segments without them. Each frame the wanted angles
 * are clamped, eased toward, spread evenly over the chain and applied on top of the rest
 * rotations.
 */
using UnityEngine;

/// <summary>
/// Turns the pet's head chains (segments) toward target each frame, each bone by its share of
/// the turn up to the segment's limits; target zero means look ahead. ReInitRotation takes the
/// bones' present rotations as the rest pose.
/// </summary>
public class HeadLookController : MonoBehaviour
{
    public Transform rootNode;
    public BendingSegment[] segments;
    public NonAffectedJoints[] nonAffectedJoints;
    public Vector3 headLookVector = Vector3.forward;
    public Vector3 headUpVector = Vector3.up;
    public Vector3 target = Vector3.zero;
    public float effect = 1f;

    void Start()
    {
        if (rootNode == null)
        {
            rootNode = transform;
        }
        ReInitRotation();
    }

    public void ReInitRotation()
    {
        if (segments == null)
        {
            return;
        }
        foreach (BendingSegment segment in segments)
        {
            if (segment == null || segment.firstTransform == null || segment.lastTransform == null)
            {
                continue;
            }
            Transform t = segment.lastTransform;
            segment.chainLength = 1;
            // Counts bones from lastTransform up to firstTransform; if firstTransform is not an
            // ancestor, the walk stops at the top of the hierarchy.
            while (t != segment.firstTransform && t.parent != null)
            {
                segment.chainLength++;
                t = t.parent;
            }
            segment.origRotations = new Quaternion[segment.chainLength];
            t = segment.lastTransform;
            // Filled from the end so index 0 holds the bone nearest firstTransform, matching the
            // order LateUpdate walks.
            for (int i = segment.chainLength - 1; i >= 0; i--)
            {
                segment.origRotations[i] = t.localRotation;
                t = t.parent;
            }
            segment.referenceLookDir = headLookVector.normalized;
            segment.referenceUpDir = headUpVector.normalized;
            segment.angleH = 0;
            segment.angleV = 0;
        }
    }

    void LateUpdate()
    {
        if (segments == null || rootNode == null)
        {
            return;
        }
        foreach (BendingSegment segment in segments)
        {
            if (segment == null || segment.origRotations == null || segment.lastTransform == null)
            {
                continue;
            }
            // With target zero the look direction is rootNode.forward, whose local form (0, 0, 1)
            // gives angles of 0, so the head eases back to its rest pose.
            Vector3 lookDir = target == Vector3.zero
                ? rootNode.forward
                : (target - segment.lastTransform.position).normalized;
            Vector3 local = Quaternion.Inverse(rootNode.rotation) * lookDir;
            float wantH = Mathf.Atan2(local.x, local.z) * Mathf.Rad2Deg;
            float wantV = Mathf.Asin(Mathf.Clamp(local.y, -1f, 1f)) * Mathf.Rad2Deg;
            wantH = Mathf.Clamp(wantH, -segment.maxBendingAngle, segment.maxBendingAngle);
            wantV = Mathf.Clamp(wantV, -segment.maxBendingAngle, segment.maxBendingAngle);
            // Clamped so a long frame can't overshoot; with responsiveness 5 at 60 frames a
            // second, k is about 0.083.
            float k = Mathf.Clamp01(Time.deltaTime * segment.responsiveness);
            segment.angleH = Mathf.Lerp(segment.angleH, wantH, k);
            segment.angleV = Mathf.Lerp(segment.angleV, wantV, k);
            segment.thresholdAngleDifference = wantH;

            // Example: multiplier 1, effect 1, a chain of 3 and angleH 30 give each bone 10
            // degrees, 30 in all.
            float share = segment.bendingMultiplier * effect / segment.chainLength;
            Quaternion bend = Quaternion.Euler(-segment.angleV * share, segment.angleH * share, 0);
            Transform t = segment.lastTransform;
            for (int i = segment.chainLength - 1; i >= 0 && t != null; i--)
            {
                // Set from the rest rotation each frame rather than added on, so turns don't build
                // up; this replaces any local rotation the animation gave these bones.
                t.localRotation = bend * segment.origRotations[i];
                t = t.parent;
            }
        }
    }
}
