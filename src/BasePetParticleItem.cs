/*
 * Swaps the materials of a set of particle systems and mesh renderers according to a blessing type
 * given as an int. SetParticleColor casts the int to PetBlessingType, picks one pair of material
 * arrays (one for particles, one for renderers) and hands them to two helpers. Each helper assigns
 * element i of its material array to element i of its target list.
 */
using UnityEngine;

public class BasePetParticleItem : MonoBehaviour {

    /// <summary>
    /// Index-aligned with the matsXxx arrays: particle slot i receives the material at index i of
    /// whichever array is chosen.
    /// </summary>
    public ParticleSystem[] partcles;
    public MeshRenderer[] renderers;

    /// <summary>
    /// Each of these arrays needs at least as many entries as partcles, since JustSetColor reads
    /// mats[i] for every particle index.
    /// </summary>
    public Material[] matsLan;
    public Material[] matsLv;
    public Material[] matsQing;
    public Material[] matsCheng;
    public Material[] matsHong;
    public Material[] matsZi;
    public Material[] matsYin;
    public Material[] matsJin;
    public Material[] matsFen;

    /// <summary>
    /// Each renderer material array likewise needs at least as many entries as renderers.
    /// </summary>
    public Material[] matsRendererLan;
    public Material[] matsRendererLv;
    public Material[] matsRendererQing;
    public Material[] matsRendererCheng;
    public Material[] matsRendererHong;
    public Material[] matsRendererZi;
    public Material[] matsRendererYin;
    public Material[] matsRendererJin;
    public Material[] matsRendererFen;

    public virtual void SetParticleColor(int type)
    {
        PetBlessingType bd = (PetBlessingType)type;
        switch (bd)
        {
            case PetBlessingType.LANSE:
                JustSetColor(matsLan); JustSetRendererColor(matsRendererLan);
                break;
            case PetBlessingType.LVSE:
                JustSetColor(matsLv); JustSetRendererColor(matsRendererLv);
                break;
            case PetBlessingType.QINGSE:
                JustSetColor(matsQing); JustSetRendererColor(matsRendererQing);
                break;
            case PetBlessingType.CHENGSE:
                JustSetColor(matsCheng); JustSetRendererColor(matsRendererCheng);
                break;
            case PetBlessingType.HONGSE:
                JustSetColor(matsHong); JustSetRendererColor(matsRendererHong);
                break;
            case PetBlessingType.ZISE:
                JustSetColor(matsZi); JustSetRendererColor(matsRendererZi);
                break;
            case PetBlessingType.YINSE:
                JustSetColor(matsYin); JustSetRendererColor(matsRendererYin);
                break;
            case PetBlessingType.JINSE:
                JustSetColor(matsJin); JustSetRendererColor(matsRendererJin);
                break;
            case PetBlessingType.FENSE:
                JustSetColor(matsFen); JustSetRendererColor(matsRendererFen);
                break;
            // Any int that is not one of the listed members leaves all materials as they were.
            default:
                break;
        }
    }

    void JustSetColor(Material[] mats)
    {
        // With no particle systems configured there is nothing to recolor, so a missing material
        // array is never touched.
        if (partcles == null || partcles.Length == 0)
        {
            return;
        }
        if (mats == null) return;
        for (int i = 0; i < partcles.Length; i++)
        {
            // Null slots are skipped but the index still advances, so later particles keep their
            // matching material index.
            if (partcles[i] != null)
            {
                partcles[i].renderer.material = mats[i];
            }
        }
    }
    void JustSetRendererColor(Material[] mats)
    {
        if (renderers == null || renderers.Length == 0)
        {
            return;
        }
        if (mats == null) return;
        for (int i = 0; i < renderers.Length; i++)
        {
            if (renderers[i] != null)
            {
                renderers[i].material = mats[i];
            }
        }
    }
}
