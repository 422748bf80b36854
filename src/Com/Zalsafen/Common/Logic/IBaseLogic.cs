using Com.Zalsafen.Common.Manager;

namespace Com.Zalsafen.Common.Logic
{
    /// <summary>
    /// A logic kept by LogicMgr, one per type.
    /// </summary>
    public interface IBaseLogic
    {
        void SetLogicMgr(LogicMgr logicMgr);
    }
}
