/*
 * Hands out one shared logic object per type for its client.
 */
using System.Collections.Generic;
using Com.Zalsafen.Common.Dto;
using Com.Zalsafen.Common.Logic;

namespace Com.Zalsafen.Common.Manager {
    public class LogicMgr  {
        private YxClient _client;
        private Dictionary<string,IBaseLogic> logicDict = new Dictionary<string, IBaseLogic>();



        public LogicMgr(YxClient client) {
            this._client = client;
        }

        public YxClient client {
            get{return _client;}
        }

        /// <summary>
        /// Instances are cached by the type's full name, so each type is created once per LogicMgr.
        /// Before it is stored, it is linked to this manager through SetLogicMgr.
        /// </summary>
        public T GetLogic<T> () where T : IBaseLogic{
            T logic = default(T);
            System.Type type = typeof(T);
            string typeName = type.FullName;
            if(logicDict.ContainsKey(typeName)){
                logic = (T)logicDict[typeName];
            }else if (null != type) {
                IBaseLogic bl = (IBaseLogic)System.Activator.CreateInstance(type);
                bl.SetLogicMgr(this);
                logicDict[typeName] = bl;
                logic = (T)bl;
            }
            return logic;
        }
    }
}
