/*
 * Keeps the client-side state of a beauty contest and fills it from a per-contest cache file or
 * from server replies. Entries sit in mDict, grouped into blocks of 20 by ceil(number / 20). Both
 * the cache and the server paths end in ParseBeautyData and AddData, and AddData recomputes
 * m_nMaxNo after each insert. When M_nCurrNo is set close to m_nMaxNo, the next block is loaded.
 * Exit saves the blocks that are full and were refreshed from the server, then clears the state.
 * The class also sets the pet's walk and run animation from the move speed, and builds a ranking
 * list and vote-history lists.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Com.Zalsafen.Common.Data;
using Com.Zalsafen.Common.JSON;
using Com.Zalsafen.Common.Manager;
using Com.Zalsafen.Common.Plat;
using Com.Zalsafen.Common.Tool;
using Com.Zalsafen.Common.UI;
using Com.Zalsafen.Game.Const;
using Com.Zalsafen.Game.Data;
using Com.Zalsafen.Game.Manager;
using Com.Zalsafen.Game.Tool;
using UnityEngine;

public class BeautyMgr
{
	/// <summary>
	/// Set from the server's "finished" field (true when it equals 2). While true, M_nCurrNo no
	/// longer loads more blocks.
	/// </summary>
	private bool beautyIsFinished;

	/// <summary>
	/// Server time from the last get reply. ParseBeautyData writes it into mDictRecord for blocks
	/// that arrive from the server.
	/// </summary>
	private DateTime nowServerTime;

	/// <summary>
	/// Set when a get reply carries no bty_data, or when the contest is finished. It stops
	/// M_nCurrNo from requesting more blocks until GC resets it.
	/// </summary>
	private bool notHaveNewData;

	/// <summary>
	/// Set by FindRQ. While it is set, ParseBeautyGetMsg treats an empty reply as a failed find
	/// instead of parsing it. In the code shown, only GC clears it.
	/// </summary>
	[HideInInspector]
	public bool isInFindState;

	[HideInInspector]
	public bool isFindFail;

	/// <summary>
	/// Set when a find reply carries data. While true, M_nCurrNo does not request further blocks.
	/// </summary>
	[HideInInspector]
	public bool isNeedCheckData;

	/// <summary>
	/// Raised when a vote reply replaces an entry that is already in the rank table and lst is
	/// rebuilt.
	/// </summary>
	private bool isNeedUpdateList;

	/// <summary>
	/// Sign-up numbers start at 1, matching AddData's lower bound and the first block that
	/// EnterBeauty loads.
	/// </summary>
	public const int START_PET_NO = 1;

	private int m_nCurrNo;

	/// <summary>
	/// Highest sign-up number treated as loaded, computed by AddData. Example: if the highest block
	/// is 2 and it holds 7 entries, this is 27.
	/// </summary>
	public int m_nMaxNo;

	public int m_nMinNo;

	public BeautyData mCurrBeautydata;

	/// <summary>
	/// Outer key is the block index ceil(no / 20) and inner key is the sign-up number. For example,
	/// block 3 holds numbers 41 to 60.
	/// </summary>
	public Dictionary<int, Dictionary<int, BeautyData>> mDict = new Dictionary<int, Dictionary<int, BeautyData>>();

	/// <summary>
	/// Block indices already requested by M_nCurrNo, so repeated scrolling does not send the same
	/// request again. GC clears it.
	/// </summary>
	public List<int> requestedIdList = new List<int>();

	/// <summary>
	/// Per block, the last update time as a string. It comes from the cache file or from
	/// nowServerTime, and SaveBeautyToFile writes it back as last_update_time.
	/// </summary>
	private Dictionary<int, string> mDictRecord = new Dictionary<int, string>();

	/// <summary>
	/// Per block, true only when the block got server data in this session. Blocks read from the
	/// cache are set to false, and only blocks marked true are saved.
	/// </summary>
	private Dictionary<int, bool> mRecordFlag = new Dictionary<int, bool>();

	/// <summary>
	/// Contest id taken from the "id" of the most recently parsed entry. It names the cache file
	/// "beauty_&lt;id&gt;" and stays 0 until an entry is parsed.
	/// </summary>
	private int currentBeautyNO;

	/// <summary>
	/// Ranking list rebuilt by SortAndUpdateData, ordered by votes descending and numbered through
	/// rankId.
	/// </summary>
	public List<YxWrapItemData> lst = new List<YxWrapItemData>();

	/// <summary>
	/// Raw rank entries keyed by user id. Rank replies fill it, and vote replies only replace keys
	/// that are already present.
	/// </summary>
	public Dictionary<int, Hashtable> userRankDataDic = new Dictionary<int, Hashtable>();

	private bool hasParticipateBeauty;

	public List<YxWrapItemData> voteInfoList = new List<YxWrapItemData>();

	public List<YxWrapItemData> beVotedInfoList = new List<YxWrapItemData>();

	/// <summary>
	/// Created on first access through i.
	/// </summary>
	private static BeautyMgr _i;

	public ParamDtoDelegate _beautyCallback;

	public ParamDtoDelegate _findCallback;

	public bool BeautyIsFinished
	{
		get
		{
			return this.beautyIsFinished;
		}
		set
		{
			this.beautyIsFinished = value;
		}
	}

	public bool IsNeedUpdateList
	{
		get
		{
			return this.isNeedUpdateList;
		}
		set
		{
			this.isNeedUpdateList = value;
		}
	}

	public int M_nCurrNo
	{
		get
		{
			return this.m_nCurrNo;
		}
		set
		{
			// Prefetch runs only if the contest is not finished, the value really changes, and the
			// new position is within 5 of m_nMaxNo. Example: with m_nMaxNo 40, moving to 35
			// qualifies (40 - 35 = 5).
			if (!this.BeautyIsFinished && this.m_nCurrNo != value && this.m_nMaxNo - value <= 5)
			{
				// Requires at least one full block already loaded and no find result pending a
				// check.
				if (this.m_nMaxNo >= 20 && !this.isNeedCheckData)
				{
					if (!this.notHaveNewData)
					{
						// The next block index uses integer division. With m_nMaxNo 40 it is 3
						// (numbers 41 to 60); with 47 it is also 3, so a partly filled block is
						// fetched again.
						int num = this.m_nMaxNo / 20 + 1;
						// Skips blocks already requested or already holding 20 entries.
						if (!this.requestedIdList.Contains(num) && (!this.mDict.ContainsKey(num) || this.mDict[num].Count < 20))
						{
							this.LoadBeautyData(num);
							// The block is recorded as requested whether LoadBeautyData served it
							// from the cache or sent a server request.
							this.requestedIdList.Add(num);
						}
					}
					else
					{
						Debug.LogError("没有更多的选美数据！");
					}
				}
			}
			// The value is stored in every case, even when nothing was loaded.
			this.m_nCurrNo = value;
		}
	}

	public int CurrentBeautyNO
	{
		get
		{
			return this.currentBeautyNO;
		}
	}

	public bool HasParticipateBeauty
	{
		get
		{
			return this.hasParticipateBeauty;
		}
	}

	public void AddData(int no, BeautyData data)
	{
		// Ignores numbers below 1 and entries without pet data or home info.
		if (no >= 1 && data != null && data.m_petdata != null)
		{
			if (data.m_data != null)
			{
				// Same block mapping used everywhere: 20 goes to block 1, 21 goes to block 2.
				int num = Mathf.CeilToInt((float)no / 20f);
				if (!this.mDict.ContainsKey(num))
				{
					this.mDict[num] = new Dictionary<int, BeautyData>();
				}
				this.mDict[num][no] = data;
				// Finds the highest block index present.
				int num2 = 0;
				Dictionary<int, Dictionary<int, BeautyData>>.Enumerator enumerator = this.mDict.GetEnumerator();
				while (enumerator.MoveNext())
				{
					int current = enumerator.Current.Key;
					if (current >= num2)
					{
						num2 = current;
					}
				}
				// Counts every block below the highest as full and adds the real count of the
				// highest block. Example: blocks 1 and 3 present, block 3 holding 4 entries, gives
				// 2 * 20 + 4 = 44.
				this.m_nMaxNo = (num2 - 1) * 20 + this.mDict[num2].Count;
			}
		}
	}

	public BeautyData GetDataByNo(int no)
	{
		// Uses the same ceil(no / 20) block lookup as AddData. It returns null, with a warning,
		// when the number is not loaded.
		int num = Mathf.CeilToInt((float)no / 20f);
		if (this.mDict.ContainsKey(num) && this.mDict[num].ContainsKey(no))
		{
			return this.mDict[num][no];
		}
		DebugTool.LogWarning(new object[]
		{
			"没有选美数据 ",
			no
		});
		return null;
	}

	public static BeautyMgr i
	{
		get
		{
			if (BeautyMgr._i == null)
			{
				BeautyMgr._i = new BeautyMgr();
			}
			return BeautyMgr._i;
		}
	}

	private BeautyMgr()
	{
		// Binds the two delegates once, so callers always receive the same instances.
		this._findCallback = new ParamDtoDelegate(this.FindCallBack);
		this._beautyCallback = new ParamDtoDelegate(this.BeautyCallBack);
	}

	/// <summary>
	/// Clears the cached blocks, request history, record stamps and find flags. lst,
	/// userRankDataDic and m_nMaxNo are reset by EnterBeauty instead.
	/// </summary>
	private void GC()
	{
		this.mDict.Clear();
		this.requestedIdList.Clear();
		this.mDictRecord.Clear();
		this.notHaveNewData = false;
		this.mRecordFlag.Clear();
		this.isFindFail = false;
		this.isInFindState = false;
		this.isNeedCheckData = false;
	}

	private void HideOtherUI()
	{
		// Runs on the main thread, closing the bag and hiding the menu only when those UIs exist.
		GameBridge.yxClient.DispatchToMainThread(delegate(BaseDto dto)
		{
			if (BagUI.i != null)
			{
				BagUI.Unact();
			}
			if (MenuUI.i != null)
			{
				MenuUI.i.Hide();
			}
		}, null);
	}

	public void CallOnStartMove(float moveSpeed)
	{
		// A speed magnitude of at least 0.2 plays the run clip at 0.8 + 2|s|, so 0.5 gives 1.8.
		if (moveSpeed >= 0.2f || moveSpeed <= -0.2f)
		{
			float ani_s = 0.8f + 2f * Mathf.Abs(moveSpeed);
			NAIUtils.SetState(BeautyScene.i.m_curAI, "bty", "run", null, null);
			NAIUtils.PlayAnim(BeautyScene.i.m_curAI, "yd_run", ani_s, null, null, true);
		}
		else if (moveSpeed < 0.2f && moveSpeed > -0.2f && moveSpeed != 0f)
		{
			// Slower, non-zero speeds play the walk clip at 1 + (|s| + 0.2) * 3, so 0.1 gives 1.9.
			// A speed of exactly 0 changes no animation.
			float ani_s2 = 1f + (Mathf.Abs(moveSpeed) + 0.2f) * 3f;
			NAIUtils.SetState(BeautyScene.i.m_curAI, "bty", "walk", null, null);
			NAIUtils.PlayAnim(BeautyScene.i.m_curAI, "yd_walk", ani_s2, null, null, true);
		}
		// Moves the pet and closes the find panel for any speed, including 0.
		BeautyScene.i.m_curPet.Run1(moveSpeed);
		GameBridge.yxClient.DispatchToMainThread(delegate(BaseDto dto)
		{
			BeautyUI.i.DoOpenFind(false);
		}, null);
	}

	public void CallOnMoving(float moveSpeed)
	{
		string name = BeautyScene.i.m_curAI.curPetAIParam.curPlayAction.name;
		// Switches clips only when the current clip no longer matches the speed band. The boundary
		// here is 0.3, not the 0.2 used at start, and the AI state is not changed.
		if ((name == "yd_walk" && (moveSpeed >= 0.3f || moveSpeed <= -0.3f)) || (name == "yd_run" && moveSpeed < 0.3f && moveSpeed > -0.3f))
		{
			if (moveSpeed >= 0.3f || moveSpeed <= -0.3f)
			{
				// Example: walking and reaching 0.3 plays the run clip at 1.4.
				float ani_s = 0.8f + 2f * Mathf.Abs(moveSpeed);
				NAIUtils.PlayAnim(BeautyScene.i.m_curAI, "yd_run", ani_s, null, null, true);
			}
			else if (moveSpeed < 0.3f && moveSpeed > -0.3f)
			{
				// Example: running and dropping to 0 plays the walk clip at 1.6.
				float ani_s2 = 1f + (Mathf.Abs(moveSpeed) + 0.2f) * 3f;
				NAIUtils.PlayAnim(BeautyScene.i.m_curAI, "yd_walk", ani_s2, null, null, true);
			}
		}
		BeautyScene.i.m_curPet.Run1(moveSpeed);
	}

	public Transform GetCoinParent()
	{
		// Coins are parented to the current pet AI, or to nothing when no scene exists.
		if (BeautyScene.i != null)
		{
			return BeautyScene.i.m_curAI.transform;
		}
		return null;
	}

	public void EnterBeauty()
	{
		DebugTool.Log(new object[]
		{
			"[BeautyMgr.EnterBeauty]进入选美"
		});
		// Resets the ranking data and the loaded range before block 1 is loaded.
		this.lst.Clear();
		this.userRankDataDic.Clear();
		this.isNeedUpdateList = false;
		PetAICtrl.i.InitAI(AILocation.Beauty, true);
		this.m_nMaxNo = 1;
		this.m_nMinNo = 1;
		this.mCurrBeautydata = null;
		// The zone is updated here only on a cache hit. On a miss, a server request has been sent
		// and nothing is drawn yet.
		if (this.LoadBeautyData(1))
		{
			BeautyScene.i.UpdateZone();
		}
	}

	public void Exit()
	{
		Debug.Log("[BeautyMgr.Exit]离开选美");
		// SaveBeautyToFile must run before GC, because it reads mDict and mRecordFlag, which GC
		// clears. Reversing the order would save nothing.
		BeautyScene.i.GC();
		this.SaveBeautyToFile();
		this.GC();
	}

	public void BeautyCallBack(BaseDto dto)
	{
		DebugTool.Log(new object[]
		{
			"[BeautyMgr.BeautyCallBack] 收到数据"
		});
		if (BeautyScene.i != null)
		{
			BeautyScene.i.UpdateZone();
		}
		// Hides the wait indicator after the scene zone is refreshed.
		UIParent.GetUI<WaitUI>().SetShow(false);
	}

	public void BeautySetStart(int startPlate)
	{
		if (BeautyScene.i != null)
		{
			BeautyScene.i.SetStart(startPlate);
		}
		UIParent.GetUI<WaitUI>().SetShow(false);
	}

	public void FindCallBack(BaseDto dto)
	{
	}

	public void FindDirect(int findRQNo)
	{
		DebugTool.Log(new object[]
		{
			"[BeautyMgr.FindDirect] 查询完毕，跳转到",
			findRQNo,
			"面前"
		});
		// Closes the find button, moves the scene to the found plate, and ends the find UI. If the
		// plate is still not loaded, it shows a tip.
		BeautyUI.i.CloseFindBtn();
		if (BeautyScene.i != null)
		{
			BeautyScene.i.SetStart(findRQNo);
		}
		if (BeautyUI.i != null)
		{
			BeautyUI.i.FindFinish();
		}
		BeautyData dataByNo = this.GetDataByNo(findRQNo);
		if (dataByNo == null)
		{
			TipMgr.i.Alert(LocalLang.Street.STREET_TIP5);
		}
	}

	public void FindFail()
	{
		// Only ends the find UI and changes no data flags.
		if (BeautyUI.i != null)
		{
			BeautyUI.i.FindFinish();
		}
	}

	public List<YxWrapItemData> GetVoteInfoList()
	{
		return this.voteInfoList;
	}

	public List<YxWrapItemData> GetBeVotedInfoList()
	{
		return this.beVotedInfoList;
	}

	/// <summary>
	/// Returns false when the plate is already loaded. Otherwise it requests the block holding the
	/// plate, starting at offset (ceil(plate / 20) - 1) * 20. Example: plate 45 gives offset 40.
	/// </summary>
	public bool FindRQ(int plate)
	{
		if (this.m_nMaxNo >= plate)
		{
			return false;
		}
		this.isInFindState = true;
		int num = Mathf.CeilToInt((float)plate / 20f);
		int numBegin = (num - 1) * 20;
		BeautyUI.i.SendGetMsg(numBegin);
		return true;
	}

	public bool LoadBeautyData(int idx)
	{
		DebugTool.Log(new object[]
		{
			"加载选美数据（本地缓存）"
		});
		if (this.currentBeautyNO != 0)
		{
			// The cache file is registered only once a contest id is known.
			FileMgr.i.AddFile("beauty_" + this.currentBeautyNO, PrisaLin.rwPath + "beauty_" + this.currentBeautyNO + "_" + BaseData.clientNativeVer);
		}
		string text = "beauty_" + this.currentBeautyNO + "bty_data_" + idx;
		Hashtable val = FileMgr.i.GetVal<Hashtable>("beauty_" + this.currentBeautyNO, "bty_data_" + idx);
		Debug.Log("----------------------------------------------------------------------------------------------------fileName:" + text);
		// On a cache miss, it asks the server for the block at offset (idx - 1) * 20 unless the
		// block is already full in memory. Example: idx 3 sends offset 40.
		if (val == null)
		{
			if (!this.mDict.ContainsKey(idx) || this.mDict[idx].Count < 20)
			{
				int num = (idx - 1) * 20;
				Debug.Log("没有数据,向服务器请求.请求id ： " + num);
				BeautyUI.i.SendGetMsg(num);
				return false;
			}
		}
		Hashtable val2 = CommonUtils.GetVal<Hashtable>(val, "bty_data_json");
		string val3 = CommonUtils.GetVal<string>(val, "last_update_time");
		// Records the cached timestamp and marks the block as not refreshed, so Exit will not
		// rewrite it unless server data arrives later.
		this.mDictRecord[idx] = val3;
		this.mRecordFlag[idx] = false;
		// Missing entries or a stale timestamp also trigger a server request for the same offset.
		if (val2 == null || !this.DataIsValid(val3))
		{
			int num2 = (idx - 1) * 20;
			Debug.Log("数据过期,向服务器请求.请求id ： " + num2);
			BeautyUI.i.SendGetMsg(num2);
			return false;
		}
		IDictionaryEnumerator enumerator = val2.GetEnumerator();
		while (enumerator.MoveNext())
		{
			object current = enumerator.Key;
			Hashtable h = (Hashtable)val2[current];
			Debug.Log("btyDataJson : " + (h == null));
			// Cached entries are added without stamping the block as server data.
			this.ParseBeautyData(h, false, true);
		}
		Debug.Log("xxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxx");
		UIParent.GetUI<WaitUI>().SetShow(false);
		return true;
	}

	/// <summary>
	/// Returns false for an empty time. Otherwise the data is valid while its age, measured against
	/// the current server time, is below BtyConst.UPDATE_INTERVAL_HOUR. DateTime.Parse throws on
	/// text it cannot parse.
	/// </summary>
	private bool DataIsValid(string lastRequestTime)
	{
		bool result = true;
		if (CommonUtils.IsEmpty(lastRequestTime))
		{
			return false;
		}
		DateTime t = DateTime.Parse(lastRequestTime);
		DateTime t2 = BaseData.nowServerDateTime;
		Debug.Log(string.Format("Idx 上次更新时间 ： {0}   当前时间 ：  {1}", t, t2));
		TimeSpan timeSpan = t2 - t;
		Debug.Log("两次更新时间相差 ： " + timeSpan);
		if (timeSpan.TotalHours >= BtyConst.UPDATE_INTERVAL_HOUR)
		{
			result = false;
		}
		return result;
	}

	private void SaveBeautyToFile()
	{
		// Registers the same file name and path that LoadBeautyData uses, so each contest and
		// client version gets its own cache.
		FileMgr.i.AddFile("beauty_" + this.currentBeautyNO, PrisaLin.rwPath + "beauty_" + this.currentBeautyNO + "_" + BaseData.clientNativeVer);
		Dictionary<int, Dictionary<int, BeautyData>>.Enumerator enumerator = this.mDict.GetEnumerator();
		while (enumerator.MoveNext())
		{
			int current = enumerator.Current.Key;
			bool recordFlag;
			// Saves only blocks refreshed from the server in this session that also hold a full 20
			// entries.
			if (!this.mRecordFlag.TryGetValue(current, out recordFlag) || !recordFlag)
			{
				Debug.Log(string.Format("第{0}段数据没有更新,不用存储!", current));
			}
			else if (this.mDict[current].Count < 20)
			{
				Debug.Log(string.Format("第{0}段数据没满20条,不用存储!", current));
			}
			else
			{
				Hashtable hashtable = new Hashtable();
				Hashtable hashtable2 = new Hashtable();
				// The key names and nesting here must match what LoadBeautyData and
				// ParseBeautyData read back.
				hashtable["last_update_time"] = this.mDictRecord[current];
				Dictionary<int, BeautyData>.Enumerator enumerator2 = this.mDict[current].GetEnumerator();
				while (enumerator2.MoveNext())
				{
					int current2 = enumerator2.Current.Key;
					Hashtable hashtable3 = new Hashtable();
					BeautyData beautyData = this.mDict[current][current2];
					hashtable3["sign_id"] = current2;
					hashtable3["tickets"] = beautyData.m_nVote;
					hashtable3["id"] = this.currentBeautyNO;
					Hashtable hashtable4 = new Hashtable();
					Hashtable hashtable5 = new Hashtable();
					// Names are Base64-encoded because ParseUserData decodes them.
					hashtable5["nick_name"] = CommonUtils.Base64Encode(beautyData.m_data.m_strUserName);
					hashtable5["user_id"] = beautyData.m_data.m_strUserId;
					hashtable5["user_level"] = beautyData.m_data.m_nLv;
					hashtable5["plate"] = beautyData.m_data.m_nPlate;
					hashtable5["user_care"] = beautyData.m_data.m_nCare;
					hashtable5["user_popu"] = beautyData.m_data.m_nPopular;
					// A true gender is written as 1 and false as 2. ParseUserData maps odd values
					// to true, so the value round-trips.
					hashtable5["user_gender"] = ((!beautyData.m_data.m_bGender) ? 2 : 1);
					hashtable5["family_name"] = CommonUtils.Base64Encode(beautyData.m_data.m_strFamName);
					hashtable5["pet_head_img"] = beautyData.m_data.m_strPetHead;
					hashtable5["head_img"] = beautyData.m_data.m_userdata.m_strHeadImg;
					hashtable5["head_img_ver"] = beautyData.m_data.m_userdata.m_nHeadImgVer;
					hashtable4["user_data"] = hashtable5;
					hashtable4["clothes"] = beautyData.m_Clothes;
					Hashtable hashtable6 = new Hashtable();
					hashtable6["type"] = beautyData.m_petdata.m_PetType;
					hashtable6["pets_name"] = CommonUtils.Base64Encode(beautyData.m_petdata.m_NickName);
					Hashtable hashtable7 = new Hashtable();
					hashtable7["fbx_scale"] = beautyData.m_petdata.mFbxScaleStage;
					Hashtable hashtable8 = new Hashtable();
					hashtable8["base"] = beautyData.m_petdata.skinBase;
					hashtable8["blend"] = beautyData.m_petdata.skinBlend;
					hashtable8["alpha"] = beautyData.m_petdata.alpha;
					hashtable8["mask"] = beautyData.m_petdata.mask;
					hashtable8["sign"] = beautyData.m_petdata.sign;
					hashtable8["particle"] = beautyData.m_petdata.particle;
					hashtable8["particle_color"] = beautyData.m_petdata.particleColor;
					hashtable8["foot_color"] = beautyData.m_petdata.footPrintColor;
					hashtable7["skin"] = hashtable8;
					hashtable6["pets_data_json"] = hashtable7;
					hashtable4["pets_data"] = hashtable6;
					hashtable3["bty_data_json"] = hashtable4;
					// Entries are keyed by sign-up number inside the block.
					hashtable2[current2] = hashtable3;
				}
				hashtable["bty_data_json"] = hashtable2;
				FileMgr.i.AddVal("beauty_" + this.currentBeautyNO, "bty_data_" + current, hashtable);
			}
		}
	}

	public void ParseBeautySignUpMsg(JSONObject json)
	{
		Debug.LogError("解析选美报名消息");
		Debug.Log("发送数据： " + json.SendDataJosn);
		Debug.Log("接收数据： " + json.RecdDataJosn);
		// Each sign-up reply advances the join achievement and the join task by 1.
		AchievementMgr.i.UpdateAchievementProgress(ETaskActionType.E_JOIN_BEAUTY, 1, true);
		TaskMgr.i.UpdateTaskProgress(ETaskActionType.E_JOIN_BEAUTY, 1, true, string.Empty, false);
	}

	public void ParseBeautyGetMsg(JSONObject json)
	{
		Debug.LogError("发送数据： " + json.SendDataJosn);
		Debug.LogError("接收数据： " + json.RecdDataJosn);
		// Server time from the reply becomes the stamp for blocks parsed from this reply.
		string Recd = json.GetRecd<string>("now_server_time");
		this.nowServerTime = DateTime.Parse(Recd);
		Debug.Log("nowServerTime : " + this.nowServerTime);
		int recd = json.GetRecd<int>("finished");
		this.BeautyIsFinished = (recd == 2);
		Debug.Log("BeautyIsFinished :" + this.BeautyIsFinished);
		// In a running contest, entries go into mDict under their sign-up numbers.
		if (!this.BeautyIsFinished)
		{
			Hashtable recd2 = json.GetRecd<Hashtable>("bty_data");
			// During a find, an empty reply marks the find as failed and returns without touching
			// other state.
			if (this.isInFindState)
			{
				if (recd2 == null || recd2.Count == 0)
				{
					this.isFindFail = true;
					return;
				}
				this.isNeedCheckData = true;
			}
			if (recd2 != null)
			{
				IDictionaryEnumerator enumerator = recd2.GetEnumerator();
				while (enumerator.MoveNext())
				{
					string text = enumerator.Key as string;
					Hashtable val = CommonUtils.GetVal<Hashtable>(recd2, text);
					if (val != null)
					{
						this.ParseBeautyData(val, true, true);
					}
					else
					{
						Debug.LogWarning("没有获取到选美数据 key ： " + text);
					}
				}
			}
			else
			{
				Debug.LogWarning("没有最新的选美数据，不再发送请求！");
				// A reply with no bty_data stops further block loading.
				this.notHaveNewData = true;
			}
		}
		else
		{
			// In a finished contest, entries are parsed without being added, sorted, and then
			// stored under their rank rather than their sign-up number.
			List<BeautyData> list = new List<BeautyData>();
			List<BeautyData> list2 = new List<BeautyData>();
			Hashtable recd3 = json.GetRecd<Hashtable>("bty_data");
			if (this.isInFindState)
			{
				if (recd3 == null || recd3.Count == 0)
				{
					this.isFindFail = true;
					return;
				}
				this.isNeedCheckData = true;
			}
			if (recd3 != null)
			{
				IDictionaryEnumerator enumerator2 = recd3.GetEnumerator();
				while (enumerator2.MoveNext())
				{
					string key = enumerator2.Key as string;
					Hashtable val2 = CommonUtils.GetVal<Hashtable>(recd3, key);
					if (val2 != null)
					{
						BeautyData beautyData = this.ParseBeautyData(val2, true, false);
						if (beautyData != null)
						{
							list2.Add(beautyData);
						}
					}
				}
			}
			int count = list2.Count;
			// Insertion sort using VoteBiger puts the most votes first. Votes 5, 9, 7 become 9, 7,
			// 5.
			for (int i = 0; i < count; i++)
			{
				bool flag = true;
				for (int j = 0; j < list.Count; j++)
				{
					if (this.VoteBiger(list2[i], list[j]))
					{
						list.Insert(j, list2[i]);
						flag = false;
						break;
					}
				}
				if (flag)
				{
					list.Add(list2[i]);
				}
			}
			for (int k = 0; k < list.Count; k++)
			{
				this.AddData(k + 1, list[k]);
				// If the local user holds rank 1, the champion achievement is advanced.
				if (k + 1 == 1 && list[k].m_data.m_strUserId == UserMgr.i.strMyUserId)
				{
					AchievementMgr.i.UpdateAchievementProgress(ETaskActionType.E_CHAMPION_OF_BEAUTY, 1, true);
				}
			}
			// Finished results arrive in one reply, so no further blocks are requested.
			this.notHaveNewData = true;
		}
	}

	private BeautyData ParseBeautyData(Hashtable table, bool isFormServer, bool isAdd = true)
	{
		BeautyData beautyData = new BeautyData();
		beautyData.m_data = new HomeInfoData();
		beautyData.m_petdata = new PetData();
		int val = CommonUtils.GetVal<int>(table, "id");
		// Every parsed entry overwrites the contest id, so the last entry decides the cache file
		// name.
		this.currentBeautyNO = val;
		int val2 = CommonUtils.GetVal<int>(table, "tickets");
		beautyData.m_nVote = val2;
		int val3 = CommonUtils.GetVal<int>(table, "sign_id");
		beautyData.m_nApplyNO = val3;
		Debug.LogWarning("报名序列号 : " + val3);
		// Server entries stamp their block with the reply's server time and mark it for saving on
		// Exit.
		if (isFormServer)
		{
			int key = Mathf.CeilToInt((float)val3 / 20f);
			this.mDictRecord[key] = this.nowServerTime.ToString();
			this.mRecordFlag[key] = true;
		}
		Hashtable val4 = CommonUtils.GetVal<Hashtable>(table, "bty_data_json");
		if (val4 != null)
		{
			Hashtable val5 = CommonUtils.GetVal<Hashtable>(val4, "user_data");
			Hashtable val6 = CommonUtils.GetVal<Hashtable>(val4, "pets_data");
			// Pet data must be parsed before user data, because ParseUserData picks the head
			// texture from m_PetType.
			this.ParsePetData(val6, beautyData);
			string val7 = CommonUtils.GetVal<string>(val4, "clothes");
			beautyData.m_Clothes = val7;
			this.ParseUserData(val5, beautyData);
		}
		// isAdd is false only for finished-contest results, which ParseBeautyGetMsg stores by rank
		// instead.
		if (isAdd)
		{
			this.AddData(val3, beautyData);
		}
		return beautyData;
	}

	private void ParseUserData(Hashtable userJson, BeautyData data)
	{
		// Nick and family names arrive Base64-encoded. Each value is copied to both HomeInfoData
		// and its nested user data.
		string text = CommonUtils.GetVal<string>(userJson, "nick_name");
		data.m_data.m_strUserName = CommonUtils.Base64Decode(text);
		data.m_data.m_userdata.m_NickName = CommonUtils.Base64Decode(text);
		string val = CommonUtils.GetVal<string>(userJson, "gmt_modified");
		data.updateTime = val;
		int val2 = CommonUtils.GetVal<int>(userJson, "user_id");
		data.m_data.m_strUserId = val2.ToString();
		data.m_data.m_userdata.userId = val2;
		int val3 = CommonUtils.GetVal<int>(userJson, "user_level");
		data.m_data.m_nLv = val3;
		data.m_data.m_userdata.m_nLv = val3;
		int val4 = CommonUtils.GetVal<int>(userJson, "plate");
		data.m_data.m_nPlate = val4;
		data.m_data.m_userdata.nPlate = val4;
		int val5 = CommonUtils.GetVal<int>(userJson, "user_care");
		data.m_data.m_nCare = val5;
		data.m_data.m_userdata.m_nCare = val5;
		int val6 = CommonUtils.GetVal<int>(userJson, "user_popu");
		data.m_data.m_nPopular = val6;
		data.m_data.m_userdata.m_nPopu = val6;
		int val7 = CommonUtils.GetVal<int>(userJson, "user_gender");
		// Odd gender values become true and even values false. The raw value is kept as well.
		data.m_data.m_bGender = ((val7 % 2 != 0) ? true : false);
		data.m_data.m_userdata.m_nGender = val7;
		data.m_data.m_userdata.m_strHeadImg = CommonUtils.GetVal<string>(userJson, "head_img");
		data.m_data.m_userdata.m_nHeadImgVer = CommonUtils.GetVal<int>(userJson, "head_img_ver");
		Hashtable val8 = CommonUtils.GetVal<Hashtable>(userJson, "user_data_json");
		// The family name is read from the top level when present, otherwise from the nested
		// user_data_json.
		if (userJson.ContainsKey("family_name"))
		{
			data.m_data.m_strFamName = CommonUtils.Base64Decode(CommonUtils.GetVal<string>(userJson, "family_name"));
			data.m_data.m_userdata.m_strFamilyName = CommonUtils.Base64Decode(CommonUtils.GetVal<string>(userJson, "family_name"));
		}
		else
		{
			data.m_data.m_strFamName = CommonUtils.Base64Decode(CommonUtils.GetVal<string>(val8, "family_name"));
			data.m_data.m_userdata.m_strFamilyName = CommonUtils.Base64Decode(CommonUtils.GetVal<string>(val8, "family_name"));
		}
		PetTypeData dataById;
		// Unknown pet types fall back to the default type's head texture.
		if (PetTypeCfgMgr.i.HasId(data.m_petdata.m_PetType))
		{
			dataById = PetTypeCfgMgr.i.GetDataById(data.m_petdata.m_PetType);
		}
		else
		{
			dataById = PetTypeCfgMgr.i.GetDataById(PetTypeCfgMgr.DftTypeId);
		}
		data.m_data.m_strPetHead = dataById.m_strHeadTex;
	}

	private void ParsePetData(Hashtable petJson, BeautyData data)
	{
		// Skin fields are read from pets_data_json.skin. Only the pet name is Base64-decoded.
		int val = CommonUtils.GetVal<int>(petJson, "type");
		data.m_petdata.m_PetType = val;
		string val2 = CommonUtils.GetVal<string>(petJson, "pets_name");
		data.m_petdata.m_NickName = CommonUtils.Base64Decode(val2);
		Hashtable val3 = CommonUtils.GetVal<Hashtable>(petJson, "pets_data_json");
		data.m_petdata.mFbxScaleStage = CommonUtils.GetVal<int>(val3, "fbx_scale");
		Hashtable val4 = CommonUtils.GetVal<Hashtable>(val3, "skin");
		data.m_petdata.skinBase = CommonUtils.GetVal<string>(val4, "base");
		data.m_petdata.skinBlend = CommonUtils.GetVal<string>(val4, "blend");
		data.m_petdata.alpha = CommonUtils.GetVal<int>(val4, "alpha");
		data.m_petdata.mask = CommonUtils.GetVal<string>(val4, "mask");
		data.m_petdata.sign = CommonUtils.GetVal<string>(val4, "sign");
		data.m_petdata.particle = CommonUtils.GetVal<string>(val4, "particle");
		data.m_petdata.particleColor = CommonUtils.GetVal<string>(val4, "particle_color");
		data.m_petdata.footPrintColor = CommonUtils.GetVal<string>(val4, "foot_color");
	}

	public void ParseBeautyVoteMsg(JSONObject json)
	{
		Debug.LogError("解析选美投票消息");
		Debug.LogError("发送数据： " + json.SendDataJosn);
		Debug.LogError("接收数据： " + json.RecdDataJosn);
		// The optional user_data block refreshes the local user's data.
		if (json.RecdHasKey("user_data"))
		{
			Hashtable recd = json.GetRecd<Hashtable>("user_data");
			UserMgr.i.ParseUserData(recd, true);
		}
		// Parses the single voted entry the same way ParseBeautyData does. It does not stamp
		// mDictRecord, so the vote alone does not mark the block for saving.
		Hashtable recd2 = json.GetRecd<Hashtable>("bty_data");
		if (recd2 != null)
		{
			BeautyData beautyData = new BeautyData();
			beautyData.m_data = new HomeInfoData();
			beautyData.m_petdata = new PetData();
			int val = CommonUtils.GetVal<int>(recd2, "id");
			this.currentBeautyNO = val;
			int val2 = CommonUtils.GetVal<int>(recd2, "tickets");
			beautyData.m_nVote = val2;
			int val3 = CommonUtils.GetVal<int>(recd2, "sign_id");
			beautyData.m_nApplyNO = val3;
			Hashtable val4 = CommonUtils.GetVal<Hashtable>(recd2, "bty_data_json");
			Hashtable val5 = CommonUtils.GetVal<Hashtable>(val4, "pets_data");
			this.ParsePetData(val5, beautyData);
			string val6 = CommonUtils.GetVal<string>(val4, "clothes");
			beautyData.m_Clothes = val6;
			Hashtable val7 = CommonUtils.GetVal<Hashtable>(val4, "user_data");
			this.ParseUserData(val7, beautyData);
			this.AddData(val3, beautyData);
			// m_strUserId comes from an int, so parsing it back gives the rank key.
			int key = int.Parse(beautyData.m_data.m_strUserId);
			// The rank list is updated only for users it already contains.
			if (this.userRankDataDic.ContainsKey(key))
			{
				this.userRankDataDic[key] = recd2;
				this.SortAndUpdateData();
				this.isNeedUpdateList = true;
			}
		}
	}

	public void ParseBeautyRankMsg(JSONObject json)
	{
		Debug.LogError("解析选美排行消息");
		Debug.LogError("发送数据： " + json.SendDataJosn);
		Debug.LogError("接收数据： " + json.RecdDataJosn);
		Hashtable recd = json.GetRecd<Hashtable>("bty_data");
		if (recd != null)
		{
			IDictionaryEnumerator enumerator = recd.GetEnumerator();
			while (enumerator.MoveNext())
			{
				string key = enumerator.Key as string;
				// Keys are user id strings. int.Parse throws on any key that is not numeric.
				this.userRankDataDic[int.Parse(key)] = CommonUtils.GetVal<Hashtable>(recd, key);
			}
			this.SortAndUpdateData();
		}
		else
		{
			Debug.LogError("选美没有最新的排行榜信息！");
			// With no rank data, BeautyUI is told it cannot continue updating.
			BeautyUI.i.isCanToEndUpdate = false;
		}
		Debug.Log("ParseBeautyRankMsg : " + this.userRankDataDic.Count);
	}

	private void SortAndUpdateData()
	{
		List<BeautyData> list = new List<BeautyData>();
		Dictionary<int, Hashtable>.Enumerator enumerator = this.userRankDataDic.GetEnumerator();
		while (enumerator.MoveNext())
		{
			Hashtable current = enumerator.Current.Value;
			BeautyData beautyData = new BeautyData();
			beautyData.m_data = new HomeInfoData();
			beautyData.m_petdata = new PetData();
			int val = CommonUtils.GetVal<int>(current, "id");
			// Parsing rank entries also overwrites currentBeautyNO.
			this.currentBeautyNO = val;
			int val2 = CommonUtils.GetVal<int>(current, "tickets");
			beautyData.m_nVote = val2;
			int val3 = CommonUtils.GetVal<int>(current, "sign_id");
			beautyData.m_nApplyNO = val3;
			Hashtable val4 = CommonUtils.GetVal<Hashtable>(current, "bty_data_json");
			Hashtable val5 = CommonUtils.GetVal<Hashtable>(val4, "pets_data");
			this.ParsePetData(val5, beautyData);
			string val6 = CommonUtils.GetVal<string>(val4, "clothes");
			beautyData.m_Clothes = val6;
			Hashtable val7 = CommonUtils.GetVal<Hashtable>(val4, "user_data");
			this.ParseUserData(val7, beautyData);
			list.Add(beautyData);
		}
		this.lst.Clear();
		int count = list.Count;
		for (int i = 0; i < count; i++)
		{
			bool flag = true;
			// Insertion sort with VoteBiger rebuilds lst from scratch on every call.
			for (int j = 0; j < this.lst.Count; j++)
			{
				if (this.VoteBiger(list[i], (BeautyData)this.lst[j]))
				{
					this.lst.Insert(j, list[i]);
					flag = false;
					break;
				}
			}
			if (flag)
			{
				this.lst.Add(list[i]);
			}
		}
		// Ranks are assigned 1 to count in list order.
		for (int k = 0; k < count; k++)
		{
			((BeautyData)this.lst[k]).rankId = k + 1;
		}
	}

	/// <summary>
	/// Returns true when b1 should come before b2: more votes, or equal votes and an update time
	/// that is not later. Examples: 10 against 8 gives true; 10 against 10 with b1 updated earlier
	/// gives true.
	/// </summary>
	public bool VoteBiger(BeautyData b1, BeautyData b2)
	{
		bool result = true;
		if (b1.m_nVote > b2.m_nVote)
		{
			result = true;
		}
		else if (b1.m_nVote < b2.m_nVote)
		{
			result = false;
		}
		else if (b1.m_nVote == b2.m_nVote)
		{
			if (CommonUtils.DateParse(b1.updateTime) <= CommonUtils.DateParse(b2.updateTime))
			{
				result = true;
			}
			else
			{
				result = false;
			}
		}
		return result;
	}

	public void DoBeautySignUpFail()
	{
		// A failed sign-up is treated as already participated and shown as a tip.
		this.hasParticipateBeauty = true;
		TipMgr.i.Alert(LocalLang.Beauty.BEAUTY_HAS_PARTICIPATE);
	}

	public void ParseGetBeautyVoteInfoMsg(JSONObject json)
	{
		// Both lists are replaced on each reply. They stay empty when their section is missing or
		// empty.
		this.beVotedInfoList.Clear();
		this.voteInfoList.Clear();
		Hashtable recd = json.GetRecd<Hashtable>("bty_data");
		Hashtable val = CommonUtils.GetVal<Hashtable>(recd, "bty_vote_data_json");
		Hashtable val2 = CommonUtils.GetVal<Hashtable>(val, "be_voted_data");
		if (val2 != null && val2.Count > 0)
		{
			this.beVotedInfoList = this.ParseVoteData(val2, false);
		}
		Hashtable val3 = CommonUtils.GetVal<Hashtable>(val, "vote_data");
		if (val3 != null && val3.Count > 0)
		{
			this.voteInfoList = this.ParseVoteData(val3, true);
			for (int i = 0; i < this.voteInfoList.Count; i++)
			{
				// The first vote entry belonging to the local user is copied into the be-voted
				// list as a non-vote item.
				if (this.voteInfoList[i].userId == UserMgr.i.MyUserId)
				{
					BeautyData beautyData = (BeautyData)this.voteInfoList[i];
					BeautyData beautyData2 = new BeautyData();
					beautyData2.m_data = new HomeInfoData();
					beautyData2.userId = beautyData.userId;
					beautyData2.m_data.m_strUserId = beautyData2.userId.ToString();
					beautyData2.m_data.m_strUserName = beautyData.m_data.m_strUserName;
					beautyData2.m_data.m_userdata.userId = beautyData.m_data.m_userdata.userId;
					beautyData2.m_data.m_userdata.m_NickName = beautyData.m_data.m_strUserName;
					beautyData2.m_nVote = beautyData.m_nVote;
					beautyData2.m_data.m_userdata.m_strHeadImg = beautyData.m_data.m_userdata.m_strHeadImg;
					beautyData2.m_data.m_userdata.m_strHeadImg = CommonUtils.URLDecode(beautyData2.m_data.m_userdata.m_strHeadImg);
					beautyData2.m_data.m_userdata.m_nHeadImgVer = beautyData.m_data.m_userdata.m_nHeadImgVer;
					beautyData2.updateTime = beautyData.updateTime;
					beautyData2.isVoteInfo = false;
					bool flag = true;
					// Keeps the be-voted list newest first. The strict comparison places the copy
					// after any entries with an equal update time.
					for (int j = 0; j < this.beVotedInfoList.Count; j++)
					{
						if (CommonUtils.DateParse(beautyData2.updateTime) > CommonUtils.DateParse(((BeautyData)this.beVotedInfoList[j]).updateTime))
						{
							this.beVotedInfoList.Insert(j, beautyData2);
							flag = false;
							break;
						}
					}
					if (flag)
					{
						this.beVotedInfoList.Add(beautyData2);
					}
					break;
				}
			}
		}
	}

	/// <summary>
	/// Builds items from every value of hash and URL-decodes head images. The result is ordered by
	/// gmt_modified, newest first.
	/// </summary>
	private List<YxWrapItemData> ParseVoteData(Hashtable hash, bool isVoteData)
	{
		List<YxWrapItemData> list = new List<YxWrapItemData>();
		List<BeautyData> list2 = new List<BeautyData>();
		IDictionaryEnumerator enumerator = hash.GetEnumerator();
		while (enumerator.MoveNext())
		{
			Hashtable hashtable = enumerator.Value as Hashtable;
			BeautyData beautyData = new BeautyData();
			beautyData.m_data = new HomeInfoData();
			beautyData.userId = CommonUtils.GetVal<int>(hashtable, "user_id");
			beautyData.m_data.m_strUserId = beautyData.userId.ToString();
			beautyData.m_data.m_strUserName = CommonUtils.Base64Decode(CommonUtils.GetVal<string>(hashtable, "nick_name"));
			beautyData.m_data.m_userdata.userId = beautyData.userId;
			beautyData.m_data.m_userdata.m_NickName = beautyData.m_data.m_strUserName;
			beautyData.m_nVote = CommonUtils.GetVal<int>(hashtable, "tickets");
			beautyData.m_data.m_userdata.m_strHeadImg = CommonUtils.GetVal<string>(hashtable, "head_img");
			beautyData.m_data.m_userdata.m_strHeadImg = CommonUtils.URLDecode(beautyData.m_data.m_userdata.m_strHeadImg);
			beautyData.m_data.m_userdata.m_nHeadImgVer = CommonUtils.GetVal<int>(hashtable, "head_img_ver");
			beautyData.updateTime = CommonUtils.GetVal<string>(hashtable, "gmt_modified");
			beautyData.isVoteInfo = isVoteData;
			list2.Add(beautyData);
		}
		int count = list2.Count;
		for (int i = 0; i < count; i++)
		{
			bool flag = true;
			for (int j = 0; j < list.Count; j++)
			{
				// Because >= is used, an item with an equal time goes before existing ones.
				// Hashtable enumeration order is unspecified, so the order of ties is not fixed.
				if (CommonUtils.DateParse(list2[i].updateTime) >= CommonUtils.DateParse(((BeautyData)list[j]).updateTime))
				{
					list.Insert(j, list2[i]);
					flag = false;
					break;
				}
			}
			if (flag)
			{
				list.Add(list2[i]);
			}
		}
		return list;
	}
}
