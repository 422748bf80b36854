/*
 * Payment message names: command codes per payment channel, request types, the returned order
 * state and failure type, and keys for order, signature and token data. MSG_VAL hides the
 * inherited value with "pay". Every code here is a string.
 */
namespace Com.Zalsafen.Common.Const
{
    public class PayConst : BaseConst
    {
        public new const string MSG_VAL = "pay";

        //cmd
        public const string CMD_OK = "1";//全可
        /// <summary>
        /// CMD_ codes are a different scale from NativeConst.PAY_TYPE: CMD_ALI is "3" here, while
        /// NativeConst.PAY_TYPE_ALI is "1".
        /// </summary>
        public const string CMD_IPHONE = "2";//正版ios
        public const string CMD_ALI = "3";//支付宝
        public const string CMD_GG = "4";//google plat
        public const string CMD_YL = "5";//银联
        public const string CMD_FACEBOOK = "6";//facebook
        public const string CMD_PINGAN = "7";//平安付 android
        public const string CMD_QQ = "8";//QQ

        /// <summary>
        /// Request types run from "1" to "7" under the "req_type" key.
        /// </summary>
        public const string REQ_TYPE = "req_type";
        //req type 格式
        public const string REQ_TYPE_GEN_ORDER = "1";//应用向服务器请求产生订单
        public const string REQ_TYPE_PAY_OK = "2";//应用向服务器请求设置订单已经支付完毕
        public const string REQ_TYPE_GEN_ORDER_AND_PAY = "3";//应用向服务器请求产生订单,并且请求设置订单已经支付完毕,web支付专用
        public const string REQ_TYPE_CHECK_ORDER = "4";//应用向服务器请求检查订单是否完成支付,web支付专用
        public const string REQ_TYPE_GET_TOKEN = "5";//应用向服务器请求是获取token,web支付专用
        public const string REQ_TYPE_WEB_QQ_OK = "6";//应用向服务器请求是设置完成某个订单的支付
        public const string REQ_TYPE_SHOP_BUY_GOODS = "7";//现金购买商城物品

        public const string DATA = "pay_data";

        public const string STATE = "state";//当前状态
        public const string ORDER_ID = "order_id";//当前订单ID
        public const string CONTENT = "content";
        public const string PRICE = "price";

        public const string ERR_NO = "err_no";
        public const string ERR_MSG = "err_msg";

        public const string DES = "des";

        public const string PAY_SIGNATURE = "signature";
        public const string PAY_SIGNED_DATA = "signed_data";

        public const string ACCESS_TOKEN = "access_token";

        //facebook
        public const string STATUS_FB = "status";
        public const string STATUS_COMPLETED = "completed";
        public const string SIGNED_REQUEST = "signed_request";

        //返回状态
        public const string RET_STATE = "ret_state";
        /// <summary>
        /// RET_STATE and RET_TYPE both number from "1" with unrelated meanings. A code is
        /// meaningful only with the key it came from: "1" is a created order under ret_state but an
        /// already successful charge as a RET_TYPE.
        /// </summary>
        public const string RET_STATE_GEN_ORDER = "1";//生成订单成功，如果此process由客户触发，可以继续走充值逻辑，直接充钱，tp会在30秒之后自动发点
        public const string RET_STATE_PAY_CALLED_NOT_ADD_MONEY = "2";//充值被调用且在服务端验证成功，但是发点失败 (tp不发点，只有充值处理成功，并且状态实际从100-200-101的过程才发点)
        public const string RET_STATE_PAY_OK = "3";//充值成功，数据与服务端同步完毕，点已经发

        public const string FACEBOOK_PAYMENT_ID = "payment_id";
        public const string FACEBOOK_ACTIONS = "actions";
        /// <summary>
        /// Equal to STATUS_FB and STATUS_COMPLETED above, so either pair matches the same strings.
        /// </summary>
        public const string FACEBOOK_ACTIONS_STATUS = "status";
        public const string FACEBOOK_ACTIONS_STATUS_COMPLETED = "completed";
        public const string FACEBOOK_ITEMS = "items";
        public const string FACEBOOK_ITEMS_PRODUCT = "product";

        //yl
        public const string YL_LANCH_PAY_REQ_DATA = "yl_lanch_data";
        /// <summary>
        /// Same key strings as NativeConst's YL_ constants.
        /// </summary>
        public const string YL_MERCHANT_ORDER_ID = "yl_order_id";
        public const string YL_MERCHANT_ORDER_TIME = "yl_order_time";

        //返回类型
        public const string RET_TYPE_ALREADY_SUCC = "1";//冲值已经成功
        public const string RET_TYPE_HTTP_CHK_ERR = "2";//HTTP检查出错
        public const string RET_TYPE_VERIFY_FAIL = "3";//冲值失败，这个用于返回的原因可能很多，包括签名检查相关的，包括HTTP等
        public const string RET_TYPE_NO_PRODUCT = "4";//当前选择的产品不存在
        public const string RET_TYPE_GEN_ORDER_ERR = "5";//冲值失败，如果是app向服务器获取订单时，产生错误
        public const string RET_TYPE_NO_ORDER = "6";//返回订单不存在
    }
}
