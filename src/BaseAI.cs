/*
 * Picks a pet's random AI behavior and a random wait interval. Init loads the config prop for
 * mKey, creates an empty behavior list, sets the interval to 3 to 7 and then calls InitRandomBehav
 * so a subclass can fill mBehavs. Each pick calls UpdateRandomBehav first.
 */
using System.Collections.Generic;
using Com.Zalsafen.Common.Tool;
using UnityEngine;

public abstract class BaseAI
{
    public PetEventHandler mPetEventHandler;

    public string mKey;
    public AIProp mProp;
    public List<RandomAIBehavObj> mBehavs;
    public int mRandIntervalMin;
    public int mRandIntervalMax;

    public BaseAI()
    {
    }

    public void Init()
    {
        mProp = NewAICfgMgr.i.GetDataByName(mKey);
        mBehavs = new List<RandomAIBehavObj>();
        mRandIntervalMin = 3;
        mRandIntervalMax = 7;

        InitRandomBehav();
    }

    public virtual void InitRandomBehav()
    {
    }

    public virtual void UpdateRandomBehav(RandomBehavParam param)
    {
    }

    public RandomAIBehavType GetRandomAIBehavType(RandomBehavParam param)
    {
        // This lets a subclass refresh mBehavs before the pick; a null or empty list returns None.
        UpdateRandomBehav(param);

        if (mBehavs == null || mBehavs.Count == 0)
        {
            return RandomAIBehavType.None;
        }

        RandomAIBehavObj obj = RandomHelper.GetRandomObj<RandomAIBehavObj>(mBehavs);
        return obj.Type;
    }

    public int GetRandInterval()
    {
        // Integer Random.Range excludes the max, so the defaults 3 and 7 give 3, 4, 5 or 6.
        int nInterval = UnityEngine.Random.Range(mRandIntervalMin, mRandIntervalMax);
        DebugTool.Log("[", mRandIntervalMin, ", ", mRandIntervalMax, ") -> ", nInterval);
        return nInterval;
    }
}
