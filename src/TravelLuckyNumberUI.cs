/*
 * Runs the travel variant of the lucky-number game. It follows LuckyNumberUI's flow but leaves
 * MainUI and MenuUI alone, tags each box with an item type through SetPriceType, and uses the
 * travel requests of MiniGameLogic, whose reply with cmd "71" calls Init. The close button asks
 * for confirmation through TipMgr, while the help and tips OK buttons show and hide gameTips. At
 * the end each winning value is mapped to a TravelMiniGame item, and the amounts are totalled per
 * item id into separate coin and bone digit displays that sit side by side when both are won.
 */
using UnityEngine;
using System.Collections;
using Com.Zalsafen.Common.Tool;
using Com.Zalsafen.Game.Logic;
using Com.Zalsafen.Game.Dto;
using Com.Zalsafen.Game.Tool;
using System.Collections.Generic;

public class TravelLuckyNumberUI : YxBaseUI
{
    private static TravelLuckyNumberUI _i;
    public Transform myBox;
    public LuckyNumberItem[] luckyNumbers;
    public Transform tips;
    public GameObject btnOK;
    public UILabel lblBtnOK;
    public Transform[] awards;
    public UISprite[] winBones;
    public UISprite[] winCoins;
    public UILabel labelWin;
    public UILabel labelFail1;
    public UILabel labelFail2;
    public UITexture sprStar;
    public Texture2D texStarWin;
    public Texture2D texStarFail;
    public GameObject btnClose;
    public GameObject gameTips;
    public GameObject btnTipsOK;
    public UILabel lblGameTips;
    public UILabel lblBtnTipsOK;
    public GameObject btnHelp;

    public static TravelLuckyNumberUI i
    {
        get { return _i; }
    }

    public static void OpenUI()
    {
        UIParent.AddUIToLayer<TravelLuckyNumberUI>(UILayerDef.MiddleLayer, false);
    }

    public void CloseUI()
    {
        // Switches back to the location music that Start replaced and clears i before the UI is
        // removed.
        GlobalParameters.Instance.ActCamera.GetComponent<BaseCam>().SwitchMusic(GlobalParameters.CurLocation);
        _i = null;
        UIParent.RemoveUI<TravelLuckyNumberUI>();
    }

    void Awake()
    {
        _i = this;
    }

    void Start()
    {
        AudioFactory.i.PlayMusic("Audio/Sound/minigame_bg");
        FreshLanguage();
        myBox.FindChild("cap01").gameObject.SetActive(true);
        myBox.FindChild("Number").gameObject.SetActive(false);
        SetMyBoxState(false);
        tips.gameObject.SetActive(false);
        SendLuckyNumberInitMsg();
    }

    public override void FreshLanguage()
    {
        base.FreshLanguage();
        GameTool.SetUILabelFont(new UILabel[] { labelWin, labelFail1, labelFail2, lblBtnOK, lblGameTips, lblBtnTipsOK });
    }

    public void Init()
    {
        int len = luckyNumbers.Length;
        for (int i = 0; i < len; i++)
        {
            luckyNumbers[i].Init();
        }
        labelWin.text = LocalLang.MiniGames.FANFANLE_TIPS_SUCC;
        labelFail1.text = LocalLang.MiniGames.FANFANLE_TIPS_FAIL;
        labelFail2.text = LocalLang.MiniGames.FANFANLE_TIPS_NOTHING;
        lblBtnOK.text = LocalLang.MiniGames.BTN_OK;
        lblGameTips.text = LocalLang.TRAVEL_MINIGAMES_TIPS;
        lblBtnTipsOK.text = LocalLang.MiniGames.BTN_OK;
    }

    public void OnBtnClick(GameObject btn)
    {
        AudioFactory.i.PlayBtnClickOk();
        if (btn == btnOK)
        {
            CloseUI();
        }
        else if (btn == btnClose)
        {
            // For btnClose, CloseUI waits until TipMgr invokes TipsCallBack, which ignores its
            // param; btnOK closes at once.
            TipMgr.i.Confirm(LocalLang.EXIT_GAME, TipsCallBack);
        }
        else if (btn == btnTipsOK)
        {
            gameTips.SetActive(false);
        }
        else if (btn == btnHelp)
        {
            gameTips.SetActive(true);
        }
    }

