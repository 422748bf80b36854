using Com.Zalsafen.Common.Manager;
using Com.Zalsafen.Common.Net;

namespace Com.Zalsafen.Common.Action
{
    /// <summary>
    /// Handles the replies of one "msg". ActionMgr makes one instance per msg and sets actionMgr.
    /// </summary>
    public abstract class BaseAction
    {
        private ActionMgr _actionMgr;

        public ActionMgr actionMgr
        {
            get { return _actionMgr; }
            set { _actionMgr = value; }
        }

        public YxClient client
        {
            get { return _actionMgr.client; }
        }

        public EventManager eventManager
        {
            get { return client.eventManager; }
        }

        /// <summary>
        /// Handles one reply whose ret_val is already in dto.resposeJSON.
        /// </summary>
        public abstract void DoProcess(BaseDto dto);
    }
}
