/*
 * Drives the interaction panel shown between the player's own pet and another player's pet. Open
 * checks the pair and then either loads the panel asynchronously (ResCallback) or reuses the
 * loaded instance; both paths reach SetInitData, which resets the widgets and asks InterLogic for
 * interaction data. The reply arrives in FreshUI: command "1" builds the menus and the
 * head-following icon, and commands "1", "2" and "3" refresh the open submenu and the progress
 * bar. The ring menu is animated by OpenMainMenu, OpenSubMenu and their coroutines, which share
 * waitOpenList, openList, openIdx, openMenu, isOpenedSubMenu and closeCnt and reveal or remove one
 * item per step. The file also holds the paid item-use flow, which asks for confirmation, then
 * charges and sends, and the BaiNian greeting flow with its reward callback.
 */
using Com.Zalsafen.Common.Data;
using Com.Zalsafen.Common.JSON;
using Com.Zalsafen.Common.Tool;
using Com.Zalsafen.Game.Const;
using Com.Zalsafen.Game.Data;
using Com.Zalsafen.Game.Dto;
using Com.Zalsafen.Game.Logic;
using Com.Zalsafen.Game.Manager;
using Com.Zalsafen.Game.Tool;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


/// <summary>
/// Panel component; one live instance is reachable through i, and the static Open is the entry
/// point callers use.
/// </summary>
public class InterUI : YxBaseUI
{
	///////////////////////////////////////////////////////////////////
	/// 静态
	///////////////////////////////////////////////////////////////////
	static InterUI _i;

    static Dictionary<string, int> adx;


	/// <summary>
	/// Returns the instance last stored by Awake or Open; OnDestroy clears it back to null.
	/// </summary>
	public static InterUI i
	{
		get
		{
			return _i;
		}
	}
	///////////////////////////////////////////////////////////////////
	/// 属性
	///////////////////////////////////////////////////////////////////
	PetData petData;
	/// <summary>
	/// The other pet's data, paired with petData; both are set in SetInitData and cleared by
	/// ClearStateData.
	/// </summary>
	PetData tPetData;

    /// <summary>
    /// AI of the player's own pet; ExitInter passes it to PetAICtrl, and OnShow does not use it.
    /// </summary>
    NNPetAI mMyAI;
    /// <summary>
    /// AI of the other pet; OnShow attaches the head icon to it, and ExitInter passes it to
    /// PetAICtrl.
    /// </summary>
    NNPetAI mOtherAI;

    /// <summary>
    /// Record for the current pair, fetched in OnShow; it stays null until the first command "1"
    /// reply is handled.
    /// </summary>
    InterData interData;
	///////////////////////////////////////////////////////////////////
	/// UI
	///////////////////////////////////////////////////////////////////
	/// <summary>
	/// 小窗口
	/// </summary>
	public GameObject objMenu1;
	/// <summary>
	/// 大窗口
	/// </summary>
	public GameObject objMenu2;

	/// <summary>
	/// Menu entries in ring order. openIdx indexes this array, and each entry's type is used as its
	/// button position in openList when a submenu closes.
	/// </summary>
	public InterMenu[] menus;

	public GameObject menu;
	public GameObject goFollow;
	/// <summary>
	/// Follower created in OnShow that keeps goFollow above the other pet's head.
	/// </summary>
	UIFollowTarget uiFollow;

	public GameObject displayInter;
	public UILabel labInterName;
	public YxUISlider uiSlider;

    public RequestBabyUI requestBabyUI;

	public UISprite sprInter;

	public GameObject objInterProgress;
    public GameObject objShowInInteracte;
    /// <summary>
    /// Chooses between ShowInter and HideInter when the data arrives in OnShow.
    /// </summary>
    bool IsInteraction = false;
	//=============螺旋式展开菜单================
	public Vector3[] points;
	//=============螺旋式展开菜单================

    //并马==========================================
    /// <summary>
    /// 可以使用的道具列表
    /// </summary>
    [SerializeField]
    Transform useItemPage;
    /// <summary>
    /// 并马按钮
    /// </summary>
    public GameObject objParkInter;
    /// <summary>
    /// 拜年按钮
    /// </summary>
    public GameObject objBaiNian;
    /// <summary>
    /// Computed only once, in Awake, so it keeps its value for the life of this instance.
    /// </summary>
    bool isCanBaiNian = false;//活动时间内
    //===============================================

