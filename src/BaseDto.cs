using System;
using System.Threading;
using Com.Zalsafen.Common;
using Com.Zalsafen.Common.JSON;
using Com.Zalsafen.Common.Tool;

/// <summary>
/// A dto handed back to its caller once its request is answered.
/// </summary>
public delegate void ParamDtoDelegate(BaseDto dto);

/// <summary>
/// One request and its reply. msg names the module (and the action that handles the reply), cmd
/// the request within it. resposeJSON starts as the sent JSON (send half) and gets the reply's
/// fields in its recv half.
/// </summary>
public class BaseDto
{
    private static long lastRequestId = 1000;

    public string msg;

    public string cmd;

    public int userId;

    public YxClient client;

    public JSONObject resposeJSON;

    /// <summary>
    /// Run by the action after the reply is handled, and by loaders for their progress steps.
    /// </summary>
    public ParamDtoDelegate uiCallback;

    public object uiCallbackParam;

    /// <summary>
    /// Run once when the reply (or the upload) comes back, whatever its outcome.
    /// </summary>
    public ParamDtoDelegate netResponseCallback;

    /// <summary>
    /// The name of the last UI callback run for this dto.
    /// </summary>
    public string exeEvt = string.Empty;

    private long _requestId;

    /// <summary>
    /// Given on first use and kept, so a dto sent again keeps its id.
    /// </summary>
    public long requestId
    {
        get
        {
            if (_requestId == 0)
            {
                _requestId = Interlocked.Increment(ref lastRequestId);
            }
            return _requestId;
        }
    }

    /// <summary>
    /// The request as sent: msg and cmd. Dtos with fields add them in their override.
    /// </summary>
    public virtual JSONObject GetSendJSONObject()
    {
        return CommonTool.GenJSONObject(msg, cmd);
    }

    private string RetVal
    {
        get
        {
            if (resposeJSON == null)
            {
                return null;
            }
            return resposeJSON.GetRecd<string>("ret_val");
        }
    }

    /// <summary>
    /// ret_val "0". Set, it marks a dto answered without a request (a cached or test answer).
    /// </summary>
    public bool IsSuccess
    {
        get { return RetVal == "0"; }
        set
        {
            if (resposeJSON == null)
            {
                resposeJSON = new JSONObject();
            }
            resposeJSON.AddRecv("ret_val", value ? "0" : "1");
        }
    }

    /// <summary>
    /// ret_val "2": the request never reached the server (set by YxClient.NetUnable).
    /// </summary>
    public bool IsNative
    {
        get { return RetVal == "2"; }
    }

    /// <summary>
    /// An answer other than ret_val "0". A dto not answered (made by the client itself, as
    /// LoginUI.OnClickRegisterOK hands one to LoadUI) is neither a success nor a failure.
    /// </summary>
    public bool IsFail
    {
        get
        {
            string ret = RetVal;
            return !string.IsNullOrEmpty(ret) && ret != "0";
        }
    }

    /// <summary>
    /// The reply's ret_type: the reason of a failure.
    /// </summary>
    public int retType
    {
        get
        {
            if (resposeJSON == null)
            {
                return 0;
            }
            return resposeJSON.GetRecd<int>("ret_type");
        }
    }

    public T GetRecd<T>(string key)
    {
        if (resposeJSON == null)
        {
            return default(T);
        }
        return resposeJSON.GetRecd<T>(key);
    }

    public T GetSend<T>(string key)
    {
        if (resposeJSON == null)
        {
            return default(T);
        }
        return resposeJSON.GetSend<T>(key);
    }

    public bool RecHasKey(string key)
    {
        return resposeJSON != null && resposeJSON.RecdHasKey(key);
    }

    /// <summary>
    /// This dto as T: itself when it is one, otherwise a new T carrying this dto's request,
    /// reply and callbacks.
    /// </summary>
    public T ParseDto<T>() where T : BaseDto
    {
        T ret = this as T;
        if (ret != null)
        {
            return ret;
        }
        ret = (T)Activator.CreateInstance(typeof(T));
        ret.msg = msg;
        ret.cmd = cmd;
        ret.userId = userId;
        ret.client = client;
        ret.resposeJSON = resposeJSON;
        ret.uiCallback = uiCallback;
        ret.uiCallbackParam = uiCallbackParam;
        ret.netResponseCallback = netResponseCallback;
        ret._requestId = _requestId;
        return ret;
    }

    public void ExecuteUICallback()
    {
        if (uiCallback == null)
        {
            return;
        }
        exeEvt = uiCallback.Method.Name;
        uiCallback(this);
    }

    /// <summary>
    /// Runs the callback once: it is cleared before it runs, so an action that runs it itself
    /// does not get it run again after.
    /// </summary>
    public void ExecuteNetResponseCallback()
    {
        ParamDtoDelegate call = netResponseCallback;
        if (call == null)
        {
            return;
        }
        netResponseCallback = null;
        call(this);
    }
}
