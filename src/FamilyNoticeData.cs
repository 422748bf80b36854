/*
 * Holds one family notice row and builds it from a server hashtable, Base64-decoding the content
 * and nickname. The creation time is kept as raw text and formatted each time DisplayTime is read.
 */
using UnityEngine;
using System.Collections;
using Com.Zalsafen.Common.UI;
using System;
using Com.Zalsafen.Game.Tool;
using Com.Zalsafen.Game.Manager;
using Com.Zalsafen.Common.Tool;

public class FamilyNoticeData : YxWrapItemData 
{
    public int userId;
    public string userName;
    public string content;
    public string strTime;

    public string DisplayTime
    {
        get
        {
            // Recomputed on every access from strTime; nothing is cached.
            return GameTool.GetDisplayTime(strTime);
        }
    }

    /// <summary>
    /// Example: i = 2 gives id 2, the fixed text with 2 appended, a time 12 hours before now, and
    /// the local user's id and nickname.
    /// </summary>
    public static YxWrapItemData GenTestData(int i)
    {
        return new FamilyNoticeData
        {
            id = i,
            content = "我靠怎么回事呢" + i,
            strTime = DateTime.Now.Subtract(System.TimeSpan.FromHours(i * 6)).ToString(),
            userId = UserMgr.i.MyUserData.userId,
            userName = UserMgr.i.MyUserData.m_NickName
        };
    }

    /**
     *  id,user_id,nick_name,content,gmt_create 
     */
    public static FamilyNoticeData Parse(Hashtable tab)
    {
        // A null table yields null rather than an empty notice.
        if (tab == null)
        {
            return null;
        }
        FamilyNoticeData data = new FamilyNoticeData();
        data.id = CommonUtils.GetVal<int>(tab, "id");
        data.content = CommonUtils.GetVal<string>(tab, "content");
        // Content and nickname arrive Base64-encoded and are decoded in place after being read.
        data.content = CommonUtils.Base64Decode(data.content);
        data.strTime = CommonUtils.GetVal<string>(tab, "gmt_create");
        data.userId = CommonUtils.GetVal<int>(tab, "user_id");
        data.userName = CommonUtils.GetVal<string>(tab, "nick_name");
        data.userName = CommonUtils.Base64Decode(data.userName);
        return data;
    }
}
