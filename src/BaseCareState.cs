using UnityEngine;

/// <summary>
/// One care value of a pet (hunger, thirst, cleanliness, mood, health...): mValue out of mMax.
/// Each state in PetState.cs splits the range into stages at the PERCENT marks.
/// </summary>
public abstract class BaseCareState
{
    public const float PERCENT10 = 0.1f;
    public const float PERCENT20 = 0.2f;
    public const float PERCENT30 = 0.3f;
    public const float PERCENT40 = 0.4f;
    public const float PERCENT50 = 0.5f;
    public const float PERCENT60 = 0.6f;
    public const float PERCENT70 = 0.7f;
    public const float PERCENT80 = 0.8f;

    /// <summary>
    /// Maximum when no level sets one.
    /// </summary>
    public const int DFT_MAX = 100;

    public int mValue;
    public int mMax = DFT_MAX;

    public abstract int GetStage();

    public virtual string GetStageName()
    {
        return string.Empty;
    }

    /// <summary>
    /// Sets mMax for the pet's level; the states with a per-level cap override it.
    /// </summary>
    public virtual void InitMaxValue(int level)
    {
        mMax = DFT_MAX;
    }

    /// <summary>
    /// No maximum, or a value below zero: the stage can't be told.
    /// </summary>
    public bool CheckInValid()
    {
        return mMax <= 0 || mValue < 0;
    }

    /// <summary>
    /// Adds (or takes away) val, kept within 0..mMax.
    /// </summary>
    public void AddValue(int val)
    {
        mValue = Mathf.Clamp(mValue + val, 0, Mathf.Max(mMax, 0));
    }

    /// <summary>
    /// mValue as a part of mMax, 0..1.
    /// </summary>
    public float GetPercent()
    {
        if (mMax <= 0)
        {
            return 0f;
        }
        return Mathf.Clamp01((float)mValue / mMax);
    }

    /// <summary>
    /// Puts mValue at the top of the given stage of the 10/30/80% bands (stage 0 below 10%,
    /// 1 below 30%, 2 below 80%, 3 above), so GetStage then gives that stage.
    /// </summary>
    public void SetValueByStage(int stage)
    {
        if (mMax <= 0)
        {
            return;
        }
        switch (stage)
        {
            case 0:
                mValue = Mathf.Max(0, Mathf.CeilToInt(mMax * PERCENT10) - 1);
                break;
            case 1:
                mValue = Mathf.Max(0, Mathf.CeilToInt(mMax * PERCENT30) - 1);
                break;
            case 2:
                mValue = Mathf.Max(0, Mathf.CeilToInt(mMax * PERCENT80) - 1);
                break;
            default:
                if (stage > 2)
                {
                    mValue = mMax;
                }
                break;
        }
    }

    public override string ToString()
    {
        return mValue + "/" + mMax;
    }
}
