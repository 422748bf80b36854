/*
 * Exit-room message name: MSG_VAL hides the inherited value with "exit_room".
 */
namespace Com.Zalsafen.Common.Const
{
    public class ExitRoomConst : BaseConst
    {
        public new const string MSG_VAL = "exit_room";
    }
}
