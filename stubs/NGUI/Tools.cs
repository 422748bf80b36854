// Stand-in for the NGUI interface kit: helper functions, the real-time clock and the list type.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class NGUITools
{
    /// <summary>
    /// A new child of parent, on its layer, at its origin, carrying a T.
    /// </summary>
    public static T AddChild<T>(GameObject parent) where T : Component
    {
        GameObject go = new GameObject(typeof(T).Name);
        if (parent != null)
        {
            Transform t = go.transform;
            t.parent = parent.transform;
            t.localPosition = Vector3.zero;
            t.localRotation = Quaternion.identity;
            t.localScale = Vector3.one;
            go.layer = parent.layer;
        }
        return go.AddComponent<T>();
    }

    /// <summary>
    /// The event camera that draws the layer, else the main camera, else any camera that draws it.
    /// </summary>
    public static Camera FindCameraForLayer(int layer)
    {
        int layerMask = 1 << layer;
        for (int i = 0; i < UICamera.list.Count; i++)
        {
            Camera cam = UICamera.list[i].cachedCamera;
            if (cam != null && (cam.cullingMask & layerMask) != 0)
            {
                return cam;
            }
        }
        Camera main = Camera.main;
        if (main != null && (main.cullingMask & layerMask) != 0)
        {
            return main;
        }
        foreach (Camera cam in UnityEngine.Object.FindObjectsOfType<Camera>())
        {
            if ((cam.cullingMask & layerMask) != 0)
            {
                return cam;
            }
        }
        return null;
    }

    /// <summary>
    /// The first T on the object or above it.
    /// </summary>
    public static T FindInParents<T>(Transform trans) where T : Component
    {
        for (Transform t = trans; t != null; t = t.parent)
        {
            T[] found = t.GetComponents<T>();
            if (found.Length > 0)
            {
                return found[0];
            }
        }
        return null;
    }

    public static void SetActive(GameObject go, bool state)
    {
        if (go != null)
        {
            go.SetActive(state);
        }
    }

    /// <summary>
    /// Puts the object and everything under it on the layer.
    /// </summary>
    public static void SetLayer(GameObject go, int layer)
    {
        go.layer = layer;
        Transform t = go.transform;
        for (int i = 0; i < t.childCount; i++)
        {
            SetLayer(t.GetChild(i).gameObject, layer);
        }
    }

    // Keeps the order of equal items, which List.Sort does not.
    internal static void StableSort<T>(List<T> list, Comparison<T> comparison)
    {
        List<KeyValuePair<int, T>> keyed = new List<KeyValuePair<int, T>>(list.Count);
        for (int i = 0; i < list.Count; i++)
        {
            keyed.Add(new KeyValuePair<int, T>(i, list[i]));
        }
        keyed.Sort((a, b) =>
        {
            int c = comparison(a.Value, b.Value);
            return c != 0 ? c : a.Key.CompareTo(b.Key);
        });
        for (int i = 0; i < list.Count; i++)
        {
            list[i] = keyed[i].Value;
        }
    }
}

/// <summary>
/// Time that ignores the time scale.
/// </summary>
public static class RealTime
{
    public static float time { get { return Time.realtimeSinceStartup; } }

    public static float deltaTime { get { return Time.unscaledDeltaTime; } }
}

/// <summary>
/// A list over a growing array; size is the count.
/// </summary>
public class BetterList<T>
{
    public T[] buffer = new T[8];
    public int size = 0;

    public void Add(T item)
    {
        if (size == buffer.Length)
        {
            Array.Resize(ref buffer, buffer.Length * 2);
        }
        buffer[size++] = item;
    }
}
