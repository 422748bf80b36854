using UnityEngine;

/// <summary>
/// A shooting star of the night sky: it streaks from `from` to `to` and, when played in a loop,
/// starts again after each period, moved sideways by a random amount between randomMinX and
/// randomMaxX so that the streaks do not line up.
/// </summary>
public class Meteor : MonoBehaviour
{
    public Vector3 from;

    public Vector3 to;

    public float randomMinX;

    public float randomMaxX;

    /// <summary>
    /// Seconds that one streak takes.
    /// </summary>
    public float duration = 1.5f;

    private Vector3 mFrom;
    private Vector3 mTo;
    private float mPeriod;
    private float mElapsed;
    private bool mPlaying;

    /// <summary>
    /// Puts the meteor back at its start.
    /// </summary>
    public void ResetPosition()
    {
        mFrom = from;
        mTo = to;
        mElapsed = 0f;
        transform.localPosition = mFrom;
    }

    /// <summary>
    /// Streaks again every period seconds until the object is hidden.
    /// </summary>
    public void PlayLoop(float period)
    {
        mPeriod = Mathf.Max(period, duration);
        mElapsed = 0f;
        mPlaying = true;
    }

    void Update()
    {
        if (!mPlaying)
        {
            return;
        }
        mElapsed += Time.deltaTime;
        if (mElapsed >= mPeriod)
        {
            // A new streak, shifted sideways from the set path.
            float dx = Random.Range(randomMinX, randomMaxX);
            mFrom = new Vector3(from.x + dx, from.y, from.z);
            mTo = new Vector3(to.x + dx, to.y, to.z);
            mElapsed -= mPeriod;
        }
        float t = Mathf.Clamp01(mElapsed / duration);
        transform.localPosition = Vector3.Lerp(mFrom, mTo, t);
    }
}
