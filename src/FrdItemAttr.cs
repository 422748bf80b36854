/*
 * Drives one row of the friend list. SetData binds an FrdItemData and fills in the name, level,
 * distance, background, head image and online sprite. For the tail sentinel item it shows only the
 * invite sprite instead. Clicking the row toggles a menu whose buttons depend on whether the user
 * is a friend, is on the blacklist or has blacked the player, and opening it tells FrdListUI to
 * close the previously opened row. In the race location a click instead requests the user's pet
 * data and hands RaceUI a racer when the reply arrives.
 */
using Com.Zalsafen.Common.Data; using Com.Zalsafen.Common.Dto.Impl; using Com.Zalsafen.Common.Plat; using Com.Zalsafen.Common.Tool; using Com.Zalsafen.Common.UI; using Com.Zalsafen.Game.Data; using Com.Zalsafen.Game.Dto; using Com.Zalsafen.Game.Manager; using Com.Zalsafen.Game.Tool; using Com.Zalsafen.Game.Logic; using UnityEngine;

public class FrdItemAttr : YxWrapItemAttr
{
    #region 变量
    /// <summary>
    /// Sprite names for the online indicator, chosen by the user's online flag.
    /// </summary>
    private const string Str_OnLine = "On_Line";
    private const string Str_OffLine = "Off_Line";

    /// <summary>
    /// 菜单
    /// </summary>
    public GameObject gMenu;
    /// <summary>
    /// 加好友
    /// </summary>
    public UIButton mBtnAdd;
    /// <summary>
    /// 删除
    /// </summary>
    public UIButton mBtnDel;
    /// <summary>
    /// 拜访
    /// </summary>
    public UIButton mBtnVisit;
    /// <summary>
    /// 选中小图的黑名单
    /// </summary>
    public UIButton mBtnBlack;
    /// <summary>
    /// 导航上方的黑名单
    /// </summary>
    public UIButton mBtnTopBlack; 
    /// <summary>
    /// 等级
    /// </summary>
    public UILabel mlblLv;
    /// <summary>
    /// 用户名
    /// </summary>
    public UILabel mlblName;
    /// <summary>
    /// 位置信息
    /// </summary>
    public UILabel mlblPostion;
    /// <summary>
    /// 头衔等级
    /// </summary>
    public UILabel mlblTitleLV;
    /// <summary>
    /// 底框
    /// </summary>
    public UISprite mSpBg;
    /// <summary>
    /// 性别标志
    /// </summary>
    public UISprite mSpGender;
    /// <summary>
    /// 位置背景
    /// </summary>
    public UISprite mSpPosition;
    /// <summary>
    /// 在线背景
    /// </summary>
    public UISprite mSpOnline;
    /// <summary>
    /// 头像
    /// </summary>
    public UITexture mTexUserHead;
    /// <summary>
    /// 数据下标
    /// </summary>
    public int mIndex;
    /// <summary>
    /// 数据
    /// </summary>
    public FrdItemData mData;
    /// <summary>
    /// Shown in place of the whole row when the bound item is the tail sentinel.
    /// </summary>
    public UISprite inviteSprite;
    /// <summary>
    /// Root of the normal row content, hidden for the sentinel item.
    /// </summary>
    public GameObject objFrdItem;//好友项
    #endregion

