using Com.Zalsafen.Common.JSON;

namespace Com.Zalsafen.Common.Tool
{
    /// <summary>
    /// Builds request objects.
    /// </summary>
    public class CommonTool
    {
        /// <summary>
        /// A request with "msg" and "cmd", then the remaining arguments taken as key, value pairs.
        /// </summary>
        public static JSONObject GenJSONObject(string msg, string cmd, params object[] keyVals)
        {
            JSONObject ret = new JSONObject();
            ret.Add("msg", msg);
            ret.Add("cmd", cmd);
            if (keyVals != null)
            {
                for (int i = 0; i + 1 < keyVals.Length; i += 2)
                {
                    ret.Add(keyVals[i], keyVals[i + 1]);
                }
                if (keyVals.Length % 2 != 0)
                {
                    DebugTool.LogWarning("[CommonTool.GenJSONObject] key without value : " + keyVals[keyVals.Length - 1]);
                }
            }
            return ret;
        }
    }
}
