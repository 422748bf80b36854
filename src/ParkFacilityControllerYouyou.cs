/*
 * Subclass whose Reset disables the TweenRotation, sets tsSwing to -90 degrees about x, and sets
 * the tween range to -120 to -60 over half a second; Awake applies this pose at startup.
 */
using UnityEngine;

public class ParkFacilityControllerYouyou : ParkFacilityController
{
    public TweenRotation tr;
    public Transform tsSwing;

    void Awake()
    {
        Reset();
    }

    protected override void Reset()
    {
        tr.enabled = false;
        tsSwing.localRotation = Quaternion.Euler(new Vector3(-90, 0, 0));
        tr.from = new Vector3(-120, 0, 0);
        tr.to = new Vector3(-60, 0, 0);
        tr.duration = 0.5f;
    }
}
