using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text;
using Com.Zalsafen.Common.Action;
using Com.Zalsafen.Common.Const;
using Com.Zalsafen.Common.Data;
using Com.Zalsafen.Common.Enum;
using Com.Zalsafen.Common.JSON;
using Com.Zalsafen.Common.Tool;
using UnityEngine;

namespace Com.Zalsafen.Common.Net
{
    /// <summary>
    /// Posts requests to the servers of the settings and hands the replies to the actions.
    /// A request is the send half of its JSONObject as UTF-8 JSON text, posted to its "url" (the
    /// settings' http_server when it has none), with the cookies under "cookie_data". The reply is
    /// a JSON object with "ret_val"; its fields go to the recv half of the dto's resposeJSON and
    /// the action of the request's "msg" processes it. A request that gets no reply is tried
    /// again up to its "try_total_cnt" times, then reported by NET_UNABLE. Replies are read in
    /// FixedUpdate, on the main thread.
    /// </summary>
    public class HTTPClientManager
    {
        private class HttpRequest
        {
            public string url;
            public byte[] body;
            public Dictionary<string, string> headers;
            public WWWForm form;
            public JSONObject json;
            public BaseDto uploadDto;
            public int tryCnt;
            public int tryTotalCnt;
            public WWW www;
        }

        private YxClient client;

        private bool _clientNetAble;

        private Hashtable cookieTable = new Hashtable();

        private List<HttpRequest> requestList = new List<HttpRequest>();

        public HTTPClientManager(YxClient client)
        {
            this.client = client;
        }

        /// <summary>
        /// Whether requests can be sent: the settings give a server to send them to.
        /// </summary>
        public bool clientNetAble
        {
            get { return _clientNetAble; }
        }

        /// <summary>
        /// Reads the servers from the settings again.
        /// </summary>
        public void CheckNetSettings()
        {
            YxCfgData cfg = client.yxCfgData;
            _clientNetAble = cfg != null && !CommonUtils.IsEmpty(cfg.httpServer);
            DebugTool.Log("[HTTPClientManager.CheckNetSettings] clientNetAble : ", _clientNetAble);
        }

        public string GetCookieVal(string key)
        {
            return CommonUtils.GetVal<string>(cookieTable, key);
        }

        public void SetCookieVal(string key, string val)
        {
            cookieTable[key] = val;
        }

        /// <summary>
        /// Posts a request; json is the send JSON with "msg", "cmd" and "req_id".
        /// </summary>
        public void SendMsg(JSONObject json)
        {
            string url = json.GetSend<string>("url");
            if (CommonUtils.IsEmpty(url))
            {
                url = client.yxCfgData.httpServer;
            }
            if (CookieConst.USE_COOKIE)
            {
                json.Add(CookieConst.DATA, new Hashtable(cookieTable));
            }

            HttpRequest req = new HttpRequest();
            req.url = url;
            req.json = json;
            req.body = Encoding.UTF8.GetBytes(json.SendDataJosn);
            req.headers = new Dictionary<string, string>();
            req.headers["Content-Type"] = "application/json; charset=utf-8";
            req.tryTotalCnt = System.Math.Max(1, json.GetSend<int>("try_total_cnt"));
            DebugTool.Log("[HTTPClientManager.SendMsg] ", url, " : ", json.SendDataJosn);
            Post(req);
        }

        /// <summary>
        /// Posts a file as multipart/form-data: the dto's request JSON in the field "data", the
        /// file in the field named key. A successful reply runs the dto's net response callback.
        /// </summary>
        public void UploadFile(string url, string key, string path, string contentType, BaseDto dto)
        {
            if (!File.Exists(path))
            {
                DebugTool.LogError("[HTTPClientManager.UploadFile] no file : ", path);
                return;
            }
            JSONObject json = dto.GetSendJSONObject();
            dto.resposeJSON = json;

            WWWForm form = new WWWForm();
            form.AddField("data", json.SendDataJosn);
            form.AddBinaryData(key, File.ReadAllBytes(path), Path.GetFileName(path), contentType);

            HttpRequest req = new HttpRequest();
            req.url = url;
            req.json = json;
            req.uploadDto = dto;
            req.form = form;
            req.tryTotalCnt = 1;
            DebugTool.Log("[HTTPClientManager.UploadFile] ", url, " : ", path);
            Post(req);
        }

