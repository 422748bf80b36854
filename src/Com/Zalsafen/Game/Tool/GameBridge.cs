/*
 * A static access point holding the single YxClient instance. The logicMgr, dtoMgr and actionMgr
 * properties just read through to that client, so yxClient must be assigned before any of them is
 * used.
 */
using Com.Zalsafen.Common;
using Com.Zalsafen.Common.Action;
using Com.Zalsafen.Common.Data;
using Com.Zalsafen.Common.Logic;
using Com.Zalsafen.Common.Manager;
using Com.Zalsafen.Common.Plat;
using Com.Zalsafen.Common.Tool;
using Com.Zalsafen.Game.Data;
using Com.Zalsafen.Game.Logic;
using Com.Zalsafen.Game.Manager;

namespace Com.Zalsafen.Game.Tool
{
    public class GameBridge
    {
        static YxClient _yxClient;
        public static YxClient yxClient
        {
            get
            {
                return _yxClient;
            }
            set
            {
                _yxClient = value;
            }
        }

        public static LogicMgr logicMgr
        {
            get
            {
                return yxClient.logicMgr;
            }
        }

        public static DtoMgr dtoMgr
        {
            get
            {
                return yxClient.dtoMgr;
            }
        }

        public static ActionMgr actionMgr
        {
            get
            {
                return yxClient.actionMgr;
            }
        }
    }
}
