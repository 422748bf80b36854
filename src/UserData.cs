using System;
using System.Collections;
using System.Collections.Generic;
using Com.Zalsafen.Common.Const;
using Com.Zalsafen.Common.Data;
using Com.Zalsafen.Common.Global;
using Com.Zalsafen.Common.Tool;
using Com.Zalsafen.Game.Logic;
using Com.Zalsafen.Game.Manager;
using Com.Zalsafen.Game.Tool;
using UnityEngine;

/// <summary>
/// 玩家数据
/// </summary>
public class UserData : BaseData
{
	public const int DIV_VAL = 20000;

	private static float[] offArr = { 1.0f, 0.95f, 0.9f, 0.8f, 0.8f, 0.7f };

	public static int[] vipArr = new int[] { 300, 1800, 4800, 12800, 35800, 68000 };

	public static event VoidIntDelegate UserPowerChanged;

	public static event VoidIntDelegate UserLevelChanged;

	public static event VoidIntDelegate UserCareChanged;

	public static event VoidIntDelegate UserMaxPowerChanged;

    public static event VoidIntDelegate BagGridNumberChanged;

    public static event VoidIntDelegate VipLevelChanged;

    public static event VoidBoolDelegate ExpChanged;

	/// <summary>
	/// 狗狗位置 坐标
	/// </summary>
	public Vector3 parkPostion = Vector3.zero;

    /// <summary>
    /// string UserID
    /// </summary>
	private string _strUserId;
	public string strUserId
	{
		get
		{
			if (CommonUtils.IsEmpty(_strUserId))
			{
				_strUserId = userId.ToString();
			}
			return _strUserId;
		}
		set
		{
			_strUserId = value;
			userId = CommonUtils.ParseInt(value);
		}
	}

	public int m_nGender; //1 男 2女
	public bool m_IsBoy
	{
		get
		{
			return m_nGender == 1 ? true : false ;
		}
		set
		{
			m_nGender = value ? 1 : 2;
		}
	}
	public int nPlate; //盘子
	public string m_NickName; //玩家昵称
	public string m_RealName;
	public string m_Birthday;
	public string m_nAddress;
	public string m_nSign;  //签名
	public string m_strHeadImg; //头像链接
	public int m_nHeadImgVer;  //头像版本

	public string m_Constellation;  //星座
	public string DftHeadImgPath
	{
		get
		{
			return Com.Zalsafen.Game.Tool.GameBridge.yxClient.imgFolder + userId/DIV_VAL + "/" + userId + "/" + m_nHeadImgVer + "/" + strUserId + ".jpg";
		}
	}
	public string DftNextVerHeadImgPath
	{
		get
		{
			return Com.Zalsafen.Game.Tool.GameBridge.yxClient.imgFolder + userId/DIV_VAL + "/" + userId + "/" + (m_nHeadImgVer + 1) + "/" + strUserId + ".jpg";
		}
	}
	public string DftHeadImgBigPath
	{
		get
		{
			return Com.Zalsafen.Game.Tool.GameBridge.yxClient.imgFolder + userId/DIV_VAL + "/" + userId + "/" + m_nHeadImgVer + "/big_" + strUserId + ".jpg";
		}
	}
	public string DftNextVerHeadImgBigPath
	{
		get
		{
			return Com.Zalsafen.Game.Tool.GameBridge.yxClient.imgFolder + userId/DIV_VAL + "/" + userId + "/" + (m_nHeadImgVer + 1) + "/big_" + strUserId + ".jpg";
		}
	}

	public string HeadImgVerBigPath
	{
		get
		{
			return Com.Zalsafen.Game.Tool.GameBridge.yxClient.imgFolder + userId/DIV_VAL + "/" + userId + "/" + m_nHeadImgVer + "/big_" + strUserId + ".jpg_" + m_nHeadImgVer;
		}
	}
	public string HeadImgVerPath
	{
		get
		{
			return Com.Zalsafen.Game.Tool.GameBridge.yxClient.imgFolder + userId/DIV_VAL + "/" + userId + "/" + m_nHeadImgVer + "/" + strUserId + ".jpg_" + m_nHeadImgVer;
		}
	}

	public int parkCurSelPetId;
	
	private PetData _curSelPetData;
	/// <summary>
	/// 当前选中的狗狗
	/// </summary>
	public PetData CurSelPetData
	{
		get { return _curSelPetData; }
		set { _curSelPetData = value; }
	}

	private int m_nMainPetId;
	public int m_nMainPetID {
		get { return m_nMainPetId; }
		set
		{
			m_nMainPetId = value;
		}
	}

	public string m_strMainPetID {
		get { return m_nMainPetId.ToString(); }
	}
	
	/// <summary>
	/// 主宠物类别
	/// </summary>
	private int _m_nMainPetType;
	public int m_nMainPetType {
		get { return _m_nMainPetType; }
		set { _m_nMainPetType=value;}
	}

	public string cloth;   //宠物衣服
	public string mainPetsClotheIds = string.Empty; //主宠物衣服Id，表示所有主宠物穿的衣服的Id,例如[\"1\",\"2\"]
	
	public PetData m_MainPetData
	{
		get
		{
			PetData petData = GetPetData(m_nMainPetID);
			if (petData == null)
			{
				Dictionary<int, PetData>.KeyCollection.Enumerator keyIt = m_petDict.Keys.GetEnumerator();
				keyIt.MoveNext();
				m_nMainPetID = keyIt.Current;
				petData = GetPetData(m_nMainPetID);
			}
			
			return petData;
		}
	}

