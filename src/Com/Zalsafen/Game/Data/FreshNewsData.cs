/*
 * Turns a server record table into a news entry. Parse reads msg_id and the "param" value, which
 * is Base64-decoded and split into paramArr. It then enriches some messages: "10003" gets parsed
 * user data, and "10022" gets a rebuilt three-slot param array plus a main-thread pay callback.
 * GetContent builds the localized text from msgId and paramArr. ToLocalTable adds msg_id to the
 * base table.
 */
using System;
using System.Collections;
using Com.Zalsafen.Game.Manager;
using Com.Zalsafen.Common.Logic;
using Com.Zalsafen.Common.Tool;
using Com.Zalsafen.Common.Const;
using Com.Zalsafen.Common.Manager;
using Com.Zalsafen.Game.Tool;


namespace Com.Zalsafen.Game.Data {	
	/* 新鲜事 */
	public class FreshNewsData : AbstractRecordData {
		public string msgId;		

		public FreshNewsData () {
		
		}

		/// <summary>
		/// Returns without touching any field on a null table. base.Parse runs before the subclass
		/// keys are read.
		/// </summary>
		public override void Parse (Hashtable table) {
			if (table == null) {
				return;
			}
			base.Parse (table);
			
			msgId = CommonUtils.GetVal<string>(table, "msg_id");
			paramStr = CommonUtils.GetVal<string>(table, "param");
			DebugTool.Log("-------------------------------------------------FreshNewsData");
			DebugTool.Log("-------------------------------------------------paramStr:" + paramStr);
			// An empty param gives a zero-length array, not null, so the Length check in
			// GetContent stays valid.
			if (CommonUtils.IsEmpty (paramStr)) {
				paramArr = new String[0];
			} else {
				paramStr = CommonUtils.Base64Decode(paramStr);
				DebugTool.Log("-------------------------------------------------paramStrBase64Decode:" + paramStr);
				paramArr = paramStr.Split(Constants.SPLIT_CH);
			}

			if (msgId == "10003") {
				Hashtable userTable = CommonUtils.GetVal<Hashtable> (table, "user_data");
				if (userTable != null) {
					userData = UserMgr.i.ParseUserData(userTable, false);
				}	
			} else if (msgId == "10022") {
				/* 解析参数 */
				String[] paramTemp = new String[3];
				// The rebuilt array holds [0] unchanged, [1] an item name (type 1, looked up from
				// paramArr[2]) or raw text (type 2), and [2] the amount paramArr[4] formatted as
				// golds (1) or bones (2). For fields a, 1, X, 2, 30 the result is a, X's item
				// name, and the bones text for 30. Any other type leaves its slot null.
				paramTemp[0] = paramArr[0];
				int itemType = CommonUtils.ParseInt (paramArr[1]);
				switch (itemType) {
				case 1:
					String itemId = paramArr[2];
					paramTemp[1] = ItemMgr.i.GetItemDes (itemId).name;
					break;
				case 2:
					paramTemp[1] = paramArr[2];
					break;
				}

				int moneyType = CommonUtils.ParseInt (paramArr[3]);
				switch (moneyType) {
				case 1:
					paramTemp[2] = string.Format(LocalLang.MiniGames.SOME_GOLDS, paramArr[4]); 
					break;
				case 2:
					paramTemp[2] = string.Format(LocalLang.MiniGames.SOME_BONES, paramArr[4]);
					break;
				}
				paramArr = paramTemp;
				
				// PayOK is queued to the main thread with a null argument rather than called from
				// here.
				GameBridge.yxClient.DispatchToMainThread(new ParamDtoDelegate(GameBridge.logicMgr.GetLogic<PayLogic> ().PayOK), null);
			}
		}

		public override Hashtable ToLocalTable () {
			Hashtable table = base.ToLocalTable ();
			table ["msg_id"] = this.msgId;
			return table;
		}

		public override string GetContent () {		
			try {			
				if (msgId == "10010") {				
					// "10010" needs at least four params; with fewer it returns an empty string.
					// paramArr[3] picks the suffix: 4 gives THEIR_PRIORITY, 5 gives
					// OTHER_PRIORITY, and anything else appends nothing after the label.
					if (paramArr.Length < 4) {
						return string.Empty;						
					}
					string content = LangMgr.GetMsgContent(msgId, paramArr);
					content += LocalLang.SELECT_BIRTH_ALLOCATION + "：";
					int payOpt = CommonUtils.ParseInt (paramArr[3]);
					if (payOpt == 4) {
						content += LocalLang.THEIR_PRIORITY;
					} else if (payOpt == 5) {
						content += LocalLang.OTHER_PRIORITY;
					}
					return content;
				}
				return LangMgr.GetMsgContent(msgId, paramArr);
			} catch (Exception) {
				
			} 
			// Reached only when formatting throws; the message text is then built without
			// parameters.
			return LangMgr.GetMsgContent(msgId);
		}
	}
}
