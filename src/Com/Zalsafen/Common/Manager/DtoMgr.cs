/*
 * Creates a new DTO of the requested type on every call and attaches this manager's client to it.
 */
using System; 
using Com.Zalsafen.Common.Dto;

namespace Com.Zalsafen.Common.Manager {
    public class DtoMgr  {
        private YxClient _client;

        public DtoMgr(YxClient client) {
            _client = client;
        }

        public YxClient client {
            get{return _client;}
        }

        /// <summary>
        /// Activator needs a public parameterless constructor on T. Because typeof(T) is never
        /// null, the branch always runs.
        /// </summary>
        public T GetDto<T> () where T : BaseDto{
            T dto = null;
            Type type = typeof(T);

            if (null != type) {
                BaseDto bd = (BaseDto)System.Activator.CreateInstance(type);
                bd.client = client;
                dto = bd as T;
            }

            return dto;
        }
    }
}
