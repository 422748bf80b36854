// Stand-in for the iTween tweening plug-in: MoveTo, RotateTo and Stop, run in the frame loop by a component on the target.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One tween on its target. Arguments (Hashtable, keys as the callers give them): "position" or
/// "rotation" (Vector3), "time" (seconds), "islocal", "easetype", "looptype", "orienttopath",
/// "oncomplete", "oncompletetarget" (default the target), "oncompleteparams". A new tween
/// of the same kind on a target replaces the running one.
/// </summary>
public class iTween : MonoBehaviour
{
    public enum EaseType
    {
        linear,
        easeInCubic,
    }

    public enum LoopType
    {
        none,
        pingPong,
    }

    private static readonly List<iTween> running = new List<iTween>();

    private string kind;
    private Hashtable args;
    private Vector3 from;
    private Vector3 to;
    private float time;
    private float elapsed;
    private bool isLocal;
    private bool orientToPath;
    private EaseType ease;
    private LoopType loop;
    private bool begun;

    public static void MoveTo(GameObject target, Hashtable args)
    {
        Launch(target, "move", args);
    }

    public static void RotateTo(GameObject target, Hashtable args)
    {
        Launch(target, "rotate", args);
    }

    /// <summary>
    /// Stops the target's tweens, and those of its children when includechildren is set; no
    /// oncomplete is sent.
    /// </summary>
    public static void Stop(GameObject target, bool includechildren)
    {
        if (target == null)
        {
            return;
        }
        foreach (iTween tw in running.ToArray())
        {
            if (tw == null)
            {
                running.Remove(tw);
                continue;
            }
            if (tw.gameObject == target || (includechildren && IsUnder(tw.transform, target.transform)))
            {
                tw.Finish();
            }
        }
    }

    private static bool IsUnder(Transform t, Transform root)
    {
        for (Transform p = t; p != null; p = p.parent)
        {
            if (p == root)
            {
                return true;
            }
        }
        return false;
    }

    private static void Launch(GameObject target, string kind, Hashtable args)
    {
        if (target == null)
        {
            Debug.LogError("[iTween." + kind + "] no target");
            return;
        }
        foreach (iTween old in running.ToArray())
        {
            if (old != null && old.gameObject == target && old.kind == kind)
            {
                old.Finish();
            }
        }
        // Any key other than those read below, such as delay or speed, is ignored here, while
        // iTween honours it.
        iTween tw = target.AddComponent<iTween>();
        tw.kind = kind;
        tw.args = args;
        tw.time = args.ContainsKey("time") ? Convert.ToSingle(args["time"]) : 1f;
        tw.isLocal = args.ContainsKey("islocal") && Convert.ToBoolean(args["islocal"]);
        tw.orientToPath = args.ContainsKey("orienttopath") && Convert.ToBoolean(args["orienttopath"]);
        // Only an EaseType value is taken here, and a missing one gives linear. iTween also takes
        // the ease's name as a string and defaults to easeOutExpo. A string given here throws on
        // the cast, and so does one for looptype on the next line.
        tw.ease = args.ContainsKey("easetype") ? (EaseType)args["easetype"] : EaseType.linear;
        tw.loop = args.ContainsKey("looptype") ? (LoopType)args["looptype"] : LoopType.none;
        // Only a Vector3 is taken here. iTween also accepts a Transform for position or rotation
        // and tweens toward that transform's position or rotation.
        tw.to = (Vector3)args[kind == "move" ? "position" : "rotation"];
        running.Add(tw);
    }

    private void Update()
    {
        if (!begun)
        {
            // The start is where the target is when the tween first runs.
            begun = true;
            from = Current();
            if (kind == "rotate")
            {
                // Each angle turns the short way round.
                to = new Vector3(from.x + DeltaAngle(from.x, to.x), from.y + DeltaAngle(from.y, to.y), from.z + DeltaAngle(from.z, to.z));
            }
        }
        elapsed += Time.deltaTime;
        float t = time <= 0f ? 1f : Mathf.Clamp01(elapsed / time);
        Apply(Vector3.Lerp(from, to, Ease(t)));
        if (t < 1f)
        {
            return;
        }
        if (loop == LoopType.pingPong)
        {
            Vector3 v = from;
            from = to;
            to = v;
            elapsed = 0f;
            SendComplete();
            return;
        }
        Finish();
        SendComplete();
    }

    private float Ease(float t)
    {
        switch (ease)
        {
            case EaseType.easeInCubic:
                return t * t * t;
            default:
                return t;
        }
    }

    private Vector3 Current()
    {
        if (kind == "move")
        {
            return isLocal ? transform.localPosition : transform.position;
        }
        return isLocal ? transform.localEulerAngles : transform.eulerAngles;
    }

    private void Apply(Vector3 v)
    {
        if (kind == "move")
        {
            if (orientToPath)
            {
                Vector3 world = isLocal && transform.parent != null ? transform.parent.TransformPoint(v) : v;
                if ((world - transform.position).sqrMagnitude > 0f)
                {
                    transform.LookAt(world);
                }
            }
            if (isLocal)
            {
                transform.localPosition = v;
            }
            else
            {
                transform.position = v;
            }
        }
        else if (isLocal)
        {
            transform.localEulerAngles = v;
        }
        else
        {
            transform.eulerAngles = v;
        }
    }

    private static float DeltaAngle(float a, float b)
    {
        float d = (b - a) % 360f;
        if (d > 180f)
        {
            d -= 360f;
        }
        else if (d < -180f)
        {
            d += 360f;
        }
        return d;
    }

    private void SendComplete()
    {
        if (!args.ContainsKey("oncomplete"))
        {
            return;
        }
        GameObject target = args.ContainsKey("oncompletetarget") ? args["oncompletetarget"] as GameObject : gameObject;
        if (target == null)
        {
            return;
        }
        string method = Convert.ToString(args["oncomplete"]);
        if (args.ContainsKey("oncompleteparams"))
        {
            target.SendMessage(method, args["oncompleteparams"], SendMessageOptions.DontRequireReceiver);
        }
        else
        {
            target.SendMessage(method, SendMessageOptions.DontRequireReceiver);
        }
    }

    private void Finish()
    {
        running.Remove(this);
        enabled = false;
        Destroy(this);
    }
}
