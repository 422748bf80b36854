// Stand-in for the NGUI interface kit: scroll views, spring panels, grids, tables and anchors.
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Content under a clipped panel. Moving it shifts the panel's transform one way and its clip
/// offset the other, so the clip region stays in place over the content.
/// </summary>
public class UIScrollView : MonoBehaviour
{
    public enum Movement
    {
        Horizontal,
        Vertical,
    }

    public delegate void OnDragNotification();

    // Pixels moved by one unit of Scroll.
    public const float scrollStep = 100f;

    public Movement movement = Movement.Horizontal;
    public bool disableDragIfFits = false;
    public bool restrictWithinPanel = true;
    public UIProgressBar horizontalScrollBar;
    public OnDragNotification onDragFinished;

    private UIPanel mPanel;

    public UIPanel panel
    {
        get
        {
            if (mPanel == null)
            {
                mPanel = GetComponent<UIPanel>();
            }
            return mPanel;
        }
    }

    public void MoveRelative(Vector3 relative)
    {
        transform.localPosition += relative;
        UIPanel p = panel;
        if (p != null)
        {
            Vector2 co = p.clipOffset;
            co.x -= relative.x;
            co.y -= relative.y;
            p.clipOffset = co;
        }
    }

    /// <summary>
    /// Back to the content's start, as NGUI does: the clip region's left (or top) edge on the
    /// content's; nothing moves without content.
    /// </summary>
    public void ResetPosition()
    {
        DisableSpring();
        Vector4 content;
        UIPanel p = panel;
        if (p != null && Content(out content))
        {
            Vector4 view = View(p);
            MoveRelative(movement == Movement.Horizontal ? new Vector3(view.x - content.x, 0f, 0f) : new Vector3(0f, view.w - content.w, 0f));
        }
    }

    /// <summary>
    /// Keeps the clip region within the content along the movement, as NGUI restricts it after a
    /// scroll or a drag: a longer content covers the region, a shorter one stays inside it.
    /// </summary>
    private void RestrictWithinBounds()
    {
        Vector4 content;
        UIPanel p = panel;
        if (!restrictWithinPanel || p == null || !Content(out content))
        {
            return;
        }
        Vector4 view = View(p);
        bool across = movement == Movement.Horizontal;
        float min = across ? content.x : content.y, max = across ? content.z : content.w;
        float from = across ? view.x : view.y, to = across ? view.z : view.w;
        float shift = 0f;
        if (max - min > to - from ? from < min : from > min)
        {
            shift = min - from;
        }
        else if (max - min > to - from ? to > max : to < max)
        {
            shift = max - to;
        }
        if (Mathf.Abs(shift) > 0.01f)
        {
            MoveRelative(across ? new Vector3(-shift, 0f, 0f) : new Vector3(0f, -shift, 0f));
        }
    }

    // The clip region in the scroll view's space: (left, bottom, right, top).
    private static Vector4 View(UIPanel p)
    {
        Vector4 r = p.finalClipRegion;
        return new Vector4(r.x - r.z * 0.5f, r.y - r.w * 0.5f, r.x + r.z * 0.5f, r.y + r.w * 0.5f);
    }

    // The content's bounds in the scroll view's space: (left, bottom, right, top); false when
    // nothing shows. NGUI measures the widgets below the scroll view; here the items that the list
    // (grid, table or wrap) below it holds are measured, each the size of a blank widget, since a
    // placeholder's parts have no size of their own. Its scroll bar is no content.
    private bool Content(out Vector4 bounds)
    {
        const float half = 50f;
        bounds = new Vector4(float.MaxValue, float.MaxValue, float.MinValue, float.MinValue);
        foreach (Transform list in transform)
        {
            foreach (Transform item in list)
            {
                if (item.gameObject.activeInHierarchy && (horizontalScrollBar == null || list != horizontalScrollBar.transform))
                {
                    Vector3 c = transform.InverseTransformPoint(item.position);
                    bounds = new Vector4(System.Math.Min(bounds.x, c.x - half), System.Math.Min(bounds.y, c.y - half),
                        System.Math.Max(bounds.z, c.x + half), System.Math.Max(bounds.w, c.y + half));
                }
            }
        }
        return bounds.x <= bounds.z;
    }