    #region 覆盖方法
    /// <summary>
    /// 绑定数据
    /// </summary>
    /// <param name="data">数据</param>
    /// <param name="realIdx">数据的序号</param>
    public override void SetData(YxWrapItemData data, int realIdx,int nIndex=0)
    {
        //隐藏菜单
        HideMenu();

        this.mData = (FrdItemData)data;
        this.mIndex = realIdx;
        FreshLanguage();

        // The sentinel appended by FrdListUI to the friend tab has no user data, so the method
        // returns before anything reads mUserData.
        if (mData.bIsLast)
        {
            inviteSprite.gameObject.SetActive(true);
            objFrdItem.SetActive(false);
            return;
        }
        else
        {
            inviteSprite.gameObject.SetActive(false);
            objFrdItem.SetActive(true);
        }

        // For the player's own row, the item's user data is replaced with the live own-user object
        // so that level and name are current.
        if (mData.userId == UserMgr.i.MyUserData.userId)
        {
            mData.mUserData = UserMgr.i.MyUserData;
        }

        //判断隐藏距离
        if (this.mData.mDistance < 0)
        {
            GameTool.SetActive(false, this.mlblPostion.gameObject, this.mSpPosition.gameObject);
        }
        else
        {
            GameTool.SetActive(true, this.mlblPostion.gameObject, this.mSpPosition.gameObject);

            //格式转换
            string strPos = string.Empty;
            // Kilometres use integer division: 2500 gives "2km", while 1000 is not over the limit
            // and shows "1000m".
            if (this.mData.mDistance > 1000)
            {
                int km = this.mData.mDistance / 1000;
                strPos += km + "km";
            }
            else
            {
                strPos = mData.mDistance + "m";
            }
            //绑定距离
            this.mlblPostion.text = strPos;
        }


        //设置昵称
        string temp = mData.mUserData.m_NickName;
        // Names longer than 12 characters keep their first 10 plus "....", so a 15-character name
        // shows 10 characters; a name of exactly 12 is shown whole.
        if (temp.Length > 12)
        {
            this.mlblName.text = temp.Substring(0, 10) + "....";
        }
        else
        {
            this.mlblName.text = this.mData.mUserData.m_NickName;
        }
        //设置等级
        this.mlblLv.text = this.mData.mUserData.m_nLv.ToString();
        // The own-row check here reads mUserId, while the check above reads userId.
        if(mData.mUserId == UserMgr.i.MyUserData.userId)
        {
            this.mSpBg.spriteName = "selfBg";
        }
        else
        {
            this.mSpBg.spriteName = this.mData.mUserData.m_IsBoy ? "male_bg" : "female_bg";
        }

        //初始化头像
        GameTool.InitDefaultUserHeadImg(mData.mUserData, this.mTexUserHead);
        GameTool.GetHeadImg(mData.mUserData, new DownLoadCallBack(GetHeadCallback));

        // The indicator is shown only for friends other than the player; user id 10000 always gets
        // the online sprite whatever its flag says.
        this.mSpOnline.gameObject.SetActive(false);
        if (FrdMgr.i.ContainsFrd(this.mData.mUserData.userId) && mData.mUserData.userId != UserMgr.i.MyUserData.userId)
        {
            this.mSpOnline.gameObject.SetActive(true);
            if (mData.mUserData.userId == 10000)
            {
                mSpOnline.spriteName = Str_OnLine;
            }
            else
            {
                mSpOnline.spriteName = this.mData.mUserData.mIsOnline ? Str_OnLine : Str_OffLine;
            }
        }
    }
    /// <summary>
    /// 头像下载回调
    /// </summary>
    private void GetHeadCallback(DownLoadData data)
    {
        // A failed or empty download leaves the default head texture in place.
        if (data.obj == null)
        {
            return;
        }
        this.mTexUserHead.mainTexture = data.obj as Texture;
    }

    /// <summary>
    /// 更新UI语言
    /// </summary>
    public override void FreshLanguage()
    {
        base.FreshLanguage();
        GameTool.SetUILabelFont(new UILabel[]
        { this.mlblPostion, this.mlblName, this.mlblLv, this.mlblTitleLV});
    }
    #endregion

    #region 方法

    /// <summary>
    /// 响应点击
    /// </summary>
    public void OnClickSelf()
    {
        // Toggles on the shared chosen flag, which HideMenu clears and ShowMenu sets outside the
        // race location.
        if (!mIsChoosed)
        {
            ShowMenu();
        }
        else
        {
            HideMenu();
        }
    }

    /// <summary>
    /// 响应拜访
    /// </summary>
    public void OnClickVisit()
    {
        HideMenu();
        // Visiting yourself resets the paint manager's wall and floor flag and opens the house
        // scene directly. Anyone else is visited through a UserLogic request that refreshes the
        // house UI in its callback.
        if (mData.mUserData.userId == UserMgr.i.MyUserId)
        {
            GameHelper.GetPaintMgr().IsWallFloorInited = false;
            House.OpenScene();
        }
        else
        {
            UserDto tempDic = GameTool.GetDto<UserDto>();
            tempDic.visitId = mData.mUserData.userId;
            tempDic.isVisitByUserId = true;
            tempDic.uiCallback = House.FreshUI;
            GameBridge.logicMgr.GetLogic<UserLogic>().Visit(tempDic);
        }
    }

    /// <summary>
    /// 加好友&确认是否要加数据
    /// </summary>
    public void OnClickAdd()
    {
        TipMgr.i.ConfirmWithNoTitle(LocalLang.IF_ADD_FRD, SendAdd);
    }

