/*
 * Shows the broad jump HUD and passes input to MiniGameLogic: taps that alternate between left and
 * right add energy, the jump button calls logic.Jump, and quit, retry and rank each go to their
 * own screen. On Start it sets up labels, plays a short tap guide and asks the server for the jump
 * record, which BroadJumpCallBack shows when it arrives. isJump freezes the energy bar from the
 * jump until SetUIJumpBtn(true) turns the button back on. nextBtn tracks which side must be tapped
 * next.
 */
using UnityEngine;
using System.Collections;
using Com.Zalsafen.Common.Tool;
using Com.Zalsafen.Game.Logic;
using Com.Zalsafen.Game.Tool;
using Com.Zalsafen.Game.Manager;
using Com.Zalsafen.Game.Dto;
using System.Collections.Generic;

public class BroadJumpUI : YxBaseUI 
{
	private static BroadJumpUI _i;
	public GameObject btnLeft;
	public GameObject btnRight;
	public GameObject btnJump;
	public GameObject btnQuit;
	public UISprite spEnergy;
	public UISprite sprBtnLeft;
	public UISprite sprBtnRight;
	public UISprite sprBtnJump;
	public GameObject tipsPanel;
	public GameObject btnAgain;
	public GameObject btnRank;
	public GameObject bestFlag;
	public UILabel lblResult;
	public UILabel lblRecord;
	public UILabel lblRecordResult;
	public UILabel textBest;
	public UILabel textBestResult;
	public UILabel textResult;
	public UILabel textTopic;
	public UILabel lblEnergy;
	public GameObject flag;
	public GameObject panelGuide;
	public UISprite sprGuideLeft;
	public UISprite sprGuideRight;
	public GameObject panelRuntime;
	public UILabel textRuntime;
	public UILabel lblRuntime;
	
	/// <summary>
	/// Width range of the energy bar sprite, in pixels.
	/// </summary>
	private int maxEnergyLength = 470;
	private int minEnergyLength = 14;
	private GameObject nextBtn;
	private MiniGameLogic logic;
	private bool isJump;
	private bool isStart;
	private int currentEnergy;
	private bool canSpaceJump = true;
	
	public static BroadJumpUI i
	{
		get {return _i;}
	}
	
	/// <summary>
	/// The assigned value only decides whether to redraw; the bar and label read
	/// logic.GetCurrentEnergy. Example: energy 50 gives width round(456 * 0.5) + 14 = 242, with a
	/// fixed height of 28.
	/// </summary>
	public int CurrentEnergy
	{
		set 
		{
			if (currentEnergy != value)
			{
				int energyValue = logic.GetCurrentEnergy();
				
				if(!isJump)
                {
                    Vector2 energyScale = new Vector2(minEnergyLength, 28f);
                    int dis = Mathf.RoundToInt((maxEnergyLength - minEnergyLength) * energyValue / 100f) + minEnergyLength;
                    energyScale.x = dis;

                    spEnergy.SetDimensions((int)energyScale.x, (int)energyScale.y);
                    lblEnergy.text = string.Format("{0}/{1}", energyValue, MiniGameMgr.i.MaxEnergy);
                }

				currentEnergy = value;
			}
		}
	}
	
	public static void OpenUI()
	{
		// Hides the main, menu and notice screens while the jump HUD is shown; CloseUI brings back
		// only MainUI.
		UIParent.AddUIToLayer<BroadJumpUI>(UILayerDef.BottomLayer, false, null, null);
		UIParent.HideUI<MainUI>();
		UIParent.HideUI<MenuUI>();
		UIParent.HideUI<NoticeUI>();
	}
	
	public static void CloseUI()
	{
		UIParent.RemoveUI<BroadJumpUI>();
		UIParent.RevealUI<MainUI>();
	}
	
	void Awake()
	{
		_i = this;
		logic = GetLogic<MiniGameLogic>();
	}
	
	void Start ()
	{
		FreshLanguage();
		// Init runs before InitText and the record request, so the record label first shows
		// whatever logic already holds until the server reply refreshes it.
		Init();
		InitText();
		DoGuide();
		
		// 请求跳远记录
		SendGetRecordMsg();
	}

    public override void FreshLanguage()
    {
        base.FreshLanguage();

        GameTool.SetUILabelFont(new UILabel[] {
            lblResult, lblRecord, lblRecordResult, textBest, textBestResult,
            textResult, textTopic, lblEnergy, textRuntime, lblRuntime });
    }

