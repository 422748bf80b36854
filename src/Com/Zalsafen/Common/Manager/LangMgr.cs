/*
 * Keeps a static table of message texts keyed by id. The table is filled by assigning an XML
 * string to xml and is read through GetMsgProp and GetMsgContent.
 */
using System.Collections.Generic;
using System.Xml;
using Com.Zalsafen.Common.Factory;
using Com.Zalsafen.Common.Tool;
namespace Com.Zalsafen.Common.Manager {
	public class LangMgr {
		private LangMgr () {}
		
		private static LangMgr _i;
		
		private static Dictionary<string,LangProp> msgPropDict = new Dictionary<string, LangProp>();
		
		public static LangMgr i {
			get {
				if(_i == null){
					_i = new LangMgr();
				}
				return _i;
			}
		}

		/// <summary>
		/// Each child node of the root adds one entry from its id and content attributes, and
		/// literal \n sequences become line breaks. Entries are only added, and a repeated id
		/// replaces the earlier entry.
		/// </summary>
		public static string xml {
			set {
				if(CommonUtils.IsEmpty(value)){
					return;
				}
				XmlNode root = XMLFactory.ParseXML(value);
				foreach (XmlNode node in root.ChildNodes) {
					LangProp lp = new LangProp();
					foreach(XmlAttribute attr in node.Attributes){
						switch (attr.Name) {
						case "id":
							lp.m_strMsgID = attr.Value;
							break;
						case "content":
							lp.m_strMsgContent = attr.Value.Replace("\\n","\n");
							break;
						}
					}
					msgPropDict[lp.m_strMsgID] = lp;
				}
			}
		}

		public static LangProp GetMsgProp (string id) {
			if (!CommonUtils.IsEmpty(id) && msgPropDict.ContainsKey(id)) {
				return msgPropDict[id];
			}
			
			DebugTool.LogWarning(id,"没有找到对应的内容GetMsgProp");
			return null;
		}
		
		public static string GetMsgContent (string id) {
			if (!CommonUtils.IsEmpty(id) && msgPropDict.ContainsKey(id)) {
				return msgPropDict[id].m_strMsgContent;
			}
			
			DebugTool.LogWarning(id,"没有找到对应内容GetMsgContent");
			return string.Empty;
		}
		
		/// <summary>
		/// For a missing id the empty string is formatted, giving "". With content "Level {0}" and
		/// param 5, the result is "Level 5".
		/// </summary>
		public static string GetMsgContent (string id, params object[] param) {
			string msg = GetMsgContent(id);
			return string.Format(msg, param);
		}
	}

	public class LangProp {
		public string m_strMsgID;
		public string m_strMsgContent;
	}
}
