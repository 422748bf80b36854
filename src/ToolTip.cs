/*
 * Single floating tooltip with a text label and four arrow pieces. The static accessor loads and
 * instantiates the tooltip prefab on first use and caches its label. SetText hides every piece and
 * moves the tooltip under the given parent at an offset. It then shows the text and the arrow for
 * one direction, aligning the label away from that arrow. The SetTextL, R, T and B helpers call it
 * with default offsets, and Hide turns every piece off.
 */
using UnityEngine;
using Com.Zalsafen.Common.Tool;
using Com.Zalsafen.Common.Enum;

public class ToolTip : MonoBehaviour {

    /// <summary>
    /// Default offsets of the tooltip from its parent's origin, used by the directional helpers.
    /// </summary>
    const int RECT_X = 40;

    const int RECT_Y = 40;

    /// <summary>
    /// Distance of the label from the tooltip's origin along the chosen direction.
    /// </summary>
    const int DISTANCE_X = 25;

    const int DISTANCE_Y = 20;

    public Transform m_tfLeft;

    public Transform m_tfRight;

    public Transform m_tfTop;

    public Transform m_tfBottom;

    public Transform m_tfText;

    private UILabel m_lblText;

    private static Transform m_tfThis;

    static string m_strPrefabPath = "Prefab/ToolTip";

    private DirectionType m_direct;

    private static ToolTip _i;

    public static ToolTip i
    {
        get
        {
            if (null == _i)
            {
                GameObject prefab = (GameObject)Resources.Load(m_strPrefabPath);
                GameObject go = UnityTools.Inst(prefab);
                m_tfThis = go.transform;
                m_tfThis.name = "_ToolTip";
                _i = m_tfThis.GetComponent<ToolTip>();
                _i.Cache();
            }
            return _i;
        }
    }

    private void Cache()
    {
        m_lblText = m_tfText.GetComponent<UILabel>();
    }

    /// <summary>
    /// Example: SetTextL with its default places the tooltip at x = -40 under the parent and shows
    /// the left arrow. It offsets the label to x = -25 with a right pivot, so the text grows
    /// leftward from there. A direction outside the four cases shows the text with no arrow.
    /// </summary>
    public void SetText(string text,Transform parent,DirectionType direct,int rectX,int rectY)
    {
        this.Hide();
        // Reparenting on every call means the single instance follows whichever widget asked last.
        m_tfThis.parent = parent;
        m_tfThis.localPosition = new Vector3(rectX, rectY, 0);
        m_tfThis.localScale = Vector3.one;

        m_lblText.text = text;
        UnityTools.SetActive(true,m_tfText);

        m_direct = direct;
        switch (m_direct)
        {
            case Com.Zalsafen.Common.Enum.DirectionType.LEFT:
                UnityTools.SetActive(true, m_tfLeft);
                m_lblText.pivot = UIWidget.Pivot.Right;
                m_tfText.localPosition = new Vector3(-DISTANCE_X, 0, 0);
                break;
            case Com.Zalsafen.Common.Enum.DirectionType.RIGHT:
                UnityTools.SetActive(true, m_tfRight);
                m_lblText.pivot = UIWidget.Pivot.Left;
                m_tfText.localPosition = new Vector3(DISTANCE_X, 0, 0);
                break;
            case Com.Zalsafen.Common.Enum.DirectionType.TOP:
                UnityTools.SetActive(true, m_tfTop);
                m_lblText.pivot = UIWidget.Pivot.Bottom;
                m_tfText.localPosition = new Vector3(0, DISTANCE_Y, 0);
                break;
            case Com.Zalsafen.Common.Enum.DirectionType.BOTTOM:
                UnityTools.SetActive(true, m_tfBottom);
                m_lblText.pivot = UIWidget.Pivot.Top;
                m_tfText.localPosition = new Vector3(0, -DISTANCE_Y, 0);
                break;
        }
    }

    public void SetTextL(string text,Transform parent,int rectX = -RECT_X)
    {
        SetText(text, parent, DirectionType.LEFT, rectX, 0);
    }
    public void SetTextR(string text, Transform parent, int rectX = RECT_X)
    {
        SetText(text, parent, DirectionType.RIGHT, rectX, 0);
    }
    public void SetTextT(string text, Transform parent, int rectY = RECT_Y)
    {
        SetText(text, parent, DirectionType.TOP, 0, rectY);
    }
    public void SetTextB(string text, Transform parent, int rectY = -RECT_Y)
    {
        SetText(text, parent, DirectionType.BOTTOM, 0, rectY);
    }


    public void Hide()
    {
        UnityTools.SetActive(false, m_tfText);
        UnityTools.SetActive(false, m_tfLeft);
        UnityTools.SetActive(false, m_tfRight);
        UnityTools.SetActive(false, m_tfTop);
        UnityTools.SetActive(false, m_tfBottom);
    }
}