        private void Post(HttpRequest req)
        {
            req.tryCnt++;
            req.www = req.form != null ? new WWW(req.url, req.form) : new WWW(req.url, req.body, req.headers);
            requestList.Add(req);
        }

        /// <summary>
        /// Reads the requests that are done.
        /// </summary>
        public void FixedUpdate()
        {
            if (requestList.Count == 0)
            {
                return;
            }
            List<HttpRequest> doneList = new List<HttpRequest>();
            foreach (HttpRequest req in requestList)
            {
                if (req.www.isDone)
                {
                    doneList.Add(req);
                }
            }
            foreach (HttpRequest req in doneList)
            {
                requestList.Remove(req);
                string error = req.www.error;
                if (CommonUtils.IsEmpty(error))
                {
                    OnResponse(req, req.www.text);
                }
                else
                {
                    OnError(req, error);
                }
            }
        }

        private void OnError(HttpRequest req, string error)
        {
            DebugTool.LogWarning("[HTTPClientManager.OnError] ", req.url, " try ", req.tryCnt, "/", req.tryTotalCnt, " : ", error);
            if (req.tryCnt < req.tryTotalCnt)
            {
                Post(req);
                return;
            }
            if (req.uploadDto != null)
            {
                req.json.AddRecv("ret_val", "2");
                return;
            }
            client.DispatchEvent(YxEventType.NET_UNABLE, req.json);
        }

        private void OnResponse(HttpRequest req, string text)
        {
            DebugTool.Log("[HTTPClientManager.OnResponse] ", req.url, " : ", text);
            JSONObject reply = JSONObject.Parse(text);
            // A request with http_method "2" (the weather feed) may be answered by text that is
            // no JSON; it goes on as the dto's recdStr.
            if (reply == null && req.json.GetSend<string>("http_method") == "2")
            {
                reply = new JSONObject();
            }
            if (reply == null)
            {
                OnError(req, "reply is no JSON object");
                return;
            }

            string serverTime = reply.GetRecd<string>("now_server_time");
            if (!CommonUtils.IsEmpty(serverTime))
            {
                BaseData.nowServerTime = serverTime;
            }

            if (req.uploadDto != null)
            {
                CopyRecv(reply, req.json);
                if (req.uploadDto.IsSuccess)
                {
                    req.uploadDto.ExecuteNetResponseCallback();
                }
                return;
            }

            long reqId = req.json.GetSend<long>("req_id");
            BaseDto dto = client.eventManager.GetDto(reqId);
            if (dto == null)
            {
                DebugTool.LogWarning("[HTTPClientManager.OnResponse] no dto waits for req_id : ", reqId);
                return;
            }
            client.eventManager.RemoveEventListener(dto);
            CopyRecv(reply, dto.resposeJSON);
            dto.resposeJSON.recdStr = text;

            if (reply.RecdHasKey("stop_server_msg"))
            {
                client.DispatchEvent(YxEventType.STOP_SERVER, dto.resposeJSON);
                return;
            }
            client.DispatchEvent(YxEventType.HTTP_RESPONSE, dto);

            string msg = req.json.GetSend<string>("msg");
            BaseAction action = client.actionMgr.GetAction(msg);
            if (action == null)
            {
                DebugTool.LogWarning("[HTTPClientManager.OnResponse] no action for msg : ", msg);
                return;
            }
            action.DoProcess(dto);
        }

        private static void CopyRecv(JSONObject reply, JSONObject json)
        {
            foreach (DictionaryEntry entry in reply.RecdData)
            {
                json.AddRecv(entry.Key, entry.Value);
            }
        }

        /// <summary>
        /// Logout: the requests still out are dropped.
        /// </summary>
        public void GC()
        {
            requestList.Clear();
        }
    }
}
