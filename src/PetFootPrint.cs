using UnityEngine;

/// <summary>
/// A footprint left by a pet: tinted with its colour, it fades out over its time and is removed.
/// </summary>
public class PetFootPrint : MonoBehaviour
{
    private float lifeTime = 1f;
    private float leftTime = 1f;
    private Color color = Color.white;

    /// <summary>
    /// time: seconds the print stays; color: 0xRRGGBB.
    /// </summary>
    public void SetTimeInfo(float time, int color)
    {
        lifeTime = Mathf.Max(time, 0.01f);
        leftTime = lifeTime;
        this.color = new Color(((color >> 16) & 0xFF) / 255f, ((color >> 8) & 0xFF) / 255f, (color & 0xFF) / 255f, 1f);
        ApplyColor();
    }

    void Update()
    {
        leftTime -= Time.deltaTime;
        color.a = Mathf.Clamp01(leftTime / lifeTime);
        ApplyColor();
        if (leftTime <= 0)
        {
            Destroy(gameObject);
        }
    }

    private void ApplyColor()
    {
        if (renderer != null && renderer.material != null)
        {
            renderer.material.color = color;
        }
    }
}