    /// <summary>
    /// Scrolls along the movement, as the mouse wheel would: a positive delta shows the later
    /// content of a horizontal list and the earlier content of a vertical one; the view then stays
    /// within the content.
    /// </summary>
    public void Scroll(float delta)
    {
        if (!enabled || !gameObject.activeInHierarchy || delta == 0f)
        {
            return;
        }
        DisableSpring();
        if (movement == Movement.Horizontal)
        {
            MoveRelative(new Vector3(-delta * scrollStep, 0f, 0f));
        }
        else
        {
            MoveRelative(new Vector3(0f, -delta * scrollStep, 0f));
        }
        RestrictWithinBounds();
    }

    /// <summary>
    /// A drag on the content moves it along the movement.
    /// </summary>
    public void Drag(Vector2 delta)
    {
        if (!enabled || !gameObject.activeInHierarchy)
        {
            return;
        }
        DisableSpring();
        MoveRelative(movement == Movement.Horizontal ? new Vector3(delta.x, 0f, 0f) : new Vector3(0f, delta.y, 0f));
    }

    /// <summary>
    /// Letting go of the content ends the drag, the view first kept within the content.
    /// </summary>
    public void Press(bool pressed)
    {
        if (!pressed && enabled)
        {
            RestrictWithinBounds();
            if (onDragFinished != null)
            {
                onDragFinished();
            }
        }
    }

    public void DisableSpring()
    {
        SpringPanel[] sp = GetComponents<SpringPanel>();
        if (sp.Length > 0)
        {
            sp[0].enabled = false;
        }
    }
}

/// <summary>
/// Lets a drag on an item move its scroll view: the one it is given, else the one above it.
/// </summary>
public class UIDragScrollView : MonoBehaviour
{
    public UIScrollView scrollView;

    void Start()
    {
        if (scrollView == null)
        {
            scrollView = NGUITools.FindInParents<UIScrollView>(transform);
        }
    }

    void OnPress(bool pressed)
    {
        if (scrollView != null && enabled)
        {
            scrollView.Press(pressed);
        }
    }

    void OnDrag(Vector2 delta)
    {
        if (scrollView != null && enabled)
        {
            scrollView.Drag(delta);
        }
    }

    void OnScroll(float delta)
    {
        if (scrollView != null && enabled)
        {
            scrollView.Scroll(delta);
        }
    }
}

/// <summary>
/// Eases a panel's position toward target, keeping the clip region in place.
/// </summary>
public class SpringPanel : MonoBehaviour
{
    public Vector3 target = Vector3.zero;
    public float strength = 10f;

    void Update()
    {
        Vector3 before = transform.localPosition;
        Vector3 after = Vector3.Lerp(before, target, Mathf.Clamp01(strength * Time.deltaTime));
        if ((after - target).sqrMagnitude < 0.01f)
        {
            after = target;
            enabled = false;
        }
        transform.localPosition = after;
        UIPanel[] panels = GetComponents<UIPanel>();
        if (panels.Length > 0)
        {
            Vector2 co = panels[0].clipOffset;
            co.x -= after.x - before.x;
            co.y -= after.y - before.y;
            panels[0].clipOffset = co;
        }
    }
}

/// <summary>
/// Lays its children out in cells, line by line.
/// </summary>
public class UIGrid : MonoBehaviour
{
    public enum Arrangement
    {
        Horizontal,
        Vertical,
    }

    public enum Sorting
    {
        None,
        Alphabetic,
        Horizontal,
        Vertical,
    }

    public Arrangement arrangement = Arrangement.Horizontal;
    public Sorting sorting = Sorting.None;
    public int maxPerLine = 0;
    public float cellWidth = 200f;
    public float cellHeight = 200f;
    public bool hideInactive = true;
    public bool repositionNow = false;

    void Start()
    {
        Reposition();
    }

    void Update()
    {
        if (repositionNow)
        {
            repositionNow = false;
            Reposition();
        }
    }

    /// <summary>
    /// The children in layout order.
    /// </summary>
    public List<Transform> GetChildList()
    {
        List<Transform> list = new List<Transform>();
        Transform tf = transform;
        for (int i = 0; i < tf.childCount; i++)
        {
            Transform t = tf.GetChild(i);
            if (!hideInactive || t.gameObject.activeSelf)
            {
                list.Add(t);
            }
        }
        if (sorting == Sorting.Alphabetic)
        {
            NGUITools.StableSort(list, (a, b) => string.CompareOrdinal(a.name, b.name));
        }
        else if (sorting == Sorting.Horizontal)
        {
            NGUITools.StableSort(list, (a, b) => a.localPosition.x.CompareTo(b.localPosition.x));
        }
        else if (sorting == Sorting.Vertical)
        {
            NGUITools.StableSort(list, (a, b) => b.localPosition.y.CompareTo(a.localPosition.y));
        }
        return list;
    }

