using Com.Zalsafen.Common.Manager;

namespace Com.Zalsafen.Common.Logic
{
    /// <summary>
    /// Base of the logics: builds requests and sends them through the client.
    /// </summary>
    public abstract class ABaseLogic : IBaseLogic
    {
        private LogicMgr _logicMgr;

        public void SetLogicMgr(LogicMgr logicMgr)
        {
            _logicMgr = logicMgr;
        }

        public LogicMgr logicMgr
        {
            get { return _logicMgr; }
        }

        public YxClient client
        {
            get { return _logicMgr.client; }
        }

        public DtoMgr dtoMgr
        {
            get { return client.dtoMgr; }
        }

        /// <summary>
        /// Sends the dto to the HTTP server; its reply goes to the action of dto.msg.
        /// </summary>
        public void SendHTTPRequest(BaseDto dto)
        {
            client.SendHTTP(dto);
        }

        /// <summary>
        /// Sends the dto over the socket; its reply goes to the action of dto.msg.
        /// </summary>
        public void SendSocketRequest(BaseDto dto)
        {
            client.SendSocket(dto);
        }
    }
}
