using UnityEngine;

/// <summary>
/// One action of the action table as it plays under a behavior. Start and End mark the play.
/// </summary>
public class NAIActionParam
{
    public NAIBehaviorParam behavior;
    public NAIActionProp action;

    /// <summary>
    /// Played alone (NAIUtils.PlayAction) rather than from the behavior's queue.
    /// </summary>
    public bool isSimple;

    public bool isPlaying;
    public float startTime;
    public float endTime;

    private NAIActionParam _end;

    public string name
    {
        get { return action == null ? null : action.name; }
    }

    public NEActionType actionType
    {
        get { return action == null ? NEActionType.NONE : action.actionType; }
    }

    /// <summary>
    /// The action's end action under the same behavior, or null when it names none or an unknown
    /// one. Made once.
    /// </summary>
    public NAIActionParam end
    {
        get
        {
            if (_end == null && action != null && !string.IsNullOrEmpty(action.end))
            {
                NAIActionProp prop = NAIActionMgr.i.GetActionProp(action.end);
                if (prop != null)
                {
                    _end = new NAIActionParam();
                    _end.behavior = behavior;
                    _end.action = prop;
                }
            }
            return _end;
        }
    }

    public void Start()
    {
        isPlaying = true;
        startTime = Time.time;
    }

    public void End()
    {
        isPlaying = false;
        endTime = Time.time;
    }
}