	/// <summary>
	/// 宠物的ID和数据的对应
	/// </summary>
	private Dictionary<int, PetData> m_petDict = new Dictionary<int, PetData>();

	/// <summary>
	/// 返回当前宠物数量
	/// </summary>
	/// <returns></returns>
	public int GetPetCnt()
	{
		return m_petDict.Count;
	}

	public int CalcMyPetsNotInStorageCnt()
	{
		int ret = 0;
		Dictionary<int, PetData>.Enumerator it = this.m_petDict.GetEnumerator();
		while (it.MoveNext ())
		{
			PetData pd = it.Current.Value;
			
			if ((pd.store == 200)
				|| (pd.store == 100)
				)
			{
				continue;
			}
			
			ret++;
		}
		return ret;
	}
	
	/// <summary>
	/// 增加宠物 done
	/// </summary> 
	/// <param name="petData"></param>
	public void AddPetData(PetData petData)
	{
		if (petData != null && (userId == UserMgr.i.MyUserId) && (m_petDict.ContainsKey(petData.m_PetId)))
		{
#if UNITY_DEBUG
			UnityEngine.Debug.LogError("logic exception: 这个宠物已经存在了，我其实不想存在这种情况的");
#endif
		}
		if (petData != null)
		{
			m_petDict[petData.m_PetId] = petData;
		}
		else
		{
#if UNITY_DEBUG
			UnityEngine.Debug.LogError("没有宠物，应该没有加哦~");
#endif
		}
	}
	

	/// <summary>
	/// 删除宠物 done
	/// </summary>
	public void RemovePetData(PetData petData)
	{
		if (petData != null && m_petDict.ContainsKey(petData.m_PetId))
		{
			m_petDict.Remove(petData.m_PetId);
		}
		else
		{
#if UNITY_DEBUG
			UnityEngine.Debug.LogError("Error: remove pet fail! "+ (petData == null? "petData is NUll" : petData.LogColor(opColor.red)));
#endif
		}
	}

	public void RemovePetData(int petId)
	{
		if (m_petDict.ContainsKey(petId))
		{
			m_petDict.Remove(petId);
		}
	}

	/// <summary>
	/// 检查某个宠物是否存在
	/// </summary>
	/// <param name="petId"></param>
	/// <returns></returns>
	public bool ContainsPet(int petId)
	{
		return m_petDict.ContainsKey(petId);
	}

	/// <summary>
	/// 检查某个宠物是否存在，并且确定是属于Userdata这个对象的。
	/// </summary>
	/// <param name="petId"></param>
	/// <returns></returns>
	public bool ContainsMyPet(int petId)
	{
		if (m_petDict.ContainsKey(petId) && m_petDict[petId].IsBelong(userId))
			return true;

		return false;
	}

	/// <summary>
	/// 检查含有某宠物，并检查它是否属于我
	/// </summary>
	/// <param name="petId"></param>
	/// <returns></returns>
	public bool ContainsAndIsMy(int petId)
	{
		return m_petDict.ContainsKey(petId) && m_petDict[petId].IsBelong(userId);
	}

	/// <summary>
	/// 是否拥有该狗狗
	/// </summary>
	/// <param name="petsId">狗狗ID</param>
	/// <returns></returns>
	public bool HasPets(int petsId)
	{
		return m_petDict.ContainsKey(petsId);
	}

	/// <summary>
	/// 通过宠物Id获取宠物数据
	/// </summary>
	/// <param name="petId"></param>
	/// <returns></returns>
	public PetData GetPetData(int petId)
	{
		if (!m_petDict.ContainsKey(petId))
		{
			return null;
		}
		return m_petDict[petId];
	}

	/// <summary>
	/// 获取任意一只宠物的数据
	/// </summary>
	/// <returns></returns>
	public PetData GetOnePetData()
	{
		Dictionary<int, PetData>.Enumerator it = m_petDict.GetEnumerator();
		if (it.MoveNext())
		{
			return it.Current.Value;
		}
		return null;
	}
	
	/// <summary>
	/// 获取某个宠物对应的可视数据，是在该User的跑步姬、陪玩、托管、抚养
	/// </summary>
	/// <returns></returns>
	public List<PetData> GetAllVisablePetDatas(bool containsTrade = false)
	{
		List<PetData> re = new List<PetData>();
		Dictionary<int, PetData>.Enumerator it = m_petDict.GetEnumerator();
		while(it.MoveNext())
		{
			PetData pd = it.Current.Value;
			if (pd.IsVisible(userId, containsTrade))
			{
				re.Add(pd);
			}
		}
		return re;
	}
	
	public List<PetData> GetAllVisablePetDatasInCurLoc(bool containsTrade = false)
	{
		List<PetData> re = new List<PetData>();
		Dictionary<int, PetData>.Enumerator it = m_petDict.GetEnumerator();
		while(it.MoveNext())
		{
			PetData pd = it.Current.Value;
			if (pd.IsVisible(userId, containsTrade))
			{
				if (GlobalParameters.CurLocation == Location.Lobby2)
				{
					if (pd.store != 2)
					{
						continue;
					}
				}
				else if (pd.store == 2)
				{
					continue;
				}
				re.Add(pd);
			}
		}
		return re;
	}