    private void Init()
	{
		nextBtn = null;
		CurrentEnergy = 0;
		isJump = false;
		
		tipsPanel.SetActive(false);
		flag.SetActive(false);
		bestFlag.SetActive(false);
		panelGuide.SetActive(false);
		panelRuntime.SetActive(false);
		SetJumpRecord();
		
		SetBtnUnPressState(btnLeft);
		SetBtnUnPressState(btnRight);
		SetBtnUnPressState(btnJump);
		
		isStart = false;
		AudioFactory.i.PlayMusic("Audio/Sound/race_choose");
	}
	
	private void InitText()
	{
		textBest.text = LocalLang.BroadJump.BEST_POINT;
		textBestResult.text = LocalLang.BroadJump.BEST_RECORD;
		textResult.text = LocalLang.BroadJump.NOW_POINT;
		textTopic.text = LocalLang.BroadJump.NOW_POINT;
		textRuntime.text = LocalLang.BroadJump.NOW_POINT;
	}
	
	private void DoGuide()
	{
		StartCoroutine(PlayGuideAnim());
	}
	
	/// <summary>
	/// Lights the left and right tips in turn every 0.5 s, about 3.5 s in all, then hides the
	/// guide; the first left or right tap hides it sooner.
	/// </summary>
	private IEnumerator PlayGuideAnim()
	{
		float interval = 0.5f;
		
		panelGuide.SetActive(true);
		sprGuideLeft.spriteName = "tips_left";
		sprGuideLeft.MakePixelPerfect();
		sprGuideRight.spriteName = "tips_right";
		sprGuideRight.MakePixelPerfect();
		yield return new WaitForSeconds(interval);

		sprGuideLeft.spriteName = "tips_left_on";
		sprGuideLeft.MakePixelPerfect();
		sprGuideRight.spriteName = "tips_right";
		sprGuideRight.MakePixelPerfect();
		yield return new WaitForSeconds(interval);

		sprGuideLeft.spriteName = "tips_left";
		sprGuideLeft.MakePixelPerfect();
		sprGuideRight.spriteName = "tips_right_on";
		sprGuideRight.MakePixelPerfect();
		yield return new WaitForSeconds(interval);
		
		sprGuideLeft.spriteName = "tips_left_on";
		sprGuideLeft.MakePixelPerfect();
		sprGuideRight.spriteName = "tips_right";
		sprGuideRight.MakePixelPerfect();
		yield return new WaitForSeconds(interval);
			
		sprGuideLeft.spriteName = "tips_left";
		sprGuideLeft.MakePixelPerfect();
		sprGuideRight.spriteName = "tips_right_on";
		sprGuideRight.MakePixelPerfect();
		yield return new WaitForSeconds(interval);
			
		sprGuideLeft.spriteName = "tips_left_on";
		sprGuideLeft.MakePixelPerfect();
		sprGuideRight.spriteName = "tips_right";
		sprGuideRight.MakePixelPerfect();
		yield return new WaitForSeconds(interval);
			
		sprGuideLeft.spriteName = "tips_left";
		sprGuideLeft.MakePixelPerfect();
		sprGuideRight.spriteName = "tips_right_on";
		sprGuideRight.MakePixelPerfect();
		yield return new WaitForSeconds(interval);
			
		sprGuideLeft.spriteName = "tips_left_on";
		sprGuideLeft.MakePixelPerfect();
		sprGuideRight.spriteName = "tips_right";
		sprGuideRight.MakePixelPerfect();
		
		// 结束引导
		panelGuide.SetActive(false);
	}

	// 再跳一次
	public void DoJumpAgain()
	{
		Init();
	}

	public void OnBtnClick(GameObject obj)
	{
		if (obj == btnLeft || obj == btnRight)
		{
			AudioFactory.i.PlaySound("Audio/Sound/broadjump_btn", false);
			if(!isStart)
			{
				isStart = true;
				AudioFactory.i.PlayMusic("Audio/Sound/race_run");
			}
			
			if(panelGuide.activeInHierarchy)
			{
				panelGuide.SetActive(false);
			}
			
			AddEnergy(obj);
		}
		else if(obj == btnJump)
		{
			// 起跳音效
			AudioFactory.i.PlaySound("Audio/Sound/broadjump_jump_start", false);
			
			// Sets isJump before logic.Jump, so the energy bar stops updating from this point.
			isJump = true;
			canSpaceJump = false;
			
			SetUIJumpBtn(false);
			logic.Jump();
		}
		else if(obj == btnQuit)
		{
			AudioFactory.i.PlayBtnClickOk();
			// Closing the scene destroys it, and its OnDestroy also closes this HUD before the
			// state changes to the street.
			BroadJumpScene.CloseUI();

			// 返回街道
			StreetMgr.i.m_StartPlate = UserMgr.i.MyUserData.nPlate;
			StateManager.GetInstance().SetState(StateManager.SceneState.Street);
		}
		else if(obj == btnAgain)
		{
			// 再跳一次
			AudioFactory.i.PlayBtnClickOk();
			logic.DoJumpAgain();
		}
		else if(obj == btnRank)
		{
			AudioFactory.i.PlayBtnClickOk();
			// 查看排行
			DebugTool.Log("Get Jump Rank!");
			BroadJumpEntryUI.OpenUI();
		}
	}
	
