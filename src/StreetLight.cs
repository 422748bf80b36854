using UnityEngine;
using Com.Zalsafen.Game.Tool;

/// <summary>
/// The lamp in front of a street house: its rod takes the lamp item's texture and its glow is lit
/// at night.
/// </summary>
public class StreetLight : MonoBehaviour
{
    /// <summary>
    /// The lamp rod, painted with the lamp item's texture.
    /// </summary>
    public GameObject rod;

    /// <summary>
    /// The light of the lamp, shown only at night.
    /// </summary>
    public GameObject glow;

    public void SetTexture(Texture tex)
    {
        if (rod == null || rod.renderer == null)
        {
            return;
        }
        rod.renderer.material.mainTexture = tex;
    }

    /// <summary>
    /// Lights the lamp at night and puts it out by day.
    /// </summary>
    public void ChkDay()
    {
        if (glow != null)
        {
            glow.SetActive(!GameTool.IsDay());
        }
    }
}