    /// <summary>
    /// 发送加好友信息
    /// </summary>
    public void SendAdd(object param)
    {
        FrdMgr.i.SendAdd(mData.mUserData.userId);
    }
    /// <summary>
    /// 确实是否删除
    /// </summary>
    public void OnClickDelete()
    {
        // The confirmation text depends on whether the user is a friend or blacklisted, but both
        // paths send the same delete request. A user in neither list gets no dialog.
        if (FrdMgr.i.ContainsFrd(mData.mUserData.userId))
        {
            TipMgr.i.ConfirmWithNoTitle(LocalLang.IF_DELETE_UR_FRD, SendDelete);
        }
        else if (FrdMgr.i.ContainsBlack(mData.mUserData.userId))
        {
            TipMgr.i.ConfirmWithNoTitle(LocalLang.IF_DEL_FROM_BLACK, SendDelete);
        }
    }

    /// <summary>
    /// 删除好友
    /// </summary>
    private void SendDelete(object param)
    {
        FrdMgr.i.SendDel(mData.mUserData.userId);
    }

    /// <summary>
    /// 确认拉黑
    /// </summary>
    public void OnClickBlack()
    {
        TipMgr.i.ConfirmWithNoTitle(LocalLang.IF_BLACK_HIM, SendBlack);
    }

    /// <summary>
    /// 发送拉黑
    /// </summary>
    private void SendBlack(object param)
    {
        FrdMgr.i.SendBlack(mData.mUserData.userId);
    }

    #endregion


    #region 选中菜单处理
    private bool _isChoosed = false;
    private Transform tfSpBg;
    private BoxCollider tfSpBgBoxCollider;
    public bool mIsChoosed
    {
        get { return _isChoosed; }
        set { _isChoosed = value; }
    }

    /// <summary>
    /// 隐藏菜单
    /// </summary>
    public void HideMenu()
    {
        this.mIsChoosed = false;
        // Restores the four menu buttons that ShowMenu may have hidden; the top blacklist button
        // is not reset here.
        UnityTools.SetActive(true, mBtnAdd.gameObject, mBtnDel.gameObject, mBtnVisit.gameObject, mBtnBlack.gameObject);
        UnityTools.SetActive(false, gMenu);
    }

    /// <summary>
    /// 显示菜单
    /// </summary>
    private void ShowMenu()
    {
        // In a race the row opens no menu. Clicking another user requests that user's pet data to
        // build a challenger, and clicking yourself does nothing.
        if (GlobalParameters.CurLocation == Location.Race)
        {
            DebugTool.Log("on race!");
            //只能挑战本地的玩家
            int uid = this.mData.mUserData.userId;
            if (uid == UserMgr.i.MyUserId)
            {
                DebugTool.Log("是自己", UserMgr.i.MyUserId);
                return;
            }
            //发送数据获取的请求
            if (null != RaceUI.i)
            {
                SendGetPetDataMsg();
                // The child "spBg" and its collider are looked up once and cached; the callback
                // uses the same lazy lookup.
                if (null == tfSpBg)
                {
                    tfSpBg = this.transform.FindChild("spBg");
                    if (null != tfSpBg)
                    {
                        tfSpBgBoxCollider = tfSpBg.GetComponent<BoxCollider>();
                    }
                }
                if (null != tfSpBg && null != tfSpBgBoxCollider)
                {
                    // The background collider stays disabled until GetPetDataCallBack enables it
                    // again.
                    tfSpBgBoxCollider.enabled = false;
                }
            }
            return;
        }

        this.mIsChoosed = true;
        //通知好友列表取消其余子项的选中
        FrdListUI.i.OnClickFrdItem(this.gameObject);
        int uidd = this.mData.mUserData.userId;
        DebugTool.Log("选中用户ID : ", uidd);

        //控制显示物体
        UnityTools.SetActive(true, this.gMenu);

        // All buttons start visible, then each status check below hides some of them. Later checks
        // override earlier ones, so the self and id-10000 checks decide last.
        UnityTools.SetActive(true, this.mBtnAdd.gameObject);
        UnityTools.SetActive(true, this.mBtnTopBlack.gameObject);
        UnityTools.SetActive(true, this.mBtnBlack.gameObject);
        UnityTools.SetActive(true, this.mBtnVisit.gameObject);
        UnityTools.SetActive(true, this.mBtnDel.gameObject);

        //用户类型
        bool isFrd = FrdMgr.i.ContainsFrd(uidd);
        bool isBlack = FrdMgr.i.ContainsBlack(uidd);
        bool isBlacked = FrdMgr.i.ContainsBlacked(uidd);

        // A friend loses Add and the in-menu blacklist button but keeps Visit, Delete and the top
        // blacklist button.
        if (isFrd)
        {   //如果是好友
            UnityTools.SetActive(false, this.mBtnAdd.gameObject);
            UnityTools.SetActive(true, this.mBtnTopBlack.gameObject);
            UnityTools.SetActive(false, this.mBtnBlack.gameObject);
            UnityTools.SetActive(true, this.mBtnVisit.gameObject);
            UnityTools.SetActive(true, this.mBtnDel.gameObject);
        }
        // A blacklisted user keeps Delete (to remove them from the blacklist) and Add, but loses
        // Visit and both blacklist buttons.
        if (isBlack)
        {   //如果是黑名单
            UnityTools.SetActive(false, this.mBtnVisit.gameObject, this.mBtnBlack.gameObject);
            UnityTools.SetActive(false, this.mBtnTopBlack.gameObject);
        }
        if (isBlacked)
        {   //如果是被拉黑
            UnityTools.SetActive(false, this.mBtnAdd.gameObject, this.mBtnVisit.gameObject);
        }

        // A stranger cannot be deleted, and the top blacklist button is hidden; Add, Visit and the
        // in-menu blacklist button stay.
        if (!isFrd && !isBlack && !isBlacked)
        {   //如果既不是好友，也不是黑名单，也不是被黑名单
            UnityTools.SetActive(false, this.mBtnDel.gameObject);
            UnityTools.SetActive(false, this.mBtnTopBlack.gameObject);
        }

        // For the player's own row and for user 10000, Visit is the only one of these buttons
        // left.
        if (uidd == UserMgr.i.MyUserId)
        {
            UnityTools.SetActive(true, this.mBtnVisit.gameObject);
            UnityTools.SetActive(false, this.mBtnDel.gameObject, this.mBtnBlack.gameObject, this.mBtnAdd.gameObject, this.mBtnTopBlack.gameObject);
        }
        if (uidd == 10000)
        {
            UnityTools.SetActive(true, this.mBtnVisit.gameObject);
            UnityTools.SetActive(false, this.mBtnDel.gameObject, this.mBtnBlack.gameObject, this.mBtnAdd.gameObject, this.mBtnTopBlack.gameObject);
        }
    }

