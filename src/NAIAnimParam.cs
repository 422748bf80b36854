using UnityEngine;

/// <summary>
/// One animation of the animation table as it plays in an action. loopTime is how long a looping
/// clip plays (0 leaves the clip looping); speed 1 means the speed the table gives.
/// </summary>
public class NAIAnimParam
{
    public NAIActionParam action;
    public NAIAnimProp anim;
    public float loopTime;
    public float speed = 1f;

    public bool isPlaying;
    public float startTime;
    public float endTime;

    public string name
    {
        get { return anim == null ? null : anim.name; }
    }

    /// <summary>
    /// The clip name in the model's Animation.
    /// </summary>
    public string animName
    {
        get { return anim == null ? null : anim.anim; }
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
