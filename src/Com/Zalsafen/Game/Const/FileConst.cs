/*
 * Defines the file module's constants: a block of KEY_ strings plus PAY_DATA, the message value
 * "file", four command codes written as numeric strings, and the keys for a file's key, path and
 * name.
 */
using Com.Zalsafen.Common.Const;
namespace Com.Zalsafen.Game.Const {
	public class FileConst : BaseConst{
		public const string KEY_ACCOUNT = "account";
		public const string KEY_PAY_IOS = "pay_ios";
		public const string KEY_LOGIN = "login";
		public const string KEY_USER= "user";
		public const string KEY_STREET= "street";
		public const string KEY_FRD="frd";
		public const string KEY_PUBLIC_NOTICE="public_notice";
		/// <summary>
		/// The key is spelled "msg_borad". Matching uses this exact string, so correcting the
		/// spelling would produce a different key.
		/// </summary>
		public const string KEY_MSG_BORAD="msg_borad";
		public const string KEY_FRESH_NEWS="fresh_news";
		public const string KEY_FRESH_NEWS_GIFT="fresh_news_gift";
		public const string KEY_BEAUTY="beauty";
		public const string KEY_INTER="inter";
		public const string KEY_ACHIEVEMENT="achievement";
		public const string KEY_BAG_IDX="bag_idx";		
		public const string KEY_PHB="phb";	
		/// <summary>
		/// Unlike its neighbours it has no KEY_ prefix, but its value is an ordinary string key.
		/// </summary>
		public const string PAY_DATA="pay_data";
			
		/// <summary>
		/// 消息值
		/// </summary>
		public const string MSG_VAL = "file";
	
		/// <summary>
		/// 命令集
		/// </summary>
		public const string CMD_UPLOAD = "1";	
		public const string CMD_HEAD = "2";
		public const string CMD_ALBUM = "3";	
		public const string CMD_FAMILY_HEAD = "4";
	
		/// <summary>
		/// KEY
		/// </summary>
		public const string FILE_KEY = "file_key";
		public const string FILE_PATH = "file_path";
		public const string FILE_NAME = "file_name";
			
	}
}		