	public int GetAllVisablePetCnt(bool containsTrade = false)
	{
		int count = 0;
		Dictionary<int, PetData>.Enumerator it = m_petDict.GetEnumerator();
		while(it.MoveNext())
		{
			PetData pd = it.Current.Value;
			if (pd.IsVisible(userId, containsTrade))
			{
				count++;
			}
		}
		return count;
	}
	
	
	/// <summary>
	/// 寄养狗狗剩余不足1天的显示数量
	/// </summary>
	public int petsVisibleExpireCnt
	{
		get
		{
			int cnt = 0;
			
			List<int> keyList = new List<int>(this.m_petDict.Keys);
			for (int i = 0; i < keyList.Count; i++)
			{
				PetData petData = this.m_petDict[keyList[i]];
				
				if (petData.IsMyOccupyAdoptCard(this.userId) == false)
				{
					continue;
				}
				
				TimeSpan birthday = nowServerDateTime.Subtract(CommonUtils.DateParse(petData.m_Birthday));

				if (birthday.TotalDays > 3)
				{
					cnt++;
				}
			}
			
			return cnt;
		}
	}

	/// <summary>
	/// 获取已领养的狗狗数量（如果被别人领养了（别人小铲子→小号，【狗狗在小号】），则PETSTORE_TYPE_ADOPT类型的狗狗，狗表狗狗在自己的小号里面对应的狗狗也有一个PETSTORE_TYPE_ADOPT类型的狗狗）
	/// </summary>
	/// <returns></returns>
	public int GetAdoptedDogNum()
	{
		int count = 0;
		Dictionary<int, PetData>.Enumerator it = this.m_petDict.GetEnumerator();
		while (it.MoveNext())
		{
			PetData pd = it.Current.Value;
			if (pd.IsBelong(userId) && pd.IsAdopted)
			{
				count++;
			}
		}
		
		return count;
	}

	
	/// <summary>
	/// 获取已领养的狗狗数量（如果被别人领养了（别人小铲子→小号，【狗狗在小号】），则PETSTORE_TYPE_ADOPT类型的狗狗，狗表狗狗在自己的小号里面对应的狗狗也有一个PETSTORE_TYPE_ADOPT类型的狗狗）
	/// </summary>
	/// <returns></returns>
	public int GetAdoptedDogNum(int store)
	{
		int count = 0;
		Dictionary<int, PetData>.Enumerator it = this.m_petDict.GetEnumerator();
		while (it.MoveNext())
		{
			PetData pd = it.Current.Value;
			if (pd.IsBelong(userId) && pd.IsAdopted && store == pd.store)
			{
				count++;
			}
		}
		return count;
	}
	

	public List<PetData> GetAllMyVisiblePetDatasForStorage(int storeState = 100)
	{
		List<PetData> re = new List<PetData>();
		Dictionary<int, PetData>.Enumerator it = m_petDict.GetEnumerator();
		while(it.MoveNext())
		{
			PetData pd = it.Current.Value;
			if (pd.IsBelong(userId) 
				&& pd.IsAdopted == false 
				&& pd.store != 300
				)
			{
				if (pd.IsInStorage())
				{
					if (pd.store == storeState)
					{
						re.Add(pd);
					}
				}	
				else
				{
					re.Add(pd);
				}
			}
		}
		return re;
	}
	
	/// <summary>
	/// 获取某个宠物对应的数据
	/// </summary>
	/// <param name="bContainStorage">如果为false,只返回寄养狗和主人散养狗(不包含仓库狗，只包含公园狗)</param>
	/// <param name="bConainsTrade">如果为false,不包含交易狗</param>
	/// <returns></returns>
	public List<PetData> GetAllMyPetDatas(bool containStorage, bool conainsTrade = true)
	{
		List<PetData> re = new List<PetData>();
		Dictionary<int, PetData>.Enumerator it = m_petDict.GetEnumerator();
		while(it.MoveNext())
		{
			PetData pd = it.Current.Value;
			if (pd.IsBelong(userId))
			{
				if ((pd.store == 100 || pd.store == 200) && !containStorage)
				{
					// 仓库狗 && 不包含仓库狗
					continue;
				}
				else if (pd.store == 300 && !conainsTrade)
				{
					// 交易狗 && 不包含交易狗
					continue;
				}
				re.Add(pd);
			}
		}
		return re;
	}
	
	/// <summary>
	/// 获取所有我在游戏中可见的狗（与User无关）
	/// </summary>
	/// <returns></returns>
	public List<PetData> GetAllMyPetVisibleDatas(bool containsTrade = false)
	{
		List<PetData> re = new List<PetData>();
		Dictionary<int, PetData>.Enumerator it = this.m_petDict.GetEnumerator ();
		while(it.MoveNext())
		{
			PetData pd = it.Current.Value;
			if (pd.IsBelong(userId) && pd.IsVisible(userId, containsTrade))
			{
				re.Add(pd);
			}
		}
		return re;
	}
	
	/// <summary>
	/// 获取对应状态的狗列表（与布局总状态无关）
	/// </summary>
	/// <param name="store"></param>
	/// <param name="containsTrade"></param>
	/// <returns></returns>
	public List<PetData> GetAllMyPetVisibleDatas(int store, bool containsTrade = false)
	{
		List<PetData> re = new List<PetData>();
		Dictionary<int, PetData>.Enumerator it = m_petDict.GetEnumerator();
		while(it.MoveNext())
		{
			PetData pd = it.Current.Value;
			if(store == pd.store && pd.IsBelong(userId) && pd.IsVisible(userId, containsTrade))
			{
				re.Add(pd);
			}
		}
		return re;
	}

	/// <summary>
	/// 总骨头数量
	/// </summary>
	private int vipBoneNum = 0;