	public void Awake()
	{
		_i = this;
        // The window is inclusive at both ends: a server time exactly equal to the start or end
        // time still counts.
        if (BaseData.nowServerDateTime <= CommonUtils.DateParse(BaseData.actSpringEndTime) &&
            BaseData.nowServerDateTime >= CommonUtils.DateParse(BaseData.actSpringStartTime))
        {
            isCanBaiNian = true;
        }
	}

    /// <summary>
    /// Eight ring slots about 200 units from the centre, clockwise from upper-left; the diagonals
    /// use 140, which is close to 200/√2. openList entry i is placed in slot i, so more than eight
    /// visible entries would index past the end.
    /// </summary>
    Vector3[] interPosArr = new Vector3[]{	
                                                    new Vector3(-140,140,0),
                                                    new Vector3(0,200,0),
                                                    new Vector3(140,140,0),
                                                    new Vector3(200,0,0),
                                                    new Vector3(140,-140,0),
                                                    new Vector3(0,-200,0),
                                                    new Vector3(-140,-140,0),
                                                    new Vector3(-200,0,0)
                                                    };
    /// <summary>
    /// Set true only when the main ring has finished opening; while it is true, OpenMainMenu does
    /// nothing.
    /// </summary>
    bool isOpenMain = false;
    int openIdx = 0;
    public InterMenu openMenu;
    /// <summary>
    /// True only after a submenu has fully opened; it goes false again when a close sequence ends.
    /// </summary>
    bool isOpenedSubMenu;
    /// <summary>
    /// Number of submenu items still to remove in the running close sequence.
    /// </summary>
    int closeCnt;
    /// <summary>
    /// Returns the panel to its initial state: progress bar hidden, small menu shown, item page,
    /// large menu and interaction panel hidden, every menu entry reset, and all ring animation
    /// state cleared.
    /// </summary>
    private void ResetUI()
    {
        GameTool.SetActive(objInterProgress, false);
        GameTool.SetActive(objShowInInteracte, true);
        GameTool.SetActive(requestBabyUI.gameObject, false);
        GameTool.SetActive(menu, true);
        GameTool.SetActive(objMenu1, true);
        // Outside a park scene the park button is hidden; inside one, its state is left unchanged.
        if (Park.ins == null) GameTool.SetActive(objParkInter, false);

        // The greeting button is only ever hidden here, never shown, so its visibility outside the
        // event window depends on its prefab state.
        if (!isCanBaiNian)
        {
            GameTool.SetActive(objBaiNian, false);
        }
        
        GameTool.SetActive(useItemPage.gameObject, false);
        GameTool.SetActive(objMenu2, true);

        SetProgressToBottom();
        for (int i = 0; i < menus.Length; i++)
        {
            InterMenu item = menus[i];
            item.Reset();
        }
        isOpenMain = false;
        waitOpenList.Clear();
        openList.Clear();
        openIdx = 0;
        openMenu = null;
        isOpenedSubMenu = false;
        closeCnt = 0;
        GameTool.SetActive(objMenu2, false);
        GameTool.SetActive(objShowInInteracte, false);
    }
    /// <summary>
    /// 打开互动窗口
    /// </summary>
    /// <param name="myNN">我方宠物AI</param>
    /// <param name="otherNN">对方宠物AI</param>
    public static void Open(NNPetAI myNN,NNPetAI otherNN,bool isInteraction=true)
    {
		// Does nothing when either AI is missing.
		if (myNN == null || otherNN == null)
		{
			return;
		}
        PetData petData = myNN.mPetData;
        PetData tPetData = otherNN.mPetData;
		DebugTool.LogError("=================================================Open: petdata:" + petData.ToString() + ", tPetData:" + tPetData.ToString());
		// The first pet must be the player's own and the second must not be; any other pairing is
		// rejected.
		if (!petData.IsMy || tPetData.IsMy)
		{
			DebugTool.LogError("=================================================关系错乱");
			return;
		}
        // When the panel is not loaded yet, it is loaded into the bottom layer, and the arguments
        // travel as an object array in the order ResCallback unpacks them.
        if (UIParent.GetUI<InterUI>() == null)
        {
            object[] param = new object[] { myNN, otherNN, isInteraction };
            UIParent.AddUIToLayer<InterUI>(UILayerDef.BottomLayer, false, ResCallback, param);
            return;
        }
        else
        {
            // When the panel is already loaded, _i is refreshed from UIParent before the new pair
            // is applied.
            _i = UIParent.GetUI<InterUI>();
            i.SetInitData(isInteraction, myNN, otherNN);
        }
    }
    /// <summary>
    /// Load callback: obj is null when loading failed; param holds the own AI, the other AI and the
    /// isInteraction flag, in that order.
    /// </summary>
    public static void ResCallback(string path, string name, object obj, object param)
    {
        if (obj == null)
        {
            DebugTool.LogError("=========================================互动加载失败");
            return;
        }
        InterUI ui = ((GameObject)obj).GetComponent<InterUI>();
        object[] oParam = param as object[];
        NNPetAI mMyAI = oParam[0] as NNPetAI;
        NNPetAI mOtherAI = oParam[1] as NNPetAI;
        bool isInteraction = (bool)oParam[2];
        ui.SetInitData(isInteraction, mMyAI, mOtherAI);
    }
    /// <summary>
    /// Stores the pair, resets the UI and then requests data for the player's pet id. FreshUI is
    /// registered as the callback, so the panel fills in only when the reply arrives.
    /// </summary>
    void SetInitData(bool isInteraction, NNPetAI mMyAI, NNPetAI mOtherAI)
    {
        this.mMyAI = mMyAI;
        this.mOtherAI = mOtherAI;
        petData = mMyAI.mPetData;
        tPetData = mOtherAI.mPetData;
        IsInteraction = isInteraction;
        ResetUI();
        InterDto interDto = GameTool.GetDto<InterDto>();
        interDto.petId = petData.m_PetId;
        interDto.uiCallback = FreshUI;
        GetLogic<InterLogic>().GetInterData(interDto);
    }
	/// <summary>
	/// 正式打开
	/// </summary>
	public void ShowInter()
	{
        DebugTool.LogError("=========================================显示交互" + Time.deltaTime);
        SetProgressToBottom();
        GameTool.SetActive(objShowInInteracte, true);
		isOpenMain = false;
	}

