using UnityEngine;

namespace Com.Zalsafen.Common.Const
{
    /// <summary>
    /// Values shared by the whole client: the screen size and its scale against the 1024x768
    /// interface, text limits, separators, and the experience needed for each user and travel level.
    /// </summary>
    public class Constants
    {
        /// <summary>
        /// The interface is laid out for 1024x768; hPer and vPer are screen pixels per interface unit.
        /// </summary>
        public const float UI_WIDTH = 1024f;
        public const float UI_HEIGHT = 768f;

        public static int screenWidth
        {
            get { return Screen.width; }
        }

        public static int screenHeight
        {
            get { return Screen.height; }
        }

        public static float hPer
        {
            get { return screenWidth / UI_WIDTH; }
        }

        public static float vPer
        {
            get { return screenHeight / UI_HEIGHT; }
        }

        /// <summary>
        /// Length limits of a password and an account name.
        /// </summary>
        public const int LIMIT_PSW_NUM = 6;
        public const int LIMIT_PSW_MAX = 16;
        public const int LIMIT_ACCOUNT_MIN = 4;
        public const int LIMIT_ACCOUNT_MAX = 16;

        public const string COMMA = ",";

        /// <summary>
        /// Separates the fields of a gift's or a news item's param string.
        /// </summary>
        public const char SPLIT_CH = '|';

        public const int MAX_LVL = 100;
        public const int MAX_TRAVEL_LVL = 50;

        /// <summary>
        /// LVL_EXP_ARR[n - 1] is the total experience at which level n starts (level 1 at 0); level n
        /// takes 100 * n experience.
        /// </summary>
        public static readonly int[] LVL_EXP_ARR = BuildExpArr(MAX_LVL, 100);

        /// <summary>
        /// LVL_TRAVEL_EXP_ARR[n - 1] is the total travel experience at which travel level n starts;
        /// travel level n takes 50 * n experience.
        /// </summary>
        public static readonly int[] LVL_TRAVEL_EXP_ARR = BuildExpArr(MAX_TRAVEL_LVL, 50);

        static int[] BuildExpArr(int maxLvl, int step)
        {
            int[] arr = new int[maxLvl];
            arr[0] = 0;
            for (int i = 1; i < maxLvl; i++)
            {
                arr[i] = arr[i - 1] + step * i;
            }
            return arr;
        }

        /// <summary>
        /// The experience that level lvl takes from its start to the next level; the top level keeps
        /// the span of the one before it.
        /// </summary>
        public static int GetLvlExp(int lvl)
        {
            int count = LVL_EXP_ARR.Length;
            if (lvl < 1)
            {
                lvl = 1;
            }
            if (lvl >= count)
            {
                return LVL_EXP_ARR[count - 1] - LVL_EXP_ARR[count - 2];
            }
            return LVL_EXP_ARR[lvl] - LVL_EXP_ARR[lvl - 1];
        }

        /// <summary>
        /// The travel level that an amount of travel experience gives, from 1 up to the top level.
        /// </summary>
        public static int GetTravelLv(int travelExp)
        {
            int lv = 1;
            for (int i = 1; i < LVL_TRAVEL_EXP_ARR.Length; i++)
            {
                if (travelExp < LVL_TRAVEL_EXP_ARR[i])
                {
                    break;
                }
                lv = i + 1;
            }
            return lv;
        }
    }
}
