/*
 * Computes dress-up scores for a pet's clothes, keeps a ranking list for a timed show event, and
 * holds a separate skin component for pets. PetPrimpMgr is a lazily created singleton. Its cfgXml
 * setter fills a theme table. ParseRefrashMsg reads a server reply to set the player's score,
 * rank, event id and the event's season and style, merges each entry of mlxc_data_json into
 * userRankDataDic, and rebuilds the ranked list lst through SortAndUpdateData and SortData.
 * GetPrimpTotalScores scores an outfit from quality, match against the stored season and style,
 * and rarity, while ParseScoreMsg moves the player's row in lst to the rank the server returns and
 * requests go out through ShowTimeUI. PetSkin keeps a static reference to its most recently
 * awakened instance and resolves a default skin string per pet type.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Xml;

using UnityEngine;

using Com.Zalsafen.Common.Factory;
using Com.Zalsafen.Common.JSON;
using Com.Zalsafen.Common.Tool;
using Com.Zalsafen.Game.Data;
using Com.Zalsafen.Game.Manager;

public class PetPrimpMgr
{
    private static PetPrimpMgr _i;
    
    /// <summary>
    /// Creates the shared instance on first read and returns that same object afterwards, so every
    /// caller of i sees one set of ranking and theme state.
    /// </summary>
    public static PetPrimpMgr i
    {
        get
        {
            if (_i == null)
            {
                _i = new PetPrimpMgr();
            }

            return _i;
        }
    }
    

    // 场景View的数量
    public const int viewCount = 7;

    /// <summary>
    /// Filled only from the refresh reply's max_id when that key is present; otherwise it keeps its
    /// previous value.
    /// </summary>
    private int maxId;
    public int MaxId
    {
        get
        {
            return maxId;
        }
        set
        {
            maxId = value;
        }
    }

    /// <summary>
    /// Overwritten by both ParseRefrashMsg and ParseScoreMsg; ParseScoreMsg compares the old and
    /// new values to decide whether the player's row needs its points updated.
    /// </summary>
    private int myMaxScore;
    public int MyMaxScore
    {
        get
        {
            return myMaxScore;
        }
        set
        {
            myMaxScore = value;
        }
    }

    // 当前魅力秀场的id
    private int currEventId;
    public int CurrEventId
    {
        get
        {
            return currEventId;
        }
        set
        {
            currEventId = value;
        }
    }
    
    // 魅力秀场中的排名
    private int myRank;
    public int MyRank
    {
        get
        {
            return myRank;
        }
        set
        {
            myRank = value;
        }
    }
    /// <summary>
    /// ParseRefrashMsg sets both myRank and myNewRank to the server rank, while ParseScoreMsg
    /// changes only myNewRank and treats myRank as the row's previous position when moving it in
    /// lst.
    /// </summary>
    private int myNewRank;
    public int MyNewRank
    {
        get
        {
            return myNewRank;
        }
        set
        {
            myNewRank = value;
        }
    }

    // 当前 魅力秀场 主题
    private ClothesSeason mainSeaon;
    private int colorTone;
    /// <summary>
    /// mainSeaon and mainStyle are what SHOWTIME scoring matches clothes against; SetPreInfo fills
    /// them from the refresh reply's config block, so scoring before a refresh uses the enum
    /// defaults.
    /// </summary>
    private ClothesStyle mainStyle;
    /// <summary>
    /// Theme text looked up in cfgMainThemeDic by the event's config id; reset to empty whenever a
    /// config block arrives, and it stays empty if the id is not in the table.
    /// </summary>
    public string mainTheme;

    /// <summary>
    /// Set to true by ParseScoreMsg after it edits lst, and cleared by EnterScene; this class only
    /// sets it and never acts on it.
    /// </summary>
    private bool isNeedRefrashList;
    public bool IsNeedRefrashList
    {
        get
        {
            return isNeedRefrashList;
        }
        set
        {
            isNeedRefrashList = value;
        }
    }


    private int needBone = 2;   // 报名费用(枚 小骨头)
    public int NeedBone
    {
        get
        {
            return needBone;
        }
    }

    private Dictionary<string, ModelItem> dressInfo = new Dictionary<string, ModelItem>();

    public Dictionary<string, int> rarityDic = new Dictionary<string, int>();

    /// <summary>
    /// Ranking rows in display order: the row at index k carries id k + 1, except where tied scores
    /// share one id, and entries are expected to be CharmWrapItemData because later code casts
    /// them.
    /// </summary>
    public List<Com.Zalsafen.Common.UI.YxWrapItemData> lst = new List<Com.Zalsafen.Common.UI.YxWrapItemData>();

    /// <summary>
    /// Raw per-user entries keyed by user id, merged across refresh replies and score replies; only
    /// EnterScene clears it, and SortAndUpdateData rebuilds lst from all of it.
    /// </summary>
    public Dictionary<int, Hashtable> userRankDataDic = new Dictionary<int, Hashtable>();

    private static Dictionary<string, int> abg;

    /// <summary>
    /// Theme text by config id, filled by the cfgXml setter and read when a refresh reply names the
    /// event's config id.
    /// </summary>
    private static Dictionary<int, string> cfgMainThemeDic = new Dictionary<int, string>();
    /// <summary>
    /// Write-only: a null value leaves the table untouched, and any other value replaces the whole
    /// table with the parsed child nodes.
    /// </summary>
    public static string cfgXml
    {
        set
        {
            if (value == null)
            {   
                return;
            }

            cfgMainThemeDic.Clear();
            foreach (XmlNode node in XMLFactory.GetChildNodes(value))
            {
                // A node without an id attribute is stored under 0 and one without a theme gets an
                // empty string; attributes other than id and theme are ignored.
                int id = 0;
                string theme = string.Empty;

                foreach (XmlAttribute xmlAttr in node.Attributes)
                {
                    switch (xmlAttr.Name)
                    {
                        case "id":
                            id = CommonUtils.ParseInt(xmlAttr.Value);
                            break;
                        case "theme":
                            theme = xmlAttr.Value;
                            break;
                    }
                }

                // Indexer assignment, so when two nodes share an id the later node's theme wins
                // instead of throwing.
                cfgMainThemeDic[id] = theme;
            }
        }
    }

    public PetPrimpMgr()
    {

    }

    /// <summary>
    /// The season and style are read by GetPrimpTotalScores for SHOWTIME scoring; the colour tone
    /// is stored alongside them.
    /// </summary>
    public void SetPreInfo(ClothesSeason season, int colorT, ClothesStyle style)
    {
        mainSeaon = season;
        colorTone = colorT;
        mainStyle = style;
    }

    // 进入 魅力秀场
    public void EnterScene()
    {
        // Clearing the list and the user cache before the request means the reply rebuilds lst
        // from fresh data only; the request asks from rank 0.
        lst.Clear();
        userRankDataDic.Clear();
        isNeedRefrashList = false;
        SendRefrashMsg(0);
    }

    /// <summary>
    /// Forwards any rank up to the current row count, including zero or negative values, and
    /// silently ignores ranks past the end of lst.
    /// </summary>
    public void JumpToRank(int jumpRank)
    {
        int count = lst.Count;
        if (jumpRank <= count)
        {
            ShowTimeUI.i.JumpToRank(jumpRank);
        }
    }

    public void RecoverMyPet()
    {
        ShowTimeScene.i.RecoverMyPet();
    }


    /// <summary>
    /// 根据服装列表获取打分
    /// </summary>
    /// <param name="info">服装列表</param>
    /// <returns></returns>
    public string GetPrimpTotalScores(PetData dog, List<BagItem> info, 
        DressingCompetitionType competitionType, params object[] objs)
    {
        // Returns "quality_match_rarity_final" joined by underscores, or an empty string for a
        // null list or for MAGICALCHEST without two extra arguments.
        List<BagItem> clothes = info;
        if (clothes == null)
            return string.Empty;
        //下面是计算分数的
        int qualityScores = 0;    // 品质分

        // For example, three items of quality 3, 4 and 2 give (3 + 4 + 2) × 5 = 45.
        qualityScores = GetQualityScore(clothes);
        Debug.LogError("品质分:" + qualityScores);

        float matchScores = 0;    // 搭配分

        // SHOWTIME matches against the season and style stored by the last refresh; competition
        // types other than SHOWTIME and MAGICALCHEST keep a match score of 0.
        if(competitionType == DressingCompetitionType.SHOWTIME)
        {   
            matchScores = GetMatchScore(clothes, mainSeaon, mainStyle);
        }
        else if(competitionType == DressingCompetitionType.MAGICALCHEST)
        {
            if (objs.Length < 2)
            {
                return string.Empty;
            }

            // The two extra arguments are unboxed as int before the enum casts, so callers pass
            // the season first and the style second as boxed integer values.
            ClothesSeason s = (ClothesSeason)((int)objs[0]);
            ClothesStyle t = (ClothesStyle)((int)objs[1]);
            Debug.LogError("season:" + s);
            Debug.LogError("style" + t);
            matchScores = GetMatchScore(clothes, s, t);
        }
         
        Debug.LogError("搭配分:" + matchScores);

        float rarityScores = 0;   // 稀有分

        rarityScores = GetRarityScores(clothes);
        Debug.LogError("稀有分:" + rarityScores);

        // The total is the plain sum of the three parts; with the examples on GetQualityScore,
        // GetMatchScore and GetRarityScores it is 45 + 2700 + 4550 = 7295.
        float finalScore = matchScores + qualityScores + rarityScores;

        String result = qualityScores + "_" + matchScores + "_" + rarityScores + "_" + finalScore;

        return result;
    }


    /// <summary>
    /// 获取稀有分
    /// </summary>
    /// <param name="clothes"></param>
    /// <returns></returns>
    private float GetRarityScores(List<BagItem> clothes)
    {
        // Averages a per-item value from a stepped curve and scales it by 50, so smaller rarity
        // numbers score higher.
        if (clothes == null)
        {
            return 0;
        }

        int count = clothes.Count;

        float sumScore = 0;

        for (int i = 0; i < count; i++)
        {
            int id = 0;
            BagIdxData bagidxdata = BagIdxMgr.i.GetBagIdxData(clothes[i].sId);
            if (bagidxdata != null)
            {
                id = bagidxdata.allCnt;
            }
            // The item's primary rarity plus the allCnt of its BagIdxMgr record for the same sId,
            // or plus 0 when no record exists.
            int num = clothes[i].std.mPrimaryRarity + id;
            
            Debug.Log(string.Format("item {0}  num {1}", clothes[i].sId, num));
            // Each band continues the curve roughly from the band before: 5 gives 96, 20 gives 86,
            // 50 gives 77, 200 gives 60, 500 gives 49, 2000 gives 32, 5000 gives 21 and 15000
            // gives 6.
            if (num >= 1 && num <= 10)
            {
                sumScore += 101 - num;
            }
            else if (num >= 11 && num <= 30)
            {
                sumScore += 96 - 0.5f * num;
            }
            else if (num >= 31 && num <= 100)
            {
                sumScore += 87 - 0.2f * num;
            }
            else if (num >= 101 && num <= 300)
            {
                sumScore += 74 - 0.07f * num;
            }
            else if (num >= 301 && num <= 1000)
            {
                sumScore += 59 - 0.02f * num;
            }
            else if (num >= 1001 && num <= 3000)
            {
                sumScore += 46 - 0.007f * num;
            }
            else if (num >= 3001 && num <= 10000)
            {
                sumScore += 31 - 0.002f * num;
            }
            else if (num >= 10001 && num <= 20000)
            {
                sumScore += 21 - 0.001f * num;
            }
            else if (num > 20000)
            {
                sumScore = sumScore + 0;
            }

            Debug.LogError("rarityScores : " + sumScore);
        }

        // The divisor is the full item count; an empty list makes this 0 / 0, which in float
        // arithmetic is NaN rather than an exception.
        float endScore = sumScore / count;

        // For example, two items with values 5 and 20 give (96 + 86) / 2 = 91, then 91 × 50 =
        // 4550.
        return endScore * 50;
    }

    /// <summary>
    /// 获取搭配分
    /// </summary>
    /// <param name="clothes"></param>
    /// <returns></returns>
    /// 

    int GetMatchedSeasonNum(List<BagItem> clothes, ClothesSeason season)
    {
        int nos = 0;

        // PINKU as the target season counts nothing in either season helper, so season then
        // neither adds to nor subtracts from the match score.
        if (season == ClothesSeason.PINKU)
            return nos;

        for (int i = 0; i < clothes.Count; i++)
        {
            if (clothes[i].std.mClothSeason == season)
            {
                nos++;
            }
        }

        return nos;
    }

    int GetUnmatchedSeasonNum(List<BagItem> clothes, ClothesSeason season)
    {
        int nos = 0;

        // With any other target every item falls into exactly one of the matched or unmatched
        // season counts, so the two counts add up to the item count.
        if (season == ClothesSeason.PINKU)
            return nos;;

        for (int i = 0; i < clothes.Count; i++)
        {
            if (clothes[i].std.mClothSeason != season)
            {
                nos++;
            }
        }

        return nos;
    }


    int GetMatchedStyleNum(List<BagItem> clothes, ClothesStyle style)
    {
        int nos = 0;

        if (style == ClothesStyle.NONE)
            return nos;

        // The target style always matches itself; the switch adds the styles that also count as a
        // match for it, and styles without a case match only themselves.
        List<ClothesStyle> lst = new List<ClothesStyle>();
        lst.Add(style);

        switch (style)
        {
            case ClothesStyle.XIHA:
                lst.Add(ClothesStyle.RIHAN);
                break;
            case ClothesStyle.RUILISHISHANG:
                lst.Add(ClothesStyle.YINGLUN);
                lst.Add(ClothesStyle.OUMEI);
                break;
            case ClothesStyle.YINGLUN:
                lst.Add(ClothesStyle.RUILISHISHANG);
                lst.Add(ClothesStyle.OUMEI);
                break;
            case ClothesStyle.RIHAN:
                lst.Add(ClothesStyle.XIHA);
                lst.Add(ClothesStyle.RUILISHISHANG);
                break;
            case ClothesStyle.OUMEI:
                lst.Add(ClothesStyle.RUILISHISHANG);
                lst.Add(ClothesStyle.YINGLUN);
                break;
            case ClothesStyle.SHUNV:
                lst.Add(ClothesStyle.YINGLUN);
                lst.Add(ClothesStyle.KEAI);
                break;
            case ClothesStyle.KEAI:
                lst.Add(ClothesStyle.SHUNV);
                break;
            case ClothesStyle.MINZUDIYU:
                break;
            case ClothesStyle.GAOGUAI:
                lst.Add(ClothesStyle.XIHA);
                break;
            case ClothesStyle.YUNDONG:
                lst.Add(ClothesStyle.XIHA);
                break;
            default:
                break;
        }


        // Each item counts at most once however many listed styles it has in common, because
        // membership is checked once per item.
        for (int i = 0; i < clothes.Count; i++)
        {
            if (lst.Contains(clothes[i].std.mClothStyle))
            {
                nos++;
            }
        }

        return nos;
    }

    int GetUnmatchedStyleNum(List<BagItem> clothes, ClothesStyle style)
    {
        int nos = 0;

        if (style == ClothesStyle.NONE)
            return nos;


        // Styles listed here count against the target; a target without a case, or an item whose
        // style appears in neither list, affects neither count.
        List<int> lst = new List<int>();
        switch (style)
        {
            case ClothesStyle.XIHA:

                lst.Add((int)ClothesStyle.RUILISHISHANG);
                lst.Add((int)ClothesStyle.YINGLUN);
                lst.Add((int)ClothesStyle.SHUNV);
                lst.Add((int)ClothesStyle.KEAI);

                break;
            
            case ClothesStyle.RUILISHISHANG:
                lst.Add((int)ClothesStyle.XIHA);
                lst.Add((int)ClothesStyle.SHUNV);
                lst.Add((int)ClothesStyle.KEAI);
                break;
            
            case ClothesStyle.YINGLUN:
                lst.Add((int)ClothesStyle.XIHA);
                lst.Add((int)ClothesStyle.RIHAN);
                lst.Add((int)ClothesStyle.MINZUDIYU);
                lst.Add((int)ClothesStyle.GAOGUAI);
                break;
            
            case ClothesStyle.RIHAN:
                lst.Add((int)ClothesStyle.OUMEI);
                lst.Add((int)ClothesStyle.KEAI);
                lst.Add((int)ClothesStyle.MINZUDIYU);
                break;
            
            case ClothesStyle.OUMEI:
                lst.Add((int)ClothesStyle.RIHAN);
                lst.Add((int)ClothesStyle.KEAI);
                lst.Add((int)ClothesStyle.GAOGUAI);
                break;
            
            case ClothesStyle.SHUNV:
                lst.Add((int)ClothesStyle.XIHA);
                lst.Add((int)ClothesStyle.MINZUDIYU);
                lst.Add((int)ClothesStyle.GAOGUAI);
                break;
            
            case ClothesStyle.KEAI:
                lst.Add((int)ClothesStyle.XIHA);
                lst.Add((int)ClothesStyle.RUILISHISHANG);
                lst.Add((int)ClothesStyle.OUMEI);
                break;
            
            case ClothesStyle.MINZUDIYU:
                lst.Add((int)ClothesStyle.YINGLUN);
                lst.Add((int)ClothesStyle.SHUNV);
                lst.Add((int)ClothesStyle.KEAI);
                break;
            
            case ClothesStyle.GAOGUAI:
                lst.Add((int)ClothesStyle.RUILISHISHANG);
                lst.Add((int)ClothesStyle.YINGLUN);
                lst.Add((int)ClothesStyle.SHUNV);
                lst.Add((int)ClothesStyle.MINZUDIYU);
                break;
            
            case ClothesStyle.YUNDONG:
                lst.Add((int)ClothesStyle.RUILISHISHANG);
                lst.Add((int)ClothesStyle.YINGLUN);
                lst.Add((int)ClothesStyle.OUMEI);
                lst.Add((int)ClothesStyle.MINZUDIYU);
                break;

        }


        // The same item may be counted by both the matched and unmatched style helpers only if a
        // style appears in both lists for the target, which the shown cases do not do.
        for (int i = 0; i < clothes.Count; i++)
        {
            if (lst.Contains((int)clothes[i].std.mClothStyle))
            {
                nos++;
            }
        }

        return nos;
   
    }

    private int GetQualityScore(List<BagItem> clothes)
    {
        int total = 0;
        for (int i = 0; i < clothes.Count; i++)
        {
            total += clothes[i].std.mQuality;
        }
        // Each quality point is worth 5, and an empty list scores 0.
        return total * 5;
    }

    private float GetMatchScore(List<BagItem> clothes, ClothesSeason season, ClothesStyle style)
    {
        float total = 0;

        int intermittenceNumber = GetMatchedSeasonNum(clothes, season);

        int dissatisfiedNumber = GetUnmatchedSeasonNum(clothes, season);

        int disIntermittenceNumber = GetMatchedStyleNum(clothes, style);

        int disDissatisfiedNumber = GetUnmatchedStyleNum(clothes, style);

        // Starts from 5, adds 0.2 per matched season or style and removes 0.3 per unmatched one,
        // then scales by 500; for example, four items with 3 matched and 1 unmatched season and 2
        // matched and 1 unmatched style give (5 + 1.0 − 0.6) × 500 = 2700.
        total = (5 + (disIntermittenceNumber + intermittenceNumber) * 0.2f - (disDissatisfiedNumber + dissatisfiedNumber) * 0.3f)*500;

        return total;
    }

    #region 网络打分 服装分享
    /// <summary>
    /// 发送刷新
    /// </summary>
    /// <param name="rank"></param>
    public void SendRefrashMsg(int rank)
    {
        // Requests are sent by ShowTimeUI, and the reply is expected to come back through
        // ParseRefrashMsg.
        ShowTimeUI.i.SendRefrashMsg(rank);
    }
    /// <summary>
    /// 发送获取分数
    /// </summary>
    /// <param name="finalScore"></param>
    /// <param name="cloth"></param>
    public void SendGetScoreMsg(int finalScore, string cloth, PetData currentPet)
    {
        ShowTimeUI.i.SendGetScoreMsg(finalScore, cloth, currentPet);
    }

    /// <summary>
    /// 接收魅力秀场评分
    /// </summary>
    /// <param name="json"></param>
    public void ParseScoreMsg(JSONObject json)
    {
        Debug.LogError("发送数据： " + json.SendDataJosn);
        Debug.LogError("接收数据： " + json.RecdDataJosn);

        // Snapshots of the previous rank and best score, compared after parsing to decide whether
        // the player's row must move or change its points.
        int lastRank = myRank;
        int lastScore = myMaxScore;

        CharmWrapItemData wrapItemData = new CharmWrapItemData();
        wrapItemData.userData = new UserData();
        wrapItemData.petData = new PetData();

        // Without user_rank, myNewRank keeps its value from the last refresh or score reply and
        // the new row keeps its default id.
        if(json.RecdHasKey("user_rank"))
        {
            int newRank = json.GetRecd<int>("user_rank");
            myNewRank = newRank;

            wrapItemData.id = myNewRank;
        }
        // Checked after the optional update above, so a stale rank of 1 from an earlier reply also
        // counts here.
        if (myNewRank == 1)
        {
            AchievementMgr.i.UpdateAchievementProgress(ETaskActionType.E_CHAMPION_OF_SHOWTIME, 1, true);
        }
        // Task and achievement progress advance by one on every score reply, whatever the rank.
        TaskMgr.i.UpdateTaskProgress(ETaskActionType.E_SHOWTIME_MARK, 1, true, string.Empty, false);
        AchievementMgr.i.UpdateAchievementProgress(ETaskActionType.E_SHOWTIME_MARK, 1, true);

        // Starts as an empty table so the later store into userRankDataDic still has a value when
        // the reply lacks mlxc_data.
        Hashtable mlxc_data = new Hashtable();
        if (json.RecdHasKey("mlxc_data"))
        {
            mlxc_data = json.GetRecd<Hashtable>("mlxc_data");
            if (mlxc_data != null)
            { 
                int user_id = CommonUtils.GetVal<int>(mlxc_data, "user_id");
                wrapItemData.userData.userId = user_id;
                // Storing the raw entry keeps the user cache in step, so the next
                // SortAndUpdateData rebuilds this row with the same data.
                userRankDataDic[user_id] = mlxc_data;

                string nick_name =  CommonUtils.Base64Decode(CommonUtils.GetVal<string>(mlxc_data, "nick_name"));            
                wrapItemData.userData.m_NickName = nick_name;

                int plate = CommonUtils.GetVal<int>(mlxc_data, "plate");
                wrapItemData.userData.nPlate = plate;

                int max_score = CommonUtils.GetVal<int>(mlxc_data, "max_score");
                wrapItemData.points = max_score;
                myMaxScore = max_score;

                string clothes_ = CommonUtils.GetVal<string>(mlxc_data, "clothes");
                // An empty clothes string leaves the row's clothes unset instead of holding one
                // empty element from Split.
                if (clothes_ != string.Empty)
                {
                    string[] ss = clothes_.Split('_');
                    int len = ss.Length;
                    wrapItemData.clothes = ss;
                }

                string gmt_modified = CommonUtils.GetVal<string>(mlxc_data, "gmt_modified");
                wrapItemData.updateTime = gmt_modified;

                Hashtable pets_data = CommonUtils.GetVal<Hashtable>(mlxc_data, "pets_data");
                int pets_type = CommonUtils.GetVal<int>(pets_data, "type");
                wrapItemData.petData.m_PetType = pets_type;

                string pets_nick_name = CommonUtils.GetVal<string>(pets_data, "pets_name");
                wrapItemData.petData.m_NickName = CommonUtils.Base64Encode(pets_nick_name);

                int pets_id = CommonUtils.GetVal<int>(pets_data, "pets_id");
                wrapItemData.petData.m_PetId = pets_id;

                Hashtable pets_data_json = CommonUtils.GetVal<Hashtable>(pets_data, "pets_data_json");

                int size = CommonUtils.GetVal<int>(pets_data_json, "fbx_scale");
                wrapItemData.petData.mFbxScaleStage = size;

                Hashtable skin = CommonUtils.GetVal<Hashtable>(pets_data_json, "skin");
                wrapItemData.petData.skinBase = CommonUtils.GetVal<string>(skin, "base");
                wrapItemData.petData.skinBlend = CommonUtils.GetVal<string>(skin, "blend");
                wrapItemData.petData.alpha = CommonUtils.GetVal<int>(skin, "alpha");
                wrapItemData.petData.mask = CommonUtils.GetVal<string>(skin, "mask");
                wrapItemData.petData.sign = CommonUtils.GetVal<string>(skin, "sign");
                wrapItemData.petData.particle = CommonUtils.GetVal<string>(skin, "particle");
                wrapItemData.petData.particleColor = CommonUtils.GetVal<string>(skin, "particle_color");
                wrapItemData.petData.footPrintColor = CommonUtils.GetVal<string>(skin, "foot_color");
            }
        }

        // The row is placed only when the new rank falls inside the list or right after its last
        // row; a rank further down leaves lst and the flag untouched.
        if (lst.Count + 1 >= myNewRank)
        {
            if (myNewRank != lastRank)      // 排名变化了
            {
                // The old row is treated as present only when lastRank points into lst; a lastRank
                // of 0 means the player had no row, so only an insert happens.
                bool wasListed = lastRank - 1 >= 0 && lastRank - 1 < lst.Count;
                if (wasListed)
                    lst.RemoveAt(lastRank - 1);

                // Inserting at rank minus one puts the row where its id says it belongs, pushing
                // the rows from that position down by one.
                lst.Insert(myNewRank - 1, wrapItemData);

                // The rows between the old and new positions are renumbered by one, to keep id
                // equal to position plus one.
                int shiftEnd = wasListed ? Math.Min(lastRank, lst.Count) : lst.Count;
                // Moving up, for example from rank 4 to rank 2 in five rows: the old row at index
                // 3 is removed, the new one is inserted at index 1, and indices 2 and 3 get id +
                // 1, turning ranks 2 and 3 into 3 and 4.
                for (int i = myNewRank; i < shiftEnd; i++)
                {
                    CharmWrapItemData tempItemData = (CharmWrapItemData)lst[i];
                    tempItemData.id++;
                    lst[i] = tempItemData;
                }
                // Moving down, for example from rank 2 to rank 4: index 1 is removed, the new row
                // goes to index 3, and indices 1 and 2 get id − 1, turning ranks 3 and 4 into 2
                // and 3.
                for (int i = lastRank - 1; wasListed && i < myNewRank - 1; i++)
                {
                    CharmWrapItemData tempItemData = (CharmWrapItemData)lst[i];
                    tempItemData.id--;
                    lst[i] = tempItemData;
                }
            }
            // Runs even when the rank did not change, updating the points on whatever row
            // currently sits at the player's rank.
            if (myMaxScore != lastScore)    // 分数变化了
            {
                CharmWrapItemData tempItemData = (CharmWrapItemData)lst[myNewRank - 1];
                tempItemData.points = myMaxScore;
                lst[myNewRank - 1] = tempItemData;
            }

            // Also stores the raw entry under the new row's user id, which is the default id when
            // mlxc_data was missing.
            isNeedRefrashList = true;

            userRankDataDic[wrapItemData.userData.userId] = mlxc_data;
        }
    }

    /// <summary>
    /// 解析当前的魅力秀场排行榜信息。
    /// </summary>
    /// <param name="json"></param>
    public void ParseRefrashMsg(JSONObject json)
    {
        Debug.LogError("发送数据： " + json.SendDataJosn);
        Debug.LogError("接收数据： " + json.RecdDataJosn);

        // A user_mlxc_data key with a null value resets the best score to 0, while a missing key
        // keeps the old score.
        if (json.RecdHasKey("user_mlxc_data"))
        {
            Hashtable user_mlxc_data = json.GetRecd<Hashtable>("user_mlxc_data");
            if (user_mlxc_data != null)
            {
                int max_score =  CommonUtils.GetVal<int>(user_mlxc_data, "max_score");
                myMaxScore = max_score;
            }
            else
                myMaxScore = 0;
        }        

        // Both ranks are set together, so the next score reply treats this rank as the row's old
        // position.
        if (json.RecdHasKey("user_rank"))
        {
            int rank = json.GetRecd<int>("user_rank");
            myRank = rank;
            myNewRank = rank;
        }

        // mlxc_data is read without a presence check, so this reply must carry it with an id.
        Hashtable mlxc_data = json.GetRecd<Hashtable>("mlxc_data");  
        int id = CommonUtils.GetVal<int>(mlxc_data, "id");
        currEventId = id;
        Debug.Log("当前的期数 : " + currEventId);

        // max_id is optional; when absent, MaxId keeps its previous value.
        if (mlxc_data.ContainsKey("max_id"))
        {
            maxId = CommonUtils.GetVal<int>(mlxc_data, "max_id");
            Debug.Log("当前的最大参加用户数 : " + maxId);
        }


        Hashtable mlxc_data_json = CommonUtils.GetVal<Hashtable>(mlxc_data, "mlxc_data_json");
        if (mlxc_data_json != null)
        {
            foreach (var item in mlxc_data_json.Keys)
            {
                // Keys are user ids as strings; int.Parse throws FormatException for a non-numeric
                // key, and an existing user is replaced by the newer entry.
                userRankDataDic[int.Parse((string)item)] = CommonUtils.GetVal<Hashtable>(mlxc_data_json, (string)item);
            }
            // Rebuilds lst from the whole cache, including entries kept from earlier replies since
            // the last EnterScene.
            SortAndUpdateData();
        }
        else
        {
            Debug.LogError("魅力秀场没有最新的排行榜信息！");
            // Without ranking data, lst keeps its previous rows and ShowTimeUI is told there is
            // nothing to update.
            ShowTimeUI.i.isNeedUpdate = false;
        }

        // Only when the config block is present does this reset the theme and the season and style
        // used by SHOWTIME scoring; otherwise the previous values stay.
        if (mlxc_data.ContainsKey("cfg_mlxc_data_json"))
        {
            Hashtable cfg_mlxc_data_json = CommonUtils.GetVal<Hashtable>(mlxc_data, "cfg_mlxc_data_json");


            mainTheme = string.Empty;
            int theme_id = 0;

            theme_id = CommonUtils.GetVal<int>(cfg_mlxc_data_json, "id");
            // The lookup needs cfgXml to have been set beforehand; an unknown id leaves the theme
            // empty.
            if (cfgMainThemeDic.ContainsKey(theme_id))
            {
                mainTheme = cfgMainThemeDic[theme_id];
            }

            ClothesSeason season = (ClothesSeason)CommonUtils.GetVal<int>(cfg_mlxc_data_json, "season");
            int main_color = CommonUtils.GetVal<int>(cfg_mlxc_data_json, "main_color");
            ClothesStyle style = (ClothesStyle)CommonUtils.GetVal<int>(cfg_mlxc_data_json, "style");
            SetPreInfo(season, main_color, style);
        }
    }

    /// <summary>
    /// Turns every cached raw entry into a row and refills lst from highest to lowest score, giving
    /// tied rows one shared rank.
    /// </summary>
    private void SortAndUpdateData()
    {
        List<int> listPoints = new List<int>();
        Dictionary<int, CharmWrapItemData> dic = new Dictionary<int, CharmWrapItemData>();
        // dic keeps the first row seen for each score and dic2 collects any later rows with the
        // same score, so a score without ties never allocates a list.
        Dictionary<int, List<CharmWrapItemData>> dic2 = new Dictionary<int, List<CharmWrapItemData>>();
        foreach (Hashtable mlxc_data in userRankDataDic.Values)
        {
            CharmWrapItemData wrapItemData = new CharmWrapItemData();
            wrapItemData.userData = new UserData();
            wrapItemData.petData = new PetData();

            int user_id = CommonUtils.GetVal<int>(mlxc_data, "user_id");
            wrapItemData.userData.userId = user_id;


            string nick_name = CommonUtils.Base64Decode(CommonUtils.GetVal<string>(mlxc_data, "nick_name")); ;
            wrapItemData.userData.m_NickName = nick_name;

            int plate = CommonUtils.GetVal<int>(mlxc_data, "plate");
            wrapItemData.userData.nPlate = plate;

            int max_score = CommonUtils.GetVal<int>(mlxc_data, "max_score");
            wrapItemData.points = max_score;

            string clothes = CommonUtils.GetVal<string>(mlxc_data, "clothes");
            if (!CommonUtils.IsEmpty(clothes))
            {
                string[] ss = clothes.Split('_');
                int len = ss.Length;
                wrapItemData.clothes = ss;
            }

            string gmt_modified = CommonUtils.GetVal<string>(mlxc_data, "gmt_modified");
            wrapItemData.updateTime = gmt_modified;

            if (mlxc_data.ContainsKey("pets_data"))
            {
                Hashtable pets_data = CommonUtils.GetVal<Hashtable>(mlxc_data, "pets_data");
                if (pets_data != null)
                {
                    int pets_type = CommonUtils.GetVal<int>(pets_data, "type");
                    wrapItemData.petData.m_PetType = pets_type;

                    string pets_nick_name = CommonUtils.GetVal<string>(pets_data, "pets_name"); ;
                    wrapItemData.petData.m_NickName = CommonUtils.Base64Encode(pets_nick_name);

                    int pets_id = CommonUtils.GetVal<int>(pets_data, "pets_id");
                    wrapItemData.petData.m_PetId = pets_id;

                    Hashtable pets_data_json = CommonUtils.GetVal<Hashtable>(pets_data, "pets_data_json");

                    int size = CommonUtils.GetVal<int>(pets_data_json, "fbx_scale");
                    wrapItemData.petData.mFbxScaleStage = size;

                    Hashtable skin = CommonUtils.GetVal<Hashtable>(pets_data_json, "skin");
                    wrapItemData.petData.skinBase = CommonUtils.GetVal<string>(skin, "base");
                    wrapItemData.petData.skinBlend = CommonUtils.GetVal<string>(skin, "blend");
                    wrapItemData.petData.alpha = CommonUtils.GetVal<int>(skin, "alpha");
                    wrapItemData.petData.mask = CommonUtils.GetVal<string>(skin, "mask");
                    wrapItemData.petData.sign = CommonUtils.GetVal<string>(skin, "sign");
                    wrapItemData.petData.particle = CommonUtils.GetVal<string>(skin, "particle");
                    wrapItemData.petData.particleColor = CommonUtils.GetVal<string>(skin, "particle_color");
                    wrapItemData.petData.footPrintColor = CommonUtils.GetVal<string>(skin, "foot_color");
                }
            }
            if (!listPoints.Contains(wrapItemData.points))
            {
                listPoints.Add(wrapItemData.points);
            }
            if (!dic.ContainsKey(wrapItemData.points))
            {
                dic[wrapItemData.points] = wrapItemData;
            }
            else
            {
                if (!dic2.ContainsKey(wrapItemData.points))
                {
                    dic2.Add(wrapItemData.points, new List<CharmWrapItemData>());
                }
                dic2[wrapItemData.points].Add(wrapItemData);
            }

        }

        // listPoints holds each score once; it is sorted ascending and read backwards so lst fills
        // from the highest score.
        listPoints.Sort();

        lst.Clear();

        int row = listPoints.Count;
        for (int i = row - 1; i >= 0; i--)
        {
            if (!dic2.ContainsKey(listPoints[i]))
            {
                // A unique score takes the next position as its id; for scores 90, 80, 80 and 70
                // the 90 row gets id 1.
                dic[listPoints[i]].id = lst.Count + 1;
                lst.Add(dic[listPoints[i]]);
            }
            else
            {
                // The first-seen row is appended to the tied rows before sorting by time, so every
                // row with that score is placed.
                dic2[listPoints[i]].Add(dic[listPoints[i]]);
                List<CharmWrapItemData> tempLst = SortData(dic2[listPoints[i]]);

                int tempLen = tempLst.Count;
                // All tied rows share the rank of the first free position and the next score skips
                // past them: 80 and 80 both get id 2, then 70 gets id 4.
                int tempStart = lst.Count + 1;
                for (int j = 0; j < tempLen; j++)
                {
                    tempLst[j].id = tempStart;
                    lst.Add(tempLst[j]);
                }
            }
        }
    }

    /// <summary>
    /// Insertion sort by update time, earliest first; DateTime.Parse throws if a row's time string
    /// cannot be parsed.
    /// </summary>
    private List<CharmWrapItemData> SortData(List<CharmWrapItemData> list)
    {
        List<CharmWrapItemData> temp = new List<CharmWrapItemData>();
        int row = list.Count;
        for (int i = 0; i < row; i++)
        {
            CharmWrapItemData data = list[i];

            DateTime t = DateTime.Parse(data.updateTime);

            int len = temp.Count;
            bool hasSet = false;
            for (int j = 0; j < len; j++)
            {
                DateTime t2 = CommonUtils.DateParse(temp[j].updateTime);
                // Only a strictly later time makes room, so rows with equal times keep the order
                // they arrived in, and the first-seen row, appended last, stays behind its equals.
                if (t < t2)
                {
                    temp.Insert(j, data);
                    hasSet = true;
                    break;
                }
            }
            if (!hasSet)
            {
                temp.Add(data);
            }
        }

        return temp;
    }
    #endregion
}

/// <summary>
/// Plain data holder with public fields and no behaviour.
/// </summary>
public class PrimpItem
{
    public string id;
    public bool isBone;
    public int price;

    public ClothesStyle style;
    public ClothesSeason season;
    public int color;
}


/// <summary>
/// The static reference points at the most recently awakened PetSkin and stays null until one has
/// run Awake.
/// </summary>
public class PetSkin : MonoBehaviour
{
    private static PetSkin _i;
    public static PetSkin i { get { return _i; } }

    public string mainTexId;
    public string maskTexId;
    public string[] alphaIds;

    public Material skinMat;
    public Material eyeMat;

    public int petType = 0;

    private const string STD_SKIN_1 = "{\"s\":\"11300001\",\"e\":\"11100001\"}";
    private const string STD_SKIN_2 = "{\"s\":\"11300006\",\"e\":\"11100001\"}";
    private const string STD_SKIN_3 = "{\"s\":\"11300004\",\"e\":\"11100002\"}";
    private const string STD_SKIN_4 = "{\"s\":\"11300002\",\"e\":\"11100001\"}";
    private const string STD_SKIN_5 = "{\"s\":\"11300007\",\"e\":\"11100001\"}";
    private const string STD_SKIN_6 = "{\"s\":\"11300003\",\"e\":\"11100001\"}";

    private const string STD_SKIN_7 = "{\"s\":\"11300005\",\"e\":\"11100003\"}";

    private const string STD_SKIN_8 = "{\"s\":\"11300008\",\"e\":\"11100001\"}";
    /// <summary>
    /// Indexed by pet type; indices 0 and 1 hold the same first entry, so a type of 0 gets the same
    /// default as type 1.
    /// </summary>
    public static string[] STD_SKINS = new string[] {   STD_SKIN_1,
                                                        STD_SKIN_1,
                                                        STD_SKIN_2, 
                                                        STD_SKIN_3, 
                                                        STD_SKIN_4, 
                                                        STD_SKIN_5, 
                                                        STD_SKIN_6,
                                                        STD_SKIN_7,
                                                        STD_SKIN_8
                                                    };

    public string GetStdSkin(int type)
    {
        // Types past the end of the table fall back to index 1, while a negative type still
        // indexes the array and throws IndexOutOfRangeException.
        if (type >= STD_SKINS.Length)
        {
            type = 1;
        }
        return STD_SKINS[type];
    }

    void Awake()
    {
        _i = this;
    }

    public void InitSkin(string skin, int type)
    {
        petType = type;
        
        // A null or empty skin string is replaced by the default for the stored type, so parsing
        // always gets a string.
        if (string.IsNullOrEmpty(skin))
        {
            skin = GetStdSkin(petType);
        }

        // The doubled braces print as literal braces around the message instead of being read as
        // format placeholders.
        string str = "{{[PetSkinMgr.InitSkin] skin : {0}  petType : {1}}}";
        DebugTool.Log(string.Format(str, skin, petType));
        Hashtable skinTable = JSONObject.Parse(skin).RecdData;

        ParseSkinData(skinTable);
    }

    private void ParseSkinData(Hashtable table)
    {        
    }

    private void InitMaterial()
    {

    }

    #region 非游戏流程使用
    public void TestInit(string mainTex, string blendTex, string alpha, string eyeId)
    {
        Debug.Log("TestInit Start");
        // Materials are created on first use from shaders looked up by name, and an existing
        // material is reused and changed in place.
        if (skinMat == null)
        {
            skinMat = new Material(Shader.Find("Mask with Alpha"));
        }
        // An empty argument skips its part, leaving that texture as it was on the material.
        if (mainTex != string.Empty)
        {
            skinMat.mainTexture = Resources.Load("DogRes/Skin/" + mainTex) as Texture;
        }
        if (blendTex != string.Empty)
        {
            skinMat.SetTexture("_BlendTex", Resources.Load("DogRes/Skin/" + blendTex) as Texture);
            // The blend amount is set to full whenever a blend texture is given.
            skinMat.SetFloat("_BlendPercent", 1.0f);
        }

        // Several mask ids are joined with underscores; for "a_b_c" the first goes to _MaskTex and
        // the others to _MaskTex1 and _MaskTex2.
        if (alpha != string.Empty)
        {
            string[] alphaTemp = alpha.Split('_');
            int row = alphaTemp.Length;
            for (int i = 0; i < row; i++)
            {
                if (i == 0)
                {
                    skinMat.SetTexture("_MaskTex", Resources.Load("DogRes/Alpha/" + alphaTemp[i]) as Texture);
                }
                else
                {
                    skinMat.SetTexture("_MaskTex" + i, Resources.Load("DogRes/Alpha/" + alphaTemp[i]) as Texture);
                }
            }
        }

        if (eyeId != string.Empty)
        {
            if (eyeMat == null)
            {
                eyeMat = new Material(Shader.Find("Unlit/Texture"));
            }
            // A missing resource makes the as-cast yield null, so the eye material then has no
            // texture.
            eyeMat.mainTexture = Resources.Load("DogRes/Eye/" + eyeId) as Texture;
        }
        Debug.Log("TestInit End");
    }
    #endregion
}
