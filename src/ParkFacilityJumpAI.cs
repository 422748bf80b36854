/*
 * A move AI variant in which step 0 plays a jump-start action over 1.5 s.
 */
using UnityEngine;

public class ParkFacilityJumpAI : ParkFacilityMoveAI
{
    public override string GetActionStr(int index)
    {
        string result = "yd_run";
        if (index == 0)
        {
            result = "zl_blsfrl_start";
        }
        return result;
    }
    /// <summary>
    /// Any index other than 0 returns 0, so Play places the pet there at once with no tween.
    /// </summary>
    public override float GetTime(int index)
    {
        float result = 0;
        if (index == 0)
        {
            result = 1.5f;
        }

        if (index == 2)
        {
            moveTime = 1.5f;
        }
        return result;
    }
}
