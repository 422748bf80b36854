/*
 * Keeps the pathfinding graph in step with obstacles as they are placed or removed. Only objects
 * that have a collider and sit on the layer named "Obstacle" are handled. For each one, the
 * collider's world bounds become a GraphUpdateObject that is queued on AstarPath.active. With
 * `direct` set, pending updates are flushed at once; otherwise the queued updates run later.
 */
using System;

using Pathfinding;

using Com.Zalsafen.Game.Tool;
using UnityEngine;
using Com.Zalsafen.Common.Tool;

public static class AstarTool
{
    /// <summary>
    /// When true, each update is flushed right after it is queued. It starts false and is never set
    /// in this class.
    /// </summary>
    static bool direct;
    /// <summary>
    /// Starts true and is never changed here, so every accepted object issues a graph update.
    /// </summary>
    static bool issueGUOs = true;

    public static void PlaceObject(GameObject obj)
    {
        if (obj == null || obj.collider == null || LayerTool.GetLayerName(obj.layer) != "Obstacle")
            return;
        DebugTool.Log(new object[]{"++++ Placing Object ", obj.name});
        if (issueGUOs)
        {
            Bounds b = obj.collider.bounds;
            GraphUpdateObject guo = new GraphUpdateObject(b);
            AstarPath.active.UpdateGraphs(guo);
            if (direct)
            {
                DebugTool.Log(new object[]{"Flushing"});
                AstarPath.active.FlushGraphUpdates();
            }
        }
    }

    public static void RemoveObject(GameObject obj)
    {
        if (obj == null || obj.collider == null || LayerTool.GetLayerName(obj.layer) != "Obstacle")
            return;

        DebugTool.Log(new object[]{"---- Remove Object ", obj.name});
        if (issueGUOs)
        {
            // The bounds are read before the collider is destroyed on the next line, so the update
            // still covers the area the obstacle took up.
            Bounds b = obj.collider.bounds;
            UnityTools.Destroy(new object[]{obj.collider});
            GraphUpdateObject guo = new GraphUpdateObject(b);
            AstarPath.active.UpdateGraphs(guo, 0f);
            if (direct)
            {
                DebugTool.Log(new object[]{"Flushing"});
                AstarPath.active.FlushGraphUpdates();
            }
        }
    }
}
