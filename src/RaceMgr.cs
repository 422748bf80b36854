/*
 * Central singleton for the pet race minigame. It holds the tuning constants that the scene, AI
 * and UI read, the static tables loaded from the race and race-award XML, and the state of the
 * player's pet for the current race. A race runs as InitRace, then PrepareRace (which has
 * RaceScene fill allRacers), then DoReady and StartRace. It ends once DoRunEnd has been called for
 * every racer, which triggers DoRaceEnd and hands the results to RaceUI. Barrier hits, boosts,
 * jumps and track changes are forwarded here to RaceScene, RaceAIScript and NAIUtils, while
 * fSpeed, the player's animation speed, is kept clamped. The Parse*Msg methods store server
 * replies as records, counters, rankings and pet data of other users for the UI to read.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Xml;

using UnityEngine;

using Com.Zalsafen.Common.Factory;
using Com.Zalsafen.Common.JSON;
using Com.Zalsafen.Common.Tool;
using Com.Zalsafen.Common.UI;
using Com.Zalsafen.Game.Manager;

/// <summary>
/// Reached through the static i property and kept between races, so InitRace or GC is what clears
/// its race state.
/// </summary>
public class RaceMgr
{
	[HideInInspector]
	static public float sceneFactor = 1.95f;

	/// <summary>
	/// Filled by the Xml setter from the children of the node whose id is 1, keyed by each child's
	/// id.
	/// </summary>
	static public Dictionary<int, AIIntelligence> aiIntelligenceDic =new Dictionary<int, AIIntelligence>();
	/// <summary>
	/// Filled by the Xml setter from the node whose id is 2; each value keeps the child's "ai"
	/// attribute as raw text.
	/// </summary>
	static public Dictionary<int, AIDistribution> aiDistributionDic =new Dictionary<int, AIDistribution>();
	/// <summary>
	/// Keyed first by the award node's id (1 when the node has none), then by each child's id; read
	/// through GetRaceAward.
	/// </summary>
	static public Dictionary<int, Dictionary<int, RaceAwardItem>> raceAwardDic =new Dictionary<int, Dictionary<int, RaceAwardItem>>();

	#region 配置文件相关参数
	// 赌注席位到胜者所需要的消耗
	private int betResult = 3;
	// 跑道Y坐标
	public Vector3[] petsStartPosition = {
		new Vector3(-58,0,115),
		new Vector3(-58,0,58),
		new Vector3(-58,0,0),
		new Vector3(-58,0,-56),
		new Vector3(-58,0,-114)
	};
	// 障碍出现的位置信息
	public int[] barrierPositionZ = { -114, -56, 0, 58, 115 };
	// 镜头的初始位置
	public Vector3 cameraStartPosition = new Vector3(38, 363, -785);
	// speed控制playerpet的移动速度系数 0.6是为了控制快慢
	private string resourcePath = "Prefab/race/";
	/// <summary>
	/// Scales configured speeds into scene units: SpecialStartSpeed 100 becomes 60 in StartRace,
	/// and AddSpeed(50) adds 30 to the run speed.
	/// </summary>
	private float speedFactor = 0.6f;
	private int perScreenLength = 360;
	// AI开始提前移动的时间
	private float specialMinTime = 0.1f;
	private float specialMaxTime = 0.5f;
	// AI开始的速度相对较慢
	private float aiStartMaxTime = 1f;
	private float aiStartMinTime = 0.2f;
	// 加减速度
	private int speedAccelerate = 60;
	// 蓄力起跑的速度（速度曲线的峰顶值）
	private int specialStartSpeed = 100;
	// 合法的最大速度（越过这个值的速度等同这个值）
	private int raceMaxSpeed = 300;
	// 第一个开始是track前9个是普通track（每个长度780）
	private int trackInterval = 780;
	// 前两个环境的长度为1000
	private int surroundingInterval = 1000;
	// 起终点Track长度780
	private int startIntervalTrack = 780;
	/// <summary>
	/// GetTerminalPositionX subtracts this as the last step past the final track.
	/// </summary>
	private int terminalIntervalTrack = 425;
	// 镜头相对的终点偏移110偏移
	private int cameraIntervalTerminal = 110;
	// 镜头相对的pet偏移50偏移
	private int cameraIntervalRacer = 50;
	// 镜头相对背景的位置偏移 // 550偏移
	private int cameraIntervalBackground = 550;
	// pet相对的终点偏移45偏移
	private int racerIntervalTerminal = 45;
	// 初始化赛道的位置
	private Vector3 firstTrackPosition = new Vector3(-670,0, 0);
	// 初始化赛道的旋转角度
	private Vector3 trackEuler = Vector3.zero;
	// 初始化赛道的缩放比例
	private Vector3 trackScale = Vector3.one;
	// 初始化环境道具的位置
	private Vector3 firstSurroundingPosition = Vector3.zero;
	// 初始化环境道具的旋转角度
	private Vector3 surroundingEuler = Vector3.zero;
	// 初始化环境道具的缩放比例
	private Vector3 surroundingScale = Vector3.one;
	// 里程碑的位置
	private Vector3 mileStonePosition = new Vector3(-350, -16, -87);
	// 初级赛跑赛道个数
	private int primaryTarckNumber = 3;
	// 中级赛跑赛道个数
	private int intermediateTarckNumber = 5;
	// 高级赛跑赛道个数
	private int advancedTarckNumber = 8;
	// 专业赛跑赛道个数
	private int professionTarckNumber = 12;
	// 赛道上道具的X偏移量
	private int raceItemOffsetX = -100;
	// 初级赛跑加速道具初始数量
	private int primaryItemNum = 6;
	// 初级赛跑加速道具之间的距离
	private int primaryItemInterval = 350;
	// 中级赛跑加速道具初始数量
	private int intermediateItemNum = 12;
	// 中级赛跑加速道具之间的距离
	private int intermediateItemInterval = 300;
	// 高级赛跑加速道具初始数量
	private int advancedItemNum = 20;
	// 高级赛跑加速道具之间的距离
	private int advancedItemInterval = 300;
	// 专业赛跑加速道具初始数量
	private int professionItemNum = 30;
	// 专业赛跑加速道具之间的距离
	private int professionItemInterval = 300;
	// 有效的宠物移动距离
	private int validMoveDistance = 50;
	// 跳跃此时距离放生的偏移
	private int jumpOffset = 10;
	// 初始跳跃速度
	private int jumpSpeedY = 320;
	// 闯关模式跨栏之间的距离
	private int hurdlesInterval = 250;
	// 加速道具不加速的距离
	private int[] acceleratorInterval = { 100, 120, 140, 160, 180, 200 };
	// 加速的速度
	private int acceleratedSpeed = 50;
	// 闯关模式，游戏里面offset和现实距离的换算因子
	private int convertFactor = 20;
	#endregion





	/// <summary>
	/// Best hurdle distance from the server; ParseRaceInitMsg sets it to 0 when the reply carries
	/// none.
	/// </summary>
	public float raceHurdleRecord;
	/// <summary>
	/// This counter, the two below and lastRaceHurdleTime are overwritten only when their keys
	/// appear in the init reply; otherwise they keep their previous value.
	/// </summary>
	public int raceChallengeNum;
	public int racePromotionNum;
	public int raceHurdleNum;
	public string lastRaceHurdleTime;

	public bool isNeedParse;

	/// <summary>
	/// 
	/// Singleton
	/// 
	/// </summary>

	private static RaceMgr _i = null;
	/// <summary>
	/// Creates the single instance on first access and runs Init on it then; later accesses return
	/// the same object.
	/// </summary>
	public static RaceMgr i
	{
		get{
			if (_i == null)
			{
				_i = new RaceMgr();
				_i.Init();
			}
			return _i;
		}
	}

	private void Init()
	{
	}

	/// <summary>
	/// Resets the per-race state as InitRace does, but also drops currentPet and the cached pet
	/// data of other users, so the next InitRace reloads the pet from GlobalParameters.
	/// </summary>
	public void GC()
	{
		currentPet = null;

		currentRaceType = RaceType.NONE;

		finishedPets.Clear();

		allRacers.Clear();

		playerHurdlingDistance = 0;

		coinNum = 0;
		energyNum = 0;
		bindBoneNum = 0;

		hurdleRandom = 0;
		hurdleCollectCount = 0;

		selectedTrackIdx = 0;

		betResult = 0;

		realWinnnerIdx = 0;

		currentRacers = 0;

		addedAcceleratorInterval = 0;

		fSpeed = 0;

		itemList.Clear();

		frdPetDataDic.Clear();
	}


	#region pet信息列表
	/// <summary>
	/// Animation speed passed to NAIUtils.PlayAnim for the player's pet; every change in this class
	/// except the resets to 0 clamps it to the minFSpeed..maxFSpeed range.
	/// </summary>
	[HideInInspector]
	public float fSpeed;
	/// <summary>
	/// InitRace only fills this when it is null, so a chosen pet survives until GC.
	/// </summary>
	private PetData currentPet;
	private int coinNum;
	private int energyNum;
	private int bindBoneNum;
	/// <summary>
	/// Drawn in PrepareRace for the hurdle race and reported to RaceUI at its end; 0 in other
	/// modes.
	/// </summary>
	private int hurdleRandom;
	private int hurdleCollectCount;
	private int selectedTrackIdx;
	/// <summary>
	/// Id of the first racer reported to DoRunEnd; the bet race reads it as the winner.
	/// </summary>
	private int realWinnnerIdx;
	/// <summary>
	/// Number of DoRunEnd calls needed before DoRaceEnd fires, copied from allRacers.Count after
	/// the scene has prepared the race.
	/// </summary>
	private int currentRacers;
	private float playerHurdlingDistance;
	/// <summary>
	/// 5 in challenge and promotion races, 2 in the hurdle race, 1 in the bet race; the
	/// track-change methods move it and use id - 1 to index petsStartPosition.
	/// </summary>
	private int palyerTrackId;
	private RaceType raceType;
	//闯关获得博士新任
	private int championPoints;
	private float endlessJourney;
	
	// 当前种族的类型（第三方赛跑模式用）
	private RaceType currentRaceType;

	// 道具类型
	public List<int> itemList = new List<int>();

	// 当前已经添加的加速道具
	private int addedAcceleratorInterval;
	
	// 玩家对应的Track索引（0中／1下／2上）
	// 玩家pet控制信息
	[HideInInspector]
	public float minFSpeed = 1.3f;
	
	[HideInInspector]
	public float maxFSpeed = 2.6f;

	/// <summary>
	/// Keyed by user id, filled by ParseFrdPetsData and cleared only by GC.
	/// </summary>
	public Dictionary<int, PetData> frdPetDataDic=new Dictionary<int, PetData>();

	#endregion

	#region 赛跑比赛相关
	// 获取配置表XML文件
	static public string Xml {
		// A null value leaves both tables untouched. Outer nodes pick the table by their id
		// attribute: 1 fills aiIntelligenceDic, 2 fills aiDistributionDic, and any other id, or
		// none (type stays 0), is skipped. A repeated child id makes Dictionary.Add throw and a
		// non-numeric value makes int.Parse throw, leaving the tables partly filled since they
		// were cleared first.
		set {
			if (value ==null)
			{
				return;
			}
			Debug.Log("加载 race xml");
			
			aiIntelligenceDic.Clear();
			aiDistributionDic.Clear();

			XmlNodeList xml = XMLFactory.GetChildNodes(value);
			//
			foreach (XmlNode item in xml)
			{
				int type = 0;
				foreach (XmlAttribute attr in item.Attributes)
				{
					switch(attr.Name)
					{
					case "id":
						type = int.Parse(attr.Value);
						break;
					}
				}
				
				if (type == 1)
				{
					foreach (XmlNode child in item.ChildNodes)
					{
						AIIntelligence aiIntelligenceItem = new AIIntelligence();
						foreach (XmlAttribute attr in child.Attributes)
						{
							switch(attr.Name)
							{
							case "id":
								aiIntelligenceItem.id = int.Parse(attr.Value);
								break;
							case "avoid":
								aiIntelligenceItem.avoidProbality = int.Parse(attr.Value);
								break;
							case "added":
								aiIntelligenceItem.addedProbality  = int.Parse(attr.Value);
								break;
							}
						}
						aiIntelligenceDic.Add(aiIntelligenceItem.id,aiIntelligenceItem);
					}
				}
				else if (type == 2)
				{
					foreach (XmlNode child in item.ChildNodes)
					{
						AIDistribution aiDistributionItem = new AIDistribution();
						foreach (XmlAttribute attr in child.Attributes)
						{
							switch(attr.Name)
							{
							case "id":
								aiDistributionItem.id = int.Parse(attr.Value);
								break;
							case "ai":
								aiDistributionItem.ai = attr.Value;
								break;
							}
						}
						aiDistributionDic.Add(aiDistributionItem.id,aiDistributionItem);
					}
				}
			}
		}
	}
	
	static public string xmlAward {
		// Null is ignored. Nodes sharing an id merge into one inner table, and a repeated child id
		// overwrites the earlier award instead of throwing.
		set {
			if (value ==null)
			{
				return;
			}
			Debug.Log("加载 race award xml");
			
			raceAwardDic.Clear();

			XmlNodeList xml = XMLFactory.GetChildNodes(value);

			foreach (XmlNode item in xml)
			{
				int type = 1;
				foreach (XmlAttribute attr in item.Attributes)
				{
					switch(attr.Name)
					{
					case "id":
						type = int.Parse(attr.Value);
						break;
					}
				}
				
				// The inner table is created only once per type so that later nodes with the same
				// id add to it.
				if (!raceAwardDic.ContainsKey(type))
				{
					raceAwardDic[type] = new Dictionary<int, RaceAwardItem>();
				}
	
				foreach (XmlNode child in item.ChildNodes)
				{
					RaceAwardItem raceAwardItem = new RaceAwardItem();
					foreach (XmlAttribute attr in child.Attributes)
					{
						switch(attr.Name)
						{
						case "id":
							raceAwardItem.id = int.Parse(attr.Value);
							break;
						case "gold":
							raceAwardItem.gold = int.Parse(attr.Value);
							break;
						case "exp":
							raceAwardItem.exp = int.Parse(attr.Value);
							break;
						}
					}
					raceAwardDic[type][raceAwardItem.id] = raceAwardItem;
				}
			}
		}
	}
	
    #endregion
	#region 序列化依赖接口

	/// <summary>
	/// 
	/// 序列化依赖接口
	/// 
	/// </summary>

	// 当前Pet信息
	public PetData CurrentPet
	{
		get{return currentPet;}
	}

	// 闯关模式传送带随机中宠物方位
	public int HurdleRandom
	{
		get{return hurdleRandom;}
	}

	public int HurdleCollectCount
	{
		get{return hurdleCollectCount;}
		set{hurdleCollectCount = value;}
	}

	// 被选中的哪一列赛道
	public int SelectedTrackIdx
	{
		get{return selectedTrackIdx;}
	}

	// 获取下注名次
	public int BetResult
	{
		get{return betResult;}
	}

	// 玩家宠物对应的跑道位置（1中／0下／2上）
	public int PalyerTrackId
	{
		get{return palyerTrackId;}
	}

	// 配置表的文件路径
	public string ResourcePath
	{
		get{return resourcePath;}
	}

	// 根据宠物的不同速度转化成 unity中的速度因子
	public float SpeedFactor
	{
		get{return speedFactor;}
	}

	// 用于换算实际距离和跑道长度
	public int PerScreenLength
	{
		get{return perScreenLength;}
	}

	public int ChampionPoints
	{
		get{return championPoints;}
	}

	// AI踩点随机所用的变量
	public float SpecialMinTime
	{
		get{return specialMinTime;}
	}

	public float SpecialMaxTime
	{
		get{return specialMaxTime;}
	}

	// 非蓄力起跑时AI的提早时间
	public float AIStartMaxTime
	{
		get{return aiStartMaxTime;}
	}

	public float AIStartMinTime
	{
		get{return aiStartMinTime;}
	}

	// 游戏里面的变速大小
	public int SpeedAccelerate
	{
		get{return speedAccelerate;}
	}

	// 蓄力时候速度变化曲线的顶峰值
	public int SpecialStartSpeed
	{
		get{return specialStartSpeed;}
	}

	// 合法的最大速度
	public int RaceMaxSpeed
	{
		get{return raceMaxSpeed;}
	}

	// 跑道的长度
	public int TrackInterval
	{
		get{return trackInterval;}
	}
	
	// 环境道具的长度
	public int SurroundingInterval
	{
		get{return surroundingInterval;}
	}

	// 第一个track至第二个track距离的位置
	public int StartIntervalTrack
	{
		get{return startIntervalTrack;}
	}

	// 第一个track至第终点面距离的位置
	public int TerminalIntervalTrack
	{
		get{return terminalIntervalTrack;}
	}

	// 终点和镜头的间隔
	public int CameraIntervalTerminal
	{
		get{return cameraIntervalTerminal;}
	}

	// pet和镜头的间隔
	public int CameraIntervalRacer
	{
		get{return cameraIntervalRacer;}
	}

	public int CameraIntervalBackground
	{
		get{return cameraIntervalBackground;}
	}
	
	// 终点和宠物的头部的间隔
	public int RacerIntervalTerminal
	{
		get{return racerIntervalTerminal;}
	}
	
	// 第一个track的起点位置 
	public Vector3 FirstTrackPosition
	{
		get{return firstTrackPosition;}
	}
	
	// 进入旋涡的角度
	public Vector3 TrackEuler
	{
		get{return trackEuler;}
	}

	// 跑道的缩放比例
	public Vector3 TrackScale
	{
		get{return trackScale;}
	}

	// 第一个背景道具相对第一个track的起始位置
	public Vector3 FirstSurroundingPosition
	{
		get{return firstSurroundingPosition;}
	}

	// 树木的角度
	public Vector3 SurroundingEuler
	{
		get{return surroundingEuler;}
	}

	// 树木的缩放比例
	public Vector3 SurroundingScale
	{
		get{return surroundingScale;}
	}

	public Vector3 MileStonePosition
	{
		get{return mileStonePosition;}
	}

	// 初级赛跑赛道个数
	public int PrimaryTarckNumber
	{
		get{return primaryTarckNumber;}
	}

	// 中级赛跑赛道个数
	public int IntermediateTarckNumber
	{
		get{return intermediateTarckNumber;}
	}

	// 高级赛跑赛道个数
	public int AdvancedTarckNumber
	{
		get{return advancedTarckNumber;}
	}

	// 专业赛跑赛道个数
	public int ProfessionTarckNumber
	{
		get{return professionTarckNumber;}
	}

	public float EndlessJourney
	{
		get{return endlessJourney;}
		set{endlessJourney = value;}
	}

	public int RaceItemOffsetX
	{
		get{return raceItemOffsetX;}
	}

	// 初级赛跑加速道具初始数量
	public int PrimaryItemNum
	{
		get{return primaryItemNum;}
	}

	// 初级赛跑加速道具之间的距离
	public int PrimaryItemInterval
	{
		get{return primaryItemInterval;}
	}

	// 中级赛跑加速道具初始数量
	public int IntermediateItemNum
	{
		get{return intermediateItemNum;}
	}

	// 中级赛跑加速道具之间的距离
	public int IntermediateItemInterval
	{
		get{return intermediateItemInterval;}
	}

	// 高级赛跑加速道具初始数量
	public int AdvancedItemNum
	{
		get{return advancedItemNum;}
	}
	
	// 高级赛跑加速道具之间的距离
	public int AdvancedItemInterval
	{
		get{return advancedItemInterval;}
	}
	
	// 专业赛跑加速道具初始数量
	public int ProfessionItemNum
	{
		get{return professionItemNum;}
	}
	
	// 专业赛跑加速道具之间的距离
	public int ProfessionItemInterval
	{
		get{return professionItemInterval;}
	}

	// 有效的宠物移动距离
	public int ValidMoveDistance
	{
		get{return validMoveDistance;}
	}

	// 跳跃此时距离发生的偏移
	public int JumpOffset
	{
		get{return jumpOffset;}
	}

	// 初始跳跃速度
	public int JumpSpeedY
	{
		get{return jumpSpeedY;}
	}
	
	// 当前种族类型（第三方跑模式用）
	public RaceType CurrentRaceType
	{
		get{return currentRaceType;}
		set{currentRaceType = value;}
	}
	
	// 闯关模式跨栏之间的距离
	public int HurdlesInterval
	{
		get{return hurdlesInterval;}
	}
	
	// 起始条件
	public int[] AcceleratorInterval
	{
		get{return acceleratorInterval;}
	}

	// 速度
	public int AcceleratedSpeed
	{
		get{return acceleratedSpeed;}
	}

	// 换算因子
	public int ConvertFactor
	{
		get{return convertFactor;}
	}
	#endregion

	#region 赛跑的动作选择

	// PlayerPet跨障碍（只有玩家 影响了速度，AI直接让跑完这段的时间统一）
	public void OnRunOnBarrier(GameObject barrier, RaceItem type)
	{
		// Applies a barrier hit to the player's pet. XIANGJIAO cuts RaceScene.PetRunSpeed by 40%
		// and destroys the barrier; KUALAN cuts it by 50% and plays the hurdle animation. Any
		// other item leaves reduceTemp at 0, so speed is unchanged and only the run animation
		// restarts. Example: run speed 200 hit by XIANGJIAO loses 80 and drops to 120, and fSpeed
		// loses 80 / RaceAIScript.i.fSpeedFactor before the clamp.
		NNPetAI pet = RaceScene.i.racePet.GetComponent<NNPetAI>();
		// 目前每种障碍物只有一种效果
		float reduceTemp = 0;
		if (type == RaceItem.XIANGJIAO)
		{
			// 降速最大只能到40%
			reduceTemp = 0.4f;
			GameObject.Destroy(barrier);
		}
		else if (type == RaceItem.KUALAN)
		{
			reduceTemp = 0.5f;
			barrier.GetComponent<RaceHurdles>().DoAnimHurdles();
		}
		else
		{
			
		}
		// 降速最大只能到50%
		float reduceSpeed = RaceScene.i.PetRunSpeed * reduceTemp;
		RaceScene.i.PetRunSpeed -= reduceSpeed;
		fSpeed -= reduceSpeed/RaceAIScript.i.fSpeedFactor;
		fSpeed = Mathf.Clamp(fSpeed, minFSpeed, maxFSpeed);
		
		if(type == RaceItem.KUALAN || type == RaceItem.XIANGJIAO)
		{
			DebugTool.LogError("111111111111111111111111111111111111111111111111111111111  " + Time.time.ToString());
			string aniName = string.Empty;
			if(type == RaceItem.XIANGJIAO)
			{
				aniName = "yd_skid";
				RaceScene.i.playAnimWhenFall = true;
			}
			else if(type == RaceItem.KUALAN)
			{
				aniName = "zl_qiangunfan_race";
				// playAnimWhenFall is read by RaceScene: XIANGJIAO sets it, while KUALAN sets it
				// only when the pet is not jumping.
				if(RaceScene.i.IsJump)
				{
					RaceScene.i.playAnimWhenFall = false;
				}
				else
				{
					RaceScene.i.playAnimWhenFall = true;
				}
			}
			// EndFangun runs as the callback of this animation; fSpeed goes along with it so the
			// run resumes at the reduced speed.
			NAIUtils.PlayAnim(pet, aniName, 2, EndFangun, fSpeed, true);
			AudioFactory.i.PlaySound("Audio/Sound/race_down", false);
		}
		else
		{
			NAIUtils.PlayAnim(pet, "yd_run", fSpeed, null, null, true);
		}
	}
	//播放完翻滚后回到跑步，当且仅在跨栏过程中判定
	private void EndFangun(NAICallbackDelegateParam param)
	{
		DebugTool.LogError("111111111111111111111111111111111111111111111111111111111  " + Time.time.ToString());
		NNPetAI pet = RaceScene.i.racePet.GetComponent<NNPetAI>();
		// Expects the float speed that OnRunOnBarrier handed to PlayAnim together with this
		// callback.
		float speed = (float)param.param;
		NAIUtils.PlayAnim(pet, "yd_run", speed, null, null, true);
	}
	#endregion

	#region 赛跑有关信息的时间和进度确定
	// pet跨越障碍物
	public void DoBarrier(GameObject barrier, RaceItem type, GameObject pet)
	{
		// Null pets are ignored; the player's pet takes the speed penalty here and any other racer
		// is handed to RaceAIScript.
		if (pet == null)
		{
			return;
		}

		// 目前只有玩家受到了严苛的接受障碍
		if (pet == RaceScene.i.racePet.gameObject)
		{
			OnRunOnBarrier(barrier, type);
		}
		else
		{
			RaceAIScript.i.DoBarrierAI(barrier, pet, type);
		}
	}

	// 下注功能中，操纵AI跳跃
	public void DoBetAI(GameObject barrier, RaceItem type, GameObject pet, int idx)
	{
		if (pet == null)
		{
			return;
		}
		RaceAIScript.i.DoBetAI(barrier, type, pet, idx);
	}

	/// <summary>
	/// Same routing as DoBarrier with the item fixed to KUALAN; pet is compared directly, so a null
	/// pet goes to the RaceAIScript branch.
	/// </summary>
	public void DoHurdle(GameObject barrier, GameObject pet)
	{
		// 目前只有玩家受到了严苛的接受障碍
		if (pet == RaceScene.i.racePet.gameObject)
		{
			OnRunOnBarrier(barrier, RaceItem.KUALAN);
		}
		else
		{
			RaceAIScript.i.DoBarrierAI(barrier, pet, RaceItem.KUALAN);
		}
	}

	/// <summary>
	/// Only the player's pet gets a shield; calls for AI racers do nothing.
	/// </summary>
	public void DoRaceShield(GameObject pet)
	{
		// 目前只有玩家受到了严苛的接受障碍
		if (pet == RaceScene.i.racePet.gameObject)
		{
			RaceScene.i.DoRaceShield();
		}
	}
	#endregion
	#region AI 赛跑中的障碍效果select
	// 准备赛跑
	public void PrepareRace(RaceType type, RacerItem[] racers, int betTrackIdx=0)
	{
		// Records the type and bet track even for RaceType.NONE, which then stops. Every other
		// mode sets palyerTrackId first, lets RaceScene fill allRacers, and then copies
		// allRacers.Count into currentRacers so DoRunEnd knows how many finishes to wait for.
		currentRaceType = type;
		// 制作赛跑（手动／无尽／下注／AI）
		selectedTrackIdx = betTrackIdx;
		
		if (type == RaceType.NONE)
		{
			return;
		}
		else if(type == RaceType.CHALLENGERACE
		        || type == RaceType.PROMOTIONPRIMARYRACE
				|| type == RaceType.PROMOTIONINTERMEDIATERACE
				|| type == RaceType.PROMOTIONADVANCEDRACE
				|| type == RaceType.PROMOTIONPROFESSIONRACE)
		{
			palyerTrackId = 5;
			RaceScene.i.PrepareRace(type, racers);
			currentRacers = allRacers.Count;
			RaceAIScript.i.InitAIPets(type, allRacers, palyerTrackId);
		}
		else if (type == RaceType.HURDlERACE)
		{
			palyerTrackId = 2;
			RaceScene.i.PrepareRace(type, racers);
			currentRacers = allRacers.Count;
			// Drawn again for each hurdle race, and the collect count starts over at 0.
			hurdleRandom = CommonUtils.GetRandomInt(1, 11);
			hurdleCollectCount = 0;
			Debug.Log("hurdleRandom : " + hurdleRandom);
		}
		else if(type == RaceType.BETRACE)
		{
			palyerTrackId = 1;
			// 道具制作（限定最多2个）
			int itemNum = PrimaryItemNum;
			itemList.Clear();
			
			// Builds PrimaryItemNum (6) random types; addedCount tracks the 2s, and when a third 2
			// is drawn it is redrawn until it is not 2 and the count drops back, so the list holds
			// at most two 2s. Example: draws 2, 0, 2, 2 keep the first three and redraw the
			// fourth.
			int addedCount = 0;
			for (int i = 0; i < itemNum; i++)
			{
				int type1 = CommonUtils.GetRandomInt(0, 3);
				if (type1 == 2)
				{
					addedCount++;
				}
				if (addedCount > 2)
				{
					for (; type1 == 2; type1 = CommonUtils.GetRandomInt(0, 3))
					{
					}
					addedCount--;
				}
				itemList.Add(type1);
			}
			// 赛跑生成
			RaceScene.i.PrepareBetRace(itemList, racers);
			currentRacers = allRacers.Count;
		}
	}

	// 开始赌注赛的AI
	public void StartBetRace()
	{
		// Uses betResult from ParseRaceBetMsg and itemList from PrepareRace, so both must have run
		// before this call.
		RaceAIScript.i.InitBetRace(selectedTrackIdx, betResult, itemList, allRacers);
		RaceUI.i.StartBetRace();
	}
	// 各个将活动准备,暂时定时1秒后开始
	public void DoReady()
	{
		// The hurdle race starts no AI here; the bet race also starts the scene race at this
		// point.
		RaceScene.i.DoReady();
		if (currentRaceType != RaceType.HURDlERACE)
		{
			RaceAIScript.i.DoAIStart();
			if (currentRaceType == RaceType.BETRACE)
			{
				RaceScene.i.StartRace();
			}
		}
	}
	#endregion

	#region 开始赛跑
	// 开始跑
	public void StartRace(bool isSpecialStart)
	{
		// 上升超越后的滑降过程中，若速度超过240左右（注：每两帧向下加速度1）平稳滑降为100左右，原来弧度极其不合理
		// 因此直接将开始加速过程中的滑降弧度修改掉
		// 之前的特殊起跑速度100
		
		// 特殊起跑时候的速度 
		float specialSpeed =0;
		// A charged start gives specialSpeed 100 * 0.6 = 60 and fSpeed 0.5 + 60 / 40 = 2.0. A
		// normal start leaves specialSpeed at 0, so fSpeed is 1.2, which the clamp raises to
		// minFSpeed 1.3.
		if (isSpecialStart)
		{	// 与速度表测试的结果一样
			specialSpeed = SpecialStartSpeed * SpeedFactor;
		}
		if (specialSpeed>float.Epsilon)
		{	// 原来的
			fSpeed = 0.5f + specialSpeed/40;
		}
		else
		{
			fSpeed = 1.2f + specialSpeed/15;
		}
		fSpeed = Mathf.Clamp(fSpeed, minFSpeed, maxFSpeed);
		
		RaceScene.i.StartRace(specialSpeed, fSpeed);
		
	}

	// 更新赛跑的时间
	public void UpdateRaceTime(float time)
	{
		RaceUI.i.UpdateRaceTime(time);
	}
	// 更新板上赛跑的里程
	public void UpdateRaceLength(float length)
	{
		// 相对于跨栏距离为0的绝对偏移
		playerHurdlingDistance = length;
		// The stored distance is what DoRaceEnd reports for the hurdle race.
		RaceUI.i.UpdateRaceLength(playerHurdlingDistance);
	}
	#endregion

	#region 结束赛跑

	// 获得终点线的坐标
	public float GetTerminalPositionX()
	{
		// 起点
		float positionX = firstTrackPosition.x;
		// 起点和终点的相差track数量
		positionX -= trackInterval * (RaceScene.i.addedTrack + primaryTarckNumber - 1);
		// 终点和最近track的位置(有地块可以停止出现，因为最近的track是界标，而不是地块)
		positionX -= terminalIntervalTrack;
		// Example with no added track: -670 - 780 * (0 + 3 - 1) - 425 = -2655; the track count is
		// primaryTarckNumber plus RaceScene.i.addedTrack.
		return positionX;
	}

	// 赛跑结束
	public void RaceEnd()
	{	
		// Shows the result screen and resets the race AI.
		RaceUI.i.RaceEnd();
		PetAICtrl.i.InitAI(AILocation.Race, true);
	}


	// 合并超速长度，就是最大值的影响
	public void AccelerateRacer(float swapLength)
	{
		// 计算速度参考（每次速度增大的距离默认75pix = 1136mixH）
		// 换算实际速度速度
		float offLength = SpeedFactor * swapLength * 75/1136;
		// Example: a swapLength of 1136 gives 0.6 * 1136 * 75 / 1136 = 45, which goes to RaceScene
		// and, divided by RaceAIScript.i.fSpeedFactor, into the clamped fSpeed.
		RaceScene.i.AccelerateRacer(offLength);
		
		NNPetAI pet = RaceScene.i.racePet.GetComponent<NNPetAI>();
		fSpeed += offLength /RaceAIScript.i.fSpeedFactor;
		fSpeed = Mathf.Clamp(fSpeed, minFSpeed, maxFSpeed);
		NAIUtils.PlayAnim(pet, "yd_run", fSpeed, null, null, true);
		
		AudioFactory.i.PlaySound("Audio/Sound/fast", false);
	}
	#endregion


    #region 有尽赛跑相关参数
	public RaceMgr()
	{
	}
	#endregion
	#region 赛跑比赛相关
    // 所有的赛跑集合（用于赛跑时候分化）
    public Dictionary<int, GameObject> allRacers = new Dictionary<int, GameObject>();
    // 到终点停下的赛手
    private List<int> finishedPets = new List<int>();


	// 再赛跑
	public void RaceAgain()
	{
		// Resets the AI, clears this manager's race state with InitRace, then restarts scene, AI
		// script and UI in that order.
		PetAICtrl.i.InitAI(AILocation.Race, true);
		InitRace();
		RaceScene.i.RaceAgain();
		RaceAIScript.i.RaceAgain();
		RaceUI.i.RaceAgain();
	}
	
	// 分化
	public void DoRunEnd(int id)
	{
		// The list is empty only before any racer has finished, so the first reported id becomes
		// the winner.
		if (finishedPets.Count == 0)
		{
			realWinnnerIdx = id;
		}


		Debug.Log("DoRunEnd id : " + id);
		// 到终点停下的赛手
		finishedPets.Add(id);

		// 分离出去
		GameObject pet = allRacers[id];
		// The id must be a key of allRacers or the lookup throws KeyNotFoundException; the
		// finished pet is put in its idle stand state.
		NNPetAI ai = pet.GetComponent<NNPetAI>();
		NAIUtils.SetState(ai, "stand", "stand_idle", null, null);

		Vector3 temp = pet.transform.localPosition;
		// Returns the pet to the ground height of the start positions, 0, which drops any jump
		// height.
		temp.y = petsStartPosition[0].y;
		pet.transform.localPosition = temp;

		// Each call adds to finishedPets, so a repeated id counts twice toward currentRacers; the
		// race ends when the count reaches it.
		if (finishedPets.Count >= currentRacers)
		{
			DoRaceEnd();
		}
	}

	/// <summary>
	/// The hurdle race reports distance and collected rewards. Other non-bet races rank the player
	/// by where palyerTrackId sits in finishedPets: finish order 3, 5, 1 with id 5 gives index 1
	/// and place 2. The bet race reports the picked track against the first finisher. A non-bet
	/// race the player's id never finished reports nothing.
	/// </summary>
	public void DoRaceEnd()
	{
		// 闯关模式
		if (currentRaceType == RaceType.HURDlERACE)
		{
			RaceScene.i.DoRaceEnd();
			RaceUI.i.DoHurdleRaceEnd(playerHurdlingDistance, coinNum, energyNum, bindBoneNum, hurdleRandom, hurdleCollectCount);
			UpdateRaceLength(playerHurdlingDistance);
            // Each hurdle race that ends counts one step of this task.
            TaskMgr.i.UpdateTaskProgress(ETaskActionType.E_RACE_JOIN_CRAZY_HURDLE, 1);
		}
		// 初级／中级／高级／专业
		else if(finishedPets.Contains(palyerTrackId) && currentRaceType != RaceType.BETRACE)
		{
			int rank = finishedPets.IndexOf(palyerTrackId);
			RaceUI.i.DoRaceEnd(rank + 1, currentRacers);
			//(目标：赛车获得一次冠军)
			if (rank == 0)
            {
                // Only first place counts toward the champion task and achievement.
                TaskMgr.i.UpdateTaskProgress(ETaskActionType.E_RACE_CHAMPION, 1);
                AchievementMgr.i.UpdateAchievementProgress(ETaskActionType.E_RACE_CHAMPION, 1);
            }

		}
		// 下注模式（玩的有点坑，玩家只留存点击的宠物名次信息）
		else if(currentRaceType == RaceType.BETRACE)
		{
			Debug.Log("胜者 ： " + realWinnnerIdx);
			RaceUI.i.DoBetRaceEnd(selectedTrackIdx, realWinnnerIdx);
		}
	}

	#endregion


	#region 赛跑过程中变速和变换跑道
	// 跳跃
	public void RacerJump()
	{
		// Jumps are ignored before a race type is set and in the bet race.
		if (currentRaceType == RaceType.NONE || currentRaceType == RaceType.BETRACE)
		{
			return;
		}
		AudioFactory.i.PlaySound("Audio/Sound/race_jump", false);
		RaceScene.i.RacerJump(jumpSpeedY);
	}
	// 向上换道
	public void ChangeTrackUp()
	{
		// 大于中／下／合法移动的距离才有效
		if (palyerTrackId <= 1)
		{
			return;
		}
		// Moves only while the id is above 1, and ChangeTrackDown only while it is below 3, so
		// from the hurdle race's 2 the id stays in 1..3 and picks z 115, 58 or 0.
		palyerTrackId--;
		// 上下移动的时候是需要移动相应的距离（滚屏），而上下滚动时候的相对位置不能是0（闯关模式上下移动的时候和滚屏的关系）
		RaceScene.i.ChangeTrack(petsStartPosition[palyerTrackId-1].z);
	}

	public void ChangeTrackDown()
	{
		if (palyerTrackId >= 3)
		{
			return;
		}
		palyerTrackId++;
		RaceScene.i.ChangeTrack(petsStartPosition[palyerTrackId-1].z);
	}
	#endregion

	#region 九宫格赛跑相关参数
	/// <summary>
	/// 1 adds coins, 2 bindBoneNum, 3 energy; any other type changes nothing but still refreshes
	/// the UI with the totals.
	/// </summary>
	public void AddAward(int type, int num)
	{
		if (type == 1)
		{
			coinNum += num;
		}
		else if (type == 2)
		{
			bindBoneNum += num;
		}
		else if (type == 3)
		{
			energyNum += num;
		}

		RaceUI.i.SetMoneyState(coinNum, bindBoneNum, energyNum);
	}

	// 初始化闯关记录
	public void InitRace()
	{
		// Keeps an already chosen pet, otherwise takes the globally selected one; unlike GC it
		// keeps frdPetDataDic.
		if (currentPet == null)
		{
			currentPet = GlobalParameters.CurSelectedMyPetData;
		}

		currentRaceType = RaceType.NONE;

		// 到终点停下的赛手
		finishedPets.Clear();

		allRacers.Clear();

		playerHurdlingDistance = 0;

		coinNum = 0;
		energyNum = 0;
		bindBoneNum = 0;

		hurdleRandom = 0;
		hurdleCollectCount = 0;

		selectedTrackIdx = 0;

		betResult = 0;

		realWinnnerIdx = 0;

		currentRacers = 0;

		addedAcceleratorInterval = 0;

		fSpeed = 0;
		
		itemList.Clear();
	}

	/// <summary>
	/// Raises the scene run speed by added * 0.6 and fSpeed by that amount over
	/// RaceAIScript.i.fSpeedFactor; for added 50 the run speed gains 30.
	/// </summary>
	public void AddSpeed(int added)
	{
		Debug.Log("AddSpeed : " + added);
		RaceScene.i.PetRunSpeed += added*SpeedFactor;
		fSpeed += added*SpeedFactor/RaceAIScript.i.fSpeedFactor;
		NNPetAI pet = RaceScene.i.racePet.GetComponent<NNPetAI>();
		fSpeed = Mathf.Clamp(fSpeed, minFSpeed, maxFSpeed);
		NAIUtils.PlayAnim(pet, "yd_run", fSpeed, null, null, true);
		
		AudioFactory.i.PlaySound("Audio/Sound/fast", false);
	}

	public List<HomeInfoData> homeDataList = new List<HomeInfoData>();

	/// <summary>
	/// Flattens the nested dictionary in enumeration order, outer key first; clearing first keeps
	/// repeated calls from piling up entries.
	/// </summary>
	public void InitHomeDataList(Dictionary<int, Dictionary<int, HomeInfoData>> mDictStreet)
	{
		homeDataList.Clear();
		List<int> keys = new List<int>(mDictStreet.Keys);
		for (int i = 0; i < keys.Count; i++)
		{
			List<int> values = new List<int>(mDictStreet[keys[i]].Keys);
			for (int j = 0; j < values.Count; j++)
			{
				homeDataList.Add(mDictStreet[keys[i]][values[j]]);
			}
		}
	}

	/// <summary>
	/// Returns null when either the award type or the place is missing.
	/// </summary>
	public RaceAwardItem GetRaceAward(int type, int place)
	{
		if (raceAwardDic.ContainsKey(type) && raceAwardDic[type].ContainsKey(place))
		{
			return raceAwardDic[type][place];
		}
		return null;
	}
	#endregion

	/// <summary>
	/// Set from the hurdle reply; a rank of 0 triggers the E_KUALAN_CHAMPION achievement in
	/// ParseRaceHurdleMsg.
	/// </summary>
	public int raceHurdleRank = 10000;
	
	/// <summary>
	/// Records keyed by user id with their sorted lists, one pair for rank type 1 and the pair
	/// below for type 2, both rebuilt by ParseRaceRankMsg.
	/// </summary>
	public Dictionary<int, RaceWrapItemData> frdRankDic = new Dictionary<int, RaceWrapItemData>();
	
	public List<YxWrapItemData> frdRankList = new List<YxWrapItemData>();
	
	public Dictionary<int, RaceWrapItemData> wholeRankDic = new Dictionary<int, RaceWrapItemData>();
	
	public List<YxWrapItemData> wholeRankList = new List<YxWrapItemData>();
	
	
	
	public void ParseRaceInitMsg(JSONObject json)
	{
		Debug.LogError("解析赛跑初始化消息");
		Debug.LogError("发送数据： " + json.SendDataJosn);
		Debug.LogError("接收数据： " + json.RecdDataJosn);
		// Reads race_data and then race_data_json inside it; only the best distance falls back to
		// 0, while the counters and championPoints keep old values when a key is missing.
		Hashtable data = json.GetRecd<Hashtable>("race_data");
		if (data.ContainsKey("race_hurdle_best_distance"))
		{
			float record = CommonUtils.GetVal<float>(data, "race_hurdle_best_distance");
			raceHurdleRecord = record;
		}
		else
		{
			raceHurdleRecord = 0;
		}
		
		Hashtable dataJson = CommonUtils.GetVal<Hashtable>(data, "race_data_json");
		if (dataJson.ContainsKey("race_challenge_last_num"))
		{
			raceChallengeNum = CommonUtils.GetVal<int>(dataJson, "race_challenge_last_num");
		}
		if (dataJson.ContainsKey("race_hurdle_last_num"))
		{
			raceHurdleNum = CommonUtils.GetVal<int>(dataJson, "race_hurdle_last_num");
		}
		if (dataJson.ContainsKey("race_promotion_last_num"))
		{
			racePromotionNum = CommonUtils.GetVal<int>(dataJson, "race_promotion_last_num");
		}
		if (dataJson.ContainsKey("fresh_hundle_time"))
		{
			lastRaceHurdleTime = CommonUtils.GetVal<string>(dataJson, "fresh_hundle_time");
		}
		if (dataJson.ContainsKey("race_promotion_point"))
		{
			championPoints = CommonUtils.GetVal<int>(dataJson, "race_promotion_point");
		}
	}
	
	public void ParseRaceResultMsg(JSONObject json)
	{
		Debug.LogError("解析结果消息");
		Debug.LogError("发送数据： " + json.SendDataJosn);
		Debug.LogError("接收数据： " + json.RecdDataJosn);
		// Only user data is taken from the result reply, and only when present.
		if(json.RecdHasKey("user_data"))
		{
			Debug.Log("解析玩家信息!");
			UserMgr.i.ParseUserData(json);
		}
		
	}
	
	public void ParseRaceRankMsg(JSONObject json)
	{
		Debug.LogError("解析排行消息");
		Debug.LogError("发送数据： " + json.SendDataJosn);
		Debug.LogError("接收数据： " + json.RecdDataJosn);
		// The rank type comes from the sent request, not the reply. When the reply has no
		// race_data the dictionary is not cleared, so the list is re-sorted from earlier data. For
		// type 2 the achievement is granted when the top entry is the current user.
		int index = json.GetSend<int>("race_rank_type");
		if (index == 1)
		{
			if (json.RecdHasKey("race_data"))
			{
				ParseRaceRankData(json, frdRankDic);
			}
			frdRankList = SortRankDic(frdRankDic);
		}
		else if (index == 2)
		{
			if (json.RecdHasKey("race_data"))
			{
				ParseRaceRankData(json, wholeRankDic);
			}
			wholeRankList = SortRankDic(wholeRankDic);
            if (wholeRankList != null && wholeRankList.Count > 0 && wholeRankList[0].userId == UserMgr.i.MyUserId)
            {
                AchievementMgr.i.UpdateAchievementProgress(ETaskActionType.E_KUALAN_CHAMPION, 1);
            }
		}
		
		
		
	}
	
	public void ParseRaceRankData(JSONObject json, Dictionary<int, RaceWrapItemData> dic)
	{
		// Clears the target even when the reply's table is null. Entries are keyed by user_id, so
		// duplicates keep the last one; the nickname arrives Base64-encoded and is decoded here.
		dic.Clear();
		Hashtable table = json.GetRecd<Hashtable>("race_data");
		if (table != null)
		{
			foreach (string key in table.Keys)
			{
				Hashtable temp = CommonUtils.GetVal<Hashtable>(table, key);
				RaceWrapItemData item = new RaceWrapItemData();
				item.userData.m_nHeadImgVer = CommonUtils.GetVal<int>(temp, "head_img_ver");
				string nickName = CommonUtils.GetVal<string>(temp, "nick_name");
				item.userData.m_NickName = CommonUtils.Base64Decode(nickName);
				item.userData.m_strHeadImg = CommonUtils.GetVal<string>(temp, "head_img");
				item.userData.nPlate = CommonUtils.GetVal<int>(temp, "plate");
				item.userData.userId = CommonUtils.GetVal<int>(temp, "user_id");
				item.userData.m_nGender = CommonUtils.GetVal<int>(temp, "user_gender");
				item.record = CommonUtils.GetVal<float>(temp, "race_hurdle_best_distance");
				dic[item.userData.userId] = item;
			}
		}
	}
	
	public void ParseRaceBetMsg(JSONObject json)
	{
		Debug.LogError("解析赌注消息");
		Debug.LogError("发送数据： " + json.SendDataJosn);
		Debug.LogError("接收数据： " + json.RecdDataJosn);
		// Falls back to place 3 when the reply has no race_place.
		betResult = 3;
		if(json.RecdHasKey("race_place"))
		{
			betResult = json.GetRecd<int>("race_place");
		}
		Debug.Log("赌注赛名次： " + betResult);
	}
	
	public void ParseRaceHurdleMsg(JSONObject json)
	{
		Debug.LogError("解析无尽模式消息");
		Debug.LogError("发送数据： " + json.SendDataJosn);
		Debug.LogError("接收数据： " + json.RecdDataJosn);
		raceHurdleRank = json.GetRecd<int>("rank");
        if (raceHurdleRank == 0)
        {
            AchievementMgr.i.UpdateAchievementProgress(ETaskActionType.E_KUALAN_CHAMPION, 1);
        }
	}
	
	public void ParseFrdPetsData(JSONObject json)
	{
		Debug.LogError("发送数据： " + json.SendDataJosn);
		Debug.LogError("接收数据： " + json.RecdDataJosn);
		// Keys must be numeric user ids or int.Parse throws; the loop stops after the first entry,
		// so each reply stores one pet.
		if(json.RecdHasKey("pets_data"))
		{
			Hashtable table = json.GetRecd<Hashtable>("pets_data");
			foreach(string key in table.Keys)
			{
				int userId = int.Parse(key);
				frdPetDataDic[userId] = PetDataMgr.i.ParsePetData(CommonUtils.GetVal<Hashtable>(table,key), false);
				break;
			}
		}
		
	}
	
	private List<YxWrapItemData> SortRankDic(Dictionary<int, RaceWrapItemData> dic)
	{
		// Insertion sort into descending record order: each entry goes before the first existing
		// one with an equal or lower record, so among ties the later-enumerated entry comes first.
		// Example: records 10, 30, 20 build [10], [30, 10], [30, 20, 10]. The casts hold because
		// every entry comes from the RaceWrapItemData dictionary.
		List<YxWrapItemData> list = new List<YxWrapItemData>();
		foreach (int userId in dic.Keys)
		{
			int currentListNum = list.Count;
			bool isAdded = true;
			for (int i = 0; i < currentListNum; i++)
			{
				if (dic[userId].record >= ((RaceWrapItemData)list[i]).record)
				{
					list.Insert(i, dic[userId]);
					isAdded = false;
					break;
				}
			}
			if (isAdded)
			{
				list.Add(dic[userId]);
			}
		}

		// Ranks are 1-based positions in the sorted list.
		for (int j = 0; j < list.Count; j++)
		{
			((RaceWrapItemData)list[j]).rank = j + 1;
			
		}
		
		return list;
	}
}
