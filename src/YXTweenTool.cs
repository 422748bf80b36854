/*
 * Helpers that attach NGUI tweeners to a GameObject, configure them and start them. The zoom and
 * curve scale helpers and the position and rotation helpers remove any existing tweener of the
 * same type and add a new one. The vector scale, alpha and fill helpers reuse an existing
 * component instead. YxTweenDisplay switches a transform on or off at the tween's midpoint, and
 * YxTweenFill drives a UISprite's fill amount; both work through UITweener's OnUpdate.
 */
using UnityEngine;

/// <summary>
/// 动画工具
/// </summary>
public static class YXTweenTool
{
    public static TweenScale SetTweenScale(GameObject obj, float fDelay, float fDuration, bool bIsZoomIn, Vector3 vOriginScale)
    {
        TweenScale scale = obj.GetComponent<TweenScale>();
        if (scale != null)
        {
            // Destroy is deferred until the end of the frame, unlike the DestroyImmediate used by
            // the position and rotation helpers.
            GameObject.Destroy(scale);
        }

        scale = obj.AddComponent<TweenScale>();
        scale.method = UITweener.Method.EaseInOut;
        scale.delay = fDelay;
        scale.duration = fDuration;

        // The collapsed scale keeps y and z and squeezes x to 0.01, so the effect is a horizontal
        // squash. For example, origin (1, 1, 1) tweens to (0.01, 1, 1) when zooming in.
        Vector3 vTmp = new Vector3(0.01f, vOriginScale.y, vOriginScale.z);
        if (bIsZoomIn)
        {
            scale.from = vOriginScale;
            scale.to = vTmp;
            // The zoom-in curve starts slowly and ends steeply. The zoom-out curve uses the
            // mirrored tangents, so it starts fast and finishes slowly.
            scale.animationCurve = new AnimationCurve(new Keyframe(0, 0, 0, 0.3f), new Keyframe(1, 1, 3, 0));

        }
        else
        {
            scale.from = vTmp;
            scale.to = vOriginScale;
            scale.animationCurve = new AnimationCurve(new Keyframe(0, 0, 0, 3f), new Keyframe(1, 1, 0.3f, 0));
        }

        TweenScale.Begin(obj, fDuration, scale.to);



        return scale;
    }

    public static TweenScale SetTweenScaleCurve(GameObject obj, float fDelay, float fDuration, Vector3 vFrom, Vector3 vTo)
    {
        TweenScale scale = obj.GetComponent<TweenScale>();
        if (scale != null)
        {
            GameObject.Destroy(scale);
        }

        scale = obj.AddComponent<TweenScale>();
        scale.method = UITweener.Method.EaseInOut;
        scale.delay = fDelay;
        scale.duration = fDuration;

        scale.from = vFrom;
        scale.to = vTo;


        // The curve reaches vTo at 0.227 of the time, falls back to 84.3% of the way at 0.334,
        // returns to vTo at 0.427 and holds there. This gives a single rebound.
        scale.animationCurve = new AnimationCurve(
            new Keyframe(0f, 0f, 0f, 4.405f),
            new Keyframe(0.227f, 1f, 0, 0),
            new Keyframe(0.334f, 0.843f, 0, 0),
            new Keyframe(0.427f, 1f, 0, 0),
            new Keyframe(1f, 1f, 0, 0)
            );
        TweenScale.Begin(obj, fDuration, scale.to);

        return scale;
    }

    public static TweenPosition SetTweenPosition(GameObject obj, float fDuration, Vector3 vFrom,Vector3 vTo,EventDelegate.Callback callBack = null)
    {

        return SetTweenPosition(obj, 0, fDuration, vFrom, vTo, UITweener.Method.EaseInOut,callBack);
    }