	private void AddEnergy(GameObject obj)
	{
		// Energy counts only if taps alternate: from null either side counts, so left, right, left
		// adds three, while left, left adds one.
		if (obj == btnLeft)
		{
			if (nextBtn == btnLeft || nextBtn == null)
			{
				logic.AddEnergy();
				nextBtn = btnRight;
			}
		} 
		else if (obj == btnRight)
		{
			if (nextBtn == btnRight || nextBtn == null)
			{
				logic.AddEnergy();
				nextBtn = btnLeft;
			}
		}
	}

	// 跳远结果出来
	public void DoJumpEnd(float length, float delay)
	{
		// Positive lengths are cut to two decimals without rounding (3.456 shows 3.45); zero means
		// a foul and shows the stamp-line topic.
		if (length > float.Epsilon)
		{
			int len = (int)(length * 100);
			lblResult.text = ((float)len / 100).ToString();
			textTopic.text = LocalLang.BroadJump.NOW_POINT;
		}
		else
		{
			lblResult.text = length.ToString();
			textTopic.text = LocalLang.BroadJump.STAMP_LINE;
		}
		
		// The previous record is copied before the comparison, so the panel shows the old best
		// next to the new result.
		lblRecordResult.text = lblRecord.text;
		if (length > logic.GetJumpRecord())
		{
			bestFlag.SetActive(true);
		}
		
		StartCoroutine(ShowResultPanel(delay));
	}
	
	private IEnumerator ShowResultPanel(float delay)
	{
		yield return new WaitForSeconds(delay);
		tipsPanel.SetActive(true);
	}
	
	public void SetUIJumpBtn(bool isActive)
	{
		// Turning the button off disables its collider so taps are ignored; turning it on also
		// clears isJump so the energy bar resumes.
		btnJump.GetComponent<BoxCollider>().enabled = isActive;
		
		if (isActive)
		{
			isJump = false;
			canSpaceJump = true;
		}
		else
		{
			canSpaceJump = false;
		}
	}

	public void SetJumpRecord()
	{
		float record = logic.GetJumpRecord();
		
		if(record > float.Epsilon)
		{
			int len = (int)(record * 100);
			lblRecord.text = ((float)len / 100).ToString();
		}
		else
		{
			lblRecord.text = record.ToString();
		}
	}

	public void SetBtnPressState(GameObject obj)
	{
		if (obj == btnLeft)
		{
			sprBtnLeft.spriteName = "btn_left_on";
		}
		else if(obj == btnRight)
		{
			sprBtnRight.spriteName = "btn_right_on";
		}
		else if(obj == btnJump)
		{
			sprBtnJump.spriteName = "btn_jump_on";
			// Pressing the jump button fires the jump at once; left and right presses only change
			// their sprite.
			OnBtnClick(btnJump);
		}
	}
	
	public void SetBtnUnPressState(GameObject obj)
	{
		if (obj == btnLeft)
		{
			sprBtnLeft.spriteName = "btn_left";
		}
		else if(obj == btnRight)
		{
			sprBtnRight.spriteName = "btn_right";
		}
		else if(obj == btnJump)
		{
			sprBtnJump.spriteName = "btn_jump";
		}
	}

	public void UpdateRuntime(float length)
	{
		panelRuntime.SetActive(true);
		
		// Cut to two decimals the same way as the final result.
		if (length > float.Epsilon)
		{
			int len = (int)(length * 100);
			lblRuntime.text = ((float)len / 100).ToString();
		}
		else
		{
			lblRuntime.text = length.ToString();
		}
	}

	public void SendGetRecordMsg()
	{
		DebugTool.Log("发送获取跳远记录消息");
		MiniGameDto dto = GameTool.GetDto<MiniGameDto>();
		dto.userId = UserMgr.i.MyUserId;
		dto.uiCallback = BroadJumpCallBack;
		logic.SendJumpRecordMsg(dto);
	}

	public void BroadJumpCallBack(BaseDto dto)
	{
		MiniGameDto miniGameDto = dto.ParseDto<MiniGameDto>();
		
		string cmd = miniGameDto.cmd;
		switch (cmd)
		{
			// Case 51 does nothing; case 52 reloads the record label from logic.
			case "51":
				break;
			case "52":
				SetJumpRecord();
				break;
		}
	}
}
