// Stand-in for the A* Pathfinding plug-in: a scene's graphs are flat grids at the heights that its data gives.
using UnityEngine;
using Pathfinding;

namespace Pathfinding
{
    /// <summary>
    /// What a nearest-node query may accept.
    /// </summary>
    public class NNConstraint
    {
        public static NNConstraint Default
        {
            get { return new NNConstraint(); }
        }
    }

    /// <summary>
    /// The answer of a nearest-node query.
    /// </summary>
    public struct NNInfo
    {
        public Vector3 clampedPosition;

        public NNInfo(Vector3 clampedPosition)
        {
            this.clampedPosition = clampedPosition;
        }
    }

    /// <summary>
    /// The area of the graphs to update when an obstacle is placed or removed.
    /// </summary>
    public class GraphUpdateObject
    {
        public Bounds bounds;

        public GraphUpdateObject(Bounds b)
        {
            bounds = b;
        }
    }

    /// <summary>
    /// Path smoothing on a seeker's object.
    /// </summary>
    public class FunnelModifier : MonoBehaviour
    {
    }
}

/// <summary>
/// The pathfinding system of a scene, the component that holds its graphs: flat grids at the heights
/// that the scene gave it (engine data), spanning the scene. A scan finds nothing new, updates have
/// nothing to change, and the nearest point of a query is the point on the nearest grid; a scene
/// without one has no graph, and the nearest point is the point itself.
/// </summary>
public class AstarPath : MonoBehaviour
{
    private static readonly AstarPath none = new AstarPath();
    public static AstarPath active = none;

    public bool fullGetNearestSearch;

    // The heights of the scene's grids, "h,h...".
    public string graphHeights;

    private void Awake()
    {
        active = this;
    }

    private void OnDestroy()
    {
        if (ReferenceEquals(active, this))
        {
            active = none;
        }
    }

    public void Scan()
    {
    }

    public NNInfo GetNearest(Vector3 position, NNConstraint constraint)
    {
        float best = float.MaxValue;
        foreach (string h in (graphHeights ?? "").Split(new[] { ',' }, System.StringSplitOptions.RemoveEmptyEntries))
        {
            float y = float.Parse(h, System.Globalization.CultureInfo.InvariantCulture);
            if (Mathf.Abs(y - position.y) < Mathf.Abs(best - position.y))
            {
                best = y;
            }
        }
        if (best != float.MaxValue)
        {
            position.y = best;
        }
        return new NNInfo(position);
    }

    public void UpdateGraphs(GraphUpdateObject ob)
    {
        UpdateGraphs(ob, 0f);
    }

    public void UpdateGraphs(GraphUpdateObject ob, float t)
    {
    }

    public void FlushGraphUpdates()
    {
    }
}
