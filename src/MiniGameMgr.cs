/*
 * Holds the client-side state and rules for several mini-games behind one lazily created instance:
 * a card game whose cost depends on how many cards are abandoned, a number-matching game over nine
 * pots, a wish fountain, a lucky-number box game in a regular and a travel variant, a broad-jump
 * energy and ranking model, and a branching text story. Static setters parse XML config strings
 * into static lookup tables. Instance Parse methods take server replies wrapped in JSONObject,
 * reset or fill per-round fields, and drive UI singletons such as TurnCardsUI, FanFanLeUI and
 * BroadJumpUI. The config setters must run before the game methods that index those tables, for
 * example miniGameDic[1], fanfanleNumberDic, wishNumberDic and travelMiniGameDic[1], or those
 * lookups throw KeyNotFoundException.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Com.Zalsafen.Common.Factory;
using System.Xml;
using Com.Zalsafen.Common.Tool;
using Com.Zalsafen.Common.JSON;
using Com.Zalsafen.Game.Manager;
using Com.Zalsafen.Game.Dto;
using Com.Zalsafen.Game.Tool;
using Com.Zalsafen.Game.Logic;
using System;

public class MiniGameMgr
{
    /// <summary>
    /// Backing field for the shared instance; the getter creates it on first use and there is no
    /// reset, so instance fields carry over between rounds and each game's Init or Parse-init
    /// method clears its own part.
    /// </summary>
    private static MiniGameMgr _i;
    public static MiniGameMgr i
    {
        get
        {
            if (_i == null)
            {
                _i = new MiniGameMgr();
            }
            return _i;
        }
    }
    /// <summary>
    /// Cards still in play; maxCards minus this value is the number of abandoned cards, which
    /// SetCost uses as the upper key into the cost table.
    /// </summary>
    private int validCards = 6;
    private int maxCards = 6;
    public List<string> itemList = new List<string>();
    public List<string> abandonItemList = new List<string>();
    private int costGold;
    private int costBone;
    private string abandonItem = string.Empty;
    private string awardItemId = string.Empty;

    /// <summary>
    /// Count of AddNumber calls in the current number-matching round; CheckFanFanLeNumber compares
    /// it with maxPots to detect the last pot.
    /// </summary>
    private int openedPot;
    /// <summary>
    /// Maps a revealed number to how many times it has appeared and not yet been paid out; entries
    /// are removed once they reach three.
    /// </summary>
    private Dictionary<int, int> winNumbers = new Dictionary<int, int>();
    public List<int> numberList = new List<int>();
    public List<int> fanfanleAwardNumbers = new List<int>();
    public bool isLastWin = false;
    private int maxPots = 9;
    /// <summary>
    /// Running total for the wish fountain, raised by the value of each number matched twice and
    /// reset by InitWishFrountain.
    /// </summary>
    private int winBones;
    public int currentNumber;
    /// <summary>
    /// Wish-fountain counterpart of winNumbers: number to occurrences, with entries removed once a
    /// pair is found.
    /// </summary>
    private Dictionary<int, int> wishWinNumbersDic = new Dictionary<int, int>();
    private string[] numbersIdx;
    /// <summary>
    /// Server-issued wish ids still unused this round; ParseWishFountain removes an id the first
    /// time it is drawn and scores later draws of it as zero.
    /// </summary>
    private List<int> wishNumberList;
    /// <summary>
    /// Four box values per lucky-number round; the first winBoxNum come from the server and the
    /// rest are filled locally.
    /// </summary>
    public List<int> luckyNumbers = new List<int>();
    /// <summary>
    /// Indices into luckyNumbers already revealed by ShowBox, so each of the maxClickBox slots is
    /// shown once.
    /// </summary>
    private List<int> luckyNumbersIdx = new List<int>();
    private bool hasShowMyBox;
    public List<int> opendBoxId = new List<int>();
    private int myBoxesNumber;
    public int winBoxNum;
    /// <summary>
    /// Boxes whose cap light is held back until the MyBoxesNumber getter runs, which lights and
    /// clears them.
    /// </summary>
    private List<LuckyNumberItem> sparkBoxList = new List<LuckyNumberItem>();
    private int maxBoxes = 9;
    /// <summary>
    /// Number of boxes per lucky-number round; it sizes luckyNumbers and limits how many times
    /// ShowBox can reveal a slot.
    /// </summary>
    private int maxClickBox = 4;

    public int currentGameId;

    private float jumpRecord;
    private int currentEnergy;
    private int maxEnergy = 100;

    public int minTrackX = -3800;
    public int maxTrackX=0;
    public int minPetX = -195;
    public int maxPetX;
    public int middleX = -127;
    public int zeroLengthX = -728;
    public float oneLengthX = -780;
    public int petY;
    public float perMeterLengthX = 52;
    public int jumpStartX = -713;
    public int jumpEndX = -727;

    #region 广播数据结构
    /// <summary>
    /// Ranking rebuilt by ParseJumpRankData and read by GetMyRank and the two rank-query methods.
    /// </summary>
    List<BroadJumpInfoData> jumpRankDataLst = new List<BroadJumpInfoData>();
    #endregion

    public List<int> currentProcessList = new List<int>();
    /// <summary>
    /// Filled from the server's story record; CheckIsValid reads these two lists to reject stories
    /// that cannot be replayed and stories whose conditions are unmet.
    /// </summary>
    private List<int> playedGameIdList = new List<int>();
    private List<int> playedProcessList = new List<int>();
    /// <summary>
    /// These four static tables are shared by every instance and are filled only by the matching
    /// XML setters below.
    /// </summary>
    private static Dictionary<int, MiniStoryItem> dicStory = new Dictionary<int, MiniStoryItem>();
    private static Dictionary<int, MiniStoryProcessItem> dicStoryProcess = new Dictionary<int, MiniStoryProcessItem>();
    private static Dictionary<int, MiniStoryOptionItem> dicStoryOption = new Dictionary<int, MiniStoryOptionItem>();
    private static Dictionary<int, MiniStoryConsumeItem> dicStoryConsume = new Dictionary<int, MiniStoryConsumeItem>();
    public static string storyXml
    {
        set
        {
            // A null string leaves the current table untouched; any other value clears and
            // rebuilds it, so a half-parsed document leaves the table partly filled if a parse
            // throws.
            if (value == null)
                return;

            Debug.Log("加载 storyXml");

            dicStory.Clear();

            // Each child node becomes one MiniStoryItem; unknown attributes are skipped by the
            // switch.
            XmlNodeList nodeListXMLFile = XMLFactory.GetChildNodes(value);
            foreach (XmlNode nodeStoryItem in nodeListXMLFile)
            {
                MiniStoryItem item = new MiniStoryItem();
                foreach (XmlAttribute attrXML in nodeStoryItem.Attributes)
                {
                    switch (attrXML.Name)
                    {
                        case "id":
                            item.id = int.Parse(attrXML.Value);
                            break;
                        case "process":
                            // The empty check keeps int.Parse away from an empty attribute, which
                            // would throw FormatException; a non-empty list such as "2,5,9" adds
                            // three process ids in order.
                            if (attrXML.Value != string.Empty)
                            {
                                string[] processStrArr = attrXML.Value.Split(',');
                                int processStrArrLen = processStrArr.Length;
                                if (processStrArrLen >= 1)
                                {
                                    for (int i = 0; i < processStrArrLen; i++)
                                    {
                                        item.processList.Add(int.Parse(processStrArr[i]));
                                    }
                                }
                            }
                            break;
                        case "condition":
                            item.conditionDic.Clear();
                            if (attrXML.Value != string.Empty)
                            {
                                // Conditions are groups split by comma, each group a list of
                                // process ids split by underscore, keyed by group position;
                                // "3_4,7" gives {0:[3,4], 1:[7]}, which CheckIsValid reads as "3
                                // or 4" and "7".
                                string[] conditionStr = attrXML.Value.Split(',');
                                for (int i = 0; i < conditionStr.Length; i++)
                                {
                                    List<int> tempList = new List<int>();
                                    string[] conditionNodeStr = conditionStr[i].Split('_');
                                    for (int j = 0; j < conditionNodeStr.Length; j++)
                                    {
                                        tempList.Add(CommonUtils.ParseInt(conditionNodeStr[j]));
                                    }
                                    item.conditionDic.Add(i, tempList);
                                }
                            }
                            break;
                        case "replay":
                            // Only the value 1 makes the story replayable; any other value,
                            // including an empty attribute, leaves it not replayable unless
                            // ParseInt says otherwise.
                            item.canReplay = CommonUtils.ParseInt(attrXML.Value) == 1;
                            break;
                    }
                }
                // Dictionary.Add throws ArgumentException on a repeated id, so ids must be unique
                // within the document.
                dicStory.Add(item.id, item);
            }

          
        }
    }
    public static string processXml
    {
        set
        {
            if (value == null)
                return;

            Debug.Log("加载 processXml");

            dicStoryProcess.Clear();

            // Builds one MiniStoryProcessItem per node: an id, display content, an end flag that
            // is true only for the value 1, and comma lists of option ids and award ids.
            XmlNodeList nodeListXMLFile = XMLFactory.GetChildNodes(value);
            foreach (XmlNode nodeStoryProcessItem in nodeListXMLFile)
            {
                MiniStoryProcessItem item = new MiniStoryProcessItem();
                foreach (XmlAttribute attrXML in nodeStoryProcessItem.Attributes)
                {
                    switch (attrXML.Name)
                    {
                        case "id":
                            item.id = int.Parse(attrXML.Value);
                            break;
                        case "content":
                            item.content = attrXML.Value;
                            break;
                        case "isEnd":
                            item.isEnd = int.Parse(attrXML.Value)==1;
                            break;
                        case "option":
                            if (attrXML.Value != string.Empty)
                            {
                                string[] optionStrArr = attrXML.Value.Split(',');
                                int optionStrArrLen = optionStrArr.Length;
                                if (optionStrArrLen >= 1)
                                {
                                    for (int i = 0; i < optionStrArrLen; i++)
                                    {
                                        item.optionList.Add(int.Parse(optionStrArr[i]));
                                    }
                                }
                            }
                            break;
                        case "award":
                            if (attrXML.Value != string.Empty)
                            {
                                string[] awardStrArr = attrXML.Value.Split(',');
                                int awardStrArrLen = awardStrArr.Length;
                                if (awardStrArrLen >= 1)
                                {
                                    for (int i = 0; i < awardStrArrLen; i++)
                                    {
                                        item.awardList.Add(int.Parse(awardStrArr[i]));
                                    }
                                }
                            }
                            break;
                    }
                }
                // A repeated process id throws here, as in the other loaders.
                dicStoryProcess.Add(item.id, item);
            }
        }
    }
    public static string optionXml
    {
        set
        {
            if (value == null)
                return;

            Debug.Log("加载 optionXml");

            dicStoryOption.Clear();

            // Builds one MiniStoryOptionItem per node; next and award entries stay strings while
            // consume entries are parsed to ints, so a non-numeric consume entry throws
            // FormatException.
            XmlNodeList nodeListXMLFile = XMLFactory.GetChildNodes(value);
            foreach (XmlNode nodeStoryOptionItem in nodeListXMLFile)
            {
                MiniStoryOptionItem item = new MiniStoryOptionItem();
                foreach (XmlAttribute attrXML in nodeStoryOptionItem.Attributes)
                {
                    switch (attrXML.Name)
                    {
                        case "id":
                            item.id = int.Parse(attrXML.Value);
                            break;
                        case "content":
                            item.content = attrXML.Value;
                            break;
                        case "isEnd":
                            item.isEnd = int.Parse(attrXML.Value)==1;
                            break;
                        case "next":
                            if (attrXML.Value != string.Empty)
                            {
                                string[] optionStrArr = attrXML.Value.Split(',');
                                int optionStrArrLen = optionStrArr.Length;
                                if (optionStrArrLen >= 1)
                                {
                                    for (int i = 0; i < optionStrArrLen; i++)
                                    {
                                        item.next.Add(optionStrArr[i]);
                                    }
                                }
                            }
                            break;
                        case "consume":
                            if (attrXML.Value != string.Empty)
                            {
                                string[] consumeStrArr = attrXML.Value.Split(',');
                                int consumeStrArrLen = consumeStrArr.Length;
                                if (consumeStrArrLen >= 1)
                                {
                                    for (int i = 0; i < consumeStrArrLen; i++)
                                    {
                                        item.consumeList.Add(int.Parse(consumeStrArr[i]));
                                    }
                                }
                            }
                            break;
                        case "award":
                            if (attrXML.Value != string.Empty)
                            {
                                string[] awardStrArr = attrXML.Value.Split(',');
                                int awardStrArrLen = awardStrArr.Length;
                                if (awardStrArrLen >= 1)
                                {
                                    for (int i = 0; i < awardStrArrLen; i++)
                                    {
                                        item.awardList.Add(awardStrArr[i]);
                                    }
                                }
                            }
                            break;
                    }
                }
                dicStoryOption.Add(item.id, item);
            }
        }
    }
    public static string consumeXml
    {
        set
        {
            if (value == null)
                return;

            Debug.Log("加载 consumeXml");

            dicStoryConsume.Clear();

            // Builds one MiniStoryConsumeItem per node; the price attribute is stored in
            // msgContent as raw text.
            XmlNodeList nodeListXMLFile = XMLFactory.GetChildNodes(value);
            foreach (XmlNode nodeStoryConsumeItem in nodeListXMLFile)
            {
                MiniStoryConsumeItem item = new MiniStoryConsumeItem();
                foreach (XmlAttribute attrXML in nodeStoryConsumeItem.Attributes)
                {
                    switch (attrXML.Name)
                    {
                        case "id":
                            item.id = int.Parse(attrXML.Value);
                            break;
                        case "price":
                            item.msgContent = attrXML.Value;
                            break;
                        case "content":
                            item.content = attrXML.Value;
                            break;
                    }
                }
                dicStoryConsume.Add(item.id, item);
            }
        }
    }
    #region 大转盘
    public static Dictionary<int, Dictionary<int, MiniGameItem>> miniGameDic = new Dictionary<int, Dictionary<int, MiniGameItem>>();
    /// <summary>
    /// Rebuilds four kinds of table from one document, chosen by each top-level node's id: 1 for
    /// the per-abandon cost table, 2 for the number-matching id-to-number map, 3 for the wish
    /// id-to-number map and 4 for the lucky-number weights; other ids are ignored and
    /// travelMiniGameDic is not touched here.
    /// </summary>
    public static string xml
    {
        set
        {
            if (value == null)
                return;

            Debug.Log("加载 mini game xml");
            miniGameDic.Clear();
            fanfanleNumberDic.Clear();
            wishNumberDic.Clear();
            luckyNumberProDic.Clear();
            unluckyNumberProDic.Clear();
            XmlNodeList nodeListXMLFile = XMLFactory.GetChildNodes(value);
            foreach (XmlNode nodeMailHistoryXML in nodeListXMLFile)
            {
                int gameId = 0;
                foreach (XmlAttribute attrXML in nodeMailHistoryXML.Attributes)
                {
                    switch (attrXML.Name)
                    {
                        case "id":
                            gameId = int.Parse(attrXML.Value);
                            break;
                    }
                }
                // A node without an id attribute keeps gameId 0 and matches no branch.
                if (gameId == 1)
                {
                    // Add throws if two top-level nodes both carry id 1.
                    miniGameDic.Add(gameId, new Dictionary<int, MiniGameItem>());

                    foreach (XmlNode childNode in nodeMailHistoryXML.ChildNodes)
                    {
                        MiniGameItem item = new MiniGameItem();
                        foreach (XmlAttribute attrXML in childNode.Attributes)
                        {
                            switch (attrXML.Name)
                            {
                                case "id":
                                    item.id = int.Parse(attrXML.Value);
                                    break;
                                case "gold":
                                    item.costGold = int.Parse(attrXML.Value);
                                    break;
                                case "bone":
                                    item.costBone = int.Parse(attrXML.Value);
                                    break;
                            }
                        }
                        // The child id is the abandon count: SetCost sums entries 1 through k when
                        // k cards are abandoned, so ids must run from 1 upward without gaps up to
                        // the largest count reachable.
                        miniGameDic[gameId].Add(item.id, item);
                    }
                }
                else if (gameId == 2)
                {
                    foreach (XmlNode childNode in nodeMailHistoryXML.ChildNodes)
                    {
                        int id = 0;
                        int number = 0;
                        foreach (XmlAttribute attrXML in childNode.Attributes)
                        {
                            switch (attrXML.Name)
                            {
                                case "id":
                                    id = int.Parse(attrXML.Value);
                                    break;
                                case "number":
                                    number = int.Parse(attrXML.Value);
                                    break;
                            }
                        }
                        // The first entry for an id wins; later duplicates are skipped instead of
                        // throwing.
                        if (!fanfanleNumberDic.ContainsKey(id))
                        {
                            fanfanleNumberDic.Add(id, number);
                        }
                    }
                }
                else if (gameId == 3)
                {
                    foreach (XmlNode childNode in nodeMailHistoryXML.ChildNodes)
                    {
                        int id = 0;
                        int number = 0;
                        foreach (XmlAttribute attrXML in childNode.Attributes)
                        {
                            switch (attrXML.Name)
                            {
                                case "id":
                                    id = int.Parse(attrXML.Value);
                                    break;
                                case "number":
                                    number = int.Parse(attrXML.Value);
                                    break;
                            }
                        }
                        if (!wishNumberDic.ContainsKey(id))
                        {
                            wishNumberDic.Add(id, number);
                        }
                    }
                }
                else if (gameId == 4)
                {
                    // Numbers and weights are gathered into two parallel lists in node order, so
                    // every child must carry both num and probality, or the pairing shifts or the
                    // index runs past the weight list.
                    List<int> luckyNumberKeyList = new List<int>();
                    List<int> luckyNumberProValueList = new List<int>();

                    int number = 0;
                    int pro = 0;

                    foreach (XmlNode childNode in nodeMailHistoryXML.ChildNodes)
                    {
                        number = 0;
                        pro = 0;

                        foreach (XmlAttribute attrXML in childNode.Attributes)
                        {
                            switch (attrXML.Name)
                            {
                                case "num":
                                    number = int.Parse(attrXML.Value);
                                    luckyNumberKeyList.Add(number);
                                    break;
                                case "probality":

                                    // The weight is scaled to a percent and must print as a whole
                                    // number; "0.25" gives 25, while "0.125" gives 12.5, which
                                    // int.Parse rejects with FormatException.
                                    float chance = float.Parse(attrXML.Value) * 100;
                                    pro = int.Parse(chance.ToString());
                                    luckyNumberProValueList.Add(pro);
                                    break;
                            }

                        }
                    }

                    int luckyNumberListCount = luckyNumberKeyList.Count;

                    for (int i = 0; i < luckyNumberListCount; i++)
                    {
                        // Both Add calls throw if a num value repeats.
                        luckyNumberProDic.Add(luckyNumberKeyList[i], luckyNumberProValueList[i]);
                        // The unlucky table pairs each number with the weight from the mirrored
                        // position: nums [1,2,3] with weights [50,30,20] give lucky
                        // {1:50,2:30,3:20} and unlucky {1:20,2:30,3:50}, so numbers likely in one
                        // table are unlikely in the other.
                        unluckyNumberProDic.Add(luckyNumberKeyList[i], luckyNumberProValueList[luckyNumberListCount - 1 - i]);
                    }

                }

            }
        }
    }

    /// <summary>
    /// Server number ids for the matching game, mapped to the numbers shown; read by
    /// ParseFanFanLeInit, ParseFanFanLeAward and GetFanFanLeNumberId.
    /// </summary>
    public static Dictionary<int, int> fanfanleNumberDic = new Dictionary<int, int>();
    public static Dictionary<int, int> wishNumberDic = new Dictionary<int, int>();
    private static Dictionary<int, int> luckyNumberProDic = new Dictionary<int, int>();
    private static Dictionary<int, int> unluckyNumberProDic = new Dictionary<int, int>();

    /// <summary>
    /// Outer key is the travel game id, and only 1 is filled; the inner key is the entry id, which
    /// ShowBox and ParseTravelLuckyNumberInit use as the box value.
    /// </summary>
    public static Dictionary<int, Dictionary<int, TravelMiniGame>> travelMiniGameDic = new Dictionary<int, Dictionary<int, TravelMiniGame>>();
    public static string travelXml
    {
        set
        {
            if (value == null)
                return;


            Debug.Log("加载 travelXml");


            travelMiniGameDic.Clear();
          
            XmlNodeList nodeListXMLFile = XMLFactory.GetChildNodes(value);
            foreach (XmlNode nodeMailHistoryXML in nodeListXMLFile)
            {
                int gameId = 0;
                foreach (XmlAttribute attrXML in nodeMailHistoryXML.Attributes)
                {
                    switch (attrXML.Name)
                    {
                        case "id":
                            gameId = int.Parse(attrXML.Value);
                            break;
                    }
                }
                if (gameId == 1)
                {
                    // Indexer assignment replaces the whole inner table for a repeated id 1 node
                    // and overwrites repeated child ids, where the xml setter would throw.
                    travelMiniGameDic[gameId] = new Dictionary<int, TravelMiniGame>();
                    foreach (XmlNode childNode in nodeMailHistoryXML.ChildNodes)
                    {
                        TravelMiniGame item = new TravelMiniGame();
                        foreach (XmlAttribute attrXML in childNode.Attributes)
                        {
                            switch (attrXML.Name)
                            {
                                case "id":
                                    item.id = int.Parse(attrXML.Value);
                                    break;
                                case "item":
                                    item.itemId = attrXML.Value;
                                    break;
                                case "num":
                                    item.num = int.Parse(attrXML.Value);
                                    break;
                                case "prop":
                                    item.prop = int.Parse(attrXML.Value);
                                    break;
                            }
                        }
                        travelMiniGameDic[gameId][item.id] = item;
                    }
                }
            }
        }
    }
    #endregion


    #region 翻翻乐
    public int ValidCards { get { return validCards; } }
    /// <summary>
    /// Puts the card game back to six cards in play with no cost; awardItemId is kept until
    /// ParseGetAward replaces it.
    /// </summary>
    public void InitTurnCardsInfo()
    {
        itemList.Clear();
        abandonItemList.Clear();
        costGold = 0;
        costBone = 0;
        validCards = 6;
        maxCards = 6;
    }
    /// <summary>
    /// At least one card must stay in play, so an abandon request at one remaining card is ignored.
    /// Otherwise the id moves from itemList to abandonItemList and the cost is recomputed.
    /// </summary>
    public void DoAbandon(string id)
    {
        if (validCards <= 1)
        {
            return;
        }
        itemList.Remove(id);
        abandonItemList.Add(id);
        validCards--;
        SetCost();
    }
    /// <summary>
    /// Reverses DoAbandon: the id returns to itemList, one more card counts as valid and the cost
    /// shrinks again.
    /// </summary>
    public void DoRecover(string id)
    {
        itemList.Add(id);
        abandonItemList.Remove(id);
        validCards++;
        SetCost();
    }
    /// <summary>
    /// Cost is cumulative over abandon steps: with 2 of 6 cards abandoned the loop runs for i = 1
    /// and 2 and adds miniGameDic[1][1] and miniGameDic[1][2]; with none abandoned both totals stay
    /// 0. A missing step key throws KeyNotFoundException.
    /// </summary>
    public void SetCost()
    {
        costGold = 0;
        costBone = 0;
        for (int i = 1; i <= maxCards - validCards; i++)
        {
            costGold += miniGameDic[1][i].costGold;
            costBone += miniGameDic[1][i].costBone;
        }
        TurnCardsUI.i.SetCost(costGold, costBone);
    }
    /// <summary>
    /// Relies on ParseGetAward having stored awardItemId beforehand; the UI receives the award
    /// together with the cards still in play.
    /// </summary>
    public void SelectCard(TurnCardsItem card)
    {
        TurnCardsUI.i.PlaySelectAnim(card, awardItemId,itemList);
    }
    /// <summary>
    /// Starts a new card round, then fills itemList from the underscore-joined "all_item" reply;
    /// "a_b_c" yields three ids, and an empty string yields one empty id.
    /// </summary>
    public void ParseGetItem(JSONObject json)
    {
        InitTurnCardsInfo();
        Debug.Log("发送数据： " + json.SendDataJosn);
        Debug.Log("接收数据： " + json.RecdDataJosn);
        string allItems = json.GetRecd<string>("all_item");
        Debug.Log("allItems  " + allItems);
        string[] items = allItems.Split('_');
        int num = items.Length;
        for (int i = 0; i < num; i++)
        {
            itemList.Add(items[i]);
        }
    }
    /// <summary>
    /// Records the award from the reply, checks the abandon list the client sent, and merges any
    /// bag items returned into BagMgr.
    /// </summary>
    public void ParseGetAward(JSONObject json)
    {
        Debug.Log("发送数据： " + json.SendDataJosn);
        Debug.Log("接收数据： " + json.RecdDataJosn);
        string awardItem = json.GetRecd<string>("award_item");
        awardItemId = awardItem;
        Debug.Log("award  " + awardItemId);

        string temBItems = json.GetSend<string>("abandon_item");
        // Progress only counts when the sent abandon list splits into exactly three ids, as in
        // "x_y_z"; a single id without an underscore never counts.
        if (temBItems.IndexOf("_") != -1)
        {
            int len = temBItems.Split('_').Length;
            if (len == 3)
            {
                AchievementMgr.i.UpdateAchievementProgress(ETaskActionType.E_REMAIN_A_CARD_IN_FANFANLE, 1);
            }
        }
       
        if (json.RecdHasKey("bag_data"))
        {
            Hashtable htBag = json.GetRecd<Hashtable>("bag_data");
            if (htBag != null)
            {
                foreach (string key in htBag.Keys)
                {
                    Hashtable item = CommonUtils.GetVal<Hashtable>(htBag, key);
                    BagItem bag_item = new BagItem();
                    bag_item.sId = CommonUtils.GetVal<string>(item, "item_id");
                    bag_item.std = ItemMgr.i.GetStdItem(bag_item.sId);
                    // Entries whose item id has no standard item definition are skipped, because
                    // later fields read the definition's expiry.
                    if (bag_item.std == null)
                        continue;
                    bag_item.expireDays = (uint)bag_item.std.expire;
                    bag_item.uId = UserMgr.i.strMyUserId;
                    bag_item.idx = CommonUtils.GetVal<UInt64>(item, "idx");
                    string expire = CommonUtils.GetVal<string>(item, "expire");
                    bag_item.expireDay = CommonUtils.DateParse(expire);
                    bag_item.bind = CommonUtils.GetVal<int>(item, "bind");

                    bag_item.num = CommonUtils.GetVal<int>(item, "num");
                    // The bag key joins item id and slot index, so two stacks of the same item
                    // stay distinct.
                    bag_item.key = bag_item.sId + "_" + bag_item.idx;
                    bag_item.isMy = true;
                    BagMgr.i.AddItem(bag_item);
                }
            }
        }
    }
    #endregion

    #region 翻翻乐
    /// <summary>
    /// Clears every per-round field of the number-matching game, including isLastWin.
    /// </summary>
    public void FanFanLeInit()
    {
        isLastWin = false;
        winNumbers.Clear();
        numberList.Clear();
        fanfanleAwardNumbers.Clear();
        openedPot = 0;
    }
    /// <summary>
    /// Records one opened pot and counts the number shown in it; for example three calls with 5
    /// leave winNumbers[5] at 3.
    /// </summary>
    public void AddNumber(int price)
    {
        if (winNumbers.ContainsKey(price))
        {
            winNumbers[price] = winNumbers[price] + 1;
        }
        else
        {
            winNumbers.Add(price, 1);
        }
        openedPot++;
    }
    /// <summary>
    /// Finds numbers seen exactly three times, removes them so they are not reported twice, and
    /// shows them. When all maxPots pots are open, a win on that final check sets isLastWin; if
    /// none happened, the award tips are shown instead.
    /// </summary>
    public void CheckFanFanLeNumber()
    {
        List<int> winList = new List<int>();

        // Matches are gathered first and removed afterwards, because removing keys while
        // enumerating the dictionary throws InvalidOperationException.
        foreach (int p in winNumbers.Keys)
        {
            if (winNumbers[p] == 3)
            {
                winList.Add(p);
            }
        }
        int winLen = winList.Count;
        if (winLen > 0)
        {
            for (int i = 0; i < winLen; i++)
            {
                if (winNumbers.ContainsKey(winList[i]))
                {
                    winNumbers.Remove(winList[i]);
                }
            }
            FanFanLeUI.i.ShowWinNumbers(winList);

            // isLastWin stays true until FanFanLeInit, so once it is set the tip branch below is
            // skipped for the rest of the round.
            if (openedPot >= maxPots)
            {
                isLastWin = true;
            }
        }
        Debug.Log("CheckFanFanLeNumber  openedPot  :  " + openedPot);
        if (openedPot >= maxPots && !isLastWin)
        {
            FanFanLeUI.i.ShowTips(fanfanleAwardNumbers);
        }
    }
    /// <summary>
    /// Reverse lookup from a displayed number to its id; it returns the first id in dictionary
    /// enumeration order with that number, or 0 when none matches.
    /// </summary>
    public int GetFanFanLeNumberId(int num)
    {
        int index = 0;
        foreach (int key in fanfanleNumberDic.Keys)
        {
            if (fanfanleNumberDic[key] == num)
            {
                index = key;
                break;
            }
        }
        return index;
    }
    /// <summary>
    /// Resets the round and converts each underscore-separated id from the reply into its displayed
    /// number; empty pieces, such as from a trailing underscore, are skipped, while an unknown id
    /// throws KeyNotFoundException.
    /// </summary>
    public void ParseFanFanLeInit(JSONObject json)
    {
        FanFanLeInit();
        Debug.Log("发送数据： " + json.SendDataJosn);
        Debug.Log("接收数据： " + json.RecdDataJosn);
        string allNums = json.GetRecd<string>("fanfanle_all_numbers");
        Debug.Log(allNums);
        string[] items = allNums.Split('_');
        int itemLen = items.Length;
        numberList.Clear();
        for (int i = 0; i < itemLen; i++)
        {
            if (items[i] != string.Empty)
                numberList.Add(fanfanleNumberDic[int.Parse(items[i])]);
        }
    }
    /// <summary>
    /// Reads the awarded id from the request that was sent, not from the reply, maps it to its
    /// number and appends it to the award list shown by ShowTips.
    /// </summary>
    public void ParseFanFanLeAward(JSONObject json)
    {
        Debug.Log("发送数据： " + json.SendDataJosn);
        Debug.Log("接收数据： " + json.RecdDataJosn);
        int awardIdx = json.GetSend<int>("fanfanle_award_number");
        int awardNum = fanfanleNumberDic[awardIdx];
        Debug.Log("翻翻乐中奖数：" + awardNum);
        fanfanleAwardNumbers.Add(awardNum);
        AchievementMgr.i.UpdateAchievementProgress(ETaskActionType.E_PLAY_FANFANLE_GET_AWARD, 1);
    }
    #endregion

    #region 许愿池
    /// <summary>
    /// Clears the wish fountain's pair counts, bone total and current number; wishNumberList is
    /// left for ParseWishFountainStart to replace.
    /// </summary>
    private void InitWishFrountain()
    {
        wishWinNumbersDic.Clear();
        winBones = 0;
        currentNumber = 0;
    }
    /// <summary>
    /// Counts one more sighting of a number, adding it with a count of 1 the first time it is seen.
    /// </summary>
    private void AddWinNumbers(int num)
    {
        if (wishWinNumbersDic.ContainsKey(num))
        {
            wishWinNumbersDic[num] = wishWinNumbersDic[num] + 1;
        }
        else
        {
            wishWinNumbersDic.Add(num, 1);
        }
    }
    /// <summary>
    /// Pays each number seen exactly twice by adding its own value to winBones; for example a 5
    /// seen twice adds 5. Paired entries are then removed so the same pair is not paid again.
    /// </summary>
    public void CheckWishFountainNumber()
    {
        List<int> winList = new List<int>();

        foreach (int p in wishWinNumbersDic.Keys)
        {
            // Zeros recorded for repeated draws can also pair up; they are shown as a match but
            // add nothing to winBones.
            if (wishWinNumbersDic[p] == 2)
            {
                winList.Add(p);
                winBones += p;
            }
        }
        int winLen = winList.Count;
        if (winLen > 0)
        {
            for (int i = 0; i < winLen; i++)
            {
                if (wishWinNumbersDic.ContainsKey(winList[i]))
                {
                    wishWinNumbersDic.Remove(winList[i]);
                }
            }
            WishFountainUI.i.ShowWinNumbers(winList);
            WishFountainUI.i.UpdateWinBones(winBones);
        }
       
    }
    /// <summary>
    /// Replaces the list of usable wish ids only when the reply carries xyc_number; without it the
    /// previous list, possibly null, stays in place before the round's counters are reset.
    /// </summary>
    public void ParseWishFountainStart(JSONObject json)
    {
        Debug.Log("ParseWishFountainStart Recd:" + json.RecdDataJosn);
        if (json.RecdHasKey("xyc_number"))
        {
            string allNum = json.GetRecd<string>("xyc_number");
            numbersIdx = allNum.Split('_');
            wishNumberList = new List<int>();
            for (int i = 0; i < numbersIdx.Length; i++)
            {
                wishNumberList.Add(int.Parse(numbersIdx[i]));
            }
        }
        InitWishFrountain();
        TaskMgr.i.UpdateTaskProgress(ETaskActionType.E_PLAY_TREVI_GAME, 1, true);
    }
    /// <summary>
    /// Requires ParseWishFountainStart to have set wishNumberList first. The drawn id is mapped to
    /// its number; an id still in the list is consumed and scores that number, while an id already
    /// used scores 0. With list [3,7] and wishNumberDic[3] = 10, drawing 3 leaves [7] and sets
    /// currentNumber to 10, and drawing 3 again gives 0.
    /// </summary>
    public void ParseWishFountain(JSONObject json)
    {
        Debug.Log("发送数据： " + json.SendDataJosn);
        Debug.Log("接收数据： " + json.RecdDataJosn);
        string awardIdx = json.GetRecd<string>("xyc_number");
        Debug.Log("XYC_NUMBER  IDX" + awardIdx);
        int idx = int.Parse(awardIdx);
        // An id absent from wishNumberDic throws KeyNotFoundException here, before the list is
        // checked.
        int awardNum = wishNumberDic[idx];
        Debug.Log("XYC_NUMBER  CURR" + awardNum);
        if (wishNumberList.Contains(idx))
        {
            wishNumberList.Remove(idx);
        }
        else
        {
             awardNum = 0;
        }
        
        AddWinNumbers(awardNum);
        currentNumber = awardNum;
        AchievementMgr.i.UpdateAchievementProgress(ETaskActionType.E_PLAY_TREVI_SUCC, 1);
     }
    #endregion

    #region 幸运赛事
    public bool HasShowMyBox
    {
        get
        {
            return hasShowMyBox;
        }
    }
    /// <summary>
    /// The getter has side effects: it marks the player's box as shown, shows end tips once all
    /// maxClickBox boxes are revealed, and lights then clears the held-back spark boxes. Each read
    /// repeats these steps, so the end tips appear again on every read after the last box.
    /// </summary>
    public int MyBoxesNumber
    {
        get
        {
            hasShowMyBox = true;
            if (luckyNumbersIdx.Count >= maxClickBox)
            {
                if (LuckyNumberUI.i != null)
                {
                    LuckyNumberUI.i.ShowEndTips(luckyNumbers, winBoxNum);
                }
                if (TravelLuckyNumberUI.i != null)
                {
                    TravelLuckyNumberUI.i.ShowEndTips(luckyNumbers, winBoxNum);
                }
            }

            int sparkNum = sparkBoxList.Count;
            if (sparkNum > 0)
            {
                for (int i = 0; i < sparkNum; i++)
                {
                    sparkBoxList[i].ShowCapLight();
                }
            }
            sparkBoxList.Clear();

            return myBoxesNumber;
        }
        set
        {
            myBoxesNumber = value;
        }
    }
    /// <summary>
    /// Resets the lucky-number round; called by both init parsers before they fill luckyNumbers.
    /// </summary>
    public void InitLuckyNumber()
    {
        winBoxNum = 0;
        myBoxesNumber = 0;
        hasShowMyBox = false;
        luckyNumbers.Clear();
        opendBoxId.Clear();
        luckyNumbersIdx.Clear();
        sparkBoxList.Clear();
    }
    /// <summary>
    /// Weighted pick: it sums the weights, draws from CommonUtils.GetRandomInt(1, total + 1) and
    /// returns the first key whose running sum reaches the draw. With {1:50, 2:30, 3:20} a draw of
    /// 60 passes 50 and stops at 80, giving 2. It returns -1 if no key is reached, as with an empty
    /// table.
    /// </summary>
    public static int RandomResult(Dictionary<int, int> pro)
    {
        int total = 0;
        foreach (int item in pro.Keys)
        {
            total += pro[item];
        }
        int randomNum = CommonUtils.GetRandomInt(1, total + 1);
        int sum = 0;
        int result = -1;
        foreach (int item in pro.Keys)
        {
            sum += pro[item];
            if (randomNum <= sum)
            {
                result = item;
                break;
            }
        }
        return result;
    }
    /// <summary>
    /// Uniform pick among the keys; Unity's integer Random.Range excludes its upper bound, so every
    /// index from 0 to Count - 1 is possible, and an empty dictionary throws
    /// ArgumentOutOfRangeException.
    /// </summary>
    public int NormalResult(Dictionary<int, int> dic)
    {
        List<int> lst = new List<int>();
        foreach (int item in dic.Keys)
        {
            lst.Add(item);
        }
        return lst[UnityEngine.Random.Range(0, lst.Count)];
    }
    /// <summary>
    /// Reveals a random unrevealed slot, not the clicked position. Slots below winBoxNum are server
    /// winners that show the player's own number and send the award message; the others show a
    /// random number different from it. After the fourth reveal the boxes lock, and the end tips
    /// show now only if the player's box was already shown.
    /// </summary>
    public void ShowBox(LuckyNumberItem box)
    {
        int idx = 0;
        // Retries until it finds an unused index, so at most maxClickBox calls are allowed per
        // round; once all indices are used this loop never ends.
        do
        {
            idx = UnityEngine.Random.Range(0, maxClickBox);
        } while (luckyNumbersIdx.Contains(idx));
        luckyNumbersIdx.Add(idx);
        int number = 0;
        // Works as a value for both variants: a number from the lucky tables or a key of
        // travelMiniGameDic[1] for the travel game, which the travel branch below looks up
        // directly and must exist.
        int luckNum = luckyNumbers[idx];
        if (idx < winBoxNum)
        {
            number = myBoxesNumber;
            if (LuckyNumberUI.i != null)
            {
                LuckyNumberUI.i.SendLuckyNumberAwardMsg( luckNum);
            }
            if (TravelLuckyNumberUI.i != null)
            {
                TravelLuckyNumberUI.i.SendLuckyNumberAwardMsg(luckNum);
            }
        }
        else
        {
            number = GetBoxNumber(myBoxesNumber);
        }

        if (LuckyNumberUI.i != null)
        {
            LuckyNumberUI.i.SetBox(box, number, luckNum, myBoxesNumber);
        }

        if (TravelLuckyNumberUI.i != null)
        {
            int prop = travelMiniGameDic[1][luckNum].num;
            string itemId = travelMiniGameDic[1][luckNum].itemId;
            TravelLuckyNumberUI.i.SetBox(box, number, prop,itemId, myBoxesNumber);
        }


        if (luckyNumbersIdx.Count >= maxClickBox)
        {
            if (LuckyNumberUI.i != null)
            {
                LuckyNumberUI.i.DisableAllBox();
                LuckyNumberUI.i.SetMyBoxState(true);
            }
            if (TravelLuckyNumberUI.i != null)
            {
                TravelLuckyNumberUI.i.DisableAllBox();
                TravelLuckyNumberUI.i.SetMyBoxState(true);
            }
            // When the player's box has not been shown yet, the end tips are left to the
            // MyBoxesNumber getter.
            if (hasShowMyBox)
            {
                if (LuckyNumberUI.i != null)
                {
                    LuckyNumberUI.i.ShowEndTips(luckyNumbers, winBoxNum);
                }
                if (TravelLuckyNumberUI.i != null)
                {
                    TravelLuckyNumberUI.i.ShowEndTips(luckyNumbers, winBoxNum);
                }
            }
        }
    }
    /// <summary>
    /// Draws from 1 to maxBoxes inclusive until the result differs from excpt; with excpt 4 any of
    /// 1-3 or 5-9 is returned, and an excpt outside 1..9 is never rejected.
    /// </summary>
    public int GetBoxNumber(int excpt)
    {
        int num = 0;
        do
        {
            num = UnityEngine.Random.Range(1, maxBoxes + 1);
        } while (num == excpt);
        return num;
    }
    /// <summary>
    /// Queues a box for the cap light shown on the next MyBoxesNumber read.
    /// </summary>
    public void AddSparkBox(LuckyNumberItem item)
    {
        sparkBoxList.Add(item);
    }
    /// <summary>
    /// Starts a regular lucky-number round. The underscore list of server box values sets
    /// winBoxNum, and the remaining slots are drawn from the unlucky weights. For example "2_5"
    /// gives winBoxNum 2 and luckyNumbers [2, 5, r, r]; an empty string gives four drawn values and
    /// winBoxNum 0.
    /// </summary>
    public void ParseLuckyNumberInit(JSONObject json)
    {
        InitLuckyNumber();
        Debug.Log("发送数据： " + json.SendDataJosn);
        Debug.Log("接收数据： " + json.RecdDataJosn);
        string myBoxNum = json.GetRecd<string>("xysz_my_box_num");
        Debug.Log("my box number : " + myBoxNum);
        // int.Parse throws if the reply lacks a numeric box number.
        myBoxesNumber = int.Parse(myBoxNum);
        string allBoxNum = json.GetRecd<string>("xysz_other_box");
        if (allBoxNum == string.Empty)
        {
            winBoxNum = 0;
            for (int i = 0; i < maxClickBox; i++)
            {
                int num = RandomResult(unluckyNumberProDic);
                Debug.Log("other n :  " + num);
                luckyNumbers.Add(num);
            }
        }
        else
        {
            string[] temBoxNums = allBoxNum.Split('_');
            // More than maxClickBox server values still raise winBoxNum past 4, but only the first
            // four values are stored.
            winBoxNum = temBoxNums.Length;
            for (int i = 0; i < maxClickBox; i++)
            {
                int num = 0;
                if (i < winBoxNum)
                {
                    num = int.Parse(temBoxNums[i]);
                }
                else
                {
                    num = RandomResult(unluckyNumberProDic);
                    Debug.Log("other n :  " + num);
                }
                luckyNumbers.Add(num);
            }
        }
    }
    public void ParseLuckyNumberAward(JSONObject json)
    {
        Debug.Log("发送数据： " + json.SendDataJosn);
        Debug.Log("接收数据： " + json.RecdDataJosn);
        AchievementMgr.i.UpdateAchievementProgress(ETaskActionType.E_PLAY_LUCKY_NUM_GET_AWARD, 1);
    }
    #endregion

    #region 跳远相关
    /// <summary>
    /// Best jump length, set from the server by ParseJumpRecord or directly through the setter.
    /// </summary>
    public float JumpRecord
    {
        get
        {
            return jumpRecord;
        }
        set
        {
            jumpRecord = value;
        }
    }
    public int CurrentEnergy
    {
        get
        {
            return currentEnergy;
        }
    }
    public int MaxEnergy
    {
        get
        {
            return maxEnergy;
        }
    }
    /// <summary>
    /// Energy starts every jump attempt at zero; DoJumpAgain calls this before resetting the scene
    /// and UI.
    /// </summary>
    public void InitBroadJump()
    {
        currentEnergy = 0;
    }
    /// <summary>
    /// Adds 4 while energy is at or below 20 and 2 above that, then caps the result at 0..100; 18
    /// becomes 22, 22 becomes 24 and 99 becomes 100.
    /// </summary>
    public void AddEnergy()
    {
        int addEnergy = GetAddedEnergy();
        currentEnergy += addEnergy;
        // The literal 100 matches maxEnergy, so the cap and the percentage bands elsewhere line
        // up.
        currentEnergy = 
            Mathf.Clamp(currentEnergy, 0, 100);
        BroadJumpUI.i.CurrentEnergy = currentEnergy;
    }
    /// <summary>
    /// Tenths of energy counted from 1: 0-9 gives 1, 25 gives 3 and a full 100 gives 11.
    /// </summary>
    public int GetEnergyStage()
    {
        int temp = currentEnergy / 10;
        return temp + 1;
    }
    public int GetAddedEnergy()
    {
        // With maxEnergy at 100 the threshold is 20, so low energy fills twice as fast.
        if (currentEnergy <= maxEnergy * 0.2f)
            return 4;
        else 
            return 2;
    }
    /// <summary>
    /// Decay per update grows with energy: 0 at or below 20, then 1 to 6 for each ten-point band up
    /// to 80, 8 for 81-90 and 10 above 90; for example 85 loses 8.
    /// </summary>
    public int GetReduceEnergy()
    {
        if (currentEnergy <= maxEnergy * 0.2f)
            return 0;
        else if(currentEnergy >maxEnergy * 0.2f && currentEnergy <= maxEnergy * 0.3f)
            return 1;
        else if (currentEnergy > maxEnergy * 0.3f && currentEnergy <= maxEnergy * 0.4f)
            return 2;
        else if (currentEnergy > maxEnergy * 0.4f && currentEnergy <= maxEnergy * 0.5f)
            return 3;
        else if (currentEnergy > maxEnergy * 0.5f && currentEnergy <= maxEnergy * 0.6f)
            return 4;
        else if (currentEnergy > maxEnergy * 0.6f && currentEnergy <= maxEnergy * 0.7f)
            return 5;
        else if (currentEnergy > maxEnergy * 0.7f && currentEnergy <= maxEnergy * 0.8f)
            return 6;
        else if (currentEnergy > maxEnergy * 0.8f && currentEnergy <= maxEnergy * 0.9f)
            return 8;
        else
            return 10;
    }
    /// <summary>
    /// There is no lower clamp here, but each band's reduction is smaller than the smallest energy
    /// in that band, so a non-negative energy stays non-negative; 21 drops to 20 and 91 drops to
    /// 81.
    /// </summary>
    public void UpdateEnergy()
    {
        currentEnergy -= GetReduceEnergy();
        BroadJumpUI.i.CurrentEnergy = currentEnergy;
    }
    /// <summary>
    /// Maps energy into nine bands and passes 20, 22, … 36 to GetMoveSpeed(int); energy 20 gives
    /// 1.5 * 20 * 650 / 240 = 81.25, and energy above 90 gives 146.25.
    /// </summary>
    public float GetJumpSpeed()
    {
        if (currentEnergy <= 20)
            return GetMoveSpeed(20);
        else if (currentEnergy > 20 && currentEnergy <= 30)
            return GetMoveSpeed(22);
        else if (currentEnergy > 30 && currentEnergy <= 40)
            return GetMoveSpeed(24);
        else if (currentEnergy > 40 && currentEnergy <= 50)
            return GetMoveSpeed(26);
        else if (currentEnergy > 50 && currentEnergy <= 60)
            return GetMoveSpeed(28);
        else if (currentEnergy > 60 && currentEnergy <= 70)
            return GetMoveSpeed(30);
        else if (currentEnergy > 70 && currentEnergy <= 80)
            return GetMoveSpeed(32);
        else if (currentEnergy > 80 && currentEnergy <= 90)
            return GetMoveSpeed(34);
        else
            return GetMoveSpeed(36);
    }
    /// <summary>
    /// Animation rate uses the same bands as GetJumpSpeed, from 1 at low energy to 3 above 90; the
    /// steps are uneven, since 1.8 jumps to 2.2 past 60.
    /// </summary>
    public float GetAnimSpeed()
    {
        float speed = 0;
        if (currentEnergy <= 20)
            speed = 1f;
        else if (currentEnergy > 20 && currentEnergy <= 30)
            speed = 1.2f;
        else if (currentEnergy > 30 && currentEnergy <= 40)
            speed = 1.4f;
        else if (currentEnergy > 40 && currentEnergy <= 50)
            speed = 1.6f;
        else if (currentEnergy > 50 && currentEnergy <= 60)
            speed = 1.8f;
        else if (currentEnergy > 60 && currentEnergy <= 70)
            speed = 2.2f;
        else if (currentEnergy > 70 && currentEnergy <= 80)
            speed = 2.4f;
        else if (currentEnergy > 80 && currentEnergy <= 90)
            speed = 2.8f;
        else
            speed = 3f;
        return speed * 1f;
    }
    /// <summary>
    /// Linear in the band value, with a factor of 1.5 * 650 / 240, which is about 4.06 per energy
    /// point.
    /// </summary>
    public float GetMoveSpeed(int energy)
    {
        return 1.5f *  (float)energy*650/240;
    }
    /// <summary>
    /// Uses the exact current energy with no 1.5 factor or banding; energy 48 gives 48 * 650 / 240
    /// = 130.
    /// </summary>
    public float GetMoveSpeed()
    {
        float speed = 0;
        speed = (float)this.currentEnergy * 650 / 240;
        return speed;
    }
    /// <summary>
    /// The horizontal jump speed comes from the unbanded GetMoveSpeed(), not from GetJumpSpeed.
    /// </summary>
    public float GetJumpSpeedX()
    {
        return GetMoveSpeed();
    }
    /// <summary>
    /// Reads the speed before handing off, so the jump uses the energy at the moment of the press.
    /// </summary>
    public void Jump()
    {
        float speedX = GetJumpSpeedX();
        AudioFactory.i.PlaySound("Audio/Sound/race_jump", false);
        BroadJumpScene.i.PreJump(speedX);
        
    }
    public void SetUIJumpBtn(bool isActive)
    {
        BroadJumpUI.i.SetUIJumpBtn(isActive);
    }
    public void DoJumpEnd(float length, float delay)
    {
        BroadJumpUI.i.DoJumpEnd(length, delay);
    }
    /// <summary>
    /// Splits 40 percentage points between two values by angle in 9-degree bands, where percent_1
    /// rises by 4 per band and percent_2 falls by 4. For example, 30 degrees falls in [27, 36) and
    /// gives 12 and 28. The narrow band from 44 to 46 gives 20 and 20, the bands beside it shrink
    /// to [36, 44) and (46, 54], and angles at or below float.Epsilon or above 90 leave both at 0.
    /// </summary>
    public void DoDoubleJump(float angle)
    {
        Debug.Log("DoDoubleJump angle : " + angle);
        int scale = 9;
        int percent_1 = 0;
        int percent_2 = 0;
        if (angle> float.Epsilon && angle < scale)
        {
            percent_1 = 0;
            percent_2 = 40;
        }
        else if (angle >= scale && angle < scale * 2)
        {
            percent_1 = 4;
            percent_2 = 36;
        }
        else if (angle >= scale * 2 && angle < scale * 3)
        {
            percent_1 = 8;
            percent_2 = 32;
        }
        else if (angle >= scale * 3 && angle < scale * 4)
        {
            percent_1 = 12;
            percent_2 = 28;
        }
        else if (angle >= scale * 4 && angle < scale * 5-1)
        {
            percent_1 = 16;
            percent_2 = 24;
        }
        else if (angle >= scale * 5-1 && angle <= scale * 5+1)
        {
            percent_1 = 20;
            percent_2 = 20;
        }
        else if (angle > scale * 5+1 && angle <= scale * 6)
        {
            percent_1 = 24;
            percent_2 = 16;
        }
        else if (angle > scale * 6 && angle <= scale * 7)
        {
            percent_1 = 28;
            percent_2 = 12;
        }
        else if (angle > scale * 7 && angle <= scale * 8)
        {
            percent_1 = 32;
            percent_2 = 8;
        }
        else if (angle > scale * 8 && angle <= scale * 9)
        {
            percent_1 = 36;
            percent_2 = 4;
        }
        else if (angle > scale * 9 && angle <= scale * 10)
        {
            percent_1 = 40;
            percent_2 = 0;
        }

        AudioFactory.i.PlaySound("Audio/Sound/broadjump_jump_again",false);
        BroadJumpScene.i.DoDoubleJump(percent_1, percent_2);

    }

    /// <summary>
    /// Order matters: energy is cleared before the scene and UI reset, so they start from zero
    /// energy.
    /// </summary>
    public void DoJumpAgain()
    {
        InitBroadJump();
        BroadJumpScene.i.DoJumpAgain();
        BroadJumpUI.i.DoJumpAgain();
    }
    public void UpdateRuntime(float length)
    {
        BroadJumpUI.i.UpdateRuntime(length);
    }
    /// <summary>
    /// Rebuilds the ranking from this reply, finds the player's rank and credits tasks by tier,
    /// each tier also crediting the ones below it: rank 1 gives E_JUMP_1, 3, 30 and 100 plus an
    /// achievement; 2-3 give 3, 30 and 100; 4-30 give 30 and 100; 31-100 give 100. A rank of 0,
    /// which means not listed, credits nothing.
    /// </summary>
    public void ParseJumpMsg(JSONObject json)
    {
        Debug.Log("解析跳远消息！");
        Debug.Log("发送数据： " + json.SendDataJosn);
        Debug.Log("接收数据： " + json.RecdDataJosn);
        i.ParseJumpRankData(json);
        int myRank = i.GetMyRank();
        if (30 < myRank && 100 >= myRank)
        {
            //30至100：完成“远去广播塔游戏一次”任务
            TaskMgr.i.UpdateTaskProgress(ETaskActionType.E_JUMP_100, 1, true);
        }
        if (3 < myRank&& 30>= myRank)
        {
            //3至30：完成“跳远广播塔内进入前30名”
            TaskMgr.i.UpdateTaskProgress(ETaskActionType.E_JUMP_30, 1, true);
            //以及“远去广播塔游戏一次”
            TaskMgr.i.UpdateTaskProgress(ETaskActionType.E_JUMP_100, 1, true);
        }
        if (1 < myRank && 3 >= myRank)
        {
            //2~3：完成“跳远广播塔内进入前3名”（原为1-3名，修改所显示的任务内容）、
            TaskMgr.i.UpdateTaskProgress(ETaskActionType.E_JUMP_3, 1, true);
            //“跳远广播塔内进入前30名”，以及一次“远去广播塔跳远游戏”
            TaskMgr.i.UpdateTaskProgress(ETaskActionType.E_JUMP_30, 1, true);
            TaskMgr.i.UpdateTaskProgress(ETaskActionType.E_JUMP_100, 1, true);
        }

        if (myRank == 1)
        {
            //1：获得“跳一个世纪！”的成就称号
            TaskMgr.i.UpdateTaskProgress(ETaskActionType.E_JUMP_1, 1, true);
            //完成“跳远广播塔内进入第一名”和“跳远广播塔内进入前三名”、
            TaskMgr.i.UpdateTaskProgress(ETaskActionType.E_JUMP_3, 1,true);
            //“跳远广播塔内进入前30名”，以及一次“远去广播塔跳远游戏”
            TaskMgr.i.UpdateTaskProgress(ETaskActionType.E_JUMP_30, 1,true);
            TaskMgr.i.UpdateTaskProgress(ETaskActionType.E_JUMP_100, 1,true);


            AchievementMgr.i.UpdateAchievementProgress(ETaskActionType.E_JUMP_1, 1);
        }
       
    }
    /// <summary>
    /// Only updates jumpRecord when the reply carries minigame_data; otherwise the previous record
    /// stays.
    /// </summary>
    public void ParseJumpRecord(JSONObject json)
    {
        Debug.Log("解析跳远记录消息！");
        Debug.Log("发送数据： " + json.SendDataJosn);
        Debug.Log("接收数据： " + json.RecdDataJosn);
        if (json.RecdHasKey("minigame_data"))
        {
            Hashtable ht = json.GetRecd<Hashtable>("minigame_data");
            this.jumpRecord = CommonUtils.GetVal<float>(ht, "jump_length");
        }
    }

    /// <summary>
    /// Builds the ranking from rank_data.jump_rank_data_json and keeps the old list when either
    /// table is missing. Scores are rounded to two decimals away from zero, so 5.125 becomes 5.13.
    /// The list is sorted with BroadJumpInfoData's default comparison, then ranked from 1 in that
    /// order.
    /// </summary>
    public void ParseJumpRankData(JSONObject json) {
        //广播塔前100名名单
        Hashtable ht = json.GetRecd<Hashtable>("rank_data");
        if (ht == null) return;
        Hashtable jumpRankHt = CommonUtils.GetVal<Hashtable>(ht,"jump_rank_data_json");
        if(jumpRankHt == null) return ;

        jumpRankDataLst.Clear();
        foreach (Hashtable item in jumpRankHt.Values)
        {
                 BroadJumpInfoData temp = new BroadJumpInfoData();
                 temp.userData = UserMgr.i.ParseUserData(item);//parse user data
                 temp.userId = temp.userData.userId;
                 temp.score = CommonUtils.GetVal<float>(item, "jump_length");
                 temp.score = (float)Math.Round(temp.score, 2, MidpointRounding.AwayFromZero);
                 jumpRankDataLst.Add(temp);
           
        }
        jumpRankDataLst.Sort();
        for ( int i = 1; i <= jumpRankDataLst.Count; i++)
        {
            BroadJumpInfoData temp = jumpRankDataLst[i-1];
            temp.rank = i;
        }
    }

    /// <summary>
    /// Linear search by user id that returns 0 when the player is not in the list, which
    /// ParseJumpMsg treats as unranked.
    /// </summary>
    public int GetMyRank() {
        int rank = 0;
        for (int i = 0; i < jumpRankDataLst.Count; i++) {
            BroadJumpInfoData temp = jumpRankDataLst[i];
            if (temp.userId == UserMgr.i.MyUserId) {
                rank = temp.rank;
                break;
            }
        }
        return rank;
    }
    /// <summary>
    /// Returns the live list itself, so callers see later rebuilds and any changes they make affect
    /// this manager.
    /// </summary>
    public List<BroadJumpInfoData> GetAllJumpRankData()
    {
        return this.jumpRankDataLst;
    }
    /// <summary>
    /// Zero-based, inclusive range that skips indices past the end. With 10 entries, from 8 to 12
    /// returns entries 8 and 9. When from is not below Count - 1, for example from 9 with 10
    /// entries, it logs an error and returns null, so callers must handle null.
    /// </summary>
    public List<BroadJumpInfoData> GetJumpRankData(int from,int to) {
        if (jumpRankDataLst.Count - 1 > from)
        {
            List<BroadJumpInfoData> temp = new List<BroadJumpInfoData>();
            for (int i = from; i <= to; i++)
            {
                if (jumpRankDataLst.Count - 1 >= i)
                {
                    temp.Add(jumpRankDataLst[i]);
                }
            }
            return temp;
        }
        else {
            Debug.LogError("jumpRankDataLst.count is less than from and to! from ="+from+" to="+to );
        }
        return null;
    }
    #endregion

	#region 小游戏（现惟游戏）
    /// <summary>
    /// Clears the current story id and the process path for a new story session; the played history
    /// is left for ParseWZYXInitMsg to replace.
    /// </summary>
    public void InitMiniStory()
    {
        currentGameId = 0;
        currentProcessList.Clear();
    }

    /// <summary>
    /// Count of loaded stories; GetMiniStoryId treats ids 1 through this count as the candidate
    /// pool.
    /// </summary>
    public int GetMiniStoryNum()
    {
        return dicStory.Count;
    }

    /// <summary>
    /// The four getters return null for an unknown id instead of throwing.
    /// </summary>
    public MiniStoryItem GetStoryItem(int id)
    {
        if (dicStory.ContainsKey(id))
        {
            return dicStory[id];
        }
        return null;
    }
    public MiniStoryProcessItem GetStoryProcessItem(int id)
    {
        if (dicStoryProcess.ContainsKey(id))
        {
            return dicStoryProcess[id];
        }
        return null;
    }
    public MiniStoryOptionItem GetStoryOptionItem(int id)
    {
        if (dicStoryOption.ContainsKey(id))
        {
            return dicStoryOption[id];
        }
        return null;
    }
    public MiniStoryConsumeItem GetStoryConsumeItem(int id)
    {
        if (dicStoryConsume.ContainsKey(id))
        {
            return dicStoryConsume[id];
        }
        return null;
    }
    /// <summary>
    /// Picks a random story id from 1..N, discarding candidates that fail CheckIsValid until one
    /// passes. Story ids must be exactly 1..N, or CheckIsValid throws on a missing key, and at
    /// least one story must pass, or the candidate list runs empty and the next pick fails.
    /// </summary>
    public int GetMiniStoryId()
    {
        List<int> tempList = new List<int>();
        int tempLen = GetMiniStoryNum();
        for (int i = 0; i < tempLen; i++)
        {
            tempList.Add(i + 1);
        }
        int randomIdx = CommonUtils.GetRandomInt(0, tempList.Count);
        int randomStoryId = tempList[randomIdx];
        while (!CheckIsValid(randomStoryId))
        {
            tempList.RemoveAt(randomIdx);
            randomIdx = CommonUtils.GetRandomInt(0, tempList.Count);
            randomStoryId = tempList[randomIdx];
        }
        return randomStoryId;
    }
    /// <summary>
    /// A story is rejected if it cannot be replayed and was played already. Each condition group
    /// must then have at least one of its process ids in playedProcessList. With {0:[3,4], 1:[7]},
    /// played [4,7] passes and played [3] fails on group 1.
    /// </summary>
    bool CheckIsValid(int storyId)
    {
        MiniStoryItem item = dicStory[storyId];

        if (!item.canReplay && playedGameIdList.Contains(storyId))
        {
            return false;
        }

        if (item.conditionDic.Count >0)
        {
            foreach (int key in item.conditionDic.Keys)
            {
                bool isAdded = false;
                int lenJ = item.conditionDic[key].Count;
                for (int j = 0; j < lenJ; j++)
                {
                    if (playedProcessList.Contains(item.conditionDic[key][j]))
                    {
                        isAdded = true;
                        break;
                    }
                }
                if (!isAdded)
                {
                    return false;
                }
            }
        }
        return true;
    }

	/// <summary>
	/// Builds the request with game id 6, the current user and MiniStoryUI's callback, then hands
	/// it to MiniGameLogic, which sends it; the reply is expected to reach ParseWZYXInitMsg.
	/// </summary>
	public void SendWZYXInitMsg(){
		MiniGameDto dto = GameTool.GetDto<MiniGameDto>();
        dto.gameId = 6;
        dto.userId = UserMgr.i.MyUserId;
		dto.uiCallback = MiniStoryUI.MiniStoryUICallBack;
		Com.Zalsafen.Game.Tool.GameBridge.logicMgr.GetLogic<MiniGameLogic>().SendWZYXInitMsg(dto);
    }
	public void ParseWZYXInitMsg(JSONObject json)
    {
		Debug.Log("解析文字游戏初始化消息！");
		Debug.Log("发送数据： " + json.SendDataJosn);
		Debug.Log("接收数据： " + json.RecdDataJosn);
		
        // History is replaced only when wzyx_record is present. Each key is a played story id and
        // its value an underscore list of process ids reached, so {"2":"5_8"} adds story 2 and
        // processes 5 and 8.
        if (json.RecdHasKey("wzyx_record"))
        {
            playedGameIdList.Clear();
            playedProcessList.Clear();

            Hashtable ht = json.GetRecd<Hashtable>("wzyx_record");
            foreach (string key in ht.Keys)
            {
                playedGameIdList.Add(CommonUtils.ParseInt(key));
                string[] tempStr = ht[key].ToString().Split('_');
                int tempStrLen = tempStr.Length;
                if (tempStrLen > 0)
                {
                    for (int i = 0; i < tempStrLen; i++)
                    {
                        playedProcessList.Add(CommonUtils.ParseInt(tempStr[i]));
                    }
                }
            }
        }
        Debug.Log("Game Id!");
        for (int i = 0; i < playedGameIdList.Count; i++)
        {
            Debug.Log(playedGameIdList[i]);
        }
        Debug.Log("Process Id!");
        for (int i = 0; i < playedProcessList.Count; i++)
        {
            Debug.Log(playedProcessList[i]);
        }

    }
    /// <summary>
    /// Passes the whole reply to the user and pet parsers only for the sections it contains, so a
    /// reply without pets_data leaves pet data as it was.
    /// </summary>
    public void ParseWZYXConsumeMsg(JSONObject json)
    {
        Debug.Log("解析文字游戏消息！");
        Debug.Log("发送数据： " + json.SendDataJosn);
        Debug.Log("接收数据： " + json.RecdDataJosn);
        if (json.RecdHasKey("user_data"))
        {
            Debug.Log("文字游戏 解析用户数据!");
            UserMgr.i.ParseUserData(json);
        }
        if (json.RecdHasKey("pets_data"))
        {
            Debug.Log("文字游戏 解析PET数据!");
            PetDataMgr.i.ParsePetData(json);
        }
    }

    #endregion
    #region 幸运赛事（旅行版）

    /// <summary>
    /// Same flow as ParseLuckyNumberInit, but slots not filled by the server get a uniformly random
    /// key of travelMiniGameDic[1]. travelXml must therefore be loaded with game 1 before this
    /// runs, and server values must be keys there, because ShowBox looks them up.
    /// </summary>
    public void ParseTravelLuckyNumberInit(JSONObject json)
    {
        InitLuckyNumber();
        Debug.Log("发送数据： " + json.SendDataJosn);
        Debug.Log("接收数据： " + json.RecdDataJosn);
        string myBoxNum = json.GetRecd<string>("xysz_my_box_num");
        Debug.Log("my box number : " + myBoxNum);
        myBoxesNumber = int.Parse(myBoxNum);
        string allBoxNum = json.GetRecd<string>("xysz_other_box");
        if (allBoxNum == string.Empty)
        {
            winBoxNum = 0;
            for (int i = 0; i < maxClickBox; i++)
            {
                // The key list is rebuilt on every pass; picks are independent, so two slots can
                // hold the same key.
                List<int> lst = new List<int>(travelMiniGameDic[1].Keys);
                int len = lst.Count;
                int idx = CommonUtils.GetRandomInt(0, len);
                int num = lst[idx];
                luckyNumbers.Add(num);
                Debug.Log("other n :  " + num);
            }
        }
        else
        {
            string[] temBoxNums = allBoxNum.Split('_');
            winBoxNum = temBoxNums.Length;
            for (int i = 0; i < maxClickBox; i++)
            {
                int num = 0;
                if (i < winBoxNum)
                {
                    num = int.Parse(temBoxNums[i]);
                }
                else
                {
                    List<int> lst = new List<int>(travelMiniGameDic[1].Keys);
                    int len = lst.Count;
                    int idx = CommonUtils.GetRandomInt(0, len);
                    num = lst[idx];
                }
                luckyNumbers.Add(num);
                Debug.Log("other n :  " + num);
            }
        }
    }
    /// <summary>
    /// Only logs the exchange; unlike ParseLuckyNumberAward it credits no achievement.
    /// </summary>
    public void ParseTravelLuckyNumberAward(JSONObject json)
    {
        Debug.Log("发送数据： " + json.SendDataJosn);
        Debug.Log("接收数据： " + json.RecdDataJosn);
    }
    /// <summary>
    /// Returns null for an unknown entry id, but throws KeyNotFoundException when travel game 1 has
    /// not been loaded.
    /// </summary>
    public TravelMiniGame GetTravelMiniGameItem(int id)
    {
        if (travelMiniGameDic[1].ContainsKey(id))
        {
            return travelMiniGameDic[1][id];
        }
        return null;
    }

    #endregion

  
}