	/// <summary>
	/// Anchors the progress bar to the bottom. Setting runOnlyOnce to false keeps UIAnchor
	/// repositioning it, and displayInter moves to y 25, the mirror of y -25 in SetProgressToUp.
	/// </summary>
	void SetProgressToBottom()
	{
		objInterProgress.GetComponent<UIAnchor>().side = UIAnchor.Side.Bottom;
		objInterProgress.GetComponent<UIAnchor>().runOnlyOnce = false;

		displayInter.transform.localPosition = new Vector3(-200, 25, 0);
	}

	/// <summary>
	/// 假隐藏
	/// </summary>
	public void HideInter()
	{
        DebugTool.LogError("=========================================隐藏交互" + Time.deltaTime);
        GameTool.SetActive(objShowInInteracte, false);
		ResetUIFollowOffx();
		SetProgressToUp();
	}
	/// <summary>
	/// 重置数据，初始化数据
	/// </summary>
	public void Reset()
	{
		ClearStateData();
		//隐藏图标
		ResetUI();
	}

    /// <summary>
    /// 是否是当前互动的我方宠物
    /// </summary>
    public bool BelongToCurInterMy(NNPetAI petAI)
    {
        if (petData == null || petAI == null)
        {
            return false;
        }
        return petAI.mPetData.m_PetId == petData.m_PetId;
    }

    /// <summary>
    /// 是否是当前互动的对方宠物
    /// </summary>
    public bool BelongToCurInterOther(NNPetAI petAI)
    {
        if (tPetData == null || petAI == null)
        {
            return false;
        }
        return petAI.mPetData.m_PetId == tPetData.m_PetId;
    }

	//释放内存
	/// <summary>
	/// 清除状态数据
	/// </summary>
	void ClearStateData()
	{
		this.petData = null;
		this.tPetData = null;

        this.mMyAI = null;
        this.mOtherAI = null;
	}

