using Com.Zalsafen.Common.Tool;

namespace Com.Zalsafen.Common.Action
{
    /// <summary>
    /// Routes a reply by its ret_val: "0" to DoSuccess, "2" (no network) to DoNative, any other to
    /// DoFail; then the dto's net and UI callbacks run and ActionMgr.doProcessEnd sees the reply.
    /// </summary>
    public abstract class AbstractBaseAction : BaseAction
    {
        public override void DoProcess(BaseDto dto)
        {
            if (dto.IsSuccess)
            {
                DoSuccess(dto);
            }
            else if (dto.IsNative)
            {
                DoNative(dto);
            }
            else
            {
                DoFail(dto);
            }

            dto.ExecuteNetResponseCallback();
            dto.ExecuteUICallback();

            if (actionMgr.doProcessEnd != null)
            {
                actionMgr.doProcessEnd(dto);
            }
        }

        public virtual void DoSuccess(BaseDto dto)
        {
            DebugTool.Log("[AbstractBaseAction.DoSuccess] msg : ", dto.msg, ", cmd : ", dto.cmd);
        }

        public virtual void DoFail(BaseDto dto)
        {
            DebugTool.LogWarning("[AbstractBaseAction.DoFail] msg : ", dto.msg, ", cmd : ", dto.cmd,
                ", ret_type : ", dto.retType);
        }

        public virtual void DoNative(BaseDto dto)
        {
            DebugTool.LogWarning("[AbstractBaseAction.DoNative] net unable, msg : ", dto.msg, ", cmd : ", dto.cmd);
        }
    }
}
