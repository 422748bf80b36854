/*
 * Holds one public notice parsed from a Hashtable and can write it back to a Hashtable with the
 * same keys. Parse fills the id, time, Base64-decoded text, type, lantern flag and a UserData
 * built by UserMgr from the same table. The display properties then read those fields, and
 * ToLocalTable re-encodes them so its output can be fed to Parse again.
 */
using System;
using System.Collections;
using UnityEngine;
using Com.Zalsafen.Common.Tool;
using Com.Zalsafen.Game.Manager;
using Com.Zalsafen.Game.Tool;
using Com.Zalsafen.Common.UI;
namespace Com.Zalsafen.Game.Data
{
    public class PublicNoticeData : YxWrapItemData
    {
        public int id;
        private string publishTime;

        public string DisplayPublishTime
        {
            get
            {
                // An empty or null time is returned unchanged rather than parsed.
                if (CommonUtils.IsEmpty(publishTime))
                {
                    return publishTime;
                }
                else
                {
                    DateTime publishDate = CommonUtils.DateParse(publishTime);
                    // A notice from today shows only the time; one from an earlier day also shows
                    // two-digit year, month and day.
                    if (CommonUtils.IsSameDay(DateTime.Now, publishDate))
                    {
                        return CommonUtils.GetFormatDate(publishDate, "HH:mm:ss");
                    }
                    return CommonUtils.GetFormatDate(publishDate, "yy/MM/dd HH:mm:ss");
                }
            }

        }
        public string word;
        public string sourceWord;
        public int type;
        private int lantern;

        public bool IsLantern
        {
            get
            {
                // True only when the lantern value is exactly 1 and the notice is under 24 hours
                // old: 23.5 hours gives true, exactly 24 gives false.
                return lantern == 1 && DateTime.Now.Subtract(CommonUtils.DateParse(publishTime)).TotalHours < 24;
            }
        }

        public UserData userData;

        public string Content
        {
            get
            {
                // Needs userData, which only Parse sets; reading this before Parse throws a
                // NullReferenceException.
                return "【" + userData.m_NickName + "】" + word;
            }
        }

        public void Parse(Hashtable table)
        {
            if (null == table)
            {
                return;
            }
            id = CommonUtils.GetVal<int>(table, "id");
            publishTime = CommonUtils.GetVal<String>(table, "gmt_create");
            word = CommonUtils.GetVal<String>(table, "content");
            // The still-encoded content is kept in sourceWord before word is decoded.
            sourceWord = word;
            if (!GameTool.isEmpty(word))
            {
                word = CommonUtils.Base64Decode(word);
            }
            type = CommonUtils.GetVal<int>(table, "type");
            lantern = CommonUtils.GetVal<int>(table, "lantern");
            userData = Com.Zalsafen.Game.Manager.UserMgr.i.ParseUserData(table, false);
            userData.m_strHeadImg = CommonUtils.GetVal<string>(table, "head_img");
            userData.m_strHeadImg = CommonUtils.URLDecode(userData.m_strHeadImg);
            userData.m_nHeadImgVer = CommonUtils.GetVal<int>(table, "head_img_ver");
            userData.m_nGender = CommonUtils.GetVal<int>(table, "user_gender");
        }

        public Hashtable ToLocalTable()
        {
            Hashtable table = new Hashtable();
            table["id"] = this.id;
            table["gmt_create"] = this.publishTime;
            // Encoding here mirrors the decoding in Parse, as URL-encoding the head image mirrors
            // the decoding there.
            table["content"] = CommonUtils.Base64Encode(this.word);
            table["type"] = this.type;
            table["lantern"] = this.lantern;
            table["nick_name"] = CommonUtils.Base64Encode(this.userData.m_NickName);
            table["user_id"] = this.userData.userId;
            table["head_img"] = CommonUtils.URLEncode(this.userData.m_strHeadImg);
            table["head_img_ver"] = this.userData.m_nHeadImgVer;
            table["user_gender"] = this.userData.m_nGender;
            return table;
        }
    }
}
