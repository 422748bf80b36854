/*
 * Holds one guild member's record, built either by Parse from a server hashtable or by GenTestData
 * for sample lists. Parse reads flat keys, Base64-decodes the nickname and URL-decodes the head
 * image URL. Gender and the storage due time are turned into a boy flag and a DateTime when read.
 */
using Com.Zalsafen.Common.Tool;
using Com.Zalsafen.Common.UI;
using Com.Zalsafen.Game.Manager;
using System;
using System.Collections;

/// <summary>
/// 族员信息
/// </summary>
public class FamilyMemData : YxWrapItemData
{
    public int plateId;
    public string name;
    public int lv;
    public int donateMoney;
    public int todayLiveNess;
    public int headVer;
    public string headUrl;
    public int position;
    public int gender;
    public string storageDueTimeStr;//过期时间

    /// <summary>
    /// The private constructor means instances come only from GenTestData or Parse.
    /// </summary>
    private FamilyMemData() { }

    /// <summary>
    /// 是否是男生
    /// </summary>
    public bool m_IsBoy
    {
        get
        {
            // Only gender 1 counts as a boy; 0 or any other value gives false.
            return gender == 1 ? true : false;
        }
    }

    /// <summary>
    /// 过期时间
    /// </summary>
    public DateTime StorageDueTime
    {
        get
        {
            // Parsed from storageDueTimeStr on every read, with no caching.
            return CommonUtils.DateParse(storageDueTimeStr);
        }
    }

    public static FamilyMemData GenTestData(int index)
    {
        FamilyMemData data = new FamilyMemData();
        data.userId = 10001 + index;
        data.plateId = 100001 + index;
        // index++ is a post-increment: lv gets the original index and later lines use index + 1,
        // so index 0 gives lv 0, position 2 and donateMoney 100.
        data.lv = (index++);
        data.position = index % 6 + 1;
        data.donateMoney = 100 * index;
        // The name comes from FamilyMgr's position entry, so each position in 1..6 must exist
        // there.
        data.name = FamilyMgr.i.GetFamilyPosition(data.position).name + index;
        data.todayLiveNess = 20;
        data.storageDueTimeStr = DateTime.Now.AddHours(index * 6).ToString();
        if (data.position == 6)
        {
            // The sample at position 6 is given the current user's id.
            data.userId = UserMgr.i.MyUserId;
        }
        return data;
    }

    public static FamilyMemData Parse(Hashtable tab)
    {
        if (tab == null)
        {
            DebugTool.LogError("=======================[FamilyMemData.Parse] tab is null");
            // A null table yields null, so callers must check the result.
            return null;
        }
        FamilyMemData data = new FamilyMemData();
        data.userId = CommonUtils.GetVal<int>(tab, "user_id");
        data.name = CommonUtils.GetVal<string>(tab, "nick_name");
        // The nickname arrives Base64-encoded and is decoded before it is stored.
        data.name = CommonUtils.Base64Decode(data.name);
        data.lv = CommonUtils.GetVal<int>(tab, "user_level");
        data.donateMoney = CommonUtils.GetVal<int>(tab, "donate_money");
        data.todayLiveNess = CommonUtils.GetVal<int>(tab, "liveness");
        data.position = CommonUtils.GetVal<int>(tab, "position");
        data.gender = CommonUtils.GetVal<int>(tab, "user_gender");
        data.plateId = CommonUtils.GetVal<int>(tab, "plate");
        data.storageDueTimeStr = CommonUtils.GetVal<string>(tab, "storage_due_time");
        data.headVer = CommonUtils.GetVal<int>(tab, "head_img_ver");
        data.headUrl = CommonUtils.GetVal<string>(tab, "head_img");
        data.headUrl = CommonUtils.URLDecode(data.headUrl);
        // Every parsed member is written out through LogError using ToString.
        DebugTool.LogError(data.ToString());
        return data;
    }

    public override string ToString()
    {
        return string.Format("uesrId:{0},name:{1},lv:{2},donateMoney:{3},todayLiveNess:{4},headVer:{5},headUrl:{6},position:{7},gender:{8},plateId:{9},storageDuetimestr:{10}", userId, name, lv, donateMoney, todayLiveNess,
            headVer, headUrl, position, gender, plateId, storageDueTimeStr);
    }
}
