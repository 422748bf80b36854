/*
 * A received gift record on the shared record base. Parse reads state, item id, a Base64 message
 * and a param list, and ToLocalTable writes them back. GetContent picks a localized template by
 * state group (101–103, 110–112, 5–6, or the rest) and fills it with the record user's nickname,
 * the item name and the message. The first two groups also use paramArr[2] and [3].
 */
using System;
using System.Collections;
using Com.Zalsafen.Common.Tool;
using Com.Zalsafen.Common.JSON;
using Com.Zalsafen.Common.Const;
using Com.Zalsafen.Game.Manager;

public class GiftData : Com.Zalsafen.Game.Data.AbstractRecordData {
	public int state;
	public String itemId;
	public String sendWord;
	
	public GiftData () {
		
	}
	
	public override void Parse (System.Collections.Hashtable table) {
		if (table == null) {
			return;
		}
		base.Parse (table);
		
		state = CommonUtils.GetVal<int>(table, "state");
		itemId = CommonUtils.GetVal<string>(table, "item_id");
		sendWord = CommonUtils.GetVal<string>(table, "content");
		if (!CommonUtils.IsEmpty (sendWord)) {
			UnityEngine.Debug.Log(sendWord);
			sendWord = CommonUtils.Base64Decode(sendWord);
		}
		// Unlike the message itself, param is not decoded as a whole. Only when it splits into
		// exactly four fields are the last two Base64-decoded. An empty param leaves paramArr as
		// it was.
		paramStr = CommonUtils.GetVal<string>(table, "param");
		DebugTool.Log("-------------------------------------------------GiftData");
		DebugTool.Log("-------------------------------------------------paramStr:" + paramStr);
		if (!CommonUtils.IsEmpty (paramStr)) {
			paramArr = paramStr.Split(Constants.SPLIT_CH);
			if (paramArr.Length == 4) {
				/* 倒数第二和第一个是昵称和头像进行了base64编码 */
				paramArr[2] = CommonUtils.Base64Decode(paramArr[2]);
				paramArr[3] = CommonUtils.Base64Decode(paramArr[3]);
			}
		} 
	}

	public override Hashtable ToLocalTable () {
		Hashtable table = base.ToLocalTable ();
		table ["state"] = this.state;
		table ["item_id"] = this.itemId;
		table ["content"] = CommonUtils.Base64Encode(this.sendWord);
		// Stores the raw param string, so a later Parse decodes fields 2 and 3 only once.
		table ["param"] = paramStr;
		return table;
	}
	
	public override string GetContent () {
		// If any Format call throws (for example a null stdItem, or paramArr shorter than four),
		// this unformatted template is returned.
		string content = LocalLang.SHOW_RECEIVE_GIFT_DESC_DEF;
		StdItem stdItem = ItemMgr.i.GetStdItem (itemId);
		switch (state) {
		case 101:
		case 102:
		case 103:
			try {
				content = string.Format(LocalLang.SHOW_RECEIVE_GIFT_DESC_LOVE,                                        
				                        userData.m_NickName, paramArr[2], paramArr[3], stdItem.name, sendWord);
			} catch (Exception) {
				
			}
			break;
		case 110:
		case 111:
		case 112:
			try {
				content = string.Format(LocalLang.SHOW_RECEIVE_GIFT_DESC_MARRY,                                        
				                        userData.m_NickName, paramArr[2], paramArr[3], stdItem.name, sendWord);
			} catch (Exception) {
				
			}
			break;
		case 5:
		case 6:
			try {
				content = string.Format(LocalLang.THKS_BACKED_HINT,       
				                        userData.m_NickName, stdItem.name, sendWord);
			} catch (Exception) {
				
			}
			break;
		default:
			try {
				content = string.Format(LocalLang.SHOW_RECEIVE_GIFT_DESC_DEF,
				                        userData.m_NickName, stdItem.name, sendWord);
			} catch (Exception) {
				
			}
			break;
		}
		return content;
	}
	
	public override string ToString () {
		return "id:" + id + ", itemId:" + itemId + ", sendWord:" + sendWord;
	}
}
