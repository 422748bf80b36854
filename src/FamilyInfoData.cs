/*
 * Builds a guild record from a server hashtable and derives config lookups and head-image paths
 * from its fields. Parse fills the top-level fields first and then reads the nested
 * family_data_json table. While reading that table it overwrites names in the FamilyPosition
 * objects that FamilyMgr holds, and when a FamilyDto is passed it hands it to five FamilyMgr
 * parsers. The path properties combine the client's family image folder, an id bucket, the id, and
 * either headVer or headVer + 1. GenTestData builds sample records tied to the current user.
 */
using Com.Zalsafen.Common.Tool;
using Com.Zalsafen.Common.UI;
using Com.Zalsafen.Game.Manager;
using Com.Zalsafen.Game.Tool;
using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// 公会信息
/// </summary>
public class FamilyInfoData : YxWrapItemData
{
    public int leaderUserId;
    public string leaderUserName;
    public string name;
    public int familyLv;
    public int storageLv;
    public int shopLv;
    public int memNub;
    public int donateMoney;
    public int liveness;
    public int headVer;
    public string headUrl;
    public string declaration;
    public int storageMoneyContributionLimit;
    public string createTimeStr;
    public string positionName;

    public FamilyInfoData()
    {

    }


    /// <summary>
    /// Parsed from createTimeStr on every read, with no caching, so changing the string changes the
    /// result.
    /// </summary>
    public DateTime createTime
    {
        get
        {
            return CommonUtils.DateParse(createTimeStr);
        }
    }
    /// <summary>
    /// 族配置
    /// </summary>
    public FamilyLevel familyCfg
    {
        // Looked up through FamilyMgr on each access with the current familyLv, so it follows
        // later level changes.
        get
        {
            return FamilyMgr.i.GetFamilyLevel(familyLv);
        }
    }
    /// <summary>
    /// 仓库配置
    /// </summary>
    public FamilyStorageLevel familyStorageCfg
    {
        // Same on-demand lookup as familyCfg, keyed by storageLv.
        get
        {
            return FamilyMgr.i.GetFamilyStorageLevel(storageLv);
        }
    }

 
    public string DftHeadImgPath
    {
        get
        {
            // The path is folder + id/20000 + id + headVer + id.jpg. For an integer id 45001 and
            // headVer 3 this gives folder + "2/45001/3/45001.jpg".
            return GameBridge.yxClient.imgFamilyFolder + id / 20000 + "/" + id + "/" + headVer + "/" + id + ".jpg";
           
        }
    }
     public string DftHeadImgPathNextVer
    {
        get
        {
            // Same layout with headVer + 1, pointing at the version one step past the current one.
            return GameBridge.yxClient.imgFamilyFolder + id / 20000 + "/" + id + "/" + (headVer + 1) + "/" + id + ".jpg";
           
        }
    }


    public string DftHeadImgBigPath
    {
        get
        {
            // Large-image variant of the same folder scheme, with a big_ prefix on the file name.
            return GameBridge.yxClient.imgFamilyFolder + id / 20000 + "/" + id + "/" + (headVer) + "/big_" + id + ".jpg";
        }
    }

    public string DftHeadImgBigPathNextVer
    {
        get
        {
            return GameBridge.yxClient.imgFamilyFolder + id / 20000 + "/" + id + "/" + (headVer + 1) + "/big_" + id + ".jpg";
        }
    }

    public string HeadImgVerBigPath
    {
        get
        {
            // Appends "_" plus headVer after .jpg, so the version appears both as a folder and as
            // a name suffix, e.g. ".../3/big_45001.jpg_3".
            return GameBridge.yxClient.imgFamilyFolder + id / 20000 + "/" + id + "/" + (headVer) + "/big_" + id + ".jpg_" + headVer;
        }
    }

    public string HeadImgVerPath
    {
        get
        {
            return GameBridge.yxClient.imgFamilyFolder + id / 20000 + "/" + id + "/" + (headVer) + "/" + id + ".jpg_" + headVer;
        }
    }

    public string HeadImgVerPathNotPrefixFolder
    {
        get
        {
            // Same relative part as HeadImgVerPath without the folder prefix, e.g.
            // "2/45001/3/45001.jpg_3".
            return id / 20000 + "/" + id + "/" + (headVer) + "/" + id + ".jpg_" + headVer;
        }
    }


   

    public static FamilyInfoData GenTestData(int index)
    {
      
        // index % 5 + 1 keeps all three levels in 1..5 (index 7 gives 3), and the creation time
        // moves back six hours per index. The leader fields come from UserMgr's current user.
        FamilyInfoData data = new FamilyInfoData { id = index, name = "测试" + index, memNub = index + 1, donateMoney = index * 10, liveness = index * 20,
                                                    declaration = "声明啊啊" + index, familyLv = index % 5 + 1, storageLv = index % 5 + 1, shopLv = index % 5 + 1,
                                                    createTimeStr = DateTime.Now.AddHours(-(index * 6)).ToString(),
                                                    storageMoneyContributionLimit = 150 + index * 10,
                                                    leaderUserId = UserMgr.i.MyUserData.userId,
                                                    leaderUserName = UserMgr.i.MyUserData.m_NickName,
                                               };
        
        return data;
    }

