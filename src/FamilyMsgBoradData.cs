/*
 * Holds one family message board row: the poster's id, name and avatar, gender, message text and
 * post time. Parse builds a row from a server Hashtable, decodes the Base64 name and content and
 * URL-decodes the avatar address. GenTestData builds sample rows. The two properties work out the
 * gender flag and the formatted time when they are read.
 */
using System;
using System.Collections;
using Com.Zalsafen.Common.Tool;
using Com.Zalsafen.Common.UI;

using UnityEngine;
using Com.Zalsafen.Game.Tool;

public class FamilyMsgBoradData : YxWrapItemData
{
    public int userId;
    public string userName;
    public string content;
    public string headUrl;
    public int headVer;
    public int gender;
    public string strTime;

    public bool m_IsBoy
    {
        get
        {
            // Only gender 1 counts as a boy; 0, 2 or any other value gives false.
            return gender == 1 ? true : false;
        }
    }

    public string DisplayTime
    {
        get
        {
            // Formatted from strTime on every read; nothing is cached.
            return GameTool.GetDisplayTime(strTime);
        }
    }

    /// <summary>
    /// Builds a sample row from index: index is used as both id and userId, an even index gets
    /// gender 1, and the post time is index*6 hours before now, so index 3 means 18 hours ago.
    /// </summary>
    public static YxWrapItemData GenTestData(int index)
    {
        return new FamilyMsgBoradData() {
            id = index,
            userId = index,
            userName = "狗蛋" + index,
            content = "招商银行99积分兑换不成功 兑换码 jjv42bj7jb 提示兑换码无效" + index,
            gender = index % 2 == 0 ? 1 : 2,
            strTime = DateTime.Now.Subtract(TimeSpan.FromHours(index * 6)).ToString()
        };
    }

    public static FamilyMsgBoradData Parse(Hashtable tab)
    {
        if (tab == null)
        {
            // A null table gives a null row, which callers have to check.
            return null;
        }
        FamilyMsgBoradData item = new FamilyMsgBoradData();
        item.id = CommonUtils.GetVal<int>(tab, "id");
        item.userId = CommonUtils.GetVal<int>(tab, "user_id");
        item.userName = CommonUtils.GetVal<string>(tab, "nick_name");
        // The name and content come in Base64-encoded and are decoded right after they are read.
        item.userName = CommonUtils.Base64Decode(item.userName);
        item.content = CommonUtils.GetVal<string>(tab, "content");
        item.content = CommonUtils.Base64Decode(item.content);
        item.strTime = CommonUtils.GetVal<string>(tab, "gmt_create");
        item.headVer = CommonUtils.GetVal<int>(tab, "head_img_ver");
        item.headUrl = CommonUtils.GetVal<string>(tab, "head_img");
        item.headUrl = CommonUtils.URLDecode(item.headUrl);
        item.gender = CommonUtils.GetVal<int>(tab, "user_gender");
        return item;
    }
}
