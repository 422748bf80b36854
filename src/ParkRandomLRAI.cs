/*
 * Facility AI that carries a pet along one of two Bezier movers, left or right. PreStartPosition
 * picks the side whose Point1 is nearer to the pet and returns that point, and StartAI then
 * attaches the pet to that side's mover. OnAIFinished restores the original parent, sets stand
 * idle, marks the facility usable and invokes the stored callback.
 */
using UnityEngine;

public class ParkRandomLRAI : ParkBaseAI
{
    [SerializeField]
    ParkBazierMover leftMover;
    [SerializeField]
    ParkBazierMover rightMover;

    protected Transform target;
    protected Transform targetOrgParent;
    /// <summary>
    /// Stops a second StartAI while a pet is on the facility; set false at the end of StartAI and
    /// true again in OnAIFinished.
    /// </summary>
    protected bool _canUse = true;

    public override bool CanUse()
    {
        return _canUse;
    }

    public override Vector3 PreStartPosition(Vector3 selfPos)
    {
        Vector3 beginPos = leftMover.transform.parent.FindChild("Points").FindChild("Point1").position;
        Vector3 endPos = rightMover.transform.parent.FindChild("Points").FindChild("Point1").position;

        // Ties go to Right: only a strictly shorter distance to the left Point1 selects Left.
        if ((selfPos - beginPos).magnitude < (selfPos - endPos).magnitude)
        {
            mLRRnd = LeftRightDef.Left;
        }
        else
        {
            mLRRnd = LeftRightDef.Right;
        }

        // The side stored in mLRRnd here is what StartAI uses, so PreStartPosition has to be
        // called first.
        if (mLRRnd == LeftRightDef.Left)
        {
            return leftMover.transform.parent.FindChild("Points").FindChild("Point1").position;
        }
        return rightMover.transform.parent.FindChild("Points").FindChild("Point1").position;
    }
    public override void StartAI(Transform tar, SimpleCall callBack, object param)
    {
        if (!_canUse)
        {
            Debug.Log("cant use now");
            return;
        }
        tar.GetComponent<NNPetAI>().IsPlayInPark = true;
        this.userKey = tar.name;
        this.target = tar;
        targetOrgParent = tar.parent;
        this.callBack = callBack;
        this.param = param;

        // Only the chosen mover is activated, and the pet is snapped to its origin with zero
        // rotation so that the mover carries it.
        if (mLRRnd == LeftRightDef.Left)
        {

            leftMover.gameObject.SetActive(true);
            leftMover.enabled = true;

            rightMover.gameObject.SetActive(false);
            rightMover.enabled = false;

            tar.transform.parent = leftMover.transform;
            tar.transform.localPosition = Vector3.zero;
            tar.transform.localEulerAngles = Vector3.zero;
        }
        else if (mLRRnd == LeftRightDef.Right)
        {
            leftMover.gameObject.SetActive(false);
            leftMover.enabled = false;

            rightMover.gameObject.SetActive(true);
            rightMover.enabled = true;

            tar.transform.parent = rightMover.transform;
            tar.transform.localPosition = Vector3.zero;
            tar.transform.localEulerAngles = Vector3.zero;
        }
        _canUse = false;
    }


    /// <summary>
    /// Hides both movers but leaves the pet's parent unchanged; OnAIFinished restores the parent
    /// before calling this.
    /// </summary>
    public override void EndAI()
    {
        target.GetComponent<NNPetAI>().IsPlayInPark = false;
        this.userKey = string.Empty;
        leftMover.gameObject.SetActive(false);
        leftMover.enabled = false;

        rightMover.gameObject.SetActive(false);
        rightMover.enabled = false;
    }

    void OnAIFinished()
    {
        target.transform.parent = targetOrgParent;
        EndAI();
        NAIUtils.SetState(target.GetComponent<NNPetAI>(), "stand", "stand_idle", null, null);

        _canUse = true;
        if (callBack != null)
        {
            callBack(param);
        }
    }
}
