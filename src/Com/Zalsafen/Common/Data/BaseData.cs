using System;
using UnityEngine;
using Com.Zalsafen.Common.Tool;

namespace Com.Zalsafen.Common.Data
{
    /// <summary>
    /// Values the server hands out for the whole session: its clock, versions and switches.
    /// </summary>
    public class BaseData
    {
        // 用户id
        public int userId;

        //服务器时间，设置时的本机时间
        private static DateTime serverDateTime = DateTime.MinValue;
        private static float serverTimeSetAt;

        //游戏开始时间
        public static DateTime gameStartDateTime = DateTime.Now;

        //上次检查换天的服务器时间
        public static DateTime preChkDayServerDateTime = DateTime.Now;

        //版本
        public static string clientNativeVer = string.Empty;
        public static string clientNativeGGVer = string.Empty;
        public static string clientRwPathVer = string.Empty;
        public static string curRootVer = string.Empty;

        //活动时间
        public static string actSpringStartTime = string.Empty;
        public static string actSpringEndTime = string.Empty;
        public static bool isActSpring = false;

        //开关
        public static bool isFirstPayDouble = false;
        public static bool isBoneNDay = false;
        public static bool isStar5 = false;
        public static bool isGiftPackage = false;
        public static bool isIgnoreOnline = false;

        //天气
        public static int weather;
        public static bool isRaining = false;
        public static bool isSnowing = false;
        public static bool isCloudy = false;

        /// <summary>
        /// The server's clock now: the last server time given plus the time run since; the device
        /// clock until the server has given one.
        /// </summary>
        public static DateTime nowServerDateTime
        {
            get
            {
                if (serverDateTime == DateTime.MinValue)
                {
                    return DateTime.Now;
                }
                return serverDateTime.AddSeconds(Time.realtimeSinceStartup - serverTimeSetAt);
            }
        }

        /// <summary>
        /// The server's clock as "yyyy-MM-dd HH:mm:ss". Setting it takes a time the server sent.
        /// </summary>
        public static string nowServerTime
        {
            get
            {
                return CommonUtils.GetFormatDate(nowServerDateTime, "yyyy-MM-dd HH:mm:ss");
            }
            set
            {
                if (CommonUtils.IsEmpty(value))
                {
                    return;
                }
                serverDateTime = CommonUtils.DateParse(value);
                serverTimeSetAt = Time.realtimeSinceStartup;
            }
        }
    }
}