	/// <summary>
	/// 极速VIP过期时间
	/// </summary>
	private string vipExtremeCardExpire;

	public int loginAwardsTimes;

	public int loginAwardsResignTimes;

	public DateTime LastLoginAwardsTime;

	public int firstPayRewardGet;

	public string dailySignDays;

	public string monthLoginDaysReward;

	public string strChargeAwardsGotId;

	public int nIsOpenedVipPackage;

	public int nIsGotVipEnergy;

    /// <summary>
    /// 总骨头数量
    /// </summary>
    public int VIPBoneNum
    {
        get { return vipBoneNum; }
        set
        {
            vipBoneNum = value;
			if (VipLevelChanged != null && IsMyRealData)
			{
				GameBridge.yxClient.DispatchToMainThread(VipLevelChanged, VipLevel);
			}
        }
    }

    public string VipExtremeCardExpire
    {
        get { return vipExtremeCardExpire; }
        set { vipExtremeCardExpire = value; }
    }

    /// <summary>
    /// 极速VIP卡是否已过期
    /// </summary>
    public bool IsVipExtremeCardExpire
    {
        get
        {
            if (CommonUtils.IsEmpty(vipExtremeCardExpire))
            {
                return true;
            }

            return (nowServerDateTime.Subtract(CommonUtils.DateParse(vipExtremeCardExpire)).TotalSeconds >= 0);
        }
    }

    /// <summary>
    /// 折扣值
    /// </summary>
    public float OffVal
    {
        get
        {
            float r = 1.0f;
            if (IsVipExtremeCardExpire)
            {
                if (IsVip)
                {
                    r = 0.95f;
                }
            }
            else
            {
                r = offArr[VipLevel];
            }
            return r;
        }
    }

	/// <summary>
	/// 下次VIP需要骨头数量
	/// </summary>
	public int NextVipValue
	{
		get
		{
			return vipArr[this.VipLevel];
		}
	}

	/// <summary>
	/// VIP等级
	/// </summary>
	public int VipLevel
	{
		get
		{
			for (int i = 0; i < vipArr.Length; i++)
			{
				if (vipBoneNum < vipArr[i])
				{
					return i;
				}
			}
			return vipArr.Length;
		}
	}

	/// <summary>
	/// 极速VIP等级(极速VIP卡未过期时取VIP等级，否则取0)
	/// </summary>
	public int ExtremeVIP
	{
		get
		{
			if (IsVipExtremeCardExpire)
			{
				return 0;
			}
			return this.VipLevel;
		}
	}

	/// <summary>
	/// 每天首次喂养特效次数
	/// </summary>
	private int[] vipFreeMLXC = {0, 1, 1, 1, 1, 1, 1};

	/// <summary>
	/// 是否有每天首次免费喂养次数
	/// </summary>
	public bool IsHaveFreeMLXC
	{
		get
		{
			return (this.vipFreeMLXC[this.ExtremeVIP] - this.vipDailyMLXC) > 0;
		}
	}

	/// <summary>
	/// 是否已经购买VIP礼包
	/// </summary>
	public bool IsOpenedVipPackage
	{
		get
		{
			return this.nIsOpenedVipPackage == 1;
		}
	}

	/// <summary>
	/// 是否已经领取VIP补足的体力
	/// </summary>
	public bool IsGotVipEnergy
	{
		get
		{
			return this.nIsGotVipEnergy == 1;
		}
	}
	
	/// <summary>
	/// vip or not
	/// </summary>
	public bool IsVip
	{
		get
		{
			return this.VipLevel > 0;
		}
	}

    public int mChatBubbleType = 1;

    #region the travel level

    private int travelExp;

    /// <summary>
    /// user travel exp
    /// </summary>
    public int TravelExp
    {
        get
        {
            return travelExp;
        }
        set
        {
            travelExp = value;
        }
    }

    public int TravelLv
    {
        get
        {
            return Constants.GetTravelLv(travelExp);
        }
    }

    public int NowTravelLvExp
    {
        get
        {
            int count = Constants.LVL_TRAVEL_EXP_ARR.Length;
            if (TravelLv >= count)
            {
                return travelExp - Constants.LVL_TRAVEL_EXP_ARR[count - 1];
            }
            return travelExp - Constants.LVL_TRAVEL_EXP_ARR[TravelLv - 1];
        }
    }

    public int NextTravelLvExp
    {
        get
        {
            if (TravelLv >= Constants.LVL_TRAVEL_EXP_ARR.Length)
            {
                return 1;
            }

            return Constants.LVL_TRAVEL_EXP_ARR[TravelLv];
        }
    }
    
    public float TravelLvlExpPercent
    {
        get { return 1.0f * ((travelExp * 100 / NextTravelLvExp)) / 100; }
    }

    #endregion


    #region user exp

    private int userExp = 0;

    /// <summary>
    /// user exp
    /// </summary>
    public int UserExp
    {
        get
        {
            return userExp;
        }
        set
        {
            if (value < 0)
            {
                userExp = 0;
            }
            else
            {
                userExp = value;

				if (IsMyRealData)
				{
	                GameBridge.yxClient.DispatchToMainThread(delegate(BaseDto dto)
					{
	                    if (ExpChanged != null)
	                    {
	                        ExpChanged(true);
	                    }
	                });
				}
            }
        }
    }


    public int nowLvlExp
    {
        get
        {
            int count = Constants.LVL_EXP_ARR.Length;

            if (m_nLv >= count)
            {
                return userExp - Constants.LVL_EXP_ARR[count - 1];
            }
            return userExp - Constants.LVL_EXP_ARR[m_nLv - 1];
        }
    }

