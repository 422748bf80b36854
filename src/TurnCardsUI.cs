/*
 * Runs the flip-card game panel. Start asks the server for the item list, and reply "11" makes
 * Init deal the items face up onto cardItems and enable their abandon buttons. The start button
 * reads the gold and bone costs from its labels, checks the user's funds and asks for confirmation
 * unless both costs are zero. OnStart then sends the abandoned items and shuffles the cards. With
 * one valid card left, it instead waits for reply "12" to pick that card automatically. After a
 * pick, PlaySelectAnim reveals the remaining cards and SetCanClose turns the start button into a
 * close button.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Com.Zalsafen.Game.Tool;
using Com.Zalsafen.Game.Manager;
using Com.Zalsafen.Common.Manager;
using Com.Zalsafen.Game.Logic;
using Com.Zalsafen.Game.Dto;
using Com.Zalsafen.Common.Tool;

/// <summary>
/// 游戏界面类
/// </summary>
public class TurnCardsUI :YxBaseUI
{
	/// <summary>
	/// Static handle to the open panel, set in Awake, cleared in CloseUI and read through the i
	/// property.
	/// </summary>
	private static TurnCardsUI _i;

	/// <summary>
	/// 顶部提示
	/// </summary>
	public UILabel labelTopTips;

	/// <summary>
	/// 提示
	/// </summary>
	public UILabel labelTips;

	/// <summary>
	/// 消费金币数量
	/// </summary>
	public UILabel labelSpendGold;
	/// <summary>
	/// 消费骨头数量
	/// </summary>
	public UILabel labelSpendBones;

	public GameObject btnStart;
	/// <summary>
	/// 按钮label
	/// </summary>
	public UILabel btnLabel;

	/// <summary>
	/// 确认提示面板
	/// </summary>
	public Transform tips;

	public GameObject btnOK;
	public GameObject btnCancel;

	public UILabel labelBtnOK;
	public UILabel labelBtnCancel;
	public UILabel labelTips1,labelTips2;

	/// <summary>
	/// 是否只剩一个物品
	/// </summary>
	bool isOnlyOne = false;
	/// <summary>
	/// 是否可以退出
	/// </summary>
	bool isCanClose = false;
	/// <summary>
	/// 是否不含放弃
	/// </summary>
	bool isNoAbandon = false;

	/// <summary>
	/// Six local positions 140 units apart. Index i is the resting place of cardItems[i], and index
	/// 0 is the point the cards gather at during the shuffle. This supports at most six cards.
	/// </summary>
	private Vector3[] cardsPos = new []
	{		
		new Vector3(-320,15,0), new Vector3(-180,15,0),  new Vector3(-40,15,0), 
		new Vector3(100,15,0), new Vector3(240,15,0), new Vector3(380,15,0)
	};

	public TurnCardsItem[] cardItems;
	public static TurnCardsUI i
	{
		get {return _i;}
	}
	
	public static void OpenUI()
	{
		UIParent.AddUIToLayer<TurnCardsUI>(UILayerDef.MiddleLayer, false);
	}
	
	
	public void CloseUI()
	{
		GlobalParameters.Instance.ActCamera.GetComponent<BaseCam>().SwitchMusic(GlobalParameters.CurLocation);
		_i = null;
		UIParent.RemoveUI<TurnCardsUI>();
	}

	/// <summary>
	/// 刷新语言
	/// </summary>
	public override void FreshLanguage()
	{
		base.FreshLanguage();
		
		GameTool.SetUILabelFont(labelTopTips, labelTips, labelSpendGold, labelSpendBones, btnLabel, labelBtnOK, labelBtnCancel
		                        , labelTips1, labelTips2);
	}
	
	void Awake()
	{
		_i = this;
		// When Global.i is null, the text and mini game tables are loaded straight from resources.
		if (Global.i == null)
		{
			LangMgr.xml = UnityTools.GetResources<string>("xml/lan/cn/txt", true);
            MiniGameMgr.xml = UnityTools.GetResources<string>("xml/miniGames", true);
		}
		FreshLanguage();

	}

	// Use this for initialization
	void Start ()
	{
        AudioFactory.i.PlayMusic("Audio/Sound/minigame_bg");
        isOnlyOne = false;
        isCanClose = false;
        isNoAbandon = false;

        labelTips.text = LocalLang.MiniGames.COST_TIPS;
		SetCost(0,0);

		btnLabel.text = LocalLang.MiniGames.START_TURN_CARDS;

		tips.gameObject.SetActive(false);
		labelBtnOK.text = LocalLang.MiniGames.BTN_OK;
		labelBtnCancel.text = LocalLang.MiniGames.BTN_CANCEL;
		labelTips1.text = LocalLang.MiniGames.TIPS;
		labelTopTips.text = LocalLang.MiniGames.JINGXIFANPAI;
		
		// The start button stays disabled until Init has dealt every card.
		btnStart.GetComponent<BoxCollider>().enabled = false;

        SendGetItemMsg();
	}


    /// <summary>
    /// 发送开宝箱初始化物品列表消息
    /// </summary>
    public void SendGetItemMsg()
    {
        DebugTool.Log("发送开宝箱初始化消息");
        MiniGameDto dto = GameTool.GetDto<MiniGameDto>();
        dto.gameId = 1;
        dto.uiCallback = GetItemCallBack;
        GetLogic<MiniGameLogic>().GetAllItems(dto);
    }

    /// <summary>
    /// 开始翻牌消息
    /// </summary>
    public void SendTurnCardsMsg()
    {
        // Joins the abandoned item ids with '_', so ["a","b"] becomes "a_b"; an empty list sends
        // an empty string.
        string str = string.Empty;
        int count = MiniGameMgr.i.abandonItemList.Count;
        for (int i = 0; i < count; i++)
        {
            if (i == 0)
            {
                str += MiniGameMgr.i.abandonItemList[i];
            }
            else
            {
                str += "_" + MiniGameMgr.i.abandonItemList[i];
            }
        }
        DebugTool.Log("发送开宝箱翻牌消息： abandon  " + str);
        MiniGameDto dto = GameTool.GetDto<MiniGameDto>();
        dto.gameId = 1;
        // Both requests share GetItemCallBack, which tells the replies apart by cmd.
        dto.uiCallback = GetItemCallBack;
        dto.abandonItems = str;
        GetLogic<MiniGameLogic>().SendTurnCardsMsg(dto);
    }
	

    public void GetItemCallBack(BaseDto dto)
    {
        string cmd = dto.cmd;
        switch (cmd)
        {
            case "11":
                StartGame(MiniGameMgr.i.itemList);
                break;
            case "12":
                // Reply "12" is acted on only when a single card was left.
                if (isOnlyOne)
                {
                    DoEnd();
                }
                break;
        }
    }


	/// <summary>
	/// 开始游戏
	/// </summary>
	public void StartGame(List<string> lst)
	{
		StartCoroutine(Init(lst));
	}

	/// <summary>
	/// Card i receives lst[i], so lst must hold at least cardItems.Length entries. The cards are
	/// flipped face up half a second apart. After one more second the buttons become usable, while
	/// card colliders stay off so no card can be picked before the shuffle.
	/// </summary>
	IEnumerator Init(List<string> lst)
	{
		int length = cardItems.Length;
		for (int i = 0; i < length; i++)
		{
			cardItems[i].Init(lst[i]);
			cardItems[i].TurnOverCard(1);
			yield return new WaitForSeconds(0.5f);
		}
		yield return new WaitForSeconds(1);
		btnStart.GetComponent<BoxCollider>().enabled = true;
		for (int i = 0; i < length; i++)
		{
			cardItems[i].FreshLanguage();
			cardItems[i].btn.gameObject.SetActive(true);
			cardItems[i].btn.GetComponent<BoxCollider>().enabled = true;
			//初始化按钮状态
			cardItems[i].btn.spriteName = "btn_forbid";
			cardItems[i].btnLabel.color = new Color(112f / 255f,60f / 255f,2f / 255f);
			cardItems[i].GetComponent<BoxCollider>().enabled = false;
		}
	}

	/// <summary>
	/// The message is sent before any animation. If ValidCards is 0, nothing further happens.
	/// </summary>
	public void OnStart()
	{
		btnStart.GetComponent<BoxCollider>().enabled = false;
		labelTips.text = LocalLang.MiniGames.HAVE_COST_TIPS;
		SendTurnCardsMsg();
		//只剩一个物品时直接翻牌不播放动画
		if (MiniGameMgr.i.ValidCards > 1)
        {
            StartCoroutine(PlayAnimation());
        }
        else if (MiniGameMgr.i.ValidCards == 1)
		{
			isOnlyOne = true;
			int count = cardItems.Length;
			for (int i = 0; i < count; i++)
			{
				cardItems[i].btn.gameObject.SetActive(false);
			}
		}
	}

	/// <summary>
	/// Selects the first card that is still valid, which is the only one left, and then lets the
	/// panel close.
	/// </summary>
	private void DoEnd()
	{
		int count = cardItems.Length;
		for (int i = 0; i < count; i++)
		{
			if (cardItems[i].IsValid)
			{
				cardItems[i].OnCardSelect();
				SetCanClose();
				return;
			}
		}
	}

	public void SetCanClose()
	{
		
		btnStart.GetComponent<BoxCollider>().enabled = true;
		btnLabel.text = LocalLang.MiniGames.BTN_OK;
		isCanClose = true;	
	}

	public void OnBtnClick(GameObject obj)
	{
		AudioFactory.i.PlayBtnClickOk();
		if (obj == btnStart)
		{
			if (isCanClose)
			{
				CloseUI();
			}
			else
			{
				// The costs are read back from the label text that SetCost wrote.
				int gold = int.Parse(labelSpendGold.text);
				int bone = int.Parse(labelSpendBones.text);
				if (UserMgr.i.MyUserData.moneyData.Gold < gold)
				{
					TipMgr.i.Alert(LocalLang.MiniGames.NO_ENOUGH_GOLD_TO_ABANDON);
					return;
				}
				if (UserMgr.i.MyUserData.moneyData.TotalBone < bone)
				{
					TipMgr.i.Alert(LocalLang.MiniGames.NO_ENOUGH_BONE_TO_ABANDON);
					return;
				}	
				// Either opens the confirmation panel, where btnOK calls OnStart, or sets
				// isNoAbandon for a zero cost. isNoAbandon is reset only in Start.
				ShowSpendTips();
				if (isNoAbandon)
				{
					OnStart();
				}
			}
		}
		else if (obj == btnCancel)
		{
			tips.gameObject.SetActive(false);
		}
		else if (obj == btnOK)
		{
			tips.gameObject.SetActive(false);
			OnStart();
		}
	}

	/// <summary>
	/// Gathers the valid cards at cardsPos[0] over 0.5 seconds, waits one second, and then shakes
	/// them. After two seconds it sends them back to their own positions and enables colliders only
	/// on valid cards, so the player can pick one.
	/// </summary>
	IEnumerator PlayAnimation()
	{
		int length = cardItems.Length;
		for (int i = 0; i < length; i++)
		{
			cardItems[i].Move(cardsPos[i],cardsPos[0]);
		}

		yield return new WaitForSeconds(1);

		for (int i = 0; i < length; i++)
		{
			cardItems[i].Shake(cardsPos[0]);
		}
		yield return new WaitForSeconds(2);

		for (int i = 0; i < length; i++)
		{
			cardItems[i].Move(cardsPos[0],cardsPos[i]);
			if (cardItems[i].IsValid)
				cardItems[i].GetComponent<BoxCollider>().enabled = true;
		}
	}

	/// <summary>
	/// Locks every card, shows itemId on the picked card and removes that id from lst. Because lst
	/// is changed in place, the caller's list loses the entry.
	/// </summary>
	public void PlaySelectAnim(TurnCardsItem card,string itemId,List<string> lst)
	{
		int length = cardItems.Length;
		for (int i = 0; i < length; i++)
		{
			cardItems[i].GetComponent<BoxCollider>().enabled = false;
		}
		card.SetItem(itemId);
		lst.Remove(itemId);
		card.PlaySelectAnim();
		StartCoroutine(PlayEndAnim(lst));
	}

	/// <summary>
	/// After three seconds, each card that is still valid gets a random remaining item. That item
	/// is removed from lst so no item is shown twice. The picked card and abandoned cards are
	/// already invalid and are skipped, so lst needs one entry per remaining valid card.
	/// </summary>
	IEnumerator PlayEndAnim(List<string> lst)
	{
		yield return new WaitForSeconds(3f);

		int length = cardItems.Length;
		for (int i = 0; i < length; i++)
		{
			if (cardItems[i].IsValid)
			{
				int idx = UnityEngine.Random.Range(0,lst.Count);
				cardItems[i].SetItem(lst[idx]);
				lst.RemoveAt(idx);
				cardItems[i].TurnOverCard(1);
				cardItems[i].GetComponent<BoxCollider>().enabled = false;
			}
		}
		SetCanClose();
	}

	/// <summary>
	/// The cost labels also store the values that OnBtnClick and ShowSpendTips parse back.
	/// </summary>
	public void SetCost(int gold,int bone)
	{
		labelSpendGold.text = gold.ToString();
		labelSpendBones.text = bone.ToString();

	}

	/// <summary>
	/// 显示消费提示
	/// </summary>
	public void ShowSpendTips()
	{
		int gold = int.Parse(labelSpendGold.text);
		int bone = int.Parse(labelSpendBones.text);
		// With both costs zero, no confirmation is shown and only isNoAbandon is set.
		if (gold == 0 && bone == 0)
		{
			isNoAbandon = true;
			return;
		}
		string goldStr = string.Empty;
		if (gold != 0)
		{
			goldStr = string.Format(LocalLang.MiniGames.SOME_GOLDS,gold);
		}
		string boneStr = string.Empty;
		if (bone != 0)
		{
			boneStr = string.Format(LocalLang.MiniGames.SOME_BONES,bone);
		}
		// For example, with a gold cost of 20 and a bone cost of 0, only the gold phrase from
		// SOME_GOLDS is placed into SPEND_TO_START.
		string str = LocalLang.MiniGames.SPEND_TO_START;
		string str1 = goldStr + boneStr;
		labelTips2.text = string.Format(str,str1);

		tips.gameObject.SetActive(true);
	}
}
