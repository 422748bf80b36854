using System.Text;
using UnityEngine;

namespace Com.Zalsafen.Common.Tool
{
    /// <summary>
    /// The game's log: the parts of a message are joined as given and written through Debug.
    /// </summary>
    public class DebugTool
    {
        /// <summary>
        /// Set by Init from the player: a debug build logs more (Global hooks the log callback).
        /// </summary>
        public static bool isDebugBuild = false;

        public static void Init()
        {
            isDebugBuild = Debug.isDebugBuild;
        }

        public static void Log(params object[] args)
        {
            Debug.Log(Join(args));
        }

        public static void LogWarning(params object[] args)
        {
            Debug.LogWarning(Join(args));
        }

        public static void LogError(params object[] args)
        {
            Debug.LogError(Join(args));
        }

        private static string Join(object[] args)
        {
            if (args == null)
            {
                return "null";
            }
            StringBuilder sb = new StringBuilder();
            foreach (object arg in args)
            {
                sb.Append(arg);
            }
            return sb.ToString();
        }
    }
}
