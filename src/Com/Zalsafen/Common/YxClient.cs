/*
 * Central network client that owns the HTTP, socket, event, logic, root, action and DTO managers,
 * and points several static entry points at itself when constructed. Each outgoing DTO gets its
 * send JSON stamped with a req_id and is registered with the event manager before going out over
 * HTTP or the socket, so replies and failures can be matched back to it. When the network is down,
 * NetUnable completes the pending DTO through its registered action with a failure status.
 * FixedUpdate pumps the managers and runs queued events, and DispatchToMainThread lets other
 * threads hand callbacks to the thread that built the client.
 */
using Com.Zalsafen.Common.Tool;
using Com.Zalsafen.Common.Net;
using System.Collections;
using UnityEngine;
using System.Threading;
using Com.Zalsafen.Common.Manager;
using Com.Zalsafen.Common.Enum;
using Com.Zalsafen.Common.Action;
using Com.Zalsafen.Common.Logic;
using Com.Zalsafen.Common.Logic.Impl;
using UpYunLibrary;
using Com.Zalsafen.Common.Data;
using Com.Zalsafen.Common.JSON;
using Com.Zalsafen.Common.Plat;

namespace Com.Zalsafen.Common
{
    public class YxClient : IYxClient
    {
        private HTTPClientManager _httpManager;
        private SocketClientManager _socketManager;
        private EventManager _eventManager;
        private LogicMgr _logicMgr;
        private RootMgr _rootMgr;
        private ActionMgr _actionMgr;
        private DtoMgr _dtoMgr;
        private YxCfgData _yxCfgData;

        ///是否进入房间
        private bool isEnterGame = false;

        /// <summary>
        /// NetUnable sets this to false. A handshake, or an HTTP send that goes out, sets it back
        /// to true.
        /// </summary>
        private bool serverNetAble = true;
        private float preCheckServerNetTime = -9999;

        public string imgFolder = "img/";
        public string imgFamilyFolder = "family/";

        public string fileFolder = System.String.Empty;

        /// <summary>
        /// Request id counter, which GC resets to 1000.
        /// </summary>
        private long requestId = 1000;

        /// <summary>
        /// While true, SendSocket and the HTTP send path drop every message without sending it.
        /// </summary>
        public bool timeWrong = false;

        public bool isThreadSafeMode = false;

        public YxUnityClient unityClient;
        /// <summary>
        /// Thread that ran the constructor. IsMainThread compares against it.
        /// </summary>
        public Thread mainThread;

        public YxClient(bool isThreadSafeMode = false)
        {
            this.isThreadSafeMode = isThreadSafeMode;
            // These static access points are overwritten, so only the most recently constructed
            // client is reachable through them.
            UnityTools.yxClient = this;
            // Unity allows GameObject creation only on its main thread, so the client must be
            // constructed there. mainThread below records that same thread.
            GameObject obj = new GameObject("YxUnityClient");
            unityClient = obj.AddComponent<YxUnityClient>();
            PlatformMgr.GetInstance().yxClient = this;
            PrisaLin.yxClient = this;
            _httpManager = new HTTPClientManager(this);
            _socketManager = new SocketClientManager(this);
            _eventManager = new EventManager(this);
            _logicMgr = new LogicMgr(this);
            _rootMgr = new RootMgr(this);
            _actionMgr = new ActionMgr(this);
            _dtoMgr = new DtoMgr(this);

            // Action types are registered by message name, and NetUnable looks them up by the msg
            // field of a failed request.
            actionMgr.AddAction("handshake", typeof(Action.Impl.HandShakeAction));
            actionMgr.AddAction("pay", typeof(Action.Impl.PayAction));
            actionMgr.AddAction("socket_event", typeof(Action.Impl.SmartEventAction));

            // NET_UNABLE events are handled by NetUnable.
            AddEventListener(YxEventType.NET_UNABLE, NetUnable);

            mainThread = Thread.CurrentThread;
        }

        /// <summary>
        /// 是否是主线程
        /// </summary>
        public bool IsMainThread
        {
            get
            {
                return mainThread == Thread.CurrentThread;
            }
        }

        public void Init(YxCfgData yxCfgData)
        {
            _yxCfgData = yxCfgData;
            PrisaLin.Init();
        }

        public void HandShake(BaseDto dto)
        {
            // Network settings are rechecked and the server is marked reachable before the
            // handshake goes out.
            httpManager.CheckNetSettings();
            serverNetAble = true;
            preCheckServerNetTime = -999;
            DebugTool.Log("[YxClient.HandShake]");
            HandShakeLogic logic = logicMgr.GetLogic<HandShakeLogic>();
            logic.HandShake(dto);
        }

        private void NetUnable(object param)
        {
            serverNetAble = false;
            // The request JSON is marked with ret_val "2" on its received side.
            JSONObject json = param as JSONObject;
            json.AddRecv("ret_val", "2");

            string msg = json.GetSend<string>("msg");

            // The failed request is matched to its action by msg and to its pending DTO by req_id.
            // The DTO's listener is removed and the action runs with the same ret_val, so the
            // caller's action still processes a result.
            BaseAction action = actionMgr.GetAction(msg);
            if (action != null)
            {
                long req_id = json.GetSend<long>("req_id");
                BaseDto dto = eventManager.GetDto(req_id);
                eventManager.RemoveEventListener(dto);
                dto.resposeJSON.AddRecv("ret_val", "2");
                action.DoProcess(dto);
            }
            else
            {
                DebugTool.LogWarning("[YxClient.NetUnable] no message recieve action : " + msg);
            }
        }

        public YxCfgData yxCfgData
        {
            // Reads the configuration from YxCfgMgr.i. The argument given to Init is kept
            // separately in _yxCfgData.
            get { return YxCfgMgr.i.yxCfgData; }
        }

