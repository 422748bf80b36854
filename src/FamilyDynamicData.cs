/*
 * Holds one family activity entry and turns it into display text. Parse builds an entry from a
 * server table and base64-decodes the parameter string. GetDisplayContent maps the numeric type to
 * FamilyDynamicType, splits param on '|' and, for promotion and demotion, appends a position name.
 * It then looks up the message template keyed by the type number and caches the result.
 * GenTestData builds sample entries for the known types.
 */
using Com.Zalsafen.Common.Tool;
using Com.Zalsafen.Common.UI;
using Com.Zalsafen.Game.Tool;
using System.Collections;
using System.Collections.Generic;
using System;
using Com.Zalsafen.Common.Manager;

/// <summary>
/// 动态数据
/// </summary>
public class FamilyDynamicData : YxWrapItemData
{
    /// <summary>
    /// Numeric activity type; values not found in FamilyDynamicType display as empty text.
    /// </summary>
    public int type;

    public string strTime;

    /// <summary>
    /// Position id used only by RAISE_POSITION and DEMOTION_POSITION entries, resolved to a name
    /// through FamilyMgr.
    /// </summary>
    public int toPostion;

    /// <summary>
    /// Template arguments joined by '|', e.g. "A|B" yields {"A", "B"}.
    /// </summary>
    public string param;

    /// <summary>
    /// 显示时间
    /// </summary>
    public string DisplayTime
    {
        get
        {
            return GameTool.GetDisplayTime(this.strTime);
        }
    }

    /// <summary>
    /// 参数列表
    /// </summary>
    public string[] paraArr
    {
        get
        {
            // Recomputed on every read, so each call builds a new array.
            if (CommonUtils.IsEmpty(this.param))
            {
                return new string[] { };
            }
            return this.param.Split('|');
        }
    }

    /// <summary>
    /// 根据type，获取动态类型
    /// </summary>
    /// <param name="type"></param>
    /// <returns></returns>
    public static FamilyDynamicType GetFamilyDynamicType(int type)
    {
        FamilyDynamicType result = FamilyDynamicType.TYPE_NONE;

        // Linear search over the enum; an integer that matches no member returns TYPE_NONE.
        foreach (FamilyDynamicType tmp in Enum.GetValues(typeof(FamilyDynamicType)))
        {
            if ((int)tmp == type)
            {
                result = tmp;
                break;
            }
        }
        return result;
    }

    /// <summary>
    /// Cached display text, filled on the first successful build and never invalidated. Later
    /// changes to type, param or toPostion are not reflected.
    /// </summary>
    private string _displayContent;

    /// <summary>
    /// 获取显示内容
    /// </summary>
    public string GetDisplayContent
    {
        get
        {
            FamilyDynamicType dType = GetFamilyDynamicType(this.type);

            // Unknown types return empty text without touching the cache.
            if (dType == FamilyDynamicType.TYPE_NONE)
            {
                return string.Empty;
            }

            // 显示过并且不为空，直接显示不需要再度拼接
            if (!CommonUtils.IsEmpty(this._displayContent))
            {
                return this._displayContent;
            }

            //动态类型为提升堂主或降职
            if (dType == FamilyDynamicType.RAISE_POSITION || dType == FamilyDynamicType.DEMOTION_POSITION)
            {
                //获取参数列表
                List<string> paraList = new List<string>(this.paraArr);
                // The position name becomes the last template argument: param "A|B" on a promotion
                // gives {A, B, positionName}.
                paraList.Add(FamilyMgr.i.GetFamilyPosition(this.toPostion).name);
                this._displayContent = Format(dType, paraList.ToArray());
            }
            else //动态类型为提升堂主或降职以外类型
            {
                this._displayContent = Format(dType, this.paraArr);
            }

            return _displayContent;
        }
    }

    /// <summary>
    /// 格式化
    /// </summary>
    /// <param name="familyDynamicType"></param>
    /// <param name="paraArr"></param>
    /// <returns></returns>
    private static string Format(FamilyDynamicType familyDynamicType, string[] paraArr)
    {
        // The key is the prefix plus the enum's integer value, so a type of 3 looks up
        // "FAMILY_DYNAMIC_3".
        return LangMgr.GetMsgContent("FAMILY_DYNAMIC_" + (int)familyDynamicType, paraArr);
    }

    public static YxWrapItemData GenTestData(int type)
    {
        FamilyDynamicData dynamicData = new FamilyDynamicData();
        dynamicData.type = type;
        // The type doubles as the id, so sample entries of the same type share an id.
        dynamicData.id = type;

        FamilyDynamicType dynamicType = GetFamilyDynamicType(type);

        switch (dynamicType)
        {
            case FamilyDynamicType.DEMOTION_POSITION:
                dynamicData.toPostion = 1;
                dynamicData.param = "三头犬|路人甲";
                break;
            case FamilyDynamicType.DONATE_MONEY:
                dynamicData.param = "三头犬|100";
                break;
            case FamilyDynamicType.EXIT_FAMILY:
                dynamicData.param = "三头犬";
                break;
            case FamilyDynamicType.JOIN_FAMILY:
                dynamicData.param = "三头犬|路人甲";
                break;
            case FamilyDynamicType.RAISE_POSITION:
                dynamicData.toPostion = 5;
                dynamicData.param = "三头犬|路人甲";
                break;
            case FamilyDynamicType.UPGRADE_FAMILY:
                dynamicData.param = "三头犬|5";
                break;
            case FamilyDynamicType.FIRE_MEM:
                dynamicData.param = "三头犬|路人甲";
                break;
            case FamilyDynamicType.UPGRADE_STORAGE:
                dynamicData.param = "三头犬|5";
                break;
            case FamilyDynamicType.UPGRADE_SHOP:
                dynamicData.param = "三头犬|5";
                break;
            case FamilyDynamicType.SET_STORAGE_LIMIT:
                dynamicData.param = "三头犬|200";
                break;
            case FamilyDynamicType.TRANSFER_FAMILY:
                dynamicData.param = "三头犬|路人甲";
                break;
        }
        // Each sample is dated type × 6 hours before now, e.g. type 2 gives twelve hours ago,
        // which spaces the samples out in time.
        dynamicData.strTime = DateTime.Now.Subtract(TimeSpan.FromHours(type * 6)).ToString();

        return dynamicData;
    }

    public static FamilyDynamicData Parse(System.Collections.Hashtable tab)
    {
        if (tab == null)
        {
            return null;
        }
        FamilyDynamicData dynamicData = new FamilyDynamicData();
        dynamicData.id = CommonUtils.GetVal<int>(tab, "id");
        dynamicData.type = CommonUtils.GetVal<int>(tab, "type");
        dynamicData.param = CommonUtils.GetVal<string>(tab, "param");
        // param is stored already decoded, so paraArr and the templates see plain text.
        dynamicData.param = CommonUtils.Base64Decode(dynamicData.param);
        dynamicData.toPostion = CommonUtils.GetVal<int>(tab, "position");
        // The creation time is kept as a string and only formatted later through DisplayTime.
        dynamicData.strTime = CommonUtils.GetVal<string>(tab, "gmt_create");
        return dynamicData;
    }
}
