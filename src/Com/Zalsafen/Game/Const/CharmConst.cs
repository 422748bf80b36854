/*
 * Message name, command codes and field keys for the charm message. MSG_VAL is "charm", but the
 * data keys use the mlxc prefix, and the three commands are the strings "1" to "3".
 */
using Com.Zalsafen.Common.Const;

namespace Com.Zalsafen.Game.Const
{
    public class CharmConst : BaseConst
    {
        public const string MSG_VAL = "charm";

        /// <summary>
        /// RANK_IDX goes with command "3" and CLOTH_INFO with command "2", as their own notes say.
        /// </summary>
        public const string CMD_REFRESH = "1";
        public const string CMD_SEND_SCORE = "2";
        public const string CMD_GET_RANKINFO = "3";
        /// <summary>
        /// Several keys here share values with other classes. REQUEST_IDX and MLXC_MAX_ID equal
        /// BtyConst.REQUEST_IDX and BtyConst.MAX_ID, and CLOTH_INFO equals BtyConst.CLOTHES, so the
        /// same field name can carry data for either message.
        /// </summary>
        public const string DATA = "mlxc_data";
        public const string DATA_JSON = "mlxc_data_json";
        ///排行索引[3]需要
        public const string RANK_IDX = "rank_idx";
        ///当前排行索引 
        public const string CURR_RANK_IDX = "id";
        ///排名数据
        public const string RANK_INFO = "rank_info";
        ///用户历史最高魅力分
        public const string USER_SCORE = "max_score";
        ///用户历史最高魅力排名
        public const string USER_RANK = "user_rank";
        ///衣橱信息(配合[2]使用)
        public const string CLOTH_INFO = "clothes";
        #region 魅力秀相关接口
        /// <summary>
        /// 宠物数据-主题配置信息
        /// </summary>
        public const string USER_MLXC_DATA = "user_mlxc_data";
        /// <summary>
        /// 【1-army，3-car，4ftyg】其中在活动结束之前over_cnt会被置为0 
        /// </summary>
        public const string MLXC_MAX_ID = "max_id";
        /// <summary>
        /// 配置信息
        /// </summary>
        public const string CFG_DATA_JSON = "cfg_mlxc_data_json";
        #endregion
        /// <summary>
        /// 用户信息-具体活动进度之类
        /// </summary>
        public const string REQUEST_IDX = "request_id";
        /// <summary>
        /// 检查 强制展示指定主题
        /// </summary>
        public const string MAIN_THEME = "theme";
        /// <summary>
        /// 检查 强制展示指定季节
        /// </summary>
        public const string MAIN_SEASON = "season";
        /// <summary>
        /// 检查 强制展示指定风格
        /// </summary>
        public const string MAIN_STYLE = "style";
        /// <summary>
        /// 检查 强制展示指定主题宠物
        /// </summary>
        public const string MAIN_COLOR = "main_color";
    }
}