	/// <summary>
	/// 退出互动
	/// </summary>
	public void ExitInter()
	{
        if (GlobalParameters.IsInterActionMode) return;
		//==============================================逻辑表现
		HideInter();
		if (GlobalParameters.CurLocation != Location.Park)
		{
            if (GlobalParameters.IsInterMode)
            {
                PetAICtrl.i.ExitInterMode(mMyAI, mOtherAI);
            }
		}
		//==============================================
	}

    //=========================================

	/// <summary>
	/// 是否在显示互动UI
	/// </summary>
	/// <returns></returns>
	public bool IsShowInter()
	{
        return GameTool.IsActive(objShowInInteracte);
	}
	//===========================================


	void SetProgressToUp()
	{
		objInterProgress.GetComponent<UIAnchor>().side = UIAnchor.Side.TopRight;
		objInterProgress.GetComponent<UIAnchor>().runOnlyOnce = false;
		displayInter.transform.localPosition = new Vector3(-200, -25, 0);
	}

	void Start()
	{
		FreshLanguage();
	}

    /// <summary>
    /// Passes interData as it stands, which is null before the first command "1" reply.
    /// </summary>
    public void ShowRequstBabyUI()
    {
        GameTool.SetActive(requestBabyUI.gameObject, true);
        requestBabyUI.Init(interData);
    }

	/// <summary>
	/// Ignores replies that are not InterDto or that failed; command values other than "1", "2" and
	/// "3" are also ignored.
	/// </summary>
	public override void FreshUI(BaseDto dto)
	{
		if (!(dto is InterDto) || !dto.IsSuccess)
		{
			return;
		}
		InterDto interDto = (dto as InterDto);
		switch (interDto.cmd)
		{
			case "1":
				//基础数据
				OnShow();
				FreshCurMenu();
				break;
			case "2":
				FreshCurMenu();
				break;
			case "3":
				FreshCurMenu();
				break;
		}
	}

	public override void FreshLanguage()
	{
		base.FreshLanguage();
		GameTool.SetUILabelFont(new UILabel[] { labInterName });
	}

	/// <summary>
	/// Looks up the cached record for both pet ids, initialises every menu, chooses shown or hidden
	/// mode, then attaches the head icon to the other pet, offset -70 on x outside the park and 0
	/// inside it.
	/// </summary>
	void OnShow()
	{
		interData = InterMgr.i.GetInterData(petData.m_PetId, tPetData.m_PetId);
		InitMenu(interData);

        if (IsInteraction)
        {
            ShowInter();
        }
        else
        {
            HideInter();
        }
		//显示头顶图标
        if (GlobalParameters.CurLocation == Location.Park) uiFollow = UIFollowTarget.AddToPetHead(mOtherAI, goFollow,0,0);
        else uiFollow = UIFollowTarget.AddToPetHead(mOtherAI, goFollow,-70,0);
		DebugTool.LogError("===============================获取的互动数据:" + interData.ToString());
	}

	/// <summary>
	/// 鉴于UI显示层级已经改变，所以请求数据后应该根据UI显示选项
	/// </summary>
	public void FreshCurMenu()
	{
        if (isOpenedSubMenu)
        {
            if (openMenu != null)
            {
                openMenu.Fresh();
            }
        }
		FreshProgress();
	}

	/// <summary>
	/// 刷新进度条
	/// </summary>
	void FreshProgress()
	{
		int relationIndex=InterMgr.i.GetRealRelationIndex(interData);
		if (relationIndex == 2)
		{
			GameTool.SetActive(objInterProgress, false);
			return;
		}
		GameTool.SetActive(objInterProgress, true);
		labInterName.text = InterMgr.i.GetInterLevelName(interData);
		if (relationIndex == InterMgr.InterLevels.Length - 1)
		{
			uiSlider.value = 1;
		}
		else if (relationIndex == 0)
		{
			// Index 0 with val below the first threshold measures the distance below that
			// threshold instead. Example: thresholds 100 and 300 with val 40 give 60/200 = 0.3,
			// and a distance greater than 200 gives 0.
			if (interData.val >= InterMgr.InterLevels[relationIndex])
			{
				int dif = interData.val - InterMgr.InterLevels[relationIndex];
				int dif2 = InterMgr.InterLevels[relationIndex + 1] - InterMgr.InterLevels[relationIndex];
				uiSlider.value = ((dif > dif2) ? 1 : (dif * 1f / dif2));
			}
			else
			{
				int dif2 = InterMgr.InterLevels[relationIndex + 1] - InterMgr.InterLevels[relationIndex];
				int dif = InterMgr.InterLevels[relationIndex] - interData.val;
				uiSlider.value = (dif > dif2 ? 0 : (dif * 1f / dif2));
			}
		}
		else
		{
			int dif = interData.val - InterMgr.InterLevels[relationIndex];
			int dif2 = InterMgr.InterLevels[relationIndex + 1] - InterMgr.InterLevels[relationIndex];
			uiSlider.value = (dif > dif2 ? 1 : (dif * 1f / dif2));
		}
		labInterName.text = InterMgr.i.GetInterLevelName(interData);
		sprInter.spriteName = InterMgr.i.GetRelationIconSpriteName(interData, petData);
	}