    public float lvlExpPercent
    {
        get
        {
            return 1.0f * ((nowLvlExp * 100 / Constants.GetLvlExp(m_nLv))) / 100;
        }
    }

    #endregion

	public double m_nPosX;
	public double m_nPosY;
	public int m_nPopu;  //污染度
	
	private int level;
	public int m_nLv
	{
		get
		{
			if(level <= 0)
			{
				level = 1;
			}
			return level;
		}
		set 
		{
			bool changed = false;
			if(level > 0)
				changed = value > level;
			level = value;
            if (UserLevelChanged != null && IsMyRealData)
            {
                GameBridge.yxClient.DispatchToMainThread(UserLevelChanged, level);
				if (changed)
				{
					GameBridge.yxClient.DispatchToMainThread(new CallFunc(GameBridge.logicMgr.GetLogic<TaskLogic>().FreshTaskListMainThread));
					if (!UserGuideMgr.i.IsGuideGoing)
					{
                        GameBridge.yxClient.DispatchToMainThread(delegate(BaseDto a)
						{
							UserUpgradeUI.OpenUIStdItem(E_UPGRADE_UI_TYPE.E_UPGRADE_NO_PRIZE, null, string.Format(LocalLang.CONGRATULATION_UPGRADE, this.m_NickName, this.level), 0);
	                    });
	                }
				}

				if (15 <= this.level)
				{
					var cards = BagMgr.i.GetItemsByTypeSub(UserMgr.i.strMyUserId, (int)GlobalConstName.BagItemTypes.GiftShare, (int)ExcitingGiftSubType.Daiiy);
					if(cards != null && cards.Count > 0)
					{
						TaskMgr.i.AddTriggerTaskToCurrent(ETaskActionType.E_BEAUTY_VOTE_NUM, 2);
					}
				}
            }
		}
	}

	public MoneyData moneyData;
	private int _power; //体力
	private int _maxPower;  //最大体力值
	/// <summary>
	/// 更新金钱数据
	/// </summary>
	/// <param name="table"></param>
	public void FreshMoney(Hashtable table)
	{
		if (table == null)
			return;
		int userId = CommonUtils.GetVal<int>(table, "user_id");
		if (userId != UserMgr.i.MyUserId)
			return;

		UserMgr.i.MyUserData.moneyData.Bone = CommonUtils.GetVal<int>(table, "rmb_money");
		UserMgr.i.MyUserData.moneyData.BindBone = CommonUtils.GetVal<int>(table, "bind_money");
		UserMgr.i.MyUserData.moneyData.Gold = CommonUtils.GetVal<int>(table, "game_money");
	}

	public bool HasEnoughBone(int bone)
	{
		return moneyData.HasEnoughBone(bone);
	}
	public int Power
	{
		get
		{
			return _power;
		}
		set
		{
			if (_power != value)
			{
				if (value > _maxPower)
					value = _maxPower;
				int subV = value - _power;
				if (0 >= value)
				{
					_power = 0;
				}
				else
				{
					_power = value;
				}
				if (UserPowerChanged != null && IsMyRealData)
				{
					GameBridge.yxClient.DispatchToMainThread(UserPowerChanged, _power);
					if (subV < 0)
					{
						GameBridge.yxClient.DispatchToMainThread((object param) =>
						{
							DecreaseFloatTextUI.INote(1, subV);
						});
					}
				}
			}
		}
	}

	private bool IsMyRealData
	{
		get
		{
			return isRealData && this.strUserId == UserMgr.i.strMyUserId;
		}
	}

	public int MaxPower
	{
		get
		{
			return _maxPower;
		}
		set
		{
			if (_maxPower != value)
			{
				if (UserMaxPowerChanged != null && IsMyRealData)
				{
					GameBridge.yxClient.DispatchToMainThread(UserMaxPowerChanged, value);
				}
				_maxPower = value;
			}
		}
	}

	public System.DateTime doubleExpEndTime;
	public System.DateTime careRobotEndTime;
	public CareRobotType careRobotType = CareRobotType.Leaf;
	public System.DateTime guardRobotEndTime;
	public GuardRobotType guardRobotType = GuardRobotType.Leaf;

    public int initAdoptNumber = 0;
    private int _maxAdoptNumber = 2;
    private int _maxAdoptNumberForever = 2;
    public int maxDepotNumber = 1;
    
    /// <summary>
    /// 是否机器人过期
    /// </summary>
    public bool IsFeedRobotOverrude
    {
        get
        {
            return nowServerDateTime > this.careRobotEndTime;
        }
    }

    /// <summary>
    /// 守护机器人是否过期
    /// </summary>
    public bool IsGuardRobotOverrude
    {
        get
        {
            return nowServerDateTime > this.guardRobotEndTime;
        }
    }

    /// <summary>
    /// 获取经验加速率
    /// </summary>
    /// <returns></returns>
    public int GetExpRate()
    {
        int expRate = 1;
        if (this.doubleExpEndTime.Subtract(nowServerDateTime).TotalSeconds >= 0)
        {
            expRate = 2;
        }
        return expRate;
    }
    
    public int maxAdoptNumber
    {
        get
        {
            if (_maxAdoptNumber < 2)
            {
                _maxAdoptNumber = 2;
            }
            return _maxAdoptNumber; 
        }
        set
        {
            _maxAdoptNumber = value;
        }
    }
    
