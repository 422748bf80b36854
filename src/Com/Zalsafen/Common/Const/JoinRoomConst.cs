/*
 * Join-room message name: MSG_VAL hides the inherited value with "join_room".
 */
namespace Com.Zalsafen.Common.Const
{
    public class JoinRoomConst : BaseConst
    {
        public new const string MSG_VAL = "join_room";
    }
}