    public void SendGetPetDataMsg()
    {
        // The parse flag is set for the duration of the request and cleared in GetPetDataCallBack.
        RaceMgr.i.isNeedParse = true;

        PetDto petDto = GameTool.GetDto<PetDto>();
        petDto.strUserId = mData.mUserData.strUserId;
        petDto.uiCallback = GetPetDataCallBack;
        GetLogic<PetLogic>().GetPetsByUserId(petDto);
    }

    public void GetPetDataCallBack(BaseDto dto)
    {
        // Re-enables the background collider that ShowMenu disabled while the request was pending.
        if (null == tfSpBg)
        {
            tfSpBg = this.transform.FindChild("spBg");
            if (null != tfSpBg)
            {
                tfSpBgBoxCollider = tfSpBg.GetComponent<BoxCollider>();
            }
        }
        if (null != tfSpBg && null != tfSpBgBoxCollider)
        {
            tfSpBgBoxCollider.enabled = true;
        }
        //根据好友宠物数据生成挑战者
        if (RaceMgr.i.frdPetDataDic.ContainsKey(mData.mUserData.userId))
        {
            RandomRacerData randomRaceData = new RandomRacerData();
            randomRaceData.userData = mData.mUserData;
            randomRaceData.petData = RaceMgr.i.frdPetDataDic[mData.mUserData.userId];
            RaceUI.i.SetRacerData(randomRaceData);
        }
        RaceMgr.i.isNeedParse = false;
    }
    #endregion
    public void OnClickInviteFrdBtn()
    {
        DebugTool.Log("OnClickInviteFrdBtn - -!");
        // Passes localized mail/SMS title, content and button texts to a native call keyed
        // "mail_sms".
        var d = GameTool.GetDto<NativeDto>();
        d.title = LocalLang.MAIL_SMS_TITLE;
        d.content = LocalLang.MAIL_SMS_CONTENT;
        d.optionText = LocalLang.OPTIONS_MAIL_SMS;
        d.txtOK = LocalLang.OKBTN;
        d.txtCancel = LocalLang.CANCEL;
        d.txtReset = LocalLang.RESET;
        PrisaLin.CallNativeJSON("mail_sms", d);  
    }
}