	/// <summary>
	/// 收起窗口，只需要关闭激活小的就行，主按钮是常亮的
	/// </summary>
	public void OnCloseMenu()
	{
		GameTool.SetActive(menu, false);
	}

	void OnDestroy()
	{
		_i = null;
		ClearStateData();
	}

	//条件判断===============================

    public void ClickMPK()
    {
        
    }

    /// <summary>
    /// Closes the submenus of every entry except the one passed in, compared by reference.
    /// </summary>
    public void CloseSubMenu(InterMenu menu)
    {
        for (int i = 0; i < menus.Length; i++)
        {
            InterMenu tMenu = menus[i];
            if (tMenu != menu)
            {
                tMenu.CloseSubMenu();
            }
        }
    }

    /// <summary>
    /// 点击进入互动
    /// </summary>
    public void ClickInteraction()
    {
        if (InterMgr.i.GetInterLevel(petData.m_PetId, tPetData.m_PetId) == InterLevel.NORMAL)
        {
            // Applies only at NORMAL level: 31 or more existing records are blocked, while exactly
            // 30 passes.
            if (InterMgr.i.GetInterRecordOnePet(petData.m_PetId).Values.Count > 30)
            {
                TipMgr.i.Alert(string.Format(LocalLang.TOO_MORE_RELATIVE, 30));
                return;
            }
        }
        // Blocks the pair when one pet is a parent of the other or when they share a parent id.
        // Example: own parents [A, B] and other parents [B, C] match on B.
        if (petData.parents != null && petData.parents.Count > 0)
        {
            for (int i = 0; i < petData.parents.Count; i++)
            {
                PetData lineagePet = petData.parents[i];
                if (lineagePet.m_PetId == tPetData.m_PetId)
                {
                    TipMgr.i.Alert(LocalLang.HAS_BLOOD_RELATION);
                    return;
                }
                if (tPetData.parents != null && tPetData.parents.Count > 0)
                {
                    for (int j = 0; j < tPetData.parents.Count; j++)
                    {
                        PetData lineagePet2 = tPetData.parents[j];
                        if (lineagePet.m_PetId == lineagePet2.m_PetId)
                        {
                            TipMgr.i.Alert(LocalLang.HAS_BLOOD_RELATION);
                            return;
                        }
                    }
                }
            }
        }
        if (tPetData.parents != null && tPetData.parents.Count > 0)
        {
            for (int i = 0; i < tPetData.parents.Count; i++)
            {
                PetData lineagePet = tPetData.parents[i];
                if (lineagePet.m_PetId == petData.m_PetId)
                {
                    TipMgr.i.Alert(LocalLang.HAS_BLOOD_RELATION);
                    return;
                }
                if (petData.parents != null && petData.parents.Count > 0)
                {
                    for (int j = 0; j < petData.parents.Count; j++)
                    {
                        PetData lineagePet2 = petData.parents[j];
                        if (lineagePet.m_PetId == lineagePet2.m_PetId)
                        {
                            TipMgr.i.Alert(LocalLang.HAS_BLOOD_RELATION);
                            return;
                        }
                    }
                    
                }
            }
        }

        if (petData.IsConceive ||tPetData.IsConceive)
        {
            TipMgr.i.Alert(LocalLang.CANNOT_INTER_WHEN_PREGNANCY);
            return;
        }

        if (petData.level < InterConst.INTER_OPEN_LVL || tPetData.level < InterConst.INTER_OPEN_LVL)
        {
            TipMgr.i.Alert(string.Format(LocalLang.INTER_LEVEL_LIMIT_DOUBLE_HINT, InterConst.INTER_OPEN_LVL));
            return;
        }
        PetAICtrl.i.EnterInterMode(PetAICtrl.i.MyPetAI, PetAICtrl.i.OtherPetAI, true);
        GameTool.SetActive(objMenu1, false);
        GameTool.SetActive(objMenu2, true);
        OpenMainMenu();
        if (GlobalParameters.CurLocation != Location.Park)
        {
            SetToCenter();
        }
    }