    private void TipsCallBack(object param)
    {
        CloseUI();
    }

    public void OnClickBox(GameObject box)
    {
        AudioFactory.i.PlayBtnClickOk();
        int len = luckyNumbers.Length;
        for (int i = 0; i < len; i++)
        {
            if (box == luckyNumbers[i].gameObject)
            {
                // HasShow marks the clicked box so DisableAllBox keeps it bright.
                luckyNumbers[i].HasShow = true;
                MiniGameMgr.i.ShowBox(luckyNumbers[i]);
            }
        }
    }

    public void OnClickMyBox()
    {
        AudioFactory.i.PlayBtnClickOk();
        ShowMyBox(MiniGameMgr.i.MyBoxesNumber);
    }

    /// <summary>
    /// Locks every box, and greys only those that were never clicked.
    /// </summary>
    public void DisableAllBox()
    {
        int len = luckyNumbers.Length;
        for (int i = 0; i < len; i++)
        {
            luckyNumbers[i].GetComponent<BoxCollider>().enabled = false;
            if (!luckyNumbers[i].HasShow)
            {
                luckyNumbers[i].BecomeDark();
            }
        }
    }

    /// <summary>
    /// Same order as LuckyNumberUI.SetBox, with SetPriceType placed before ShowPrice so the type
    /// sprite is set when the box opens.
    /// </summary>
    public void SetBox(LuckyNumberItem item, int number, int price, string itemId, int myBoxesNumber)
    {
        item.SetNumber(number);
        item.SetNumbers(price);
        item.SetPriceType(itemId);
        item.ShowPrice(myBoxesNumber);
    }

    public void ShowMyBox(int myNumber)
    {
        myBox.FindChild("Number").GetComponent<UISprite>().spriteName = ("0" + myNumber.ToString());
        myBox.FindChild("cap01").gameObject.SetActive(false);
        myBox.FindChild("Number").gameObject.SetActive(true);
    }

    /// <summary>
    /// 表示一局游戏结束
    /// </summary>
    public void ShowEndTips(List<int> wins, int max)
    {
        StartCoroutine(ReallyShowEndTips(wins, max));
    }

