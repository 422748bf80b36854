/*
 * Base for one record item in a wrapped list. Parse fills the id, type, publish time and poster
 * from a table, and ToLocalTable writes them back under the same keys. Poster data comes from
 * UserMgr.ParseUserData, after which Parse overwrites the head image, version and gender itself.
 * ToLocalTable Base64-encodes the param and nickname and URL-encodes the head image, which
 * reverses the URLDecode done in Parse. Subclasses supply the display text through GetContent.
 */
using UnityEngine;
using System.Collections;
using Com.Zalsafen.Common.Tool;
using Com.Zalsafen.Common.UI;

namespace Com.Zalsafen.Game.Data
{
    /// <summary>
    /// 豆腐记录抽象对象
    /// </summary>
    public abstract class AbstractRecordData : YxWrapItemData
    {
        public int id;
        /// <summary>
        /// Keeps the raw "gmt_create" string. It is only exposed in formatted form through
        /// DisplayPublishTime, and ToLocalTable writes it back unchanged.
        /// </summary>
        private string publishTime;
        public int type;
        public string[] paramArr;
        public string paramStr;
        public UserData userData;

        protected AbstractRecordData()
        {
        }

        public string DisplayPublishTime
        {
            get
            {
                return CommonUtils.GetDisplayTime(this.publishTime);
            }
        }

        public virtual void Parse(Hashtable table)
        {
            if (table == null)
            {
                return;
            }
            id = CommonUtils.GetVal<int>(table, "id");
            type = CommonUtils.GetVal<int>(table, "type");
            publishTime = CommonUtils.GetVal<string>(table, "gmt_create");

            // Needs UserMgr.i to exist. The head image is then read again and URL-decoded, so
            // userData keeps the decoded form and ToLocalTable has to encode it again.
            userData = Manager.UserMgr.i.ParseUserData(table, false);
            userData.m_strHeadImg = CommonUtils.GetVal<string>(table, "head_img");
            userData.m_strHeadImg = CommonUtils.URLDecode(userData.m_strHeadImg);
            userData.m_nHeadImgVer = CommonUtils.GetVal<int>(table, "head_img_ver");
            userData.m_nGender = CommonUtils.GetVal<int>(table, "user_gender");
        }

        public abstract string GetContent();

        public virtual Hashtable ToLocalTable()
        {
            Hashtable table = new Hashtable();
            table["id"] = id;
            table["type"] = type;
            table["gmt_create"] = publishTime;
            // The base Parse never sets paramStr, so it holds whatever a subclass assigned.
            // userData must be non-null, which means Parse has to have run on a non-null table
            // before this call.
            table["param"] = CommonUtils.Base64Encode(paramStr);
            table["user_id"] = userData.userId;
            table["nick_name"] = CommonUtils.Base64Encode(userData.m_NickName);
            table["head_img"] = CommonUtils.URLEncode(userData.m_strHeadImg);
            table["head_img_ver"] = userData.m_nHeadImgVer;
            table["user_gender"] = userData.m_nGender;
            return table;
        }
    }
}
