// Stand-in for the A* Pathfinding plug-in: the scene holds no graph, so the nearest point is the point asked for.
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
/// The pathfinding system of the scene. It has no graph: a scan finds nothing, updates have
/// nothing to change, and the nearest point of a query is the point itself.
/// </summary>
public class AstarPath
{
    public static AstarPath active = new AstarPath();

    public bool fullGetNearestSearch;

    public void Scan()
    {
    }

    public NNInfo GetNearest(Vector3 position, NNConstraint constraint)
    {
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
