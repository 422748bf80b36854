using UnityEngine;

/// <summary>
/// Carries what is parented to it along the Bezier curve of the "Points" children (Point1..N)
/// beside it, over duration seconds, from when it is enabled; at the end it sends finishMessage
/// to messageTarget (its parent when unset) and disables itself.
/// </summary>
public class ParkBazierMover : MonoBehaviour
{
    public float duration = 1f;
    public string finishMessage;
    public GameObject messageTarget;

    private Vector3[] points;
    private float elapsed;

    void OnEnable()
    {
        elapsed = 0;
        points = null;
        Transform tfPoints = transform.parent == null ? null : transform.parent.FindChild("Points");
        if (tfPoints == null || tfPoints.childCount == 0)
        {
            return;
        }
        points = new Vector3[tfPoints.childCount];
        for (int i = 0; i < points.Length; i++)
        {
            Transform p = tfPoints.FindChild("Point" + (i + 1));
            points[i] = (p != null ? p : tfPoints.GetChild(i)).position;
        }
        transform.position = points[0];
    }

    void Update()
    {
        if (points == null)
        {
            return;
        }
        elapsed += Time.deltaTime;
        float t = duration <= 0 ? 1f : Mathf.Clamp01(elapsed / duration);
        transform.position = GetPoint(t);
        if (t >= 1f)
        {
            points = null;
            enabled = false;
            if (!string.IsNullOrEmpty(finishMessage))
            {
                GameObject go = messageTarget != null ? messageTarget : (transform.parent != null ? transform.parent.gameObject : gameObject);
                go.SendMessage(finishMessage, SendMessageOptions.DontRequireReceiver);
            }
        }
    }

    /// <summary>
    /// De Casteljau's point of the curve at t.
    /// </summary>
    private Vector3 GetPoint(float t)
    {
        Vector3[] tmp = (Vector3[])points.Clone();
        for (int n = tmp.Length - 1; n > 0; n--)
        {
            for (int i = 0; i < n; i++)
            {
                tmp[i] = Vector3.Lerp(tmp[i], tmp[i + 1], t);
            }
        }
        return tmp[0];
    }
}
