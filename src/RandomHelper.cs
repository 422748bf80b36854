using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Weighted random picks.
/// </summary>
public static class RandomHelper
{
    /// <summary>
    /// One of the objects, each as likely as its share of the total weight; null for an empty
    /// list; the first one when no weight is positive.
    /// </summary>
    public static T GetRandomObj<T>(List<T> list) where T : RandomObject
    {
        if (list == null || list.Count == 0)
        {
            return null;
        }
        int total = 0;
        for (int i = 0; i < list.Count; i++)
        {
            total += Mathf.Max(0, list[i].Weight);
        }
        if (total <= 0)
        {
            return list[0];
        }
        int rnd = Random.Range(0, total);
        for (int i = 0; i < list.Count; i++)
        {
            int w = Mathf.Max(0, list[i].Weight);
            if (rnd < w)
            {
                return list[i];
            }
            rnd -= w;
        }
        return list[list.Count - 1];
    }
}