    /// <summary>
    /// 永久领养数加上主人的最大领养数
    /// </summary>
    public int MaxAdoptNumberToFloor
    {
        get
        {
            return GlobalParameters.ADOPT_MAX_TO_FLOOR + Math.Max(this.maxAdoptNumber - this.maxAdoptNumberForever, 0);
        }
    }
    
    public int maxAdoptNumberForever
    {
        get 
        {
            if (_maxAdoptNumberForever < 2) 
            {
                _maxAdoptNumberForever = 2;
            }
            return _maxAdoptNumberForever; 
        }
        set 
        {
            _maxAdoptNumberForever = value;
        }
    }

	/// <summary>
	/// 爱心值
	/// </summary>
	private int _care;
	public int m_nCare
	{
		get
		{
			return this._care;
		}
		set
		{
            if (UserCareChanged != null && IsMyRealData)
            {
                GameBridge.yxClient.DispatchToMainThread(UserCareChanged, value);
            }
			this._care = value;
		}
	}
		
	public UnityEngine.Texture headIcon;

	/// <summary>
	/// 在线/离线
	/// </summary>
	public bool mIsOnline;
	
	/// <summary>
	/// 家族名称
	/// </summary>
	public string m_strFamilyName;


	/// <summary>
	/// 家族id
	/// </summary>
	public int m_nFamilyId;

	/// <summary>
	/// 家族职位:
	/// 1.首领
	/// 2.队长
	/// 3.副队
	/// 4.家族队员
	/// </summary>
	public int m_nFamilyPositionLv;

	/// <summary>
	/// 捐赠金额
	/// </summary>
	public int donateMoney;

	/// <summary>
	/// 当日家族活跃度
	/// </summary>
	public int todayFamilyLiveness;

	public bool HasFamily
	{
		get
		{
			return FamilyMgr.isTest || this.m_nFamilyId != 0;
		}
	}

	public string Log()
	{
		return CommonUtils.BuildStringWithSpace("[Userdata]", strUserId, userId, m_NickName, nPlate, m_nMainPetID, m_nMainPetType);
	}

	/// <summary>
	/// 翻牌获得的护花值
	/// </summary>
	private int userCarePool;

	/// <summary>
	/// 翻牌获得的主人经验
	/// </summary>
	private int userExpPool;

	/// <summary>
	/// 翻牌获得的宠物经验
	/// </summary>
	private int petsExpPool;

	/// <summary>
	/// 翻牌获得的铜币（被遛狗、被抚养）
	/// </summary>
	private int strokeCoins;

	/// <summary>
	/// 翻牌获取的铜币（翻牌库存的铜币，无论本人的狗狗，还是别人的）
	/// </summary>
	private int careCoins;

	/// <summary>
	/// 翻牌获得的铜币（遛别人的）
	/// </summary>
	private int settleCoins;

	/// <summary>
	/// 获取骨头奖励次数
	/// </summary>
	public int btyCoins = 0;

	/// <summary>
	/// 骨头出现次数
	/// </summary>
	public int btyCnt = 0;

	public List<BagItem> deferredCards;

	/// <summary>
	/// 翻牌获得的护花值
	/// </summary>
	/// <value>The user care pool.</value>
	public int UserCarePool
	{
		get
		{
			return userCarePool;
		}
		set
		{
			userCarePool = value;
		}
	}

	/// <summary>
	/// 翻牌获得的主人经验
	/// </summary>
	/// <value>The user exp pool.</value>
	public int UserExpPool
	{
		get
		{
			return userExpPool;
		}
		set
		{
			userExpPool = value;
		}
	}

	/// <summary>
	/// 翻牌获得的宠物经验
	/// </summary>
	/// <value>The pets exp pool.</value>
	public int PetsExpPool
	{
		get
		{
			return petsExpPool;
		}
		set
		{
			petsExpPool = value;
		}
	}

	/// <summary>
	/// 翻牌获得的铜币（被遛狗、被抚养）
	/// </summary>
	/// <value>The stroke coins.</value>
	public int StrokeCoins
	{
		get
		{
			return strokeCoins;
		}
		set
		{
			strokeCoins = value;
		}
	}

	/// <summary>
	/// 翻牌获取的铜币（翻牌库存的铜币，无论本人的狗狗，还是别人的）
	/// </summary>
	/// <value>The care coins.</value>
	public int CareCoins
	{
		get
		{
			return careCoins;
		}
		set
		{
			careCoins = value;
		}
	}

	/// <summary>
	/// 翻牌获得的铜币（遛别人的）
	/// </summary>
	/// <value>The settle coins.</value>
	public int SettleCoins {
		get {
			return settleCoins;
		}
		set {
			settleCoins = value;
		}
	}

    public override string ToString()
    {
        return string.Format("userId: {0}, nickName: {1}, level:{2}, img:{3}, ver:{4}, gender:{5}", userId, m_NickName, this.level, m_strHeadImg, m_nHeadImgVer, m_nGender);
    }

	/// <summary>
	/// 问号次数
	/// </summary>
	private int questionMarkCnt;

	/// <summary>
	/// 藏宝箱次数
	/// </summary>
	private int treasureCaseCnt;

	/// <summary>
	/// 最近一次交易的时间
	/// </summary>
	private DateTime lastTradeDateTime;

	/// <summary>
	/// 明辽异闻可开启的接受挑战次数
	/// </summary>
	private int mlycPlayCount;

	/// <summary>
	/// 最大愿望球可开启的接受挑战次数
	/// </summary>
	private int maxBallPlayCount;

