/*
 * Holds login reward state: streak counts, claimed monthly streak rewards, daily sign-ins for the
 * current server month, invited friends, and claimed charge gifts. Claimed indexes arrive as
 * underscore-separated strings. Each Parse method turns its string into a bool array allocated on
 * first use and only ever sets flags. The static ParseInviteItemData reads the JSON reply, stores
 * the super invite index on LoginAwardsMgr's data and attaches users. ParseInvitedFriendsData
 * fills the index-keyed dictionary. The prop classes hold configured reward rows.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Com.Zalsafen.Common.Tool;
using Com.Zalsafen.Common.JSON;
using Com.Zalsafen.Common.Data;
using Com.Zalsafen.Game.Manager;

public class LoginAwardsData {
	
    /// <summary>
    /// Day thresholds for the monthly streak rewards; reward i unlocks at continuousDaysStep[i]
    /// days. The length also sizes isGetMonthLoginDaysAwards.
    /// </summary>
    public static int[] continuousDaysStep = { 3, 7, 18, 28 };

    public int continuousDays;		//连续登陆天数
    public int nCurrentMonth;		//服务端的月份
    public int monthContinuousDays; //本月连续登陆天数
    public int leftRandAwardTimes;  //剩余的随机抽奖次数
    public bool[] isGetMonthLoginDaysAwards; //已经领取了几次本月登陆奖励
    public bool[] isSignDaily;      //每月的签约情况
	public bool isGetChargeGifts;	//是否领取了首次充值大礼
	
	public int getSuperInviteAwardsIndex;	//已领取超级邀请助力礼索引

	public Dictionary<int, InviteItemData> invitedFriendsData = new Dictionary<int, InviteItemData>();

	/// <summary>
	/// 是否领取了充值大礼包
	/// </summary>
	public bool[] haveGotChargeGift;

    public LoginAwardsData() {
    }
	
	/// <summary>
	/// month_reward 每月已领取过的  连续登陆  奖励的索引 1-2-3 中间用 “＿” 隔开
	/// </summary>
	public void ParseMonthLoginDaysAwards(string monthDaysReward) {
		// Tokens are zero-based reward indexes, so "0_2" marks the 3-day and 18-day rewards
		// claimed. Flags set by earlier calls are never cleared.
		if (isGetMonthLoginDaysAwards == null) {
			isGetMonthLoginDaysAwards = new bool[continuousDaysStep.Length];
		}
		if (!CommonUtils.IsEmpty (monthDaysReward)) {
			string[] items = monthDaysReward.Split ('_');
			for (int i = 0; i < items.Length; ++i) {
				if (CommonUtils.IsEmpty (items [i])) {
					continue;
				}
				
				isGetMonthLoginDaysAwards[CommonUtils.ParseInt (items [i])] = true;
			}
		}
	}
	
	public void ParseDailySignDays(string dailySignDays) {
		// Sized once to the days in the current server month (for example 29 for a leap-year
		// February) and not resized by later calls.
		int monthDay = DateTime.DaysInMonth(BaseData.nowServerDateTime.Year , BaseData.nowServerDateTime.Month);
		if (isSignDaily == null) {
			isSignDaily = new bool[monthDay];
		}
		if (!CommonUtils.IsEmpty (dailySignDays)) {
			string[] items = dailySignDays.Split ('_');
			if (items.Length > 0) {
				for (int i = 0; i < items.Length; ++i) {
					if (CommonUtils.IsEmpty (items [i])) {
						continue;
					}
					if (CommonUtils.ParseInt (items [i]) == 0) {
						/* 服务端出现了0的情况 */
						continue;
					}
					
					// Days are one-based, so "1_5" sets isSignDaily[0] and isSignDaily[4].
					isSignDaily[CommonUtils.ParseInt (items [i]) - 1] = true;
				}
			} else if (CommonUtils.IsNumberOnly(dailySignDays)) {
				if (CommonUtils.ParseInt (dailySignDays) == 0) {
					return;
				}
					
				isSignDaily[CommonUtils.ParseInt (dailySignDays) - 1] = true;
			}
		}
	}
	
	/// <summary>
	/// Returns false instead of throwing for an index past the array. Requires
	/// ParseMonthLoginDaysAwards to have allocated the array.
	/// </summary>
	public bool IsGetContinuousDaysAwards (int idx) {
        if (isGetMonthLoginDaysAwards.Length > idx) {
            return isGetMonthLoginDaysAwards[idx];
        }
        return false;
    }
	
	/// <summary>
	/// Claimable when unclaimed and the monthly streak has reached the threshold. For idx 1, a
	/// streak of 7 days is enough and 6 is not.
	/// </summary>
	public bool CanGetContinuousDaysAwards (int idx) {
		bool getted = IsGetContinuousDaysAwards (idx);
		return !getted && monthContinuousDays >= continuousDaysStep[idx];
	}
