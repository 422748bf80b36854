/*
 * Holds a state id, an action id and a face-target flag, all set by the constructor.
 */
using UnityEngine;

public class PlayActionParam
{
    public int mStateId;
    public int mActionId;
    public bool mIsFaceTarget;//朝向目标点

    public PlayActionParam(int state, int act, bool face)
    {
        mStateId = state;
        mActionId = act;
        mIsFaceTarget = face;
    }
}
