/*
 * Message name, command codes, per-item field keys and default item ids for the bag message.
 * MSG_VAL matches ActTypeConst.ACTTYPE_BAG. Commands are the strings "1" to "11", BIND values are
 * ints, and the DFT_ ids are fixed item numbers kept as strings.
 */
using System;
using Com.Zalsafen.Common.Const;

namespace Com.Zalsafen.Game.Const
{
    public class BagConst : BaseConst
    {
        public const string MSG_VAL = "bag";

        /// <summary>
        /// Command codes are strings, so match them by equality. For example, "10" and "11" are
        /// distinct values from "1" even though they start with the same character.
        /// </summary>
        public const string CMD_GET = "1";
        public const string CMD_USE = "2";
        public const string CMD_DEL = "3";
        public const string CMD_CHANGE_CLOTH = "4";
        public const string CMD_USE_DISPOSABLE = "5";
        public const string CMD_PLACE_PAINT = "6";
        public const string CMD_REQUEST_FIND = "7";
        public const string CMD_HARVEST = "8";
        public const string CMD_REPAIRE = "9";
        public const string CMD_BUY_BAG_EXTEND_CARD = "10";
        /// <summary>
        /// 符文合成祝福
        /// </summary>
        public const string CMD_COMPOUND_BLESSING = "11";

        public const string DATA = "bag_data";
        public const string CELL_CNT = "cell_cnt";
        public const string DATA_JSON = "bag_data_json";
        #region 物品属性
        ///物品编号
        public const string IDX = "idx";
        //有效期	以小时为单位。n表示n小时，
        //0表示免费物品 
        //-1表示永久物品，不使用此项
        public const string EXPIRE = "expire";
        //数量
        public const string NUM = "num";
        //一个物品可以累积多少市场币	
        public const string TTL_MONEY = "ttl_money";
        /// <summary>
        /// 宠物放置系统坐标
        /// </summary>
        public const string POS = "pos";
        public const string ANGLE = "angle";
        /// <summary>
        /// 物品放置的位置,0代表背包,大街采用0,0;0,1的编码方式
        /// </summary>
        public const string LOCATION = "location";
        /// <summary>
        /// 物品是否绑定
        /// </summary>
        public const string BIND = "bind";
        /// <summary>
        /// Integer values for the BIND field.
        /// </summary>
        public const int BIND_NO = 0;
        public const int BIND_TRUE = 1;
        /// <summary>
        /// 穿戴的衣服信息
        /// </summary>
        public const string CLOTH_MSG = "cloth_msg";
        /// <summary>
        /// 已经修改的涂鸦信息
        /// </summary>
        public const string CHANGED_PAINTS = "changed_paints";
        /// <summary>
        /// 搜寻的阶段
        /// </summary>
        public const string FIND_LEVEL = "find_level";
        /// <summary>
        /// 放置于地图上的涂鸦board_key
        /// </summary>
        public const string PAINT_KEY = "paint_key";
        /// <summary>
        /// 搜寻记录id
        /// </summary>
        public const string FIND_ID = "find_id";
        /// <summary>
        /// 搜寻的结束时间
        /// </summary>
        public const string FIND_END_TIME = "find_end_time";
        /// <summary>
        /// 搜寻玩家的id
        /// </summary>
        public const string FIND_USER_ID = "find_user_id";
        /// <summary>
        /// 搜寻玩家的昵称
        /// </summary>
        public const string FIND_NICK_NAME = "find_nick_name";
        /// <summary>
        /// 相册图片存储路径
        /// </summary>
        public const string PHOTO_ALBUM_IMG_PATH = "album_img_path";
        /// <summary>
        /// 相册图片版本
        /// </summary>
        public const string PHOTO_ALBUM_IMG_VER = "album_img_ver";
        ///物品背包类型
        public const string BAG_TYPE = "bag_type";

        ///物品背包的附属类型
        public const string BAG_SUB = "bag_sub";
        #endregion
        #region 背包接口错误码
        /// <summary>
        /// This error code is the string "1", the same text as CMD_GET, so its meaning depends on
        /// reading it from the reply and not from a command field.
        /// </summary>
        public const String RET_TYPE_NO_ITEM = "1";
        #endregion
        public const String DFT_DOOR_ID = "";
        public const String DFT_WINDOWN_ID = "";
        /// <summary>
        /// These ids are eight-character strings. Some contain a letter, as DFT_PLATE_ID does, so
        /// they cannot be parsed as decimal integers.
        /// </summary>
        public const String DFT_HOUSE_ID = "41700101";
        public const String DFT_STREET_FENCE_ID = "41800101";
        public const String DFT_LAMP_ID = "41900101";
        public const String DFT_PLATE_ID = "41a00101";
        public const String DFT_STREET_PLANT_ID = "42500101";
        public const String DFT_STRRET_FLOOR_ID = "42600101";

        #region 默认物品信息
        /// <summary>
        /// 魅力门票id
        /// </summary>
        public const string BEAUTY_TICKET_ID = "";
        public const string INTER_LEVEL = "inter_level";
        /// <summary>
        /// Unlike the const fields, this is a mutable static array of five values. All code that
        /// reads it shares the same instance, so changing an element changes it everywhere.
        /// </summary>
        public static int[] EXTEND_MONEY = new int[] { 10, 15, 20, 25, 40 };
        #endregion
    }
}