    void InitMenu(InterData interData)
    {
        for (int i = 0; i < menus.Length; i++)
        {
            InterMenu item = menus[i];
            item.Init(interData);
        }
    }

    /// <summary>
    /// 切换至并马选择
    /// </summary>
    public void ClickParkInteraction()
    {
        GameTool.SetActive(objMenu1, false);
        GameTool.SetActive(objMenu2, false);
        GameTool.SetActive(useItemPage.gameObject, true);
    }

    /// <summary>
    /// 互动状态 摄像机固定位置
    /// </summary>
    public void SetToCenter()
    {
    }
    /// <summary>
    /// 互动状态  重置UI坐标
    /// </summary>
    public void ResetUIFollowOffx()
    {
    }


    IEnumerator StartPlay()
    {
        yield return new WaitForSeconds(0.2f);
    }
    /// <summary>
    /// 打开主菜单
    /// </summary>
    void OpenMainMenu()
    {
        if (!isOpenMain)
        {
            openList.Clear();
            waitOpenList.Clear();
            for (int i = 0; i < menus.Length; i++)
            {
                waitOpenList.Add(menus[i].menu.transform);
                GameTool.SetActive(true, menus[i].transform);
                GameTool.SetActive(false, menus[i].menu.transform);
            }
            StartCoroutine(WaitOpenMainMenu());
        }
    }
    /// <summary>
    /// Delay between animation steps; with eight entries the main ring takes about 0.64 s to open.
    /// </summary>
    float waitSeconds = 0.08f;
    /// <summary>
    /// 按顺序打开主菜单
    /// </summary>
    /// <returns></returns>
    IEnumerator WaitOpenMainMenu()
    {
        Transform menuTf = waitOpenList[0];
        waitOpenList.RemoveAt(0);
        openList.Add(menuTf);
        for (int i = 0; i < openList.Count; i++)
        {
            GameTool.SetActive(true, openList[i]);
            openList[i].localPosition = interPosArr[i];
        }
        yield return new WaitForSeconds(waitSeconds);
        if (waitOpenList.Count>0)
        {
            StartCoroutine(WaitOpenMainMenu());
        }
        else
        {
            isOpenMain = true;
        }
    }
    /// <summary>
    /// 打开子菜单
    /// </summary>
    /// <param name="openIdx"></param>
    public void OpenSubMenu(int openIdx)
    {
        // Stored before the guards, so a close sequence that ends by reopening uses the index
        // clicked last.
        this.openIdx=openIdx;
        if (openMenu == null)
        {
            if (isOpenedSubMenu) return;
            openList.Clear();
            waitOpenList.Clear();
            openMenu = menus[openIdx];
            for (int i = 0; i < menus.Length; i++)
            {
                GameTool.SetActive(true, menus[i].transform);
                openList.Add(menus[i].menu.transform);
            }
            // Items are queued in reverse because each one is inserted right after the clicked
            // button. For [s0, s1, s2], the inserts s2, s1, s0 end up as button, s0, s1, s2.
            for (int i = openMenu.subMenus.Length - 1; i >= 0; i--)
            {
                waitOpenList.Add(openMenu.subMenus[i].transform);
            }
            StartCoroutine(WaitOpenSubMenu());
        }
        else
        {
            if (isOpenedSubMenu)
            {
                if (menus[openIdx] == openMenu)
                {
                    closeCnt = openMenu.subMenus.Length;
                    // The button's position in openList is taken from type, so type must equal the
                    // entry's index in menus.
                    int idx = openMenu.type;
                    openMenu = null;
                    StartCoroutine(WaitCloseSubMenu(idx));
                }
                else
                {
                    closeCnt = openMenu.subMenus.Length;
                    int idx = openMenu.type;
                    openMenu = null;
                    StartCoroutine(WaitCloseSubMenu(idx,true));
                }
            }
        }
    }

