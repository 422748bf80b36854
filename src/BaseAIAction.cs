/*
 * Turns a configured mode and name into animation clip names and offers virtual start, loop, end
 * and execute steps for subclasses. mProp must be assigned before Init is called. The base step
 * methods only log mId and return 0, so any real result comes from overrides.
 */
using Com.Zalsafen.Common.Tool;
using Com.Zalsafen.Game;
using Com.Zalsafen.Game.Tool;
using UnityEngine;

public class BaseAIAction
{
    public int mId;
    public string mAnimOnce;
    public string mAnimStart;
    public string mAnimLoop;
    public string mAnimEnd;
    public AIActionProp mProp;


    public BaseAIAction()
    {
    }

    public void Init()
    {
        // Once fills only mAnimOnce and Loop fills only mAnimLoop; a mode other than these three
        // leaves every clip name unset.
        if (mProp.mMode == AIActionSimpleMode.Once)
        {
            mAnimOnce = mProp.mName;
        }
        else if (mProp.mMode == AIActionSimpleMode.Loop)
        {
            mAnimLoop = mProp.mName;
        }
        else if (mProp.mMode == AIActionSimpleMode.Start_Loop_End)
        {
            // For a name "sit" this gives "sit_start", "sit_loop" and "sit_end".
            mAnimStart = mProp.mName + "_start";
            mAnimLoop = mProp.mName + "_loop";
            mAnimEnd = mProp.mName + "_end";
        }
    }

    public virtual string GetKey()
    {
        return "base";
    }
    
    
    #region Animation - NEW FLOW

    public virtual float Start(NNPetAI ai, float fSpeed = 1)
    {
        DebugTool.Log("     Action Start : ", mId);
        return 0;
    }

    public virtual float Loop(NNPetAI ai, float fSpeed = 1)
    {
        DebugTool.Log("     Action Loop : ", mId);
        return 0;
    }

    public virtual float End(NNPetAI ai, float fSpeed = 1)
    {
        DebugTool.Log("     Action End : ", mId);
        return 0;
    }
    #endregion
    
    #region 动作执行

    public virtual float ExecuteEx(DoActionData data)
    {
        DebugTool.Log("     Action Execute: ", mId);
        return 0;
    }
    

    public virtual float StartEx(DoActionData data)
    {
        DebugTool.Log("     Action Start : ", mId);
        return 0;
    }

    public virtual float LoopEx(DoActionData data)
    {
        DebugTool.Log("     Action Loop : ", mId);
        return 0;
    }

    public virtual float EndEx(DoActionData data)
    {
        DebugTool.Log("     Action End : ", mId);
        return 0;
    }

    #endregion
}
