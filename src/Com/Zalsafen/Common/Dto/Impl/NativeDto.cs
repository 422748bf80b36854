/*
 * Gathers the parameters for a native call, named by realMethod, and turns them into one JSON
 * object for sending. GetSendJSONObject always writes the method name and the current user id
 * first. It then adds only the fields that the chosen method reads, and many methods add nothing
 * more. Callers must set realMethod and the matching fields before calling it. For pay and buy,
 * payType also picks the extra fields, and for some pay types the current platform object appends
 * its own parameters to the same object.
 */
using Com.Zalsafen.Common.Tool;
using Com.Zalsafen.Common.JSON;
using Com.Zalsafen.Common.Const;
using Com.Zalsafen.Common.Plat;
using Com.Zalsafen.Game.Manager;

namespace Com.Zalsafen.Common.Dto.Impl
{
	/// <summary>
	/// native的dto
	/// </summary>
	public class NativeDto : BaseDto
	{
		//method，如init，login
		public string realMethod;

		//全局
		public string globalGameObjectName;

		//全局回调
		public string globalNativeCallbackName;

		//等级
		public string level = "1";

		//调试
		public string debug;

		//性别
		public string gender;

		//支付服务器
		public string payServer;

		//http服务器
		public string httpServer;

		//日志文件
		public string logFile;

		//物品id
		public string itemId;

		//物品名称
		public string itemName;

		//物体描述
		public string itemDes;

		//价格
		public float price;

		//产品id
		public string productId;

		//支付类型
		public string payType;

		//请求数据
		public string data;

		//订单id
		public string orderId;

		//订单时间
		public string orderTime;

		//图片的路径
		public string filePath;

		//图片的尺寸
		public int width;
		public int height;

		//请求时间
		public string reqTime;

		//声音key
		public string soundKey;

		//保存地址
		public string savePath;

		//标题
		public string title;

		//内容
		public string content;

		//下选项1，2，3...
		public string optionText;

		//重设
		public string txtReset;

		//确认
		public string txtOK;

		//取消
		public string txtCancel;

		//是否恢复游戏声音
		public string flagRecoverMusic;

		//登陆
		public string loginType;

		//昵称
		public string nickName;

		//模块
		public int plate;

