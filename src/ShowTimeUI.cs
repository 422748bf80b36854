/*
 * Drives the show-time screen: a slide-out ranking list, a details panel with jump-to-rank, a free
 * or paid scoring run with a delayed result panel, pet switching and exit. Call OpenShowTimeUI
 * before the buttons are used. It caches the visible pets and the current pet's index in static
 * fields, which DoSwitchPet cycles through and CloseShowTimeUI clears. Ranking data lives in
 * PetPrimpMgr, and requests go out through CharmLogic with ShowTimeUICallBack as the reply
 * handler. The wrap content's end-reached hook asks for further entries.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Com.Zalsafen.Game.Manager;
using Com.Zalsafen.Common.UI;
using Com.Zalsafen.Common.Tool;
using Com.Zalsafen.Game.Tool;
using Com.Zalsafen.Game.Logic;
using Com.Zalsafen.Game.Dto;

public class ShowTimeUI : YxBaseUI
{
	#region variable

	/// <summary>
	/// Set in Awake, so the static accessor returns the screen only once its object has woken.
	/// </summary>
	private static ShowTimeUI _i;

	public UIAnchor anchor;
	public UILabel topic;
	public YxUIWrapContent wrapContent;
	public UISprite sprRamp;

	public Transform rankList;
	/// <summary>
	/// True while the rank list is slid in. MoveRankList flips it after starting each tween.
	/// </summary>
	private bool isRankingVisible = false;
	public GameObject btnTopTen;
	public GameObject btnGetScore;
	public GameObject btnGetMoreInfo;
	public GameObject btnSwitchPet;
	public GameObject btnExit;
	public GameObject btnOpenBag;
	public UISprite sprArrow;

	public Transform rankInfo;
	public GameObject btnCloseInfo;
	public GameObject btnTurnLeft;
	public GameObject btnTurnRight;
	public GameObject btnJump;
	public UILabel infoTopic;
	public UILabel infoRank;
	public UILabel infoId;
	public UILabel infoUserName;
	public UILabel points;
	public UILabel myRank;
	public UILabel myRanking;
	public UILabel jumpTo;
	public UILabel jumpDes;
	public UILabel myPoint;
	public UILabel myPointNum;
	public UILabel getMore;
	public UILabel lblTopTen;
	public UILabel getScore;
	public UILabel topTheme;

	public GameObject panelResult;
	public GameObject btnResultOK;
	public UILabel lblBtnResultOK;
	public UILabel lblTotalPoints;
	public UILabel lblRankInfo;
	public UILabel lblRankNew;
	public UISprite sprStage;

	private List<string> sprRampName = new List<string>();

	public CharmWrapItem[] topTenItem;

	public CharmWrapItem selectedMoreItem;

	/// <summary>
	/// Local positions the rank list tweens between: slid in at x -198 and out of view at x 202.
	/// </summary>
	private Vector3 rankListVisiblePos = new Vector3(-198f, 50f, 0f);
	private Vector3 rankListHideStartPos = new Vector3(202f, 50f, 0f);
	private Vector3 rankItem0Pos = new Vector3(0f, 216f, 0f);

	/// <summary>
	/// Gates paging requests from the end-of-list hook. Opening the details panel sets it true
	/// again.
	/// </summary>
	[HideInInspector]
	public bool isNeedUpdate = true;

	#region SwitchPet

	/// <summary>
	/// Cached by OpenShowTimeUI and shared across instances. mIndex stays -1 when the current pet
	/// is not in the list.
	/// </summary>
	private static List<PetData> mMyPets;
	private static int mIndex = -1;

	#endregion

	#endregion variable

	//=============================================================================
	#region Public Method

	public static ShowTimeUI i { get { return _i; } }

	public override void FreshLanguage()
	{
		base.FreshLanguage();
		GameTool.SetUILabelFont(new UILabel[]{ 
			infoTopic,
			infoRank,
			infoId,
			infoUserName,
			points,
			myRank,
			myRanking,
			jumpTo,
			jumpDes,
			myPoint,
			myPointNum,
			getMore,
			getScore,
			topTheme,
			lblTopTen,
			lblBtnResultOK,
			lblTotalPoints,
			lblRankInfo,
			lblRankNew,
		});
	}

	public static void OpenShowTimeUI()
	{
		UIParent.AddUIToLayer<ShowTimeUI>(UILayerDef.FullScreenLayer);
		mMyPets = UserMgr.i.MyUserData.GetAllVisablePetDatas();
		mIndex = GetIndex(GlobalParameters.CurSelectedMyPetData, mMyPets);
	}

	/// <summary>
	/// Linear search by pet id that returns the first match, or -1 when nothing matches or the list
	/// is empty.
	/// </summary>
	static int GetIndex(PetData data, List<PetData> list)
	{
		for (int i = 0, iMax = list.Count; i < iMax; i++)
		{
			if (list[i].m_PetId == data.m_PetId)
			{
				return i;
			}
		}
		return -1;

	}

	/// <summary>
	/// Resets the shared pet cache, so the next OpenShowTimeUI starts from a fresh list and index.
	/// </summary>
	public static void CloseShowTimeUI()
	{
		UIParent.RevealUI<MenuUI>();
		UIParent.RevealUI<MainUI>();
		mMyPets.Clear();
		mIndex = -1;
		UIParent.RemoveUI<ShowTimeUI>();
	}
	#endregion Public Method

	//=============================================================================
	#region Mono Method

	void Awake()
	{
		_i = this;

		// Hooking the wrap content's end-reached delegate here routes paging requests to
		// ToEndUpdateCallBack.
		wrapContent.gotoEndFreshDelegate = ToEndUpdateCallBack;
		FreshLanguage();
	}

	void Start()
	{
		InitText();
		rankInfo.gameObject.SetActive(false);
		panelResult.SetActive(false);
		SetSwitchBtnState();
		sprRamp.gameObject.SetActive(false);
	}

	void InitText()
	{
		topTheme.text = LocalLang.ShowTime.MLXC_THEME;
		infoTopic.text = LocalLang.ShowTime.MLXC_THEME;
		infoRank.text = LocalLang.ShowTime.MLXC_RANK;
		infoId.text = LocalLang.ShowTime.MLXC_PLATE;
		infoUserName.text = LocalLang.ShowTime.MLXC_USER_NAME;
		points.text = LocalLang.ShowTime.MLXC_POINTS;

		myRank.text = LocalLang.ShowTime.MLXC_MY_RANK;
		myRanking.text = LocalLang.ShowTime.MLXC_FARAWAY;

		jumpTo.text = LocalLang.ShowTime.MLXC_JUMP_TO;

		myPoint.text = LocalLang.ShowTime.MLXC_MY_POINTS;
		myPointNum.text = "0";

		getMore.text = LocalLang.ShowTime.MLXC_GET_MORE;
		getScore.text = LocalLang.ShowTime.MLXC_GET_SCORE;

		lblTopTen.text = LocalLang.ShowTime.MLXC_TOP_TEN;
		lblBtnResultOK.text = LocalLang.ShowTime.MLXC_BTN_OK;
		lblTotalPoints.text = LocalLang.ShowTime.MLXC_TOTAL_POINT;
		lblRankInfo.text = LocalLang.ShowTime.MLXC_RANK_INFO;
		sprArrow.spriteName = "arrow";
	}

	IEnumerator Test()
	{
		yield return new WaitForSeconds(10);
	}


	#endregion Mono Method

	//=============================================================================
	#region OnBtnClick

	public void OnBtnClick(GameObject obj)
	{
		AudioFactory.i.PlayBtnClickOk();
		if (obj == btnTopTen)
		{
			// The arrow sprite flips on every click to match the list direction; MoveRankList does
			// the actual slide.
			if (sprArrow.spriteName == "arrow_right")
			{
				sprArrow.spriteName = "arrow";
			}
			else
			{
				sprArrow.spriteName = "arrow_right";
			}
			MoveRankList();
		}
		else if (obj == btnGetMoreInfo)
		{
			rankInfo.gameObject.SetActive(true);
			isNeedUpdate = true;
			SetUI(false);
			StartCoroutine(Test());
		}
		else if (obj == btnCloseInfo)
		{
			// Closing details restores the main controls. The bottom buttons stay hidden while the
			// rank list is slid in.
			rankInfo.gameObject.SetActive(false);
			SetUI(true);
			if (isRankingVisible)
			{
				SetBottomUI(false);
			}
			else
			{
				SetBottomUI(true);
			}
		}
		else if (obj == btnGetScore)
		{
			// Both branches end in StartGetScore; only the confirmation wording differs, and the
			// paid one shows the bone cost.
			if (UserMgr.i.MyUserData.IsHaveFreeMLXC)
			{
				TipMgr.i.Confirm(LocalLang.ShowTime.THIS_SCORE_IS_FREE, StartGetScore);
			}
			else
			{
				TipMgr.i.Confirm(string.Format(LocalLang.ShowTime.CONFIRM_USE_BONE_SCORE, PetPrimpMgr.i.NeedBone), StartGetScore);
			}
		}
		else if (obj == btnJump)
		{
			// The button is disabled while a jump is in flight. JumpToRank re-enables it after
			// moving, and the invalid-input branch re-enables it immediately.
			btnJump.GetComponent<BoxCollider>().enabled = false;
			var strNumber = jumpDes.text;
			Debug.Log("jumpNumber  : " + strNumber);
			int number;
			// Text that fails to parse leaves number at 0, so it takes the invalid branch along
			// with zero and negative values.
			int.TryParse(strNumber, out number);
			if (number > 0)
			{
				Debug.LogError("Jump Wait Start !");
				GetLogic<CharmLogic>().JumpToRank(number);
			}
			else
			{
				Debug.LogError("输入不合法!");
				jumpDes.text = string.Empty;
				btnJump.GetComponent<BoxCollider>().enabled = true;
			}

		}
		else if (obj == btnSwitchPet)
		{
			Debug.Log("switch pet!");
			DoSwitchPet();
		}
		else if (obj == btnResultOK)
		{
			SetUI(true);
			ShowTimeScene.i.ResetScoreUI();
			panelResult.SetActive(false);
		}
		else if (obj == btnExit)
		{
			ShowTimeScene.i.CloseScene();
			// Stores the player's own plate as the street start point before switching to the
			// street state.
			StreetMgr.i.m_StartPlate = UserMgr.i.MyUserData.nPlate;
			StateManager.GetInstance().SetState(StateManager.SceneState.Street);
		}
		else if (obj == btnOpenBag)
		{
			if (!BagUI.IsOpen)
			{
				BagUI.OpenUI(BagUITypeDef.DRESS, 0);
			}
			else
			{
				BagUI.i.OnClickClose(null);
			}
		}
	}

	void StartGetScore(object param)
	{
		// Free runs skip the cost check. Otherwise bound and normal bones are pooled, so a cost of
		// 10 with 4 bound and 5 normal (9 in total) shows the alert.
		if (!UserMgr.i.MyUserData.IsHaveFreeMLXC && UserMgr.i.MyUserData.moneyData.BindBone + UserMgr.i.MyUserData.moneyData.Bone < PetPrimpMgr.i.NeedBone)
		{
			TipMgr.i.Alert(LocalLang.ShowTime.MLXC_NEED_BONE);
			return;
		}

		var dic = PetDressMgr.i.GetPetDressInfo(ShowTimeScene.i.targetPet);
		// A pet with no dress info cannot be scored.
		if (dic == null || dic.Count == 0)
		{
			TipMgr.i.Alert(LocalLang.ShowTime.MLXC_NEED_DRESS);
			return;
		}

		var score = ShowTimeScene.i.GetCharmScore();
		SetUI(false);
		// The score is computed now, but the result panel opens only 15 seconds later, followed by
		// eight flashes.
		StartCoroutine(WaitAndShowUI(15, score));
	}

	#endregion OnBtnClick

	//=============================================================================
	#region Private Method


	public void DoSwitchPet()
	{
		// Wraps to the first pet after the last one: with 3 pets, index 2 goes to 0. An index of
		// -1 from GetIndex also goes to 0.
		mIndex = (mIndex + 1) >= mMyPets.Count ? 0 : mIndex + 1;
		var newPetData = mMyPets[mIndex];
		ShowTimeScene.i.InitPet(newPetData);
	}

	void SetSwitchBtnState()
	{
		// Hidden when the player has exactly one pet, and shown for zero or several.
		bool isActive = UserMgr.i.MyUserData.GetPetCnt() != 1;
		UnityTools.SetActive(isActive, btnSwitchPet);
	}

	void MoveRankList()
	{
		// Sliding out also restores the player's pet. Sliding in hides the bottom buttons at once,
		// while sliding out shows them only after the 1 second tween.
		if (isRankingVisible)
		{
			YXTweenTool.SetTweenPosition(rankList.gameObject, 1f, rankListVisiblePos, rankListHideStartPos);
			PetPrimpMgr.i.RecoverMyPet();
		}
		else
		{
			YXTweenTool.SetTweenPosition(rankList.gameObject, 1f, rankListHideStartPos, rankListVisiblePos);
		}

		if (isRankingVisible)
		{
			StartCoroutine(WaitAndSetBottomUI(isRankingVisible));
		}
		else
		{
			SetBottomUI(isRankingVisible);
		}
		// Flipped after use, so the branches above read the state from before this click.
		isRankingVisible = !isRankingVisible;
	}

	IEnumerator WaitAndSetBottomUI(bool b)
	{
		yield return new WaitForSeconds(1);
		SetBottomUI(b);
	}

	void SetUI(bool isVisible)
	{
		SetBagUI(isVisible);
		btnOpenBag.gameObject.SetActive(isVisible);

		rankList.gameObject.SetActive(isVisible);
		btnGetScore.gameObject.SetActive(isVisible);
		btnSwitchPet.gameObject.SetActive(isVisible);
		// Switch button visibility is recomputed only when showing, so hiding leaves it hidden.
		if (isVisible)
		{
			SetSwitchBtnState();
		}
	}

	void SetBottomUI(bool isVisible)
	{
		SetBagUI(isVisible);
		btnOpenBag.gameObject.SetActive(isVisible);
		btnGetScore.gameObject.SetActive(isVisible);
		btnSwitchPet.gameObject.SetActive(isVisible);
		// Unlike SetUI, this recomputes the switch button on both show and hide and leaves the
		// rank list alone.
		SetSwitchBtnState();
	}

	IEnumerator WaitAndShowUI(int time, int score)
	{
		yield return new WaitForSeconds(time);
		SetResultPanel(score);
		i.SimulateSpark(8);
	}

	void SetResultPanel(int score)
	{
		// Default rank color, kept when the new rank is above 1000 or equal to the old one.
		Color red = new Color(0.4392157f, 0.23529412f, 0.007843138f);
		lblTotalPoints.text = string.Format(LocalLang.ShowTime.MLXC_TOTAL_POINT,score);
		lblRankNew.color = red;
		lblRankNew.text = PetPrimpMgr.i.MyNewRank.ToString();
		// Only ranks up to 1000 are colored. They turn green when better than the previous rank or
		// when there was none (0), and red when worse. Storing the new rank afterwards makes it
		// the baseline for the next run.
		if (PetPrimpMgr.i.MyNewRank <= 1000)
		{
			if (PetPrimpMgr.i.MyNewRank < PetPrimpMgr.i.MyRank || PetPrimpMgr.i.MyRank == 0)
			{
				lblRankNew.color = Color.green;
			}
			else if (PetPrimpMgr.i.MyNewRank > PetPrimpMgr.i.MyRank)
			{
				lblRankNew.color = Color.red;
			}
		}
		PetPrimpMgr.i.MyRank = PetPrimpMgr.i.MyNewRank;
		// Grade thresholds are inclusive upper bounds. For example, 5000 gives C with no task
		// update, 12000 gives A and advances the A task, and any score above 15000 advances both
		// tasks.
		if (score <= 5000)
		{
			sprStage.spriteName = "show_word_C";
		}
		else if (score <= 10000)
		{
			sprStage.spriteName = "show_word_B";
			TaskMgr.i.UpdateTaskProgress(ETaskActionType.E_SHOWTIME_GET_SCORE_B);
		}
		else if (score <= 15000)
		{
			sprStage.spriteName = "show_word_A";
			TaskMgr.i.UpdateTaskProgress(ETaskActionType.E_SHOWTIME_GET_SCORE_A);
		}
		else if (score <= 20000)
		{
			sprStage.spriteName = "show_word_S";
			TaskMgr.i.UpdateTaskProgress(ETaskActionType.E_SHOWTIME_GET_SCORE_B);
			TaskMgr.i.UpdateTaskProgress(ETaskActionType.E_SHOWTIME_GET_SCORE_A);
		}
		else
		{
			sprStage.spriteName = "show_word_SS";
			TaskMgr.i.UpdateTaskProgress(ETaskActionType.E_SHOWTIME_GET_SCORE_A);
			TaskMgr.i.UpdateTaskProgress(ETaskActionType.E_SHOWTIME_GET_SCORE_B);
		}
		panelResult.SetActive(true);
	}

	public void SetBagUI(bool isVisible)
	{
		var bagTrans = UIParent.GetUIObject<BagUI>();
		if (bagTrans != null)
		{
			bagTrans.gameObject.SetActive(isVisible);
		}
	}

	public void UpdateList(List<YxWrapItemData> list)
	{

		// Read before the list is replaced, so the view position can be restored against the new
		// data.
		var nowRank = wrapContent.NowIdx;
		wrapContent.ItemList = list;

		// With nine or more entries the view moves back near where it was: index 0 stays, and any
		// other index moves one further, so 12 goes to 13. Shorter lists are not repositioned.
		if (list != null && list.Count >= 9)
		{
			if (nowRank == 0)
			{
				wrapContent.MoveRelative(nowRank);
			}
			else
			{
				wrapContent.MoveRelative(nowRank + 1);
			}
		}

		var topTenLen = topTenItem.Length;
		// The fixed top slots take the first entries with 1-based ranks. Slots beyond the list
		// length are hidden, so a 6-entry list hides slots 7 onward.
		for (int i = 0; i < topTenLen; i++)
		{
			if (list.Count > i)
			{
				topTenItem[i].gameObject.SetActive(true);
				topTenItem[i].SetData(list[i], i + 1, 0);
			}
			else
			{
				topTenItem[i].gameObject.SetActive(false);
			}
		}
	}

	public void ToEndUpdateCallBack()
	{
		if (isNeedUpdate)
		{
			Debug.LogError("向下刷新回调！");
			// The current entry count is sent as the rank to continue from, so 50 loaded entries
			// requests from 50.
			SendRefrashMsg(PetPrimpMgr.i.lst.Count);
		}
	}

	public void JumpToRank(int rank)
	{
		var nowRank = wrapContent.NowIdx;
		Debug.LogError("nowRank  : " + nowRank);
		var lstCount = wrapContent.ItemList.Count;
		Debug.LogError("lstCount  : " + lstCount);
		var relativeCount = (rank - 1) - nowRank;
		Debug.LogError("relativeCount  : " + relativeCount);

		// Ranks are 1-based while the wrap content is 0-based, so rank 25 moves to index 24.
		wrapContent.MoveRelative(rank - 1);
		btnJump.GetComponent<BoxCollider>().enabled = true;
		Debug.LogError("Jump Wait End !");
	}

	public void SelectMoreItem(CharmWrapItem item)
	{
		// Keeps at most one item selected. Reselecting the same item is ignored, and a new
		// selection deselects the previous one.
		if (item == selectedMoreItem)
		{
			return;
		}
		if (selectedMoreItem != null)
		{
			selectedMoreItem.SetBtnState(false);
		}
		item.SetBtnState(true);
		selectedMoreItem = item;
	}

	public void HideSelectItem()
	{
		if (selectedMoreItem != null)
		{
			selectedMoreItem.SetBtnState(false);
			selectedMoreItem = null;
		}
	}

	public void SimulateSpark(int num = 3)
	{
		// Zero or negative counts do nothing. Otherwise the sprite pool is refilled before
		// flashing starts.
		if (num > 0)
		{
			ResetSparkSprite();
			StartCoroutine(RealSimulate(num));
		}
	}

	IEnumerator RealSimulate(int num)
	{
		yield return new WaitForSeconds(0.1f);
		for (int i = 0; i < num; i++)
		{
			// Sprites are drawn without repeats until the pool is empty, then refilled. Eight
			// flashes therefore use each of the three sprites once per round of three, with the
			// last round partial.
			if (sprRampName.Count == 0)
			{
				ResetSparkSprite();
			}
			var sprName = sprRampName[CommonUtils.GetRandomInt(0, sprRampName.Count)];
			sprRampName.Remove(sprName);
			sprRamp.spriteName = sprName;
			sprRamp.gameObject.SetActive(true);
			AudioFactory.i.PlaySound("Audio/Sound/flash_lamp");
			float interval = Random.Range(0.4f, 0.6f);
			// Each flash fades out over the 0.2 seconds it is shown, then is hidden and its sprite
			// cleared before the next one.
			YXTweenTool.SetTweenAlpha(sprRamp.gameObject, 0f, 0.1f, 1f, 0f);
			yield return new WaitForSeconds(0.2f);
			sprRamp.gameObject.SetActive(false);
			sprRamp.spriteName = string.Empty;
		}
	}

	void ResetSparkSprite()
	{
		sprRampName.Clear();
		sprRampName.Add("ramp_01");
		sprRampName.Add("ramp_02");
		sprRampName.Add("ramp_03");
	}

	#endregion Private Method

	//=============================================================================
	#region Request

	public void SendGetScoreMsg(int score, string cloth, PetData currentPet)
	{
		// Reports a finished scoring run for the given pet and clothes; ShowTimeUICallBack
		// dispatches the reply by its command.
		var dto = GameTool.GetDto<CharmDto>();
		dto.userId = UserMgr.i.MyUserId;
		dto.petId = currentPet.m_PetId;
		dto.userScore = score;
		dto.clothes = cloth;
		dto.uiCallback = ShowTimeUICallBack;
		GetLogic<CharmLogic>().SendGetScoreData(dto);
	}

	public void SendRefrashMsg(int rank)
	{
		var dto = GameTool.GetDto<CharmDto>();
		dto.userId = UserMgr.i.MyUserId;
		dto.rankId = rank;
		dto.maxId = PetPrimpMgr.i.MaxId;
		dto.uiCallback = ShowTimeUICallBack;
		GetLogic<CharmLogic>().GetRefrashData(dto);
	}

	public void ShowTimeUICallBack(BaseDto dto)
	{
		var serverDto = dto.ParseDto<CharmDto>();
		string cmd = serverDto.cmd;
		switch (cmd)
		{
			// Command 1 rebuilds the list and shows the stored rank. Ranks above 1000 or not
			// positive show the localized fallback text instead.
			case "1":
				UpdateList(PetPrimpMgr.i.lst);
				myPointNum.text = PetPrimpMgr.i.MyMaxScore.ToString();
				myRanking.text = PetPrimpMgr.i.MyRank <= 1000 && PetPrimpMgr.i.MyRank > 0 ? PetPrimpMgr.i.MyRank.ToString() : LocalLang.ShowTime.MLXC_FARAWAY;

				topic.text = PetPrimpMgr.i.mainTheme;
				break;
			case "2":
				myPointNum.text = PetPrimpMgr.i.MyMaxScore.ToString();
				myRanking.text = PetPrimpMgr.i.MyNewRank <= 1000 && PetPrimpMgr.i.MyNewRank > 0 ? PetPrimpMgr.i.MyNewRank.ToString() : LocalLang.ShowTime.MLXC_FARAWAY;
				// Command 2 updates the labels from the new rank. It refreshes the list only when
				// flagged and clears the flag, so each flagged reply refreshes once.
				if (PetPrimpMgr.i.IsNeedRefrashList)
				{
					UpdateList(PetPrimpMgr.i.lst);
					PetPrimpMgr.i.IsNeedRefrashList = false;
				}
				break;
		}
	}
	#endregion
}
