/*
 * Defines plain data holders for pet AI actions and commands, plus a first-in first-out command
 * queue. DoActionData bundles the speed, targets, care objects, callback and extra parameter for
 * one action, bound to its pet at construction. AICmdData pairs a command type with an AICmdParam
 * and a callback. AICmdMgr.ParseCmd takes one command from the front of the queue per call and
 * branches on its type, returning at once when the queue is null or empty.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class DoActionData
{
    public float mSpeed;//移动速度
    public Transform mTfCare;
    public Transform mTargetTf;
    public Vector3 mTargetV;
    public int mDistance;//距离
    public FoodPot mFp;
    public WaterPot mWp;
    public NNPetAI mPetAI;
    public NNPetAI mTargetPetAI;
    public PetCareType mCareType;
    public CallFunc mCallFunc;
    public object mParam;

    /// <summary>
    /// Only the owning pet is set here; every other field keeps its default until assigned
    /// separately.
    /// </summary>
    public DoActionData(NNPetAI ai)
    {
        mPetAI = ai;
    }
}



public class AICmdData
{
    /// <summary>
    /// 指定ai执行给定cmd时的相关数据
    /// </summary>
    public AICmdType mCmdType;
    public AICmdParam mCmdParam;
    public CallFunc mCmdCF;

    public AICmdData()
    {
    }
}

public class AICmdParam
{

    public Transform mTargetTf;
    public Transform tf2;
    public Transform tf3;

    public Vector3 v1;
    public Vector3 v2;
    public Vector3 v3;

    public PetMoveType mMoveType;
    public AICmdParam()
    {

    }
}

public class AICmdMgr
{
    public Queue<AICmdData> mCmdQueue = new Queue<AICmdData>();

    public AICmdMgr()
    {

    }

    public void ParseCmd(NNPetAI ai)
    {
        if (mCmdQueue == null || mCmdQueue.Count == 0)
        {
            return;
        }

        // Dequeue removes the command, so each command is handled at most once.
        AICmdData acd = mCmdQueue.Dequeue();

        if (acd.mCmdType == AICmdType.Path)
        {

        }
        else if (acd.mCmdType == AICmdType.Position)
        {

        }
        else if (acd.mCmdType == AICmdType.Rotate)
        {
        }
        else if (acd.mCmdType == AICmdType.Scale)
        {
        }
        else if (acd.mCmdType == AICmdType.Action)
        {

        }
    }
}