        public HTTPClientManager httpManager
        {
            get { return _httpManager; }
        }

        public SocketClientManager socketManager
        {
            get { return _socketManager; }
        }

        public EventManager eventManager
        {
            get { return _eventManager; }
        }

        public LogicMgr logicMgr
        {
            get { return _logicMgr; }
        }

        public RootMgr rootMgr
        {
            get { return _rootMgr; }
        }

        public ActionMgr actionMgr
        {
            get { return _actionMgr; }
        }

        public DtoMgr dtoMgr
        {
            get { return _dtoMgr; }
        }

        /// <summary>
        /// 客户端网络是否可用
        /// </summary>
        /// <value><c>true</c> if client net able; otherwise, <c>false</c>.</value>
        public bool ClientNetAble
        {
            get { return httpManager.clientNetAble; }
        }

        /// <summary>
        /// 是否多人同时登录
        /// </summary>
        /// <value><c>true</c> if is multi login; otherwise, <c>false</c>.</value>
        public bool IsMultiLogin
        {
            get
            {
                // Always false.
                return false; 
            }
        }

        /// <summary>
        /// 是否进入房间
        /// </summary>
        /// <value><c>true</c> if is enter game; otherwise, <c>false</c>.</value>
        public bool IsEnterGame {
            get
            {
                return isEnterGame;
            }
            set
            {
                this.isEnterGame = value;
            }
        }

        public void SendHTTP(BaseDto dto)
        {
            // The send JSON is also stored as the DTO's response object, and NetUnable later reads
            // msg and req_id from it.
            dto.client = this;
            JSONObject json = dto.GetSendJSONObject();
            json.Add("req_id", dto.requestId);
            dto.resposeJSON = json;

            // The DTO is registered before sending, so a reply or a NetUnable failure can find it
            // by req_id.
            eventManager.AddEventListener(dto);

            SendHTTP(json);
        }

        public void SendSocket(BaseDto dto)
        {
            // Socket messages are dropped before the DTO is registered.
            if (timeWrong)
            {
                return;
            }
            dto.client = this;
            JSONObject json = dto.GetSendJSONObject();
            json.Add("req_id", dto.requestId);
            dto.resposeJSON = json;

            eventManager.AddEventListener(dto);

            socketManager.SendMsg(dto);
        }

        private void SendHTTP(JSONObject json)
        {
            if (timeWrong)
            {
                return;
            }
            // A client reported offline gets one recheck before the send decision.
            if (!ClientNetAble)
            {
                httpManager.CheckNetSettings();
            }
            // Web player builds raise WEB_MULT_CLIENT before every HTTP send.
            if (PrisaLin.IsWebPlayer)
            {
                DispatchEvent(YxEventType.WEB_MULT_CLIENT, null);
            }
            if (ClientNetAble)
            {
                serverNetAble = true;
                httpManager.SendMsg(json);
            }
            else
            {
                // Offline sends are completed at once as failures, through the same path as a
                // NET_UNABLE event.
                NetUnable(json);
            }
        }

        /// <summary>
        /// FixedUpdate
        /// </summary>
        public void FixedUpdate()
        {
            // Each call pumps both transports, then the UnityTools update, then the queued
            // main-thread events.
            httpManager.FixedUpdate();
            socketManager.FixedUpdate();
            UnityTools.Update();
            eventManager.ExecuteMainEvents();
        }

        /// <summary>
        /// Logout
        /// </summary>
        public void GC()
        {
            //房间数据
            isEnterGame = false;
            //requestid
            requestId = 1000;
            //请求HTTP
            httpManager.GC();
            //请求socket
            socketManager.LogoutGC();
            //退出unity端
            GameObject.Destroy(unityClient.gameObject);
        }

        public void AddEventListener(YxEventType eventType, CallFunc callFunc)
        {
            eventManager.AddEventListener(eventType, callFunc);
        }

        public void RemoveEventListener(YxEventType eventType)
        {
            eventManager.RemoveEventListener(eventType);
        }

        public CallFunc GetEventListener(YxEventType eventType)
        {
            return eventManager.GetEventListener(eventType);
        }

        public void DispatchEvent(YxEventType eventType, object param)
        {
            eventManager.DispatchEvent(eventType, param);
        }

        /// <summary>
        /// Several values reach the listener as one object[].
        /// </summary>
        public void DispatchEvent(YxEventType eventType, params object[] param)
        {
            eventManager.DispatchEvent(eventType, param);
        }

        public void DispatchToMainThread(CallFunc call, object param = null)
        {
            // On the main thread the callback runs immediately. From any other thread it is handed
            // to eventManager instead of being called there.
            if (IsMainThread)
            {
                call(param);
            }
            else
            {
                eventManager.DispatchToMainThread(call, param);
            }
        }

        public void DispatchToMainThread(VoidIntDelegate call, int val = 0)
        {
            if (IsMainThread)
            {
                call(val);
            }
            else
            {
                eventManager.DispatchToMainThread(call, val);
            }
        }

        public void DispatchToMainThread(ParamDtoDelegate call, BaseDto dto = null)
        {
            if (IsMainThread)
            {
                call(dto);
            }
            else
            {
                eventManager.DispatchToMainThread(call, dto);
            }
        }

        public void StartCoroutine(IEnumerator routine)
        {
            // Coroutines run on the persistent YxUnityClient object created in the constructor.
            unityClient.StartCoroutine(routine);
        }

        public T GetDto<T>() where T : BaseDto
        {
            return dtoMgr.GetDto<T>();
        }

        public T GetLogic<T>() where T : IBaseLogic
        {
            return logicMgr.GetLogic<T>();
        }
    }
}
