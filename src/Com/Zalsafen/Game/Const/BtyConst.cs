/*
 * Message name, command codes and field keys for the bty message, with query paging values and
 * thresholds for signing up and voting. Commands are the strings "1" to "5"; the FINISHED values
 * and the thresholds are ints.
 */
using Com.Zalsafen.Common.Const;

namespace Com.Zalsafen.Game.Const
{
    public class BtyConst : BaseConst
    {
        public const string MSG_VAL = "bty";

        /// <summary>
        /// Five commands as digit strings, "1" to "5".
        /// </summary>
        public const string CMD_GET = "1";
        public const string CMD_SIGN_UP = "2";
        public const string CMD_VOTE = "3";
        public const string CMD_GET_RANK = "4";
        public const string CMD_GET_VOTE_RECORD = "5";
        public const string DATA = "bty_data";
        public const string ID = "id";
        public const string TICKETS = "tickets";
        public const string MAX_ID = "max_id";
        public const string DATA_JSON = "bty_data_json";
        public const string PETS_DATA = "pets_data";
        ///报名号
        public const string SIGN_UP_NUMBER = "sign_id";
        public const string CLOTHES = "clothes";
        /// <summary>
        /// Static but not const, so it is read at run time and can be reassigned. Every other value
        /// in this class is a compile-time constant.
        /// </summary>
        public static int UPDATE_INTERVAL_HOUR = 1;

        ///请求索引号
        public const string REQUEST_IDX = "request_id";
        public const string FINISHED = "finished";

        /// <summary>
        /// The FINISHED field uses 1 and 2, not 0 and 1.
        /// </summary>
        public const int FINISHED_NO = 1;
        public const int FINISHED_YES = 2;
        public const string VOTE_DATA_JSON = "bty_vote_data_json";
        /// <summary>
        /// 被投票的记录
        /// </summary>
        public const string BE_VOTED_DATA = "be_voted_data";




        #region 美丽秀接口参数
        public const string VOTE_DATA = "vote_data"; //选美投票记录 
        public const string LAST_UPDATE_TIME = "last_update_time"; //上次登陆时间 
        public const string STORAGE_IDX = "storage_idx";
        /// <summary>
        /// Paging pair: each query returns 20 records, starting from position 1 counted from the
        /// newest record.
        /// </summary>
        public const int RECORD_CNT = 20;//一次查询的条数 
        public const int RECORD_START = 1; //查询记录起始位置 ，相对最新的记录 
        #endregion
        #region 开始报名条件
        /// <summary>
        /// Signing up needs level 20 and score 20. Voting, below, needs only level 15 and score 2.
        /// </summary>
        public const int BEAUTY_REQUIR_LEVEL = 20;//开始报名条件之一：宠物等级
        public const int BEAUTY_REQUIR_BONE = 20;//开始报名条件之一：宠物人物评分
        #endregion
        #region 参加投票条件
        public const int BEAUTY_VOTE_REQUIR_LEVEL = 15;//参加投票条件之一：宠物等级
        public const int BEAUTY_VOTE_REQUIR_BONE = 2;//参加投票条件之一：宠物人物评分
        #endregion

    }
}
