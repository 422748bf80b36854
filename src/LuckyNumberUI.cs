/*
 * Runs the lucky-number mini game screen, hiding MainUI and MenuUI while it is open and revealing
 * them on close. Start plays the mini-game music, keeps the player's own box closed, grey and
 * unclickable, hides the result panel and sends the init request. A reply with cmd "41" enables
 * every box and fills the labels. A click on a box marks it as shown and hands it to
 * MiniGameMgr.i.ShowBox, and SetBox fills and opens an item in the order LuckyNumberItem needs.
 * ShowEndTips shows the win total or the fail texts after a delay.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Com.Zalsafen.Common.Tool;
using Com.Zalsafen.Game.Logic;
using Com.Zalsafen.Game.Dto;
using Com.Zalsafen.Game.Tool;

public class LuckyNumberUI : YxBaseUI
{
    private static LuckyNumberUI _i;
    public Transform myBox;
    public LuckyNumberItem[] luckyNumbers;
    public Transform tips;
    public GameObject btnOK;
    public UILabel lblBtnOK;
    public Transform[] awards;
    public UISprite[] winBones;
    public UILabel labelWin;
    public UILabel labelFail1;
    public UILabel labelFail2;
    public UITexture sprStar;
    public Texture2D texStartWin;
    public Texture2D texStartFail;

    public static LuckyNumberUI i
    {
        get { return _i; }
    }

    public static void OpenUI()
    {
        UIParent.AddUIToLayer<LuckyNumberUI>(UILayerDef.MiddleLayer, false);
        UIParent.HideUI<MainUI>();
        UIParent.HideUI<MenuUI>();
    }

    public void CloseUI()
    {
        // Switches back to the location music and clears i before the UI is removed and the hidden
        // screens come back.
        GlobalParameters.Instance.ActCamera.GetComponent<BaseCam>().SwitchMusic(GlobalParameters.CurLocation);
        _i = null;
        UIParent.RemoveUI<LuckyNumberUI>();
        UIParent.RevealUI<MainUI>();
        UIParent.RevealUI<MenuUI>();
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
        GameTool.SetUILabelFont(new UILabel[] { labelWin, labelFail1, labelFail2, lblBtnOK });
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
    }

    public void OnBtnClick(GameObject btn)
    {
        AudioFactory.i.PlayBtnClickOk();
        if (btn == btnOK)
        {
            CloseUI();
        }
    }

    public void OnClickBox(GameObject box)
    {
        AudioFactory.i.PlayBtnClickOk();
        int len = luckyNumbers.Length;
        for (int i = 0; i < len; i++)
        {
            if (box == luckyNumbers[i].gameObject)
            {
                // HasShow set here is what DisableAllBox later reads to keep clicked boxes bright
                // while greying the rest.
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
    /// Order matters. SetNumber stores the number that ShowPrice compares with myBoxesNumber, and
    /// SetNumbers sets the flag position that ShowPrice tweens to.
    /// </summary>
    public void SetBox(LuckyNumberItem item, int number, int price, int myBoxesNumber)
    {
        item.SetNumber(number);
        item.SetNumbers(price);
        item.ShowPrice(myBoxesNumber);
    }

    public void ShowMyBox(int myNumber)
    {
        // The sprite name follows the same "0"-prefix rule as LuckyNumberItem.SetNumber, so 3
        // becomes "03".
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
            sprStar.mainTexture = texStartWin;
            int sum = 0;
            // Sums only the first max entries of wins, so wins needs at least max items. For
            // example, wins {10, 20, 5} with max 2 gives 30.
            for (int i = 0; i < max; i++)
            {
                sum += wins[i];
            }
            SetTipBones(sum);
        }
        else
        {
            // Only awards[1] is hidden on failure; the tips panel below is shown in both cases.
            awards[1].gameObject.SetActive(false);
            labelWin.gameObject.SetActive(false);
            labelFail1.gameObject.SetActive(true);
            labelFail2.gameObject.SetActive(true);
            sprStar.mainTexture = texStartFail;
        }
        tips.gameObject.SetActive(true);
    }

    /// <summary>
    /// Writes one sprite per decimal digit of sum and hides the spare winBones; for example, 305
    /// gives "3", "0", "5". Unlike FanFanLeUI it repositions nothing, and winBones must hold at
    /// least as many sprites as sum has digits.
    /// </summary>
    public void SetTipBones(int sum)
    {
        string num = sum.ToString();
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
        dto.gameId = 4;
        dto.uiCallback = LuckyNumberCallBack;
        GetLogic<MiniGameLogic>().SendLuckyNumberInitMsg(dto);
    }

    /// <summary>
    /// Carries the price in winLuckyNum and, unlike the init request, assigns no uiCallback.
    /// </summary>
    public void SendLuckyNumberAwardMsg(int price)
    {
        DebugTool.Log("发送幸运数字中奖消息。");
        MiniGameDto dto = GameTool.GetDto<MiniGameDto>();
        dto.gameId = 4;
        dto.winLuckyNum = price;
        GetLogic<MiniGameLogic>().SendLuckyNumberAwardMsg(dto);
    }

    /// <summary> 
    /// 幸运数字接口调用回调函数 
    /// </summary> 
    public void LuckyNumberCallBack(BaseDto dto)
    {
        string cmd = dto.cmd;
        // Only cmd "41" is handled; any other reply is ignored.
        switch (cmd)
        {
            case "41":
                Init();
                break;
        }
    }
}
