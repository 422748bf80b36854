/*
 * Holds the chat module's compile-time constants: the message value "chat", three command codes
 * written as numeric strings, and the string keys for text, face and recorded-voice payloads. C#
 * copies const values into each caller when it compiles, so changing a value here means rebuilding
 * everything that uses it.
 */
using Com.Zalsafen.Common.Const;
namespace Com.Zalsafen.Game.Const {
	public class ChatConst : BaseConst{
		/// <summary>
		/// This is the only integer in the class; every other member is a string.
		/// </summary>
		public const int EACH_CLIP_LEN = 44410;
		
		/// <summary>
		/// 消息值
		/// </summary>
		public const string MSG_VAL = "chat";
	
		/// <summary>
		/// 命令集
		/// </summary>
		public const string CMD_MSG_TALK = "1";	
		public const string CMD_MSG_FACE = "2";
		public const string CMD_MSG_RECORD = "3";
	
		/// <summary>
		/// KEY
		/// </summary>
		public const string DATA = "chat_data";
		public const string DATA_JSON = "chat_data_json";
		public const string FACE_ID = "face_id";
		public const string CHAT_CONTENT="chat_content";
		
		/// <summary>
		/// These are the keys for recorded clips. The string, not the constant's name, is the key,
		/// so renaming a constant leaves the key unchanged.
		/// </summary>
		public const string RECORD_DATA_TOTAL_LEN="record_data_len";
		public const string RECORD_CLIP_DURATION = "record_clip_duration";
		public const string RECORD_SEND_COUNT = "record_send_count";
		public const string RECORD_DATA = "record_data";
		public const string RECORD_DATA_IDX = "record_data_idx";	
		public const string RECORD_DATA_LENGTH = "record_data_length";
		public const string RECORD_CNT = "record_cnt";
		public const string RECORD_ID = "record_id";
		public const string RECORD_FILE = "record_file";
	}
}	
