/*
 * One message board entry. Parse reads the id, create time, Base64 text and the poster's user
 * fields from a single table. ToLocalTable writes them back under the same keys and encodings.
 * DisplayPublishTime shortens today's times to clock-only, and Content prefixes the text with the
 * bracketed nickname.
 */
using System;
using Com.Zalsafen.Common.Tool;
using Com.Zalsafen.Common.UI;
using Com.Zalsafen.Game.Manager;
using Com.Zalsafen.Game.Tool;

namespace Com.Zalsafen.Game.Data {

	/// <summary>
	/// 留言板数据
	/// </summary>
	public class MsgBoradData : YxWrapItemData {
		public int id;
		public int realIndex;
		public UserData userData;
		private String publishTime;
		public String word;

		/// <summary>
		/// A null or empty time is returned as is. A post from the local current day shows
		/// "HH:mm:ss"; any other day shows "yy/MM/dd HH:mm:ss".
		/// </summary>
		public String DisplayPublishTime {
			get {
				if (CommonUtils.IsEmpty (publishTime)) {
					return publishTime;
				}
				DateTime pubDateTime = CommonUtils.DateParse (publishTime);
				if (CommonUtils.IsSameDay (DateTime.Now, pubDateTime)) {
					return CommonUtils.GetFormatDate (pubDateTime, "HH:mm:ss");
				} else {
					return CommonUtils.GetFormatDate (pubDateTime, "yy/MM/dd HH:mm:ss");
				}
			}
		}

		public string Content {
			get {
				// Needs userData, which only a Parse call with a non-null table sets.
				return "【" + userData.m_NickName + "】" + word;
			}
		}

		public void Parse (System.Collections.Hashtable table) {
			if (table == null) {
				return;
			}
			id = CommonUtils.GetVal<int>(table, "id");
			publishTime = CommonUtils.GetVal<string>(table, "gmt_create");
			word = CommonUtils.GetVal<string>(table, "content");
			if (!GameTool.isEmpty (word)) {
				word = CommonUtils.Base64Decode(word);
			}
			// UserMgr parses the same row. Head image, version and gender are then overwritten
			// from the row's own keys.
			userData = UserMgr.i.ParseUserData (table, false);
			userData.m_strHeadImg = CommonUtils.GetVal<string> (table, "head_img");
			userData.m_strHeadImg = CommonUtils.URLDecode (userData.m_strHeadImg);
			userData.m_nHeadImgVer = CommonUtils.GetVal<int> (table, "head_img_ver");
			userData.m_nGender = CommonUtils.GetVal<int> (table, "user_gender");
		}
		
		public System.Collections.Hashtable ToLocalTable() {
			System.Collections.Hashtable table = new System.Collections.Hashtable();
			table ["id"] = this.id;
			table ["gmt_create"] = this.publishTime;
			// The encodings mirror Parse (Base64 text and nickname, URL-encoded head image), so
			// the table can be parsed again.
			table ["content"] = CommonUtils.Base64Encode(this.word);
			table ["user_id"] = userData.userId;
			table ["user_level"] = userData.m_nLv;
			table ["nick_name"] = CommonUtils.Base64Encode(userData.m_NickName);
			table ["head_img"] = CommonUtils.URLEncode(userData.m_strHeadImg);
			table ["head_img_ver"] = userData.m_nHeadImgVer;
			table ["user_gender"] = userData.m_nGender;
			return table;
		}
	}
}