    public Transform GetChild(int index)
    {
        List<Transform> list = GetChildList();
        return index >= 0 && index < list.Count ? list[index] : null;
    }

    public void Reposition()
    {
        List<Transform> list = GetChildList();
        int x = 0;
        int y = 0;
        for (int i = 0; i < list.Count; i++)
        {
            Transform t = list[i];
            float z = t.localPosition.z;
            t.localPosition = arrangement == Arrangement.Horizontal
                ? new Vector3(cellWidth * x, -cellHeight * y, z)
                : new Vector3(cellWidth * y, -cellHeight * x, z);
            if (++x >= maxPerLine && maxPerLine > 0)
            {
                x = 0;
                ++y;
            }
        }
    }
}

/// <summary>
/// Lays its children out in rows of a number of columns, each as big as its widget.
/// </summary>
public class UITable : MonoBehaviour
{
    public enum Sorting
    {
        None,
        Alphabetic,
    }

    public int columns = 0;
    public Sorting sorting = Sorting.None;
    public Vector2 padding = Vector2.zero;
    public bool hideInactive = true;
    public bool repositionNow = false;

    void Start()
    {
        Reposition();
    }

    void Update()
    {
        if (repositionNow)
        {
            repositionNow = false;
            Reposition();
        }
    }

    public List<Transform> GetChildList()
    {
        List<Transform> list = new List<Transform>();
        Transform tf = transform;
        for (int i = 0; i < tf.childCount; i++)
        {
            Transform t = tf.GetChild(i);
            if (!hideInactive || t.gameObject.activeSelf)
            {
                list.Add(t);
            }
        }
        if (sorting == Sorting.Alphabetic)
        {
            NGUITools.StableSort(list, (a, b) => string.CompareOrdinal(a.name, b.name));
        }
        return list;
    }

    public void Reposition()
    {
        List<Transform> list = GetChildList();
        float x = 0f;
        float y = 0f;
        float rowHeight = 0f;
        int col = 0;
        for (int i = 0; i < list.Count; i++)
        {
            Transform t = list[i];
            UIWidget[] w = t.GetComponents<UIWidget>();
            float width = w.Length > 0 ? w[0].width : 0f;
            float height = w.Length > 0 ? w[0].height : 0f;
            t.localPosition = new Vector3(x + padding.x, y - padding.y, t.localPosition.z);
            x += width + padding.x * 2f;
            rowHeight = Mathf.Max(rowHeight, height + padding.y * 2f);
            if (columns > 0 && ++col >= columns)
            {
                col = 0;
                x = 0f;
                y -= rowHeight;
                rowHeight = 0f;
            }
        }
    }
}

/// <summary>
/// Keeps its object at a side of the camera's view.
/// </summary>
public class UIAnchor : MonoBehaviour
{
    public enum Side
    {
        BottomLeft,
        Left,
        TopLeft,
        Top,
        TopRight,
        Right,
        BottomRight,
        Bottom,
        Center,
    }

    // Not a placeholder child: when unset, the camera that draws the object's layer.
    [System.NonSerialized] public Camera uiCamera = null;
    public Side side = Side.Center;
    public bool runOnlyOnce = true;

    void Start()
    {
        if (uiCamera == null)
        {
            uiCamera = NGUITools.FindCameraForLayer(gameObject.layer);
        }
        Update();
    }

    void Update()
    {
        if (uiCamera == null)
        {
            return;
        }
        float x = side == Side.BottomLeft || side == Side.Left || side == Side.TopLeft ? 0f
            : side == Side.TopRight || side == Side.Right || side == Side.BottomRight ? 1f : 0.5f;
        float y = side == Side.BottomLeft || side == Side.Bottom || side == Side.BottomRight ? 0f
            : side == Side.TopLeft || side == Side.Top || side == Side.TopRight ? 1f : 0.5f;
        Vector3 pos = uiCamera.ViewportToWorldPoint(new Vector3(x, y, 0f));
        pos.z = transform.position.z;
        transform.position = pos;
        if (runOnlyOnce)
        {
            enabled = false;
        }
    }
}