		public override JSONObject GetSendJSONObject()
		{
			JSONObject ret = new JSONObject();
			// The switch has no default, so an unrecognised realMethod still returns an object
			// holding just method and user_id.
			ret.Add("method", realMethod);		//直接当method用了
			ret.Add("user_id", UserMgr.i.MyUserId); 

			switch(realMethod)
			{
				//登出
				case "logout":
					break;

				//登陆
				case "login":
					// An empty loginType is replaced by NativeConst.LOGIN_TYPE_LOGIN, and the
					// field itself is overwritten, so later calls on this instance send that
					// default too.
					if (CommonUtils.IsEmpty(loginType))
					{
						loginType = NativeConst.LOGIN_TYPE_LOGIN;
					}
					ret.Add(NativeConst.LOGIN_TYPE, loginType);
					break;

				// 初始化
				case "init":
					// init adds the callback target names, level, debug, paths, servers and
					// product id with no empty checks, unlike getPhoto's size or OpenListener's
					// save path.
					ret.Add("Global", globalGameObjectName);
					ret.Add("NativeCallBack", globalNativeCallbackName);
					ret.Add("level", level);
					ret.Add("debug", debug);
					ret.Add("file_path", filePath);
					ret.Add("pay_server", payServer);
					ret.Add("http_server", httpServer);
					ret.Add("product_id", productId);
					break;

				//刷新页面
				case "freshPage":
					break;

				//获取token
				case "getToken":
					break;

				//获取miei
				case "getMiei":
					break;

				//获取sys ver
				case "getSysVer":
					break;

				//获取语言
				case "getSysLanguage":
					break;

				//获取照片
				case "getPhoto":
					ret.Add("file_path", filePath);
					// Width 0 means no resize was asked for, so neither size is sent, and height
					// is never checked on its own. With width 0 and height 480, neither key is
					// added.
					if (width != 0)	//需要压缩图片
					{
						ret.Add("width", width.ToString());
						ret.Add("height", height.ToString());
					}
					ret.Add("options", optionText);
					ret.Add("txt_ok", txtOK);
					ret.Add("txt_cancel", txtCancel);
					ret.Add("txt_reset", txtReset);
					break;

				//检查cookie
				case "checkCookie":
					break;

				//切换账户
				case "switchAccount":
					break;

				//退出平台
				case "platExit":
					break;

				//测试
				case "test":
					break;

				//是否有sd卡
				case "hasSDCard":
					break;

				//刷新金钱
				case "fresh_money":
					break;

				//打开监听
				case "OpenListener":
					ret.Add("req_time", reqTime);
					// req_time is always added for OpenListener, while save_path is left out when
					// empty.
					if (!CommonUtils.IsEmpty(savePath))
					{
						ret.Add("save_path", savePath);
					}
					break;

				case "userInfo":
					// This adds the inherited userId under the same "user_id" key already filled
					// from UserMgr.i.MyUserId above, so what gets sent depends on how
					// JSONObject.Add treats a repeated key.
					ret.Add("user_id", userId);
					ret.Add("level", level);
					ret.Add("gender", gender);
					break;

				case "pay":
					ret.Add("pay_type", payType);
					// "1" sends item details and price, "4" the launch data and order, "3" the
					// product id, and "9" nothing more. "8" and any unlisted type let the current
					// platform add its parameters.
					switch(payType)
					{
						//支付的参数
						case "1":
							ret.Add("item_id", itemId);
							ret.Add("item_name", itemName);
							ret.Add("item_des", itemDes);
							ret.Add("price", price);
							break;

						case "4":
							ret.Add("yl_lanch_data", data);
							ret.Add("yl_order_id", orderId);
							ret.Add("yl_order_time", orderTime);
							break;

						case "3":
							ret.Add("product_id", productId);
							break;

						case "8":
							PrisaLin.GetCurrentPlatform().AddPayParam(ret);
							break;

						case "9":
							break;

						default:
							PrisaLin.GetCurrentPlatform().AddPayParam(ret);
							break;
					}
					break;

				//充值
				case "buy":
					ret.Add("pay_type", payType);
					// Only payType "7" adds anything here, so any other type sends just method,
					// user_id and pay_type.
					switch(payType)
					{
						case "7":
							PrisaLin.GetCurrentPlatform().AddPayParam(ret);
							break;
					}
					break;

				//选择支付方式
				case "payChoose":
					ret.Add("item_id", itemId);
					break;

				//保存到相册
				case "saveToAblum":
					ret.Add("file_path", filePath);
					break;

				//邮件和短信
				case "mail_sms":
					ret.Add("title", title);
					ret.Add("options", optionText);
					ret.Add("content", content);
					ret.Add("txt_ok", txtOK);
					ret.Add("txt_cancel", txtCancel);
					break;

				//是否需要恢复背景音乐
				case "recoverMusic":
					ret.Add("recoverMusic", flagRecoverMusic);
					break;

				//提交用户信息
				case "submitInfo":
					// plate is added as an int, while level and nickName are strings.
					ret.Add("plate", plate);
					ret.Add("level", level);
					ret.Add("user_name", nickName);
					break;

				//自动登陆
				case "autoLogin":
					break;

				//退出
				case "exit":
					break;

				//token是否有效
				case "isTokenValid":
					break;

				case "setPaySaveFile":
					break;

				//语音合成
				case "SpeechSynthesizer":
					break;

				//显示语音合成
				case "showSpeechSynthesizer":
					ret.Add("sound_key", soundKey);
					break;

				//取消语音
				case "cancelSpeeck":
					break;

				//关闭语音
				case "closeSpeeck":
					break;

				//读语音
				case "readRecord":
					// file_path is sent only when set, so an empty filePath leaves just method and
					// user_id.
					if(!CommonUtils.IsEmpty(filePath))
					{
						ret.Add("file_path", filePath);
					}
					break;
			}
			return ret;
		}
	}
}
