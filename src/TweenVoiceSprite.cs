/*
 * Fills two filled sprites together from empty to full and back again in an endless loop.
 */
using UnityEngine;

public class TweenVoiceSprite : MonoBehaviour
{

    public UISprite leftSprite;
    public UISprite rightSprite;

    public float time = 1f;
    public bool Invert = true;

    bool isNeedInvert = false;

    /// <summary>
    /// Reading returns the left fill only; writing sets both sprites.
    /// </summary>
    public float value
    {
        get { return leftValue; }
        set
        {
            leftValue = value;
            rightValue = value;
        }
    }

    public float leftValue
    {
        get { return leftSprite.fillAmount; }
        set { leftSprite.fillAmount = value; }
    }

    public float rightValue
    {
        get { return rightSprite.fillAmount; }
        set { rightSprite.fillAmount = value; }
    }

    bool isInvert
    {
        get { return leftSprite.invert || rightSprite.invert; }
        set
        {
            leftSprite.invert = value;
            rightSprite.invert = value;
        }
    }

    void Awake()
    {
        isInvert = Invert;
    }



    /// <summary>
    /// Each frame adds or removes 1/(30*time) regardless of frame length; with time 1 that is about
    /// 0.033, so one fill or drain takes about 30 frames.
    /// </summary>
    void Update()
    {
        // A zero time would divide by zero below, so the animation just stops.
        if (time == 0) return;
        if (!isNeedInvert)
        {
            leftValue += 1 / (30 * time);
            rightValue += 1 / (30 * time);
            if (leftValue >= 0.95)
            {
                // Only the left sprite snaps to the limit; the right one keeps its last stepped
                // value.
                leftValue = 1f;
                isNeedInvert = true;
            }
            return;
        }
        else
        {
            leftValue -= 1 / (30 * time);
            rightValue -= 1 / (30 * time);
            if (leftValue <= 0.1f)
            {
                leftValue = 0f;
                isNeedInvert = false;
            }
            return;
        }

    }
}