    /// <summary>
    /// 按顺序打开子菜单
    /// </summary>
    /// <returns></returns>
    IEnumerator WaitOpenSubMenu()
    {
        Transform menuTf = waitOpenList[0];
        waitOpenList.RemoveAt(0);
        openList.Insert(openIdx + 1, menuTf);
        for (int i = 0; i < openList.Count; i++)
        {
            GameTool.SetActive(true, openList[i]);
            openList[i].localPosition = interPosArr[i];
        }
        yield return new WaitForSeconds(waitSeconds);
        if (waitOpenList.Count > 0)
        {
            StartCoroutine(WaitOpenSubMenu());
        }
        else
        {
            isOpenedSubMenu = true;
        }
    }
    /// <summary>
    /// 按顺序关闭子菜单
    /// </summary>
    /// <returns></returns>
    IEnumerator WaitCloseSubMenu(int closeIdx,bool needOpen=false)
    {
        Transform menuTf = openList[closeIdx + 1];
        GameTool.SetActive(false,menuTf);
        openList.RemoveAt(closeIdx + 1);
        for (int i = 0; i < openList.Count; i++)
        {
            GameTool.SetActive(true, openList[i]);
            openList[i].localPosition = interPosArr[i];
        }
        closeCnt -= 1;
        yield return new WaitForSeconds(waitSeconds);
        if (closeCnt <= 0)
        {
            isOpenedSubMenu = false;
            if (needOpen)
            {
                OpenSubMenu(openIdx);
            }
        }
        else
        {
            StartCoroutine(WaitCloseSubMenu(closeIdx, needOpen));
        }
    }
    /// <summary>
    /// Queue of transforms still to be revealed, consumed from index 0.
    /// </summary>
    List<Transform> waitOpenList = new List<Transform>();
    /// <summary>
    /// Visible ring in display order; an item's index here is its slot in interPosArr.
    /// </summary>
    List<Transform> openList = new List<Transform>();

    /// <summary>
    /// 并马相关
    /// </summary>
    private void PostInitUI()
    {
        List<ParkInterProp> propList = ParkMgr.i.GetParkInterPropList();
        for (int i = 0; i < useItemPage.childCount; i++)
        {
            Transform tf = useItemPage.GetChild(i);
            UISprite sprIcon = tf.GetComponent<UISprite>();
            if (sprIcon != null)
            {
                sprIcon.spriteName = propList[i].icon;
            }
        }
    }

    /// <summary>
    /// 消耗玩家货币
    /// </summary>
    /// <param name="data"></param>
    public static bool DecreaseUserMoney(ParkInterProp data)
    {
        if (data == null ) return false;
        switch (data.currencyType)
        {
            case CurrencyType.Gold:
                if (UserMgr.i.MyUserData.moneyData.Gold < data.cost)
                {
                    TipMgr.i.Alert(string.Format(LocalLang.BUY_USE_GLOD_LACK, UserMgr.i.MyUserData.moneyData.Gold, data.cost));
                    return false;
                }
                UserMgr.i.MyUserData.moneyData.Gold -= data.cost;
                break;
            case CurrencyType.Bone:
                if (UserMgr.i.MyUserData.moneyData.HasEnoughBone(data.cost))
                {
                    GameTool.SubMyBone(data.cost);
                }
                else
                {
                    TipMgr.i.Alert(string.Format(LocalLang.BUY_USE_BONE_LACK, UserMgr.i.MyUserData.moneyData.TotalBone, data.cost));
                    return false;
                }
                break;
            case CurrencyType.Null:
                return false;
            default:
                return false;
        }
        return true;
    }

    /// <summary>
    /// 使用物品
    /// </summary>
    public void OnClickItem1()
    {
        Debug.Log("[ParkInterUI.OnClickItem4] use item 1 ");
        UseParkInterItem(1);
    }
    /// <summary>
    /// 使用物品
    /// </summary>
    public void OnClickItem2()
    {
        Debug.Log("[ParkInterUI.OnClickItem4] use item 2 ");
        UseParkInterItem(2);
    }
    /// <summary>
    /// 使用物品
    /// </summary>
    public void OnClickItem3()
    {
        Debug.Log("[ParkInterUI.OnClickItem4] use item 3 ");
        UseParkInterItem(3);
    }
    /// <summary>
    /// 使用物品
    /// </summary>
    public void OnClickItem4()
    {
        Debug.Log("[ParkInterUI.OnClickItem4] use item 4 ");
        UseParkInterItem(4);
    }

