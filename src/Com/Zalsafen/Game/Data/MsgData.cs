/*
 * A plain message record whose content is looked up on each read from msgId, with param as the
 * format arguments.
 */
using System;
using Com.Zalsafen.Common.Data;
using Com.Zalsafen.Common.Manager;

namespace Com.Zalsafen.Game.Data {
	/// <summary>
	/// 消息数据
	/// </summary>
	public class MsgData : BaseData {
		public int id;
		public int tUserId;
		public String msgId;
		public int type;
		public object[] param;
		public Object data;

		public String content {
			get {
				return LangMgr.GetMsgContent(msgId, param);
			}
		}
	}
}