    /// <summary>
    /// 设置位置补间动作
    /// </summary>
    /// <param name="obj"></param>
    /// <param name="fDelay"></param>
    /// <param name="fDuration"></param>
    /// <param name="vFrom"></param>
    /// <param name="vTo"></param>
    /// <param name="method"></param>
    /// <param name="callback"></param>
    public static TweenPosition SetTweenPosition(GameObject obj, float fDelay, float fDuration, Vector3 vFrom, Vector3 vTo, 
        UITweener.Method method = UITweener.Method.EaseInOut,EventDelegate.Callback callback = null)
    {
        TweenPosition mTweenPosition = obj.GetComponent<TweenPosition>();
        if (mTweenPosition != null)
            GameObject.DestroyImmediate(mTweenPosition, true);

        mTweenPosition = obj.AddComponent<TweenPosition>();
        if (callback == null)
        {

            // A no-op delegate stands in when no callback is given.
            mTweenPosition.SetOnFinished(DefaultCallBack);
        }
        else
        {
            mTweenPosition.SetOnFinished(callback);
        }

        mTweenPosition.style = UITweener.Style.Once; // 默认为一次
        mTweenPosition.method = method;
        mTweenPosition.delay = fDelay;
        mTweenPosition.duration = fDuration;

        mTweenPosition.from = vFrom;
        mTweenPosition.to = vTo;

        // The tween plays once from vFrom toward vTo.
        mTweenPosition.PlayForward();


        return mTweenPosition;
    }

    public static TweenRotation SetTweenRotation(Transform tf,float fDelay, float fDuration, Vector3 vFrom, Vector3 vTo)
    {
        // Uses the default EaseInOut and the no-op finished callback.
        return SetTweenRotation(tf.gameObject, fDelay, fDuration, vFrom, vTo, UITweener.Method.EaseInOut, null);
    }

    public static TweenRotation SetTweenRotation(
        GameObject obj,
        float fDelay,
        float fDuration,
        Vector3 vFrom,
        Vector3 vTo,
        UITweener.Method method = UITweener.Method.EaseInOut,
        EventDelegate.Callback callback = null)
    {

        TweenRotation mTweenRotation = obj.GetComponent<TweenRotation>();
        if (mTweenRotation != null)
            GameObject.DestroyImmediate(mTweenRotation, true);

        mTweenRotation = obj.AddComponent<TweenRotation>();
        if (callback == null)
        {

            mTweenRotation.SetOnFinished(DefaultCallBack);
        }
        else
        {
            mTweenRotation.SetOnFinished(callback);

        }
        mTweenRotation.style = UITweener.Style.Once;
        mTweenRotation.method = method;
        mTweenRotation.delay = fDelay;
        mTweenRotation.duration = fDuration;

        mTweenRotation.from = vFrom;
        mTweenRotation.to = vTo;

        mTweenRotation.PlayForward();

        return mTweenRotation;
    }

    public static void DefaultCallBack()
    {
    }

    public static TweenScale SetTweenScale(GameObject obj, float fDelay, float fDuration, Vector3 vFrom, Vector3 vTo, EventDelegate.Callback call = null)
    {
        TweenScale scale = obj.GetComponent<TweenScale>();
        // Unlike the other scale helpers, this one reuses an existing TweenScale, so settings not
        // overwritten here, such as its curve, carry over.
        if (scale == null)
        {
            scale = obj.AddComponent<TweenScale>();
        }

        scale.method = UITweener.Method.EaseInOut;
        scale.delay = fDelay;
        scale.duration = fDuration;

        scale.from = vFrom;
        scale.to = vTo;
        scale.style = UITweener.Style.Once;
        // The curve is captured before Begin so that the reused component's curve can be put back
        // afterwards.
        AnimationCurve curve = scale.animationCurve;
        // Begin restarts the tween on obj from factor 0; it resets the curve, delay and finished
        // delegates, so those are applied again after it.
        UITweener.Begin<TweenScale>(obj, fDuration);
        scale.animationCurve = curve;
        scale.delay = fDelay;
        // A null call is passed through as it is. The position and rotation helpers substitute
        // DefaultCallBack instead.
        scale.SetOnFinished(call);
        return scale;
    }

