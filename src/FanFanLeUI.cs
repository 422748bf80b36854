/*
 * Runs a card-flip mini game screen. Start plays the mini-game music and sends an init request
 * with FanFanLeCallBack as its uiCallback; a reply with cmd "21" deals one number from
 * MiniGameMgr.i.numberList to each FanFanLeItem. ShowWinNumbers highlights the items whose Price
 * is among the winning numbers and sends a single price in an award request. A reply with cmd
 * "22", when MiniGameMgr.i.isLastWin is set, totals MiniGameMgr.i.fanfanleAwardNumbers and shows
 * the sum as digit sprites. The static i points at the live instance from Awake until CloseUI
 * clears it.
 */
using UnityEngine;
using System.Collections.Generic;
using Com.Zalsafen.Common.Tool;
using Com.Zalsafen.Game.Logic;
using Com.Zalsafen.Game.Dto;
using Com.Zalsafen.Game.Tool;

public class FanFanLeUI : YxBaseUI
{
    private static FanFanLeUI _i;
    public FanFanLeItem[] items;
    public UILabel tips;
    public Transform tipsPanel;
    public UILabel tips1;
    public UILabel tips2;
    public UILabel labelBtnTipsOK;
    public UISprite[] tipsSprite;
    public Transform tipsAward;

    /// <summary>
    /// Local x positions for tipsAward, indexed by digit count minus one. A 1-digit sum uses -15
    /// and a 4-digit sum uses -60, so offsets exist only for sums of up to four digits.
    /// </summary>
    private int[] tipsAwardX = { -15, -30, -45, -60 };
    public static FanFanLeUI i
    {
        get { return _i; }
    }

    public static void OpenUI()
    {
        UIParent.AddUIToLayer<FanFanLeUI>(UILayerDef.MiddleLayer, false);
    }

    public void CloseUI()
    {
        // Switches back to the location music that Start replaced, and clears i before removal so
        // it no longer points at the closing instance.
        GlobalParameters.Instance.ActCamera.GetComponent<BaseCam>().SwitchMusic(GlobalParameters.CurLocation);
        _i = null;
        UIParent.RemoveUI<FanFanLeUI>();
    }

    void Awake()
    {
        _i = this;
    }

    void Start()
    {
        AudioFactory.i.PlayMusic("Audio/Sound/minigame_bg");
        
        FreshLanguage();
        tips.text = string.Format(LocalLang.MiniGames.FANFANLE_TIPS, 3, 5);
        labelBtnTipsOK.text = LocalLang.MiniGames.BTN_OK;
        SendFanFanLeInitMsg();
    }

    /// <summary>
    /// Deals without repeats. Each pass picks a random index, gives that value to the item and
    /// removes it from lst, so lst must hold at least items.Length values and loses that many. The
    /// callback passes MiniGameMgr.i.numberList itself, so that list is consumed in place.
    /// </summary>
    private void StartGame(List<int> lst)
    {
        int len = items.Length;
        int rdm = 0;
        for (int i = 0; i < len; i++)
        {
            items[i].Init();
            rdm = UnityEngine.Random.Range(0, lst.Count);
            items[i].SetNumbers(lst[rdm]);
            lst.RemoveAt(rdm);
        }
    }

    public override void FreshLanguage()
    {
        base.FreshLanguage();
        GameTool.SetUILabelFont(new UILabel[] { tips, tips1, tips2, labelBtnTipsOK });
    }

    public void ShowTips(List<int> lst)
    {
        int count = lst.Count;
        int sum = 0;
        for (int i = 0; i < count; i++)
        {
            sum += lst[i];
        }
        SetTipsSum(sum);
    }

    /// <summary>
    /// Writes each decimal digit of sum into a tipsSprite, hides the spare sprites and shifts
    /// tipsAward by digit count. For example, 120 gives the sprites "1", "2", "0" and sets
    /// tipsAward x to tipsAwardX[2] = -45. A zero or negative sum shows the fail and nothing texts
    /// instead.
    /// </summary>
    private void SetTipsSum(int sum)
    {
        if (sum > 0)
        {
            string num = sum.ToString();
            int len = num.Length;
            for (int i = 0; i < len; i++)
            {
                tipsSprite[i].spriteName = num[i].ToString();
                tipsSprite[i].gameObject.SetActive(true);
            }
            int len1 = tipsSprite.Length;
            if ((len1 - len) > 0)
            {
                for (int i = len; i < len1; i++)
                {
                    tipsSprite[i].gameObject.SetActive(false);
                }
            }
            Vector3 pos = tipsAward.localPosition;
            pos.x = tipsAwardX[len - 1];
            tipsAward.localPosition = pos;
            tipsAward.gameObject.SetActive(true);
            tips2.gameObject.SetActive(false);
        }
        else
        {
            tips1.text = LocalLang.MiniGames.FANFANLE_TIPS_FAIL;
            tips2.text = LocalLang.MiniGames.FANFANLE_TIPS_NOTHING;
            tipsAward.gameObject.SetActive(false);
            tips2.gameObject.SetActive(true);
        }
        tipsPanel.gameObject.SetActive(true);
    }

    private void SetNumbers(List<int> lst)
    {

    }

    public void ShowWinNumbers(List<int> nums)
    {
        int count = items.Length;
        int money = 0;
        for (int i = 0; i < count; i++)
        {
            // money ends as the Price of the last matching item in array order, or 0 when none
            // match; that one value is what the award request carries.
            if (nums.Contains(items[i].Price))
            {
                DebugTool.Log("ShowWinNumbers  i : ", i);
                items[i].ShowWinColor();
                money = items[i].Price;
            }
        }

        SendFanFanLeAwardMsg(money);
    }

    //发请求 
    /// <summary> 
    /// 发送翻翻乐初始化的消息 
    /// </summary> 
    public void SendFanFanLeInitMsg()
    {
        MiniGameDto dto = GameTool.GetDto<MiniGameDto>();
        dto.gameId = 2;
        dto.uiCallback = FanFanLeCallBack;
        GetLogic<MiniGameLogic>().InitFanFanLe(dto);
    }

    /// <summary> 
    /// 中奖后发送消息 
    /// </summary> 
    public void SendFanFanLeAwardMsg(int num)
    {
        MiniGameDto dto = GameTool.GetDto<MiniGameDto>();
        dto.gameId = 2;
        dto.fanfanleAward = MiniGameMgr.i.GetFanFanLeNumberId(num);
        dto.uiCallback = FanFanLeCallBack;
        DebugTool.Log("发送翻翻乐获奖消息  id :  ", dto.fanfanleAward, "  num  ", num);
        GetLogic<MiniGameLogic>().SendFanFanLeAwardMsg(dto);
    }

    /// <summary> 
    /// 翻翻乐接口调用回调函数 
    /// </summary> 
    public void FanFanLeCallBack(BaseDto dto)
    {
        DebugTool.Log("回调成功！");
        string cmd = dto.cmd;
        switch (cmd)
        {
            case "21":
                StartGame(MiniGameMgr.i.numberList);
                break;
            case "22":
                if (MiniGameMgr.i.isLastWin)
                {
                    ShowTips(MiniGameMgr.i.fanfanleAwardNumbers);
                }
                break;
        }
    }
}