    private IEnumerator ReallyShowEndTips(List<int> wins, int max)
    {
        
        yield return new WaitForSeconds(1.5f);

        if (max > 0)
        {
            labelWin.gameObject.SetActive(true);
            labelFail1.gameObject.SetActive(false);
            labelFail2.gameObject.SetActive(false);
            sprStar.mainTexture = texStarWin;
            List<TravelMiniGame> awardList = new List<TravelMiniGame>();
            // Looks up the first max entries of wins through MiniGameMgr.i.GetTravelMiniGameItem
            // and skips null results, so wins needs at least max items.
            for (int i = 0; i < max; i++)
            {
                TravelMiniGame item = MiniGameMgr.i.GetTravelMiniGameItem(wins[i]);
                if (item != null) awardList.Add(item);
            }
            SetTipBones(awardList);
        }
        else
        {
            // On failure both award groups are hidden, and the tips panel is still shown below.
            awards[0].gameObject.SetActive(false);
            awards[1].gameObject.SetActive(false);
            labelWin.gameObject.SetActive(false);
            labelFail1.gameObject.SetActive(true);
            labelFail2.gameObject.SetActive(true);
            sprStar.mainTexture = texStarFail;
        }
        tips.gameObject.SetActive(true);
    }
    /// <summary>
    /// 显示获得的金币和骨头数量
    /// </summary>
    public void SetTipBones(List<TravelMiniGame> list)
    {
        // Both groups start hidden so that only a group with a positive total ends up visible; if
        // neither total is positive, both stay hidden.
        awards[0].gameObject.SetActive(false);
        awards[1].gameObject.SetActive(false);
        int boneNum = 0;
        int coinNum = 0;
        // Amounts of entries with the same itemId add up, and an entry with any other id counts
        // toward neither total. For example, entries of 100 and 50 under the first id plus 5 under
        // the second give coinNum 150 and boneNum 5.
        for (int i = 0; i < list.Count; i++)
        {
            if (list[i].itemId == "60a00101")
                coinNum += list[i].num;
            else if (list[i].itemId == "60c00101")
                boneNum += list[i].num;
        }
        string num = string.Empty;
        if (coinNum > 0)
        {
            num = coinNum.ToString();
            int len = num.Length;
            // Coins use digit sprites the same way bones do: 150 shows "1", "5", "0" and hides the
            // spare winCoins. winCoins must hold at least as many sprites as coinNum has digits.
            for (int i = 0; i < len; i++)
            {
                winCoins[i].spriteName = num[i].ToString();
                winCoins[i].gameObject.SetActive(true);
            }
            int len1 = winCoins.Length;
            if ((len1 - len) > 0)
            {
                for (int i = len; i < len1; i++)
                {
                    winCoins[i].gameObject.SetActive(false);
                }
            }
            awards[0].gameObject.SetActive(true);
            // A single group sits centred at zero; the check after the bone block spreads the two
            // apart when both are shown.
            awards[0].transform.localPosition = Vector3.zero;
        }



        if (boneNum > 0)
        {
            num = boneNum.ToString();
            int len = num.Length;
            for (int i = 0; i < len; i++)
            {
                winBones[i].spriteName = num[i].ToString();
                winBones[i].gameObject.SetActive(true);
            }
            int len1 = winBones.Length;
            if ((len1 - len) > 0)
            {
                for (int i = len; i < len1; i++)
                {
                    winBones[i].gameObject.SetActive(false);
                }
            }
            awards[1].gameObject.SetActive(true);
            Debug.LogError("boneNum:" + boneNum);
            awards[1].transform.localPosition = Vector3.zero;
        }

        if (coinNum > 0 && boneNum > 0)
        {
            // With both totals positive the groups move to x = -80 and x = 80, so they do not
            // overlap at the centre.
            awards[0].transform.localPosition = new Vector3(-80f, 0, 0);
            awards[1].transform.localPosition = new Vector3(80f, 0, 0);
        }
    }

    /// <summary>
    /// false是灰的，true表示白色
    /// </summary>
    public void SetMyBoxState(bool canClick)
    {
        Color col = Color.white;
        if (!canClick)
        {
            // Same grey as LuckyNumberItem's colorForbid; the collider follows canClick, so a grey
            // box cannot be clicked.
            col = new Color(150f / 255f, 150f / 255f, 150f / 255f);
        }
        myBox.FindChild("bg1").GetComponent<UISprite>().color = col;
        myBox.FindChild("cap01").GetComponent<UISprite>().color = col;
        myBox.GetComponent<BoxCollider>().enabled = canClick;
    }

    public void SendLuckyNumberInitMsg()
    {
        DebugTool.Log("发送幸运数字初始化消息。");
        MiniGameDto dto = GameTool.GetDto<MiniGameDto>();
        dto.uiCallback = LuckyNumberCallBack;
        // Unlike LuckyNumberUI, this sets no gameId and calls the travel init method, with
        // LuckyNumberCallBack registered as uiCallback.
        GetLogic<MiniGameLogic>().SendTravelLuckyNumberInitMsg(dto);
    }

    public void SendLuckyNumberAwardMsg(int price)
    {
        DebugTool.Log("发送幸运数字中奖消息。");
        MiniGameDto dto = GameTool.GetDto<MiniGameDto>();
        // Only winLuckyNum is set; this request assigns neither gameId nor uiCallback.
        dto.winLuckyNum = price;
        GetLogic<MiniGameLogic>().SendTravelLuckyNumberAwardMsg(dto);
    }

    /// <summary> 
    /// 幸运数字接口调用回调函数 
    /// </summary> 
    public void LuckyNumberCallBack(BaseDto dto)
    {
        string cmd = dto.cmd;
        // Only cmd "71" triggers Init; any other reply is ignored.
        switch (cmd)
        {
            case "71":
                Init();
                break;
        }
    }
}