    public static TweenAlpha SetTweenAlpha(GameObject obj, float fDelay, float fDuration, float fFrom, float fTo)
    {
        TweenAlpha alpha = obj.GetComponent<TweenAlpha>();
        if (alpha == null)
        {
            alpha = obj.AddComponent<TweenAlpha>();
        }

        alpha.method = UITweener.Method.EaseInOut;
        alpha.delay = fDelay;
        alpha.duration = fDuration;

        alpha.from = fFrom;
        alpha.to = fTo;

        // Begin<TweenAlpha> restarts the tween on obj over fDuration, using the from and to values
        // set above.
        UITweener.Begin<TweenAlpha>(obj, fDuration);
        return alpha;
    }




    public static YxTweenFill SetTweenFill(GameObject obj, float fDelay, float fDuration, float fFrom, float fTo)
    {
        // Follows the same pattern as SetTweenAlpha, reusing or adding a YxTweenFill.
        YxTweenFill fill = obj.GetComponent<YxTweenFill>();
        if (fill == null)
        {
            fill = obj.AddComponent<YxTweenFill>();
        }

        fill.method = UITweener.Method.EaseInOut;
        fill.delay = fDelay;
        fill.duration = fDuration;

        fill.from = fFrom;
        fill.to = fTo;

        UITweener.Begin<YxTweenFill>(obj, fDuration);
        return fill;
    }
}



/// <summary>
/// 自定义的显隐动画
/// </summary>
[AddComponentMenu("NGUI/Tween/TweenDisplay")]
public class YxTweenDisplay : UITweener
{
    public Transform mTrans;

    protected override void OnUpdate(float factor, bool isFinished)
    {


        // When no target is assigned, the tween still runs but changes nothing.
        if (null == mTrans) return;

        // Below factor 0.5 the target is hidden, and from 0.5 it is shown; for example, 0.3 hides
        // it and 0.5 shows it. The activeSelf checks skip SetActive when the state already
        // matches, so SetActive is called only on a change.
        if (factor < 0.5)
        {
            if (!mTrans.gameObject.activeSelf)
            {
                return;
            }

            NGUITools.SetActive(mTrans.gameObject, false);
        }
        else if (factor >= 0.5)
        {
            if (mTrans.gameObject.activeSelf)
            {
                return;
            }
            NGUITools.SetActive(mTrans.gameObject, true);
        }
    }
}


/// <summary>
/// 控制图片的填充比例
/// </summary>
[AddComponentMenu("NGUI/Tween/FillAmount")]
public class YxTweenFill : UITweener
{
    public float from;
    public float to;

    Transform mTrans;
   

    /// <summary>
    /// Cached transform.
    /// </summary>

    public Transform cachedTransform { get { if (mTrans == null) mTrans = transform; return mTrans; } }
    /// <summary>
    /// The sprite is looked up with GetComponent on each access and is not cached like
    /// cachedTransform. Without a UISprite, any later use of the fill amount throws.
    /// </summary>
    public UISprite cachedSprite { get { return this.cachedTransform.GetComponent<UISprite>(); } }

    /// <summary>
    /// Tween's current value.
    /// </summary>

    public float fillAmount { get { return this.cachedSprite.fillAmount; } set { this.cachedSprite.fillAmount = value; } }

    /// <summary>
    /// Tween the value.
    /// </summary>

    protected override void OnUpdate(float factor, bool isFinished)
    {
        // The fill is a linear blend; for example, from 0.2 to 1 at factor 0.5 gives 0.6.
        this.cachedSprite.fillAmount = from * (1f - factor) + to * factor;
    }

    /// <summary>
    /// Start the tweening operation.
    /// </summary>

    static public YxTweenFill Begin(GameObject go, float duration, float to)
    {
        YxTweenFill comp = Begin<YxTweenFill>(go, duration);
        // The tween starts from the sprite's current fill, so only the end value needs to be
        // supplied.
        comp.from = comp.fillAmount;
        comp.to = to;
        
        // A zero or negative duration jumps straight to the end value and disables the tweener.
        if (duration <= 0f)
        {
            comp.Sample(1f, true);
            comp.enabled = false;
        }
        return comp;
    }
}
