/*
 * Wishing-fountain mini-game screen, held in a static singleton from Awake until CloseUI. Start
 * sends the start message and resets the slots, and the server's "31" reply makes slots tappable.
 * A tap charges two bones locally, asks the server for that slot's number and plays the throw. The
 * "32" reply sets the number on the slot, which reveals it once its animation has also finished.
 * Opening hides MainUI and MenuUI; CloseUI restores them and the location music.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Com.Zalsafen.Game.Logic;
using Com.Zalsafen.Game.Dto;
using Com.Zalsafen.Game.Tool;
using Com.Zalsafen.Game.Manager;
using Com.Zalsafen.Common.Tool;

public class WishFountainUI : YxBaseUI {
    static private WishFountainUI _i;
    public static WishFountainUI i { get { return _i; } }

    public WishFountainItem[] items;
    public Transform thrownBone;
    public UISprite[] winBones;
    public UILabel userBones;

    public UILabel labelTopTips;
    public UILabel btnOK;
    public UILabel labelBottomTips;

    /// <summary>
    /// Flag heights per row, read by GetYs.
    /// </summary>
    private int[] itemYs = new int[] {-40, -60, -90 };

    public override void FreshLanguage() {
        base.FreshLanguage();
        GameTool.SetUILabelFont(userBones, labelTopTips, btnOK, labelBottomTips);
    }

    public static void OpenUI() {
        UIParent.AddUIToLayer<WishFountainUI>(UILayerDef.MiddleLayer, false);
        UIParent.HideUI<MainUI>();
        UIParent.HideUI<MenuUI>();
    }

    public void CloseUI() {
        AudioFactory.i.PlayBtnClickOk();
        // Music switches back to the current location's through the active camera's BaseCam before
        // the screen is removed.
        GlobalParameters.Instance.ActCamera.GetComponent<BaseCam>().SwitchMusic(GlobalParameters.CurLocation);
        _i = null;
        UIParent.RemoveUI<WishFountainUI>();
        UIParent.RevealUI<MainUI>();
        UIParent.RevealUI<MenuUI>();
    }

    void Awake() {
        _i = this;
        FreshLanguage();
    }

    void Start() {
        //背景音乐
        AudioFactory.i.PlayMusic("Audio/Sound/minigame_bg");
        SendWishFountainStartMsg();
        PreStartGame();
    }

    void OnDestroy() {
    }

    /// <summary>
    /// 排序 取Y
    /// </summary>
    /// <param name="idx"></param>
    /// <returns></returns>
    private int GetYs(int idx) {
        // Indices 0–2 give -40, 3–5 give -60 and 6–8 give -90; for example, idx 4 gives -60.
        // Anything above 8 returns 0.
        int y = 0;
        if (idx <= 2) {
            y = itemYs[0];
        }
        else if (idx > 2 && idx <= 5) {
            y = itemYs[1];
        }
        else if (idx > 5 && idx <= 8) {
            y = itemYs[2];
        }

        return y;
    }

    /// <summary>
    /// 第一步，初始化数据
    /// </summary>
    private void PreStartGame() {
        labelTopTips.text = LocalLang.MiniGames.XYC_TIPS_HAVE_WIN;
        btnOK.text = LocalLang.OKBTN;
        labelBottomTips.text = LocalLang.MiniGames.XYC_BOTTOM_TIPS;

        for (int i = 0, count = items.Length; i < count; i++) {
            items[i].Init();
        }

        // The win counter starts at 0 and the label shows the user's total bones.
        SetWinBones(0);
        SetUserBones(UserMgr.i.MyUserData.moneyData.TotalBone);
    }

    /// <summary>
    /// Same digit-sprite scheme as WishFountainItem.SetNumbers: 35 shows "3" and "5" and hides the
    /// other slots. winBones needs a slot for each digit.
    /// </summary>
    private void SetWinBones(int bone) {
        string boneStr = bone.ToString();
        int l = boneStr.Length;
        for (int i = 0; i < l; i++) {
            winBones[i].color = Color.white;
            winBones[i].spriteName = boneStr[i].ToString();
            winBones[i].gameObject.SetActive(true);
        }
        int count = winBones.Length;
        if (count - l > 0) {
            for (int i = l; i < count; i++) {
                winBones[i].gameObject.SetActive(false);
            }
        }
    }

    private void SetUserBones(int bone) {
        userBones.text = bone.ToString();
    }

    /// <summary>
    /// 第二步，开始游戏
    /// </summary>
    private void StartGame() {
        // Slots become tappable only after the server's "31" start reply.
        for (int i = 0, count = items.Length; i < count; i++) {
            items[i].GetComponent<BoxCollider>().enabled = true;
        }

    }

    /// <summary>
    /// 第三步，设置数据
    /// </summary>
    /// <param name="nums"></param>
    public void ShowWinNumbers(List<int> nums) {

        for (int i = 0, count = items.Length; i < count; i++) {
            // Slots whose price is in the winning list get the win colour; ShowWinColor itself
            // skips slots still at price 0.
            if (nums.Contains(items[i].Price))
                items[i].ShowWinColor();
        }

    }

    /// <summary>
    /// 第五步，投骨头
    /// </summary>
    /// <param name="obj"></param>
    public void DoThrowBnoe(GameObject obj) {
        AudioFactory.i.PlayBtnClickOk();
        // Each throw costs 2. When BindBone holds at least 2, both come from it, so 5 becomes 3;
        // otherwise 2 minus BindBone is taken from Bone.
        if (UserMgr.i.MyUserData.moneyData.TotalBone < 2) {
            TipMgr.i.Alert(LocalLang.MiniGames.XYC_NO_ENOUGH_BONE);
            return;
        }
        if (UserMgr.i.MyUserData.moneyData.BindBone >= 2) {
            UserMgr.i.MyUserData.moneyData.BindBone -= 2;
        } else {
            int temp = 2 - UserMgr.i.MyUserData.moneyData.BindBone;
            UserMgr.i.MyUserData.moneyData.Bone -= temp;
        }
        // The label updates before the server answers, and the "32" reply refreshes it again.
        SetUserBones(UserMgr.i.MyUserData.moneyData.TotalBone);

        for (int i = 0, count = items.Length; i < count; i++) {
            // The tapped object is matched to its slot. The slot's collider is disabled so it
            // cannot be thrown at twice, and its index goes to both the server and the animation.
            if (items[i].gameObject == obj) {
                items[i].GetComponent<BoxCollider>().enabled = false;
                //服务器保存结果
                SendWishFountainGetMsg(i);
                StartCoroutine(ThrowBnoe(i));
                return;
            }
        }
    }

    private IEnumerator ThrowBnoe(int idx) {
        WishFountainItem item = items[idx];
        // The target is the slot's local position offset by its collider centre.
        Vector3 targetPos = item.transform.localPosition + item.GetComponent<BoxCollider>().center;

        // A copy of the thrownBone template flies while the template stays in place; the copy
        // starts at y -327, spins 720 degrees and scales down over one second.
        GameObject boneObj = Instantiate(thrownBone.gameObject) as GameObject;
        boneObj.transform.parent = thrownBone.parent;
        boneObj.transform.localPosition = thrownBone.localPosition;
        boneObj.transform.localRotation = thrownBone.localRotation;


        YXTweenTool.SetTweenPosition(boneObj, 1, new Vector3(0, -327, 0), targetPos, null);
        YXTweenTool.SetTweenRotation(boneObj, 0, 1, Vector3.zero, new Vector3(0, 0, 720), UITweener.Method.Linear, null);

        Vector3 traget = Vector3.one;

        // Farther rows end smaller: indices 0–2 end at scale 0.6, 3–5 at 0.8 and the rest at 1.
        if (idx == 0 || idx == 1 || idx == 2) {
            traget *= 0.6f;
        }
        else if (idx == 3 || idx == 4 || idx == 5) {
            traget *= 0.8f;
        }

        YXTweenTool.SetTweenScale(boneObj, 0, 1, Vector3.one, traget, null);

        // After the one-second flight the copy is destroyed and water shows; 0.3 s later the
        // slot's UI side of the reveal gate is reported.
        yield return new WaitForSeconds(1);
        Destroy(boneObj);
        item.ShowWater();
        yield return new WaitForSeconds(0.3f);
        item.UIShowPrice();
    }

    public void UpdateWinBones(int num) {
        SetWinBones(num);
    }

    public void SendWishFountainStartMsg() {
        DebugTool.Log("发送许愿池开始游戏消息。");
        MiniGameDto dto = GameTool.GetDto<MiniGameDto>();
        dto.gameId = 3;
        // Both requests send gameId 3 and route replies to WishFountainCallBack.
        dto.uiCallback = WishFountainCallBack;
        this.GetLogic<MiniGameLogic>().SendWishFountainStartMsg(dto);
    }

    public void SendWishFountainGetMsg(int idx) {
        DebugTool.Log("发送许愿池显示数字消息。");
        MiniGameDto dto = GameTool.GetDto<MiniGameDto>();

        dto.gameId = 3;
        // wishIdx carries the slot index, so the "32" reply can address the right slot.
        dto.wishIdx = idx;
        dto.uiCallback = WishFountainCallBack;
        this.GetLogic<MiniGameLogic>().GetWishFountainNumber(dto);
    }

    public void WishFountainCallBack(BaseDto dto) {
        string cmd = dto.cmd;
        MiniGameDto resultDto = dto.ParseDto<MiniGameDto>();
        // The switch uses the raw dto cmd; commands other than "31" and "32" are ignored.
        switch (cmd) {

            //进入游戏
            case "31":
                StartGame();
                break;
            //投骨头，返回此值改变骨头数
            case "32":
                int idx = resultDto.wishIdx;
                // The number comes from MiniGameMgr.i.currentNumber, not the dto;
                // resultDto.wishIdx must be a valid index into items.
                items[idx].SetNumbers(MiniGameMgr.i.currentNumber, GetYs(idx));
                items[idx].ServiceShowPrice();
                SetUserBones(UserMgr.i.MyUserData.moneyData.TotalBone);
                break;
            default:
                break;
        }
    }

}