	/// <summary>
	/// 第一次更改昵称会赠送宠坛小卡
	/// </summary>
	public int changeName;
    public int nDaiySignDays;

	public int vipDailyMLXC;

	public int vipDailyYGDF;
	
	/// <summary>
	/// 是否为5星狗
	/// </summary>
	public bool isStar5;

	/// <summary>
	/// 七日现金礼包状态(0-未购买 1-已购买, 第5天的时候体检开礼包)
	/// </summary>
	public int giftPackage;

	/// <summary>
	/// 问号次数
	/// </summary>
	/// <value>The question mark cnt.</value>
	public int QuestionMarkCnt
	{
		get
		{
			return questionMarkCnt;
		}
		set
		{
			questionMarkCnt = value;
		}
	}

	/// <summary>
	/// 藏宝箱次数
	/// </summary>
	/// <value>The treasure case cnt.</value>
	public int TreasureCaseCnt
	{
		get
		{
			return treasureCaseCnt;
		}
		set
		{
			treasureCaseCnt = value;
		}
	}

	/// <summary>
	/// 最近一次交易的时间
	/// </summary>
	/// <value>The last trade date time.</value>
	public DateTime LastTradeDateTime
	{
		get
		{
			return lastTradeDateTime;
		}
		set
		{
			lastTradeDateTime = value;
		}
	}

	/// <summary>
	/// 明辽异闻可开启的接受挑战次数
	/// </summary>
	/// <value>The MLYC play count.</value>
	public int MLYCPlayCount
	{
		get
		{
			return mlycPlayCount;
		}
		set
		{
			mlycPlayCount = value;
		}
	}

	/// <summary>
	/// 最大愿望球可开启的接受挑战次数
	/// </summary>
	/// <value>The max ball play count.</value>
	public int MaxBallPlayCount
	{
		get
		{
			return maxBallPlayCount;
		}
		set
		{
			maxBallPlayCount = value;
		}
	}

	public bool showGiftPackage
	{
		get
		{
			return this.giftPackage == 0 && BaseData.isGiftPackage;
		}
	}
	
	public bool isRealData = false;
	/// <summary>
	/// 解析街景
	/// </summary>
	/// <param name="table">Table.</param>
	public void ParseStreet(Hashtable table)
	{                        
		this.streetHouse.Parse(CommonUtils.GetVal<Hashtable>(table, "house"), "41700101");
		this.streetWindow.Parse(CommonUtils.GetVal<Hashtable>(table, "window"), "");
		this.streetDoor.Parse(CommonUtils.GetVal<Hashtable>(table, "door"), "");
		this.streetFloor.Parse(CommonUtils.GetVal<Hashtable>(table, "floor"), "42600101");
		this.streetPlant.Parse(CommonUtils.GetVal<Hashtable>(table, "plant"), "42500101");
		this.streetPlate.Parse(CommonUtils.GetVal<Hashtable>(table, "street_plate"), "41a00101");
		this.streetLamp.Parse(CommonUtils.GetVal<Hashtable>(table, "lamp"), "41900101");
		this.streetFence.Parse(CommonUtils.GetVal<Hashtable>(table, "fence"), "41800101");
	}

	/// <summary>
	/// 生成街景Hashtable
	/// </summary>
	/// <returns>The street table.</returns>
	public Hashtable GetStreetTable()
	{
		Hashtable table = new Hashtable();

		table["house"] = this.streetHouse.ToTable();
		table["window"] = this.streetWindow.ToTable();
		table["door"] = this.streetDoor.ToTable();
		table["floor"] = this.streetFloor.ToTable();
		table["plant"] = this.streetPlant.ToTable();
		table["street_plate"] = this.streetPlate.ToTable();
		table["lamp"] = this.streetLamp.ToTable();
		table["fence"] = this.streetFence.ToTable();

		return table;
	}

	/// <summary>
	/// 重置收集的街景信息
	/// </summary>
	/// <param name="item">Item.</param>
	public void ResetStreet(BagItem item)
	{
		switch ((PaintSubs)item.Sub)
		{
			case PaintSubs.House:
				{
					this.streetHouse.ItemId = item.sId;
					this.streetHouse.expire = item.expireDay.GetFormatDate();
				}
				break;
			case PaintSubs.Window:
				{
					this.streetWindow.ItemId = item.sId;
					this.streetWindow.expire = item.expireDay.GetFormatDate();
				}
				break;
			case PaintSubs.Floor:
				{
					this.streetFloor.ItemId = item.sId;
					this.streetFloor.expire = item.expireDay.GetFormatDate();
				}
				break;
			case PaintSubs.HouseSep:
				{
					this.streetFence.ItemId = item.sId;
					this.streetFence.expire = item.expireDay.GetFormatDate();
				}
				break;
			case PaintSubs.OutsidePlant:
				{
					this.streetPlant.ItemId = item.sId;
					this.streetPlant.expire = item.expireDay.GetFormatDate();
				}
				break;
			case PaintSubs.Doorplate:
				{
					this.streetPlate.ItemId = item.sId;
					this.streetPlate.expire = item.expireDay.GetFormatDate();
				}
				break;
			case PaintSubs.Lamp:
				{
					this.streetLamp.ItemId = item.sId;
					this.streetLamp.expire = item.expireDay.GetFormatDate();
				}
				break;
			case PaintSubs.Door:
				{
					this.streetDoor.ItemId = item.sId;
					this.streetDoor.expire = item.expireDay.GetFormatDate();
				}
				break;
		}
	}

