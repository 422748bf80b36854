/*
 * Client-side pay adapter. DoPay stores the pay parameters in mPayParam and sends a native "pay"
 * request with payType "8". AddPayParam later copies those parameters, via GetPayParams, into a
 * caller's JSON, so DoPay must run first.
 */
using Com.Zalsafen.Common.Platform;
using Com.Zalsafen.Common.Plat;
using Com.Zalsafen.Common.Tool;
using Com.Zalsafen.Common.Dto.Impl;
using Com.Zalsafen.Common.JSON;

namespace Com.Zalsafen.Common.Platform.Impl
{
	public abstract class AbsClientPlatform : AbstractPlatform
	{
		protected NativePayParam mPayParam;
        protected AbsClientPlatform()
        {
        }

		public override bool PlatLogin()
		{
			return false;
		}

		/// <summary>
		/// Maps NativePayParam fields to snake_case JSON keys such as item_id, price and
		/// plat_token.
		/// </summary>
		public virtual JSONObject GetPayParams(NativePayParam param)
		{
			JSONObject info = new JSONObject ();
			info.Add ("item_id", param.itemId);
			info.Add ("item_des", param.itemDesc);
			info.Add ("item_name", param.itemName);
			info.Add ("price", param.itemPrice);
			info.Add ("product_id", param.productId);
			info.Add ("user_id", param.userid);
			info.Add ("user_name", param.userName);
			info.Add ("plat_id", param.platId);
			info.Add ("plat_token", param.platToken);
			return info;
		}

		public override void DoPay(NativePayParam param)
		{
			// Kept for AddPayParam; a later DoPay overwrites it.
			mPayParam = param;
			NativeDto dto = PrisaLin.yxClient.dtoMgr.GetDto<NativeDto>();
			dto.payType = "8";
			PrisaLin.CallNativeJSON("pay", dto);
		}

		public override void AddPayParam(JSONObject json)
		{
			if (json == null) {
				return;
			}
			// Before any DoPay, mPayParam is null and GetPayParams throws NullReferenceException.
			JSONObject payParam = GetPayParams (mPayParam);
			if (payParam == null) {
				return;
			}
			foreach(object key in payParam.SendData.Keys)
			{
				json.Add(key, payParam.SendData[key]);
			}
		}

	}
}
