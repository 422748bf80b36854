/// <summary>
/// How an action plays ("action_mode" of the action table).
/// </summary>
public enum NEActionPlayMode
{
    ANIM = 0,
    SOUND = 1,
    SCRIPT = 2,
}