    /// <summary>
    /// 解析公会信息
    /// </summary>
    /// <param name="tab"></param>
    /// <param name="infoData">传入的参数对象为null的话，则new一个FamilyInfoData对象</param>
    /// <param name="familyDto"></param>
    /// <returns></returns>
    public static FamilyInfoData Parse(Hashtable tab, FamilyInfoData infoData = null,FamilyDto familyDto = null)
    {
        if (tab == null)
        {
            DebugTool.LogError("=======================[FamilyInfoData.Parse] tab is null");
            // A null table yields null rather than an empty record, so callers must check the
            // result.
            return null;
        }
        if (infoData == null)
        {
            // A passed-in record is updated in place, and fields whose keys are absent below keep
            // their earlier values.
            infoData = new FamilyInfoData();
        }
        infoData.id = CommonUtils.GetVal<int>(tab, "id");
        infoData.name = CommonUtils.GetVal<string>(tab, "family_name");
        // The family name arrives Base64-encoded and is decoded before it is stored.
        infoData.name = CommonUtils.Base64Decode(infoData.name);
        infoData.donateMoney = CommonUtils.GetVal<int>(tab, "donate_money");
        infoData.liveness = CommonUtils.GetVal<int>(tab, "liveness");
        infoData.familyLv = CommonUtils.GetVal<int>(tab, "level");
        infoData.createTimeStr = CommonUtils.GetVal<string>(tab, "gmt_create");
        infoData.leaderUserId = CommonUtils.GetVal<int>(tab, "user_id");

        
        // Everything after this comes from the nested family_data_json table. When that table is
        // missing, only the top-level fields above are refreshed and the record is returned early.
        Hashtable tab2 = CommonUtils.GetVal<Hashtable>(tab, "family_data_json");
        if (tab2 == null)
        {
            DebugTool.LogError("=============================数据为空：" + infoData.id  + ", name:"  + infoData.name);
            return infoData;
        }
        // Each read passes the current value as the fallback, so a missing key leaves the field
        // unchanged.
        infoData.headVer = CommonUtils.GetVal<int>(tab2, "head_img_ver", infoData.headVer);
        infoData.headUrl = CommonUtils.GetVal<string>(tab2, "head_img", infoData.headUrl);
        infoData.headUrl = CommonUtils.URLDecode(infoData.headUrl);
       
        infoData.memNub = CommonUtils.GetVal<int>(tab2, "mem_data_cnt", infoData.memNub);
        // Decoding happens only when the key exists, so an absent nick_name or declaration keeps
        // the old decoded text instead of decoding it a second time.
        if (tab2.ContainsKey("nick_name"))
        {
            infoData.leaderUserName = CommonUtils.GetVal<string>(tab2, "nick_name", infoData.leaderUserName);
            infoData.leaderUserName = CommonUtils.Base64Decode(infoData.leaderUserName);
        }
        if (tab2.ContainsKey("declaration"))
        {
            infoData.declaration = CommonUtils.GetVal<string>(tab2, "declaration", infoData.declaration);
            infoData.declaration = CommonUtils.Base64Decode(infoData.declaration);
        }
      

        infoData.shopLv = CommonUtils.GetVal<int>(tab2, "shop_level", infoData.shopLv);
        infoData.storageLv = CommonUtils.GetVal<int>(tab2, "storage_level", infoData.storageLv);
        infoData.storageMoneyContributionLimit = CommonUtils.GetVal<int>(tab2, "contribution_limit", infoData.storageMoneyContributionLimit);

        string positionName = CommonUtils.GetVal<string>(tab2, "position");
        if (CommonUtils.IsEmpty(positionName) == false)
        {
            DebugTool.LogError("=============================数据：" + infoData.id + ", name:" + infoData.name + ", 职位：" + positionName);
            infoData.positionName = CommonUtils.Base64Decode(positionName);
            // The decoded position string is split on '|'. Each part is Base64-decoded again and
            // renames a FamilyPosition held by FamilyMgr, so this changes position names
            // everywhere they are read.
            string[] posNameArr = infoData.positionName.Split('|');
            for (int i = 0; i < posNameArr.Length; i++)
            {
                // Ids run downward from 6 and wrap: i = 0 gives 6, i = 5 gives 1, and i = 6 gives
                // 6 again.
                int posId = 6 - i % 6;
                FamilyPosition pos = FamilyMgr.i.GetFamilyPosition(posId);
                if (pos == null)
                {
                    DebugTool.LogError("=============================职位数据为空：" + infoData.id + ", name:" + infoData.name + ", 职位：" + posId);
                    // An unknown position id is logged and skipped, and the remaining names are
                    // still applied.
                    continue;
                }
                pos.name = CommonUtils.Base64Decode(posNameArr[i]);
            }
        }

        if (familyDto != null)
        {
            // The DTO's members, notice, message board, dynamics and requests go to FamilyMgr in
            // this order, after the record fields are set.
            FamilyMgr.i.ParseFamilyMem(familyDto);
            FamilyMgr.i.ParseFamilyNotice(familyDto);
            FamilyMgr.i.ParseFamilyMsgBorad(familyDto);
            FamilyMgr.i.ParseFamilyDynamic(familyDto);
            FamilyMgr.i.ParseFamilyRequest(familyDto);
        }
        return infoData;
    }


   
}
