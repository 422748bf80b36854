/*
 * Serializable settings and per-chain working values for bending a bone chain toward a look
 * target, plus joint-and-weight pairs in NonAffectedJoints. Both classes are plain field holders
 * with no methods, so every value is set in the inspector or by the code that uses them.
 */
using UnityEngine;
using System;

[System.Serializable]
public class BendingSegment
{
	[Tooltip("The transform where the bending should start.")]
	public Transform firstTransform;
	[Tooltip("The transform where the bending should end.")]
	public Transform lastTransform;
	[Tooltip("Maximum offset rotation per bone.")]
	[Range(0, 1)]
	public float bendingMultiplier = 0.6f;
	
	[Tooltip("Threshold of rotation in degrees to start bending.")]
	public float maxAngleDifference = 30f;
	[Tooltip("The maximum angle to bend up to.")]
	public float maxBendingAngle = 80f;

	[Tooltip("How fast to smooth sideways rotational bending.")]
	public float responsiveness = 5f;

	[Tooltip("Horizontal angle of the last updated target direction.")]
	public float thresholdAngleDifference;

	[Tooltip("Angle horizontally from the reference look direction to the target.")]
	public float angleH;
	[Tooltip("Angle vertically from the reference look direction to the target.")]
	public float angleV;
	
	public Vector3 dirUp;
	public Vector3 referenceLookDir;
	public Vector3 referenceUpDir;
	/// <summary>
	/// Chain length and the original rotations array carry no size rule here; nothing in these
	/// classes keeps them consistent.
	/// </summary>
	public int chainLength;
	public Quaternion[] origRotations;
}

[Serializable]
public class NonAffectedJoints
{
	public Transform joint;
	public float effect;
}
