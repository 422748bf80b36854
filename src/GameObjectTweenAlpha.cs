using UnityEngine;

/// <summary>
/// Fades the colour alpha of every renderer under this object from `from` to `to` over duration
/// seconds, then turns itself off and sends callWhenFinished to eventReceiver (when set).
/// Re-arm it with ResetToBeginning and enabled = true.
/// </summary>
public class GameObjectTweenAlpha : MonoBehaviour
{
    public float from = 1f;

    public float to = 0f;

    public float duration = 1f;

    public GameObject eventReceiver;

    public string callWhenFinished = "OnTweenAlphaFinish";

    private float mElapsed;

    public void ResetToBeginning()
    {
        mElapsed = 0f;
        SetAlpha(from);
    }

    void Update()
    {
        mElapsed += Time.deltaTime;
        float t = duration > 0f ? Mathf.Clamp01(mElapsed / duration) : 1f;
        SetAlpha(Mathf.Lerp(from, to, t));
        if (t >= 1f)
        {
            enabled = false;
            if (eventReceiver != null && !string.IsNullOrEmpty(callWhenFinished))
            {
                eventReceiver.SendMessage(callWhenFinished, SendMessageOptions.DontRequireReceiver);
            }
        }
    }

    void SetAlpha(float alpha)
    {
        Renderer[] renderers = GetComponentsInChildren<Renderer>();
        for (int i = 0; i < renderers.Length; i++)
        {
            if (renderers[i].material == null)
            {
                continue;
            }
            Color c = renderers[i].material.color;
            c.a = alpha;
            renderers[i].material.color = c;
        }
    }
}
