/*
 * Runs a dress-up scoring screen. Opening hides the main and menu UIs and sets a global flag.
 * Start spawns a mirror in the house, poses the selected pet and tweens the camera in, and only
 * then opens the bag and shows the buttons. Scoring sends a play message, totals the pet's worn
 * items into one score, slides a result panel in, rolls digits that lock one by one, then scales
 * and shakes a grade sprite. Closing restores the pet, camera, UIs and flag, and the UI removes
 * itself only when the return camera tween ends.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Com.Zalsafen.Game.Manager;
using Com.Zalsafen.Common.Tool;
using Com.Zalsafen.Game.Tool;
using Com.Zalsafen.Game.Dto;
using Com.Zalsafen.Game.Logic;




public class MagicalMirrorUI : YxBaseUI
{
    #region UI对象
    public GameObject btnLeftRot;
    public GameObject btnRightRot;
    public GameObject btnOpenBag;
    public GameObject prefabMirror;
    public GameObject btnGetScore;
    public GameObject objFee;
    public UILabel lblBtnGetScore;
    public UILabel lblFee;
    public GameObject btnReturn;
    public GameObject panelResult;
    public GameObject btnOK;
    public UILabel lblBtnOK;
    public UILabel lblScore;
    public UILabel lblPoints;
    public UISprite sprStage;
    #endregion UI对象

    //奖章对象
    private GameObject objMirror;

    //随机数需要滚动
    private List<bool> needRoll = new List<bool>();

    //结果打分数组
    private string[] targetPoints;
    /// <summary>
    /// Digits shown this frame. A digit is random while its needRoll flag is set and copied from
    /// targetPoints once locked.
    /// </summary>
    private string[] sPoints;

    //狗狗的引用
    private NNPetAI petAi;

    //记录相机位置
    private Vector3 cameraPos;
    //记录相机角度
    private Vector3 cameraRot;
    //记录宠物大小
    private Vector3 petScale;


    //是否需要滚动
    private bool canRoll;
    //是否可放大动画
    private bool isScaleing;
    //是否转动奖章
    private bool isCanRotate;
    //奖章旋转方向
    private int rotateFlag = 1;

    private static MagicalMirrorUI _i;

    public static MagicalMirrorUI i
    {
        get { return _i; }
    }

    /// <summary>
    /// 打开UI
    /// </summary>
    public static void OpenUI()
    {
        UIParent.AddUIToLayer<MagicalMirrorUI>(UILayerDef.BottomLayer);
        // The flag stays set until CloseUI clears it.
        GlobalParameters.IsInMagicalMirror = true;
        UIParent.HideUI<MainUI>();
        UIParent.HideUI<MenuUI>();
    }

    /// <summary>
    /// 关闭界面
    /// </summary>
    public void CloseUI()
    {
        // Undoes Start: closes the bag, shows the paint tier again, restores the pet's saved scale
        // when a pet was bound, and sends all pets back to the screen.
        UIParent.RevealUI<MainUI>();
        UIParent.RevealUI<MenuUI>();
        BagUI.i.HideBtnClose(false);
        BagUI.i.OnClickClose(null);
        House.i.paintTier.gameObject.SetActive(true);
        if (petAi != null)
        {
            petAi.transform.localScale = petScale;
        }
        PetAICtrl.i.AllPetGotoScreen(false);
        Object.Destroy(objMirror);
        GlobalParameters.IsInMagicalMirror = false;

        btnGetScore.SetActive(false);
        btnReturn.SetActive(false);
        btnOpenBag.SetActive(false);
        btnLeftRot.SetActive(false);
        btnRightRot.SetActive(false);
        // The camera tweens from the fixed mirror view back to the position saved in Start.
        // TweenEndCallBack then re-enables dragging and removes this UI 0.5 s later.
        YXTweenTool.SetTweenPosition(GlobalParameters.Instance.ActCamera.gameObject,
            0.5f, new Vector3(110, 128 + GlobalParameters.CurFloorPositionY, 90), cameraPos, TweenEndCallBack);
        YXTweenTool.SetTweenRotation(GlobalParameters.Instance.ActCamera, 0f, 0.5f,
            new Vector3(13.5f, 137f, 0), cameraRot);
    }

    void Awake()
    {
        _i = this;
        FreshLanguage();
        
    }

    public override void FreshLanguage()
    {
        base.FreshLanguage();

        GameTool.SetUILabelFont(lblBtnGetScore, lblFee, lblBtnOK, lblScore,lblPoints);   

    }

    void Start()
    {
        InitUIText();
        UpdateBtn();

        // Zero is the panel's hidden position. SetResult slides it to x = -246, and the OK button
        // returns it here.
        panelResult.transform.localPosition = Vector3.zero;

        btnGetScore.SetActive(false);
        btnReturn.SetActive(false);
        btnOpenBag.SetActive(false);
        btnLeftRot.SetActive(false);
        btnRightRot.SetActive(false);


        // The mirror is parented to the house at the current floor's height.
        objMirror = Object.Instantiate(prefabMirror) as GameObject;
        if (objMirror != null)
        {
            objMirror.transform.parent = House.i.transform;
            objMirror.transform.localPosition = new Vector3(485, GlobalParameters.CurFloorPositionY, -236);
            objMirror.transform.localEulerAngles = new Vector3(0, -66, 0);
            objMirror.transform.localScale = new Vector3(0.65f, 0.55f, 0.5f);
        }
        House.i.paintTier.gameObject.SetActive(false);

        //宠物出现在后方
        petAi = PetAICtrl.i.GetBind(GlobalParameters.CurSelectedMyPetData.PetKey);
        cameraPos = GlobalParameters.Instance.ActCamera.localPosition;
        cameraRot = GlobalParameters.Instance.ActCamera.localEulerAngles;
        // Without a bound pet for the selected key the screen closes at once, after the camera is
        // saved and before it is moved.
        if (petAi == null)
        {
            CloseUI();
            return;
        }
        NAIUtils.SetState(petAi, "stand", "zl_ai");
		petAi.transform.localPosition = new Vector3 (403, GlobalParameters.CurFloorPositionY, -220);
        petAi.transform.localEulerAngles = Vector3.zero;
        // The original scale is kept so CloseUI can restore it after the 0.7 shrink.
        petScale = petAi.transform.localScale;
        petAi.transform.localScale = Vector3.one * 0.7f;
        var houseCamera = GlobalParameters.Instance.ActCamera.GetComponent<HouseCamera>();
        if (houseCamera != null)
        {
            // Camera follow on both axes is switched off while the mirror view is active.
            houseCamera.isMoveX = false;
            houseCamera.isMoveY = false;
        }
        
        cameraPos = GlobalParameters.Instance.ActCamera.localPosition;
        cameraRot = GlobalParameters.Instance.ActCamera.localEulerAngles;
        if (House.i != null)
        {
            House.i.EnableCameraDrag(false);
        }

        // TweenCallBack opens the dress bag and reveals the controls only when this 0.5 s move
        // finishes, so they cannot be pressed mid-move.
        YXTweenTool.SetTweenPosition(GlobalParameters.Instance.ActCamera.gameObject,
            0.5f, cameraPos, new Vector3(223, 96 + GlobalParameters.CurFloorPositionY, -31), TweenCallBack);


        YXTweenTool.SetTweenRotation(GlobalParameters.Instance.ActCamera, 0f, 0.5f,
            cameraRot, new Vector3(13.5f, 137f, 0));
    }

    private void TweenCallBack()
    {
        BagUI.OpenUI(BagUITypeDef.DRESS, 0);

        btnGetScore.SetActive(true);
        btnReturn.SetActive(true);
        btnOpenBag.SetActive(true);
        btnLeftRot.SetActive(true);
        btnRightRot.SetActive(true);
    }

    private void TweenEndCallBack()
    {
        if (House.i != null)
        {
            House.i.EnableCameraDrag(true);
        }

        UIParent.RemoveUI<MagicalMirrorUI>();
    }

    private void TweenPanelCallBack()
    {
        RollingPoints();
    }

    //初始化界面文字
    private void InitUIText()
    {
        lblBtnGetScore.text = LocalLang.ShowTime.MLXC_GET_SCORE;
        lblFee.text = LocalLang.FREE;
        lblBtnOK.text = LocalLang.OKBTN;
        lblScore.text = string.Empty;
    }

    //检查宠物是否穿衣服
    bool CheckValid()
    {
        // Valid only when the pet has at least one dress entry. A null or empty result counts as
        // undressed.
        var dressCount = PetDressMgr.i.GetPetDressInfo(petAi.gameObject);

        if (dressCount != null && dressCount.Count > 0)
        {
            return true;
        }


        return false;
    }

    //获得分数
    private void GetScore()
    {
        if (!CheckValid())
        {
            NoticeUI.INote(LocalLang.MagicalChest.MagicalChest_FAIL_TIPS);
            return;
        }

        // Plays with a count of 0 and 1 are free. From the third play on, at least one bone is
        // needed, and a confirm dialog calls DoGetScore.
        if (UserMgr.i.MyUserData.MLYCPlayCount >= 2)
        {
            if (UserMgr.i.MyUserData.moneyData.TotalBone < 1)
            {
                NoticeUI.INote(LocalLang.ShowTime.MLXC_NEED_BONE);
                return;
            }

            TipMgr.i.Confirm(string.Format(LocalLang.ShowTime.CONFIRM_USE_BONE_SCORE, 1), DoGetScore);
        }
        else
        {
            DoGetScore(null);
        }
    }

    public void DoGetScore(object param)
    {
        // The collider stays off until the server reply reaches MLYCUICallBack, so one press sends
        // one play message.
        btnGetScore.GetComponent<BoxCollider>().enabled = false;
        SendPlayMsg();

        var dressCount = PetDressMgr.i.GetPetDressInfo(petAi.gameObject);
        ClothesSeason clothesSeason = ClothesSeason.SpringAndAutumn;
        ClothesStyle clothesStyle = ClothesStyle.XIHA;
        BagItem bagItem = null;

        // The first worn slot in this order sets season and style: head, face, the three neck
        // slots, back, then the four wear slots. When none is worn, the defaults above apply.
        if (dressCount.ContainsKey((int)PetDressMgr.DressPosId.HEAD_NORMAL))//头饰
        {
            bagItem = dressCount[(int)PetDressMgr.DressPosId.HEAD_NORMAL].dressItem[1];
        }
        else if (dressCount.ContainsKey((int)PetDressMgr.DressPosId.FACE))//面饰
        {
            bagItem = dressCount[(int)PetDressMgr.DressPosId.FACE].dressItem[1];
        }
        else if (dressCount.ContainsKey((int)PetDressMgr.DressPosId.NECK_SURFACE))//项饰surface
        {
            bagItem = dressCount[(int)PetDressMgr.DressPosId.NECK_SURFACE].dressItem[1];
        }
        else if (dressCount.ContainsKey((int)PetDressMgr.DressPosId.NECK_INCEPT))//项饰inncpet
        {
            bagItem = dressCount[(int)PetDressMgr.DressPosId.NECK_INCEPT].dressItem[1];
        }
        else if (dressCount.ContainsKey((int)PetDressMgr.DressPosId.NECK_PENDANT))//项饰Pendent
        {
            bagItem = dressCount[(int)PetDressMgr.DressPosId.NECK_PENDANT].dressItem[1];
        }
        else if (dressCount.ContainsKey((int)PetDressMgr.DressPosId.BACK))//后饰
        {
            bagItem = dressCount[(int)PetDressMgr.DressPosId.BACK].dressItem[1];
        }
        else if (dressCount.ContainsKey((int)PetDressMgr.DressPosId.WEAR_SPECIAL))//特殊服装
        {
            bagItem = dressCount[(int)PetDressMgr.DressPosId.WEAR_SPECIAL].dressItem[1];
        }
        else if (dressCount.ContainsKey((int)PetDressMgr.DressPosId.WEAR_WINTER))//冬季
        {
            bagItem = dressCount[(int)PetDressMgr.DressPosId.WEAR_WINTER].dressItem[1];
        }
        else if (dressCount.ContainsKey((int)PetDressMgr.DressPosId.WEAR_SPRING))//春秋
        {
            bagItem = dressCount[(int)PetDressMgr.DressPosId.WEAR_SPRING].dressItem[1];
        }
        else if (dressCount.ContainsKey((int)PetDressMgr.DressPosId.WEAR_SUMMER))//夏季
        {
            bagItem = dressCount[(int)PetDressMgr.DressPosId.WEAR_SUMMER].dressItem[1];
        }

        if (bagItem != null)
        {
            clothesSeason = bagItem.std.mClothSeason;
            clothesStyle = bagItem.std.mClothStyle;
        }

        var petCloths = new List<BagItem>();

        // Every worn slot contributes its item to the scored list.
        foreach (var dress in dressCount.Keys)
        {
            petCloths.Add(dressCount[dress].dressItem[1]);
            Debug.Log("dog dress info : " + petCloths[petCloths.Count - 1].sId);
        }

        var strs = PetPrimpMgr.i.GetPrimpTotalScores(petAi.mPetData, petCloths, DressingCompetitionType.MAGICALCHEST,
            clothesSeason, clothesStyle).Split('_');

        // Only the last underscore-separated field is the total. For example, a result ending in
        // "_12345.6" gives 12345.6, which truncates to 12345.
        var score = float.Parse(strs[strs.Length - 1]);

        Debug.Log("GetScore score : " + score);

        int num = (int)score;
        SetResult(num);

        // The local count goes up before UpdateBtn, so the fee display switches once two plays are
        // used.
        UserMgr.i.MyUserData.MLYCPlayCount++;

        UpdateBtn();

    }

    /// <summary>
    /// Splits the score into decimal digits, all set to roll. For example, 12345 gives five digits
    /// and grade A, since it is above 10000 and at most 15000. Each upper bound is inclusive.
    /// </summary>
    private void SetResult(int score)
    {
        lblScore.text = LocalLang.TOTAL_POINTS;

        string str = score.ToString();
        int len = str.Length;

        needRoll.Clear();

        this.targetPoints = new string[len];
        this.sPoints = new string[len];

        for (int i = 0; i < len; i++)
        {
            targetPoints[i] = str[i].ToString();
            targetPoints[i] = str[i].ToString();
            needRoll.Add(true);
        }

        // The grade sprite stays hidden until ScaleStage reveals it.
        sprStage.gameObject.SetActive(false);

        if (score <= 5000)
        {
            sprStage.spriteName = "show_word_C";
        }
        else if (score <= 10000)
        {
            sprStage.spriteName = "show_word_B";
        }
        else if (score <= 15000)
        {
            sprStage.spriteName = "show_word_A";
        }
        else if (score <= 20000)
        {
            sprStage.spriteName = "show_word_S";
        }
        else {
            sprStage.spriteName = "show_word_SS";
        }

        // When the slide-in ends, TweenPanelCallBack starts the digit rolling.
        YXTweenTool.SetTweenPosition(panelResult, 0.5f, Vector3.zero,
            new Vector3(-246, 0, 0), TweenPanelCallBack);
    }

    private void RollingPoints()
    {
        canRoll = true;
        StartCoroutine(SetTimer());
    }

    //更新按钮状态
    private void UpdateBtn()
    {
        // Uses the same two-play threshold as GetScore, showing the free label or the fee object.
        if (UserMgr.i.MyUserData.MLYCPlayCount<2)
        {
            lblFee.gameObject.SetActive(true);
            objFee.SetActive(false);
        }
        else
        {
            lblFee.gameObject.SetActive(false);
            objFee.SetActive(true);
        }
    }

    void Update()
    {
        //数字滚动

        if (canRoll)
        {
            // Each frame, unlocked digits get a new random value and locked ones show their
            // target. The label is rebuilt from all of them.
            int len = needRoll.Count;
            string str = string.Empty;

            for (int i = 0; i < len; i++)
            {
                if (needRoll[i])
                {
                    sPoints[i] = CommonUtils.GetRandomInt(0, 10).ToString();
                }
                else
                {
                    sPoints[i] = targetPoints[i];
                }
                str += sPoints[i];
            }
            lblPoints.text = str;
        }


        //放大后缩小
        if (isScaleing)
        {
            Vector3 v = sprStage.transform.localScale;
            // The scale loses 1.2·dt of itself per frame. Over ScaleStage's 1.2 s, starting at 10,
            // it ends near 10·e^-1.44 ≈ 2.4 before being snapped to 1.
            v -= v * Time.deltaTime * 1.2f;
            sprStage.transform.localScale = v;
        }

        if (isCanRotate && petAi!=null)
        {
            // Turns the pet 100 degrees per second about world up, with the sign taken from
            // rotateFlag.
            petAi.transform.Rotate(Vector3.up*Time.deltaTime*rotateFlag*100,Space.World);
        }
    }

    private IEnumerator SetTimer()
    {
        // Locks digits left to right, one every 0.5 s, so a five-digit score settles after 2.5 s.
        // The full target is then written once and the grade animation starts.
        for (int i = 0; i < targetPoints.Length; ++i)
        {
            yield return new WaitForSeconds(0.5f);
            needRoll[i] = false;
        }

        canRoll = false;
        string temp = string.Empty;
        int count = needRoll.Count;
        for (int i = 0; i < count; ++i)
        {
            temp += targetPoints[i];
        }
        lblPoints.text = temp;

        StartCoroutine(ScaleStage());
    }

    //评分文字放大动画
    private IEnumerator ScaleStage()
    {
        
        yield return new WaitForSeconds(0);

        sprStage.transform.localScale = Vector3.one * 10;
        sprStage.gameObject.SetActive(true);

        isScaleing = true;
        yield return new WaitForSeconds(1.2f);
        isScaleing = false;
        sprStage.transform.localScale = Vector3.one;

        StartCoroutine(ShakeStage());
    }

    //评分文字抖动
    private IEnumerator ShakeStage()
    {
        var pos = sprStage.transform.localPosition;
        // Ten jitters 0.025 s apart, about 0.25 s in all, each within ±1 of the position saved
        // before the loop.
        for (int i = 0; i < 10; ++i)
        {
            yield return new WaitForSeconds(0.025f);
            var temp = pos;
            sprStage.transform.localPosition = temp;
            temp.x += UnityEngine.Random.Range(-1f, 1f);
            temp.y += UnityEngine.Random.Range(-1f, 1f);
            sprStage.transform.localPosition = temp;
        }
        
    }

    public void OnBtnClick(GameObject obj)
    {
        if (obj==btnGetScore)
        {
            GetScore();
        }
        else if (obj==btnOK)
        {
            // OK hides the panel and stops the rolling and scaling effects.
            panelResult.transform.localPosition = Vector3.zero;
            canRoll = false;
            isScaleing = false;
            sprStage.transform.localScale = Vector3.one;
        }
        else if (obj==btnReturn)
        {
            CloseUI();
        }
        else if (obj==btnOpenBag)
        {
            BagUI.OpenUI(BagUITypeDef.DRESS, 0);
        }
    }

    /// <summary>
    /// A press sets the direction, and Update keeps rotating every frame until OnReleaseRot clears
    /// the flag.
    /// </summary>
    public void OnPressRot(GameObject obj)
    {
        isCanRotate = true;

        if (obj==btnLeftRot)
        {
            rotateFlag = -1;
        }
        else if (obj==btnRightRot)
        {
            rotateFlag = 1;
        }
    }

    public void OnReleaseRot()
    {
        isCanRotate = false;
    }

    public void SendPlayMsg()
    {
        Debug.Log("发送魔力衣柜打分消息");
        UserDto d = GameTool.GetDto<UserDto>();
        d.uiCallback = MLYCUICallBack;
        GetLogic<UserLogic>().SendPlayMsg(d);
    }

    /// <summary>
    /// Any reply re-enables the score button disabled in DoGetScore.
    /// </summary>
    public void MLYCUICallBack(BaseDto dto)
    {
        btnGetScore.GetComponent<BoxCollider>().enabled = true;
    }
}