    /// <summary>
    /// 使用并马道具
    /// </summary>
    /// <param name="id">1,2,3,4</param>
    private void UseParkInterItem(int id)
    {
        if (petData == null)
        {
            return;
        }
        ParkInterProp data = ParkMgr.i.GetParkInterProp(id);
        if (data == null)
        {
           return;
        }
        if (!GameBridge.yxClient.socketManager.IsConnected)
        {
            TipMgr.i.Alert(LocalLang.LOST_CONNECT);
            return;
        }
        TipMgr.i.Confirm(string.Format(LocalLang.WANT_TO_USE_ITEM, data.cost, data.currencyType == CurrencyType.Gold ? LocalLang.GOLD : LocalLang.BONE, data.name), new CallFunc(CallBackToUse), data);
    }

    /// <summary>
    /// Money is deducted locally first, and the request is sent only if that succeeded; the panel
    /// is hidden in either case.
    /// </summary>
    private void CallBackToUse(object param)
    {
        ParkInterProp data = param as ParkInterProp;
        if (data == null)
        {
            return;
        }
        ParkDto dto = new ParkDto();
        dto.userId = UserMgr.i.MyUserId;
        dto.tUserId = tPetData.userId;
        dto.itemId = data.id;
        if (DecreaseUserMoney(data))
        {
            GameBridge.logicMgr.GetLogic<ParkLogic>().UseInterItem(dto);
        }
        HideInter();
    }

    /// <summary>
    /// Needs at least 4 power. Interaction mode is entered before the alert, and DoBaiNian runs
    /// from the alert's callback.
    /// </summary>
    public void OnClickBaiNian()
    {
        if (petData == null || tPetData == null)
        {
            return;
        }
        if (UserMgr.i.MyUserData.Power < 4)
        {
            TipMgr.i.Alert(string.Format(LocalLang.NEED_POWER_TO_BAINIAN, 4));
            return;
        }
        PetAICtrl.i.EnterInterMode(PetAICtrl.i.MyPetAI, PetAICtrl.i.OtherPetAI, true);
        TipMgr.i.Alert(string.Format(LocalLang.BAINIAN_TIPS, 4, tPetData.m_NickName), new CallFunc(DoBaiNian), null);
    }

    /// <summary>
    /// Passes the pet key as the callback parameter so the reply can find the pet without relying
    /// on the current pair.
    /// </summary>
    void DoBaiNian(object param)
    {
        PetAICtrl.i.StartBaiNianInterAction(PetAICtrl.i.MyPetAI, PetAICtrl.i.OtherPetAI);
        UserDto dto = GameTool.GetDto<UserDto>();
        dto.uiCallback = BaiNianCallBack;
        dto.uiCallbackParam = PetAICtrl.i.MyPetAI.mPetData.PetKey;
        GetLogic<UserLogic>().SendBaiNianMsg(dto);
    }

    /// <summary>
    /// Acts only when the reply carries act_point, spawning that many picked-up items from the pet
    /// towards a point near the right edge: on a 1920×1080 screen that point is (1910, 620).
    /// </summary>
    public void BaiNianCallBack(BaseDto dto)
    {
        JSONObject obj = dto.resposeJSON;
        if (obj.RecdHasKey("act_point"))
        {
            int count = obj.GetRecd<int>("act_point");
            string key = (string)dto.uiCallbackParam;
            NNPetAI nnAi = PetAICtrl.i.GetBind(key);
            if (nnAi != null)
            {
                string path = "ItemRes/Other/";
                GameObject assetObj = Resources.Load(path + "treasure") as GameObject;

                Vector2 correctTargetPos = new Vector2(Screen.width - 10, Screen.height / 2 + 80);
                GameHelper.GetPropManager().CreatPickedItem(count, nnAi.transform, assetObj, correctTargetPos);
            }
        }
    }

}
