/*
 * Builds the JSON body for payment requests. GetSendJSONObject starts from
 * CommonTool.GenJSONObject("pay", cmd), adds a try_total_cnt of 10, and then adds the fields
 * chosen by cmd. Each listed cmd adds the payServer URL from YxCfgMgr, while an unlisted cmd gets
 * only the starting entries.
 */
using Com.Zalsafen.Common.Tool;
using Com.Zalsafen.Game.Manager;
using Com.Zalsafen.Common.Manager;
using Com.Zalsafen.Common.JSON;
using Com.Zalsafen.Common.Plat;

namespace Com.Zalsafen.Common.Dto.Impl
{
	/// <summary>
	/// 支付dto
	/// </summary>
	public class PayDto : BaseDto
	{
		//订单id
		public string orderId;

		//请求类型
		public string reqType;

		//内容
		public string content;

		//物品id
		public string itemId;

		//签名
		public string signature;

		//签名数据
		public string signedData;

		//openid加密串
		public string signed_request;

		//访问token
		public string accessToken;

        public override JSONObject GetSendJSONObject()
		{
			JSONObject ret = CommonTool.GenJSONObject(
				"pay", cmd
			);

			//写多几次
			ret.JustAdd("try_total_cnt", 10);

			switch(cmd)
			{
				//K币
				case "2":	
					// content is Base64-encoded here and for cmd "6", but sent raw as
					// yl_lanch_data for cmd "5".
					ret.Add("content", CommonUtils.Base64Encode(content));
					ret.Add("url", (YxCfgMgr.i.yxCfgData.payServer));
					break;

				// sony 确认消费完成
				case "7":	
					ret.Add("req_type", reqType);
					ret.Add("order_id", orderId);
					ret.Add("url", YxCfgMgr.i.yxCfgData.payServer);
					break;

				//威锋
				case "4":	
					ret.Add("signature", signature);
					ret.Add("signed_data", signedData);
					ret.Add("url", YxCfgMgr.i.yxCfgData.payServer);
					break;

				//优乐
				case "5":	
					ret.Add("req_type", reqType);
					// For cmd "5", order_id, item_id and the launch data are each skipped when
					// empty, so only req_type and url are certain.
					if (!CommonUtils.IsEmpty(orderId))
					{
						ret.Add("order_id", orderId);
					}
					if (!CommonUtils.IsEmpty(itemId))
					{
						ret.Add("item_id", itemId);
					}
					if (!CommonUtils.IsEmpty(content))
					{
						ret.Add("yl_lanch_data", content);
					}
					ret.Add("url", YxCfgMgr.i.yxCfgData.payServer);
					break;

				// android平台
				case "8":
					// reqType "5" lets the current platform add its server pay parameters, "6"
					// adds item_id, and any other reqType sends only req_type and url.
					ret.Add("req_type", reqType);
					ret.Add("url", YxCfgMgr.i.yxCfgData.payServer);

					//内购
					if(reqType == "5")
					{
						//平台参数
						PrisaLin.GetCurrentPlatform().AddServerPayParam(ret);
					}
					//彩钻
					else if(reqType == "6")
					{
						ret.Add("item_id", itemId);
					}
					break;

				//facebook
				case "6":
					ret.Add("url", YxCfgMgr.i.yxCfgData.payServer); 
					if (!CommonUtils.IsEmpty(signed_request))
					{
						ret.Add("signed_request", this.signed_request);
					}
					ret.Add("content", (CommonUtils.Base64Encode(this.content)));
					// itemId is checked only for null, so an empty string is still sent, unlike
					// the empty check in cmd "5".
					if (this.itemId != null)
					{
						ret.Add("item_id", itemId);
					}
					ret.Add("plat", PrisaLin.GetPlat());
					ret.Add("user_id", UserMgr.i.MyUserId); 
					break;
			}
			return ret;
		}
	}
}
