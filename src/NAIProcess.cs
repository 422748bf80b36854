/// <summary>
/// The step an AI request has reached, at each of its levels.
/// </summary>
public enum NAIProcess
{
    NONE = 0,
    STATE_START,
    STATE_LOOP,
    STATE_END,
    BEHAVIOR_START,
    BEHAVIOR_LOOP,
    BEHAVIOR_END,
    ACTION_START,
    ACTION_LOOP,
    ACTION_END,
    ANIM_START,
    ANIM_LOOP,
    ANIM_END,
}
