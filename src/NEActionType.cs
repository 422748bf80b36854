/// <summary>
/// Posture kind of an action ("action_type" of the action table, and "from"/"to" of the cross
/// table). SIT to MOVE keep the numbers of the posture states (AIStateConst.ID_SIT..ID_MOVE).
/// </summary>
public enum NEActionType
{
    NONE = 0,
    SIT = 1,
    GET_DOWN = 2,
    LIE_DOWN_L = 3,
    LIE_DOWN_R = 4,
    SJCT = 5,
    STAND = 6,
    MOVE = 7,
    INTER = 8,
    FACE = 9,
    FLY = 10,
    IDLE = 11,
    CROSSFADE = 12,
}