	/// <summary>
	/// 房子道具Id
	/// </summary>
	/// <value>The house item identifier.</value>
	public string houseItemId
	{
		get
		{
			return this.streetHouse == null || CommonUtils.IsEmpty(this.streetHouse.ItemId) ? "41700101" : this.streetHouse.ItemId;
		}
		set
		{
			if (this.streetHouse == null)
			{
				this.streetHouse = new StreetUsedItemData();
			}
			this.streetHouse.ItemId = value;
		}
	}
	
	/// <summary>
	/// 窗户道具Id
	/// </summary>
	/// <value>The window item identifier.</value>
	public string windowItemId
	{
		get
		{
			return this.streetWindow == null || CommonUtils.IsEmpty(this.streetWindow.ItemId) ? string.Empty : this.streetWindow.ItemId;
		}
		set
		{
			if (this.streetWindow == null)
			{
				this.streetWindow = new StreetUsedItemData();
			}
			this.streetWindow.ItemId = value;
		}
	}
	
	/// <summary>
	/// 门道具Id
	/// </summary>
	/// <value>The door item identifier.</value>
	public string doorItemId
	{
		get
		{
			return this.streetDoor == null || CommonUtils.IsEmpty(this.streetDoor.ItemId) ? string.Empty : this.streetDoor.ItemId;
		}
		set
		{
			if (this.streetDoor == null)
			{
				this.streetDoor = new StreetUsedItemData();
			}
			this.streetDoor.ItemId = value;
		}
	}
	
	/// <summary>
	/// 地板道具Id
	/// </summary>
	/// <value>The floor item identifier.</value>
	public string floorItemId
	{
		get
		{
			return this.streetFloor == null || CommonUtils.IsEmpty(this.streetFloor.ItemId) ? "42600101" : this.streetFloor.ItemId;
		}
		set
		{
			if (this.streetFloor == null)
			{
				this.streetFloor = new StreetUsedItemData();
			}
			this.streetFloor.ItemId = value;
		}
	}
	
	/// <summary>
	/// 植物道具Id
	/// </summary>
	/// <value>The plant item identifier.</value>
	public string plantItemId
	{
		get
		{
			return this.streetPlant == null || CommonUtils.IsEmpty(this.streetPlant.ItemId) ? "42500101" : this.streetPlant.ItemId;
		}
		set
		{
			if (this.streetPlant == null)
			{
				this.streetPlant = new StreetUsedItemData();
			}
			this.streetPlant.ItemId = value;
		}
	}
	
	/// <summary>
	/// 门牌道具Id
	/// </summary>
	/// <value>The plate item identifier.</value>
	public string plateItemId
	{
		get
		{
			return this.streetPlate == null || CommonUtils.IsEmpty(this.streetPlate.ItemId) ? "41a00101" : this.streetPlate.ItemId;
		}
		set
		{
			if (this.streetPlate == null)
			{
				this.streetPlate = new StreetUsedItemData();
			}
			this.streetPlate.ItemId = value;
		}
	}
	
	/// <summary>
	/// 灯道具Id
	/// </summary>
	/// <value>The lamp item identifier.</value>
	public string lampItemId
	{
		get
		{
			return this.streetLamp == null || CommonUtils.IsEmpty(this.streetLamp.ItemId) ? "41900101" : this.streetLamp.ItemId;
		}
		set
		{
			if (this.streetLamp == null)
			{
				this.streetLamp = new StreetUsedItemData();
			}
			this.streetLamp.ItemId = value;
		}
	}
	
	/// <summary>
	/// 栅栏道具Id
	/// </summary>
	/// <value>The fence item identifier.</value>
	public string fenceItemId
	{
		get
		{
			return this.streetFence == null || CommonUtils.IsEmpty(this.streetFence.ItemId) ? "41800101" : this.streetFence.ItemId ;
		}
		set
		{
			if (this.streetFence == null)
			{
				this.streetFence = new StreetUsedItemData();
			}
			this.streetFence.ItemId = value;
		}
	}

	/// <summary>
	/// 使用的房子 街景
	/// </summary>
	private StreetUsedItemData streetHouse = new StreetUsedItemData();
	
	/// <summary>
	/// 使用的窗户 街景
	/// </summary>
	private StreetUsedItemData streetWindow = new StreetUsedItemData();
	
	/// <summary>
	/// 使用的门 街景
	/// </summary>
	private StreetUsedItemData streetDoor = new StreetUsedItemData();
	
	/// <summary>
	/// 使用的地面 街景
	/// </summary>
	private StreetUsedItemData streetFloor = new StreetUsedItemData();
	
	/// <summary>
	/// 使用的植物 街景
	/// </summary>
	private StreetUsedItemData streetPlant = new StreetUsedItemData();
	
	/// <summary>
	/// 使用的门牌号 街景
	/// </summary>
	private StreetUsedItemData streetPlate = new StreetUsedItemData();
	
	/// <summary>
	/// 使用的灯 街景
	/// </summary>
	private StreetUsedItemData streetLamp = new StreetUsedItemData();
	
	/// <summary>
	/// 使用的栅栏 街景
	/// </summary>
	private StreetUsedItemData streetFence = new StreetUsedItemData();

	public UserData CopyBaseInfo()
	{
		return new UserData()
		{
			m_NickName = m_NickName,
			level = level,
			m_nHeadImgVer = m_nHeadImgVer,
			m_strHeadImg = m_strHeadImg,
			vipBoneNum = vipBoneNum,
			userId = userId,
			m_nGender = m_nGender
		};

	}

}
