/*
 * Walks the pet through the facility points, one step per Play call. Each step's tween completion
 * calls Play again until the last point hands off to CallBackEnd. Reset sets the index to -1, so
 * the first step targets points[0]. GetTime sets each step's duration: even steps use rotateTime,
 * odd steps a distance-scaled time, and a point the pet already stands on takes zero time.
 * Subclasses adjust the action name, timing and distance scale through the virtual methods.
 */
using UnityEngine;

public class ParkFacilityMoveAI : ParkFacilityBaseAI
{
    /// <summary>
    /// Reset sets this to -1, so the pre-increment in Play starts at 0.
    /// </summary>
    int index = 0;

    protected float rotateTime = 0.5f;        //狗狗的 旋转时间
    protected float moveTime = 2f;           //总移动时间
    public override void Play()
    {
        index++;
        if (index >= points.Length)
        {
            return;
        }

        bool end = false;
        // On the last point the completion goes to CallBackEnd instead of another Play.
        if (index + 1 == points.Length)
        {
            end = true;
        }

        Vector3 vec = points[index];
       

       EventDelegate.Callback func = Play;
        if (end)
        {
            func = CallBackEnd;
        }

        float time = GetTime(index);
        NAIUtils.PlayAction(petAI, GetActionStr(index));
        // Zero time places the pet at once and calls the next step synchronously, so several such
        // steps chain in one frame. rotateVec is read at index + 1, so it needs one more entry
        // than points.
        if (time == 0)
        {
            petAI.transform.localPosition = vec;
            petAI.transform.localEulerAngles = rotateVec[index + 1];
            func();
        }
        else
        {

            YXTweenTool.SetTweenPosition(petAI.gameObject, 0f, time,    petAI.transform.localPosition, vec, UITweener.Method.Linear, func);
            
            // The rotation tween runs alongside the position tween with its own rotateTime
            // duration, and only when the two rotations differ.
            if (rotateVec[index] != rotateVec[index + 1])
            {
                YXTweenTool.SetTweenRotation(petAI.gameObject, 0f, rotateTime, rotateVec[index], rotateVec[index + 1], UITweener.Method.EaseOut, RotateCallBack);
            }
        }

    }

    void RotateCallBack()
    {

    }

    public override void EndAI()
    {

    }

    public virtual string GetActionStr(int index)
    {
        return "yd_run";
    }

    public virtual float GetRelativeDis()
    {
        return 60f;
    }

    public virtual float GetLimitTime()
    {
        return 2f;
    }

    public virtual float GetTime(int index)
    {
        float time = rotateTime;
       
        if (index % 2 == 1)
        {
            time = GetMoveTime( index);
        }

        if ((index < points.Length) &&(petAI.transform.localPosition == points[index]))
        {
            time = 0;
        }
        
        return time;
    }

    /// <summary>
    /// Example with the defaults: a distance of 90 gives 90 / 60 * 2 = 3, which is capped to 2.5. A
    /// distance of 45 gives 1.5, below the 2 s limit, so it becomes 0.5.
    /// </summary>
    public float GetMoveTime(int index)
    {
        if (index >= points.Length)
        {
            return rotateTime;
        }

        float sqr = (petAI.transform.TransformPoint( points[index]) - petAI.transform.TransformPoint(petAI.transform.localPosition)).sqrMagnitude;

        sqr = Mathf.Sqrt(sqr);
        Com.Zalsafen.Common.Tool.DebugTool.LogError("===========================index:" + index + ", length:"+sqr);
        float result = sqr / GetRelativeDis() * moveTime;
        
        // Any result under GetLimitTime drops to rotateTime rather than rising to the limit.
        if (result< rotateTime|| result < GetLimitTime())
        {
            result = rotateTime;
        }
        
        if (result > 2.5f)
        {
            result = 2.5f;
        }
        
        return result;
    }
    public override void Reset()
    {
        rotateTime = 0.5f;        //狗狗的 旋转时间
        moveTime = 2f;           //总移动时间
        index = -1;

    }
}
