/*
 * Holds one request to join a family, built from a server hashtable, and sorts requests so that
 * newer ones come first. Parse reads the user fields and decodes the Base64 name and content and
 * the URL-encoded head path. CompareTo orders requests by the parsed creation time.
 */
using System.Collections;
using Com.Zalsafen.Common.Tool;
using Com.Zalsafen.Common.UI;
using System;

public class FamilyRequestData : YxWrapItemData, IComparable {

	public 		int		userId;

	public 		string	userName;

	public 		int		lv;

	public 		int		headVer;

	public 		string	headUrl;

	public		string	requestContent;

	public 		string	strTime;

	public 		int		gender; 	// 性别 1男 0女 -1未知

	/// <summary>
	/// Only a gender of 1 counts as a boy; both 0 and -1 give false.
	/// </summary>
	public 		bool 	m_IsBoy		{
		get {
			return gender == 1 ? true : false;
		}
	}

	/// <summary>
	/// Parses strTime again on every read, including each comparison during a sort.
	/// </summary>
	private DateTime 	GetTime {
		get {
			return CommonUtils.DateParse(strTime);
		}
	}

	private FamilyRequestData() {
	}

	/// <summary>
	/// lv takes index before the post-increment, while the name suffix and the age in hours use the
	/// incremented value; index 0 gives user 10001, level 0, suffix 1 and a time six hours ago.
	/// </summary>
	public static	FamilyRequestData 	GenTestData(int index) {
		return new FamilyRequestData() {
			userId 			= 10001 + index,
			lv 				= index++,
			userName 		= "鸭蛋" + index,
			requestContent	= "我要去星光大道 我是鸭蛋我光荣！！！",
			strTime 		= DateTime.Now.Subtract(TimeSpan.FromHours(index*6)).ToString()
		};
	}

	/// <summary>
	/// A null table logs an error and returns null; otherwise the name and content are
	/// Base64-decoded and the head path is URL-decoded after reading.
	/// </summary>
	public static	FamilyRequestData 	Parse(Hashtable tab) {
		if(tab == null) {
			DebugTool.LogError("=======================[FamilyRequestData.Parse] tab is null");
			return null;
		}
		FamilyRequestData returnData = new FamilyRequestData();
		returnData.userId 			= CommonUtils.GetVal<int>(tab, "user_id");
		returnData.userName 		= CommonUtils.GetVal<string>(tab, "nick_name");
		returnData.userName 		= CommonUtils.Base64Decode(returnData.userName);
		returnData.lv 				= CommonUtils.GetVal<int>(tab, "user_level");
		returnData.gender 			= CommonUtils.GetVal<int>(tab, "user_gender");
		returnData.headVer 			= CommonUtils.GetVal<int>(tab, "head_img_ver");
		returnData.headUrl 			= CommonUtils.GetVal<string>(tab, "head_img");
		returnData.headUrl 			= CommonUtils.URLDecode(returnData.headUrl);
		returnData.strTime 			= CommonUtils.GetVal<string>(tab, "gmt_create");
		returnData.requestContent 	= CommonUtils.GetVal<string>(tab, "content");
		returnData.requestContent 	= CommonUtils.Base64Decode(returnData.requestContent);
		return returnData;
	}

	/// <summary>
	/// A later time returns -1, so it sorts first; equal or earlier times return 1, and any object
	/// of another type also returns 1 after logging.
	/// </summary>
	public int CompareTo (object obj)
	{
		if(obj is FamilyRequestData) {
			double clac =  GetTime.Subtract(((FamilyRequestData)obj).GetTime).TotalMilliseconds;
			if(clac > 0) return -1;
			else if(clac <= 0) return 1;
			else return 0;
		}
		DebugTool.LogError("=============比较的非FamilyMemData");
		return 1;
	}
}
