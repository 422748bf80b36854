using UnityEngine;

/// <summary>
/// A park plaything a pet can be sent to: PreStartPosition gives where the pet walks first,
/// StartAI seats it and EndAI lets it go; callBack(param) reports the end of the play. mLRRnd
/// keeps the side chosen for two-sided things.
/// </summary>
public class ParkBaseAI : MonoBehaviour
{
    protected string userKey = string.Empty;
    protected SimpleCall callBack;
    protected object param;
    protected LeftRightDef mLRRnd = LeftRightDef.Left;

    /// <summary>
    /// Name of the pet playing, empty when free.
    /// </summary>
    public string UserKey
    {
        get { return userKey; }
    }

    public virtual bool CanUse()
    {
        return CommonUtilsEmpty(userKey);
    }

    public virtual Vector3 PreStartPosition(Vector3 selfPos)
    {
        return transform.position;
    }

    public virtual void StartAI(Transform tar, SimpleCall callBack, object param)
    {
        userKey = tar == null ? string.Empty : tar.name;
        this.callBack = callBack;
        this.param = param;
    }

    public virtual void EndAI()
    {
        userKey = string.Empty;
    }

    private static bool CommonUtilsEmpty(string s)
    {
        return string.IsNullOrEmpty(s);
    }
}