#region 邀请好友
	/* 已邀请了几个好友 */
	public int nHaveInvite {
		// Counts only entries with userData attached. Items stored by ParseInvitedFriendsData have
		// none, so they are not counted unless userData is set on them.
		get {
			int n = 0;
			foreach (InviteItemData item in invitedFriendsData.Values) {
				if (item == null) {
					continue;
				}
				if (item.userData != null) {
					n++;
				}
			}
			return n;
		}
	}
	
	public void ParseInvitedFriendsData (Hashtable table) {
		if (table == null) {
			return;
		}
		// Each value must be a Hashtable. A later item with the same index replaces an earlier
		// one.
		foreach (Hashtable itemData in table.Values) {
			InviteItemData item = ParseInviteItemData (itemData);			
			// The Hashtable overload sets userId but not userData, so the string id is checked here.
			if (!CommonUtils.IsEmpty (item.userId) && item.userId != "0") {
				invitedFriendsData [item.index] = item;				
			}
		}
	}

	/// <summary>
	/// Side effect: sets getSuperInviteAwardsIndex on LoginAwardsMgr.i.data, not on any instance
	/// passed in. Items are returned unfiltered, and each one's user is parsed from user_data under
	/// its userId string.
	/// </summary>
	public static List<InviteItemData> ParseInviteItemData(JSONObject json) {		
		Hashtable datas = json.GetRecd<Hashtable> ("login_reward_data");
        List<InviteItemData> items = new List<InviteItemData>();
		Hashtable dataJson = CommonUtils.GetVal<Hashtable>(datas, "login_reward_data_json");
		LoginAwardsMgr.i.data.getSuperInviteAwardsIndex = CommonUtils.GetVal<int>(dataJson, "get_super_invite_gifts_idx");
		Hashtable invitedFriendsData = CommonUtils.GetVal<Hashtable> (dataJson, "invited_friends_data");
		if (invitedFriendsData != null) {
			foreach (Hashtable itemData in invitedFriendsData.Values) {
                items.Add(ParseInviteItemData(itemData));
			}
		}
		
		Hashtable userData = json.GetRecd<Hashtable>("user_data");
        for (int i = 0; i < items.Count; i++)
        {
            InviteItemData item = items[i];
			Hashtable userTab = CommonUtils.GetVal<Hashtable>(userData, item.userId);
			UserData user = Com.Zalsafen.Game.Manager.UserMgr.i.ParseUserData(userTab, false);
			item.userData = user;
		}

        return items;
	}

    /// <summary>
    /// Builds one item from index, get_award_index and user_id, leaving userData unset.
    /// </summary>
    private static InviteItemData ParseInviteItemData(Hashtable table)
    {
        return new InviteItemData()
        {
            index = CommonUtils.GetVal<int>(table, "index"),
            getAwardIndex = CommonUtils.GetVal<int>(table, "get_award_index"),
            userId = CommonUtils.GetVal<string>(table, "user_id")
        };
    }
	
#endregion

#region 充值大礼
	public void ParseChargePack (string strChargePack) {
		if (haveGotChargeGift == null) {
			// Six fixed slots. Tokens are zero-based indexes, so "0_3" marks the first and fourth
			// packs.
			haveGotChargeGift = new bool[6];
		}
		if (!CommonUtils.IsEmpty (strChargePack)) {
			string[] items = strChargePack.Split ('_');
			for (int i = 0; i < items.Length; ++i) {
				if (CommonUtils.IsEmpty (items [i])) {
					continue;
				}
				
				haveGotChargeGift[CommonUtils.ParseInt (items [i])] = true;
			}
		}
	}
#endregion
}

public class LoginAwardsItem {
    public int id;
    public string item_id;
    public uint num;
    public int day;
    public int month;
}

public class InviteAwardsProp {
	public int id;
	public int level;
	public string item_id;
	public int num;
}

public class SuperInviteAwardsProp {
	public int id;
	public int level;
	public int minMatchNum;
	public string item_id;
	public int num;	
}

/// <summary>
///充值大礼
/// </summary>
public class ChargeAwardsProp {
	public int id;
	public string item_id;
	public int num;
	public int nCredit;
	public string name;
	
	/// <summary>
	/// Item id mapped to count, filled by the strAwards setter.
	/// </summary>
	public Dictionary<string, int> awardsIdNum = new Dictionary<string, int>();
	
	/// <summary>
	/// 1,2_2,2_3,1
	/// </summary>
	public string strAwards {
		// Entries split on ',' and then '_': "1_2,3_1" gives {"1": 2, "3": 1}. Entries with fewer
		// than two parts are skipped. Existing keys are overwritten and never removed.
		set {
			if (CommonUtils.IsEmpty (value)) {
				return;
			}
			string[] items = value.Split (',');
			for (int i = 0; i < items.Length; ++i) {
				if (CommonUtils.IsEmpty (items [i])) {
					continue;
				}
				
				string[] item = items[i].Split('_');
				if (2 <= item.Length) {
					awardsIdNum[item[0]] = CommonUtils.ParseInt (item[1]);
				}
			}
		}
	}
}
