using System;
using System.Collections.Generic;
using Com.Zalsafen.Common.Action;
using Com.Zalsafen.Common.Tool;

namespace Com.Zalsafen.Common.Manager
{
    /// <summary>
    /// Maps a request's "msg" to the action type that handles its replies; one instance per msg,
    /// made on first use.
    /// </summary>
    public class ActionMgr
    {
        private YxClient _client;
        private Dictionary<string, Type> typeDict = new Dictionary<string, Type>();
        private Dictionary<string, BaseAction> actionDict = new Dictionary<string, BaseAction>();

        /// <summary>
        /// Runs after every processed reply.
        /// </summary>
        public ParamDtoDelegate doProcessEnd;

        public ActionMgr(YxClient client)
        {
            _client = client;
        }

        public YxClient client
        {
            get { return _client; }
        }

        /// <summary>
        /// A msg added again gets the new type; its old instance is dropped.
        /// </summary>
        public void AddAction(string msg, Type type)
        {
            if (CommonUtils.IsEmpty(msg) || type == null)
            {
                return;
            }
            typeDict[msg] = type;
            actionDict.Remove(msg);
        }

        /// <summary>
        /// Null for an empty or unknown msg.
        /// </summary>
        public BaseAction GetAction(string msg)
        {
            if (CommonUtils.IsEmpty(msg) || !typeDict.ContainsKey(msg))
            {
                return null;
            }
            BaseAction action;
            if (!actionDict.TryGetValue(msg, out action))
            {
                action = (BaseAction)Activator.CreateInstance(typeDict[msg]);
                action.actionMgr = this;
                actionDict[msg] = action;
            }
            return action;
        }
    }
}
