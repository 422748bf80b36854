/*
 * Drives the info panel in the top-left corner of a house: SetData takes a HomeInfoData snapshot
 * of one user and fills the labels, gender, head image, pet icon, VIP badge and action buttons
 * from it. Which of the add-friend, visit and paint buttons show depends on whether the user is
 * the local player and on the friend manager's friend and black lists. Clicks come in through
 * OnBtnClick. The add button asks for confirmation before sending a friend request, visit either
 * returns to the player's own house or sends a visit request, and paint opens the bag UI. InitUI
 * must run before clicks arrive, because the background and head objects it caches are what
 * OnBtnClick compares against.
 */
using UnityEngine;
using Com.Zalsafen.Game.Manager;
using Com.Zalsafen.Game.Tool;
using Com.Zalsafen.Game.Dto;
using Com.Zalsafen.Game.Logic;
using Com.Zalsafen.Game.Const;
using Com.Zalsafen.Common.Tool;
using Com.Zalsafen.Common.Data;

/// <summary>
/// Holds four permission flags for acting on another user: visit, delete, add and black.
/// </summary>
public class UserOperData
{
    public bool bCanVisit;
    public bool bCanDelete;
    public bool bCanAdd;
    public bool bCanBlack;

    /// <summary>
    /// Only the exact value 1 turns a flag on, so (1, 0, 2, 1) gives visit true, delete false, add
    /// false and black true.
    /// </summary>
    public UserOperData(int visit, int delete, int add, int black)
    {
        bCanVisit = (visit == 1);
        bCanDelete = (delete == 1);
        bCanAdd = (add == 1);
        bCanBlack = (black == 1);
    }

    public UserOperData(bool bVisit, bool bDelete, bool bAdd, bool bBlack)
    {
        bCanVisit = bVisit;
        bCanDelete = bDelete;
        bCanAdd = bAdd;
        bCanBlack = bBlack;
    }
}

/// <summary>
/// 左上角信息类
/// </summary>
public class HomeInfoAttr : YxBaseUI
{
    // ------------------ 绑定属性 -------------------
    // ---------- UILabel -----------------
    public UILabel m_lblFamily; // 家族
    public UILabel m_lblName;   // 名字
    public UILabel m_lblPlate;  // 门牌
    public UILabel m_lblLv;     // 等级
    public UILabel m_lblCare;   // 关心
    public UILabel m_lblPopular;// 人气
    // ---------- UIButton -----------------
    public GameObject m_BtnAddFrd;
    public GameObject m_BtnVisit;
    public GameObject m_BtnPaint;    
    // ---------- UITexture -----------------
    public UITexture m_texUserHead;
    // ---------- UISprite -----------------
    public UISprite m_spBg;
    public UISprite m_spGender;
    public UISprite vipSprite;
    public UISprite petIcon;
    // ------------------ 绑定对象 -------------------
    GameObject m_gBg;
    GameObject m_gUserHead;
    // 数据部分
    HomeInfoData m_data;
    /// <summary>
    /// Plate of the user currently shown, copied from the data in SetData and returned by
    /// GetCurrPlate.
    /// </summary>
    int m_nPlate;
    /// <summary>
    /// Starts true, so the first SetShow(true) returns at once and only a hide changes anything.
    /// </summary>
    bool isShow = true;
    /// <summary>
    /// Hiding moves the panel to this far-off local position, 4000 on each axis, instead of
    /// deactivating it.
    /// </summary>
    private Vector3 hidePos = Vector3.one * 4000f;

    public void InitUI()
    {
        m_gBg = m_spBg.gameObject;
        m_gUserHead = m_texUserHead.gameObject;
    }

    /// <summary>
    /// Plays the click sound and then finds the pressed object by reference equality against the
    /// bound buttons; an object that matches none of them only gets the sound.
    /// </summary>
    void OnBtnClick(GameObject obj)
    {
        AudioFactory.i.PlayBtnClickOk();
        if (obj == m_BtnAddFrd)
        {
            OnClickAdd();
        }
        else if (obj == m_BtnVisit)
        {
            DoVisit();
        }
        else if (obj == m_BtnPaint)
        {
            DoPaint();
        }
        else if (obj == m_gBg) // 点击Bg直接隐藏
        {
            SetShow(false);
        }
        else if (obj == m_gUserHead)
        {
            DoChangeHead();
        }
    }
    /// <summary>
    /// 是否显示
    /// </summary>
    public bool m_isShow
    {
        get
        {
            return isShow;
        }
    }

    /// <summary>
    /// 设置是否显示
    /// </summary>
    /// <param name="bShow"></param>
    public void SetShow(bool bShow)
    {
        // Repeated calls with the same value are ignored, so the transform is moved only on a real
        // change from shown to hidden.
        if (isShow == bShow)
        {
            return;
        }
        isShow = bShow;

        // Showing only records the flag; the transform is left at whatever position it has.
        if (isShow)
        {
            // Do nothing
        }
        else
        {
            transform.localPosition = hidePos;
        }
    }

    /// <summary>
    /// 获得当前显示的门牌
    /// </summary>
    public int GetCurrPlate()
    {
        return m_nPlate;
    }

    /// <summary>
    /// 设置用户数据
    /// </summary>
    /// <param name="ud"></param>
    public void SetData(HomeInfoData data)
    {
        // The log runs before the duplicate check, so it also appears for calls that change
        // nothing.
        DebugTool.Log("HomeInfoAttr SetData! ", m_nPlate, "->", data.m_nPlate);
        // Data for the same string user id as the current data is ignored entirely, even if other
        // fields such as level or popularity have changed since.
        if (null != m_data && m_data.m_strUserId == data.m_strUserId)
        {
            return;
        }
        m_data = data;
        m_nPlate = m_data.m_nPlate;
        FreshLanguage();

        m_lblFamily.text = m_data.m_strFamName; // 家族
        m_lblName.text = m_data.m_strUserName;  // 名字
        m_lblPlate.text = m_data.m_nPlate.ToString();   // 门牌
        // The plate text is filled in but its label is kept hidden.
        GameTool.SetActive(m_lblPlate.gameObject, false);
        m_lblLv.text = m_data.m_nLv.ToString(); // 等级
        m_lblCare.text = m_data.m_nCare.ToString(); // 关心
        m_lblPopular.text = m_data.m_nPopular.ToString();    // 人气
        // 性别
        m_spGender.spriteName = m_data.m_bGender ? "nan" : "nv";
        // 初始化user头像显示
        m_data.m_userdata.m_strHeadImg = data.m_strUserHead;
        // The head image field was just copied from the data's own head string; a default image is
        // set first, and the download callback replaces it if a texture arrives.
        GameTool.InitDefaultUserHeadImg(m_data.m_userdata, m_texUserHead);
        GameTool.GetHeadImg(m_data.m_userdata, GetHeadCallback);

        petIcon.spriteName = GameTool.GetPetIconSpriteName(m_data.m_userdata.m_nMainPetType);

        // The decision below uses the numeric user id inside the user data, not the string id that
        // the duplicate check compares.
        int nUserId = m_data.m_userdata.userId;

        if (nUserId == UserMgr.i.MyUserId)
        {
            DebugTool.Log("是自己家", UserMgr.i.MyUserId);
            UnityTools.SetActive(false, m_BtnAddFrd);
            UnityTools.SetActive(true, m_BtnPaint);
            UnityTools.SetActive(true, m_BtnVisit);
        }
        else
        {
            // For another user's house, paint is always hidden and the three list checks run in
            // order, each later one overriding the buttons set by an earlier one.
            UnityTools.SetActive(false, m_BtnPaint);
            bool hasFrd = FrdMgr.i.ContainsFrd(nUserId);
            bool hasBlack = FrdMgr.i.ContainsBlack(nUserId);
            bool beBlacked = FrdMgr.i.ContainsBlacked(nUserId);

            if (hasFrd)
            {
                UnityTools.SetActive(false, m_BtnAddFrd);
                UnityTools.SetActive(true, m_BtnVisit);
            }

            // Example: a user who is both a friend and on the black list ends with add shown and
            // visit hidden, because this block runs after the friend block.
            if (hasBlack)
            {
                UnityTools.SetActive(true, m_BtnAddFrd);
                UnityTools.SetActive(false, m_BtnVisit);
            }

            // Being on the other user's black list hides both buttons no matter what the two
            // earlier checks set.
            if (beBlacked)
            {
                UnityTools.SetActive(false, m_BtnAddFrd);
                UnityTools.SetActive(false, m_BtnVisit);
            }

            // A stranger on none of the three lists gets both add and visit.
            if (!hasFrd && !hasBlack && !beBlacked)
            {
                UnityTools.SetActive(true, m_BtnAddFrd);
                UnityTools.SetActive(true, m_BtnVisit);
            }
        }

        // The sprite name joins "vip" with the level, so level 3 gives "vip3"; the badge is hidden
        // when the level is 0 or below.
        vipSprite.spriteName = "vip" + m_data.m_userdata.VipLevel;
        vipSprite.gameObject.SetActive(m_data.m_userdata.VipLevel > 0);

        // Called last so a hidden panel comes back only after all fields are filled.
        SetShow(true);
    }

    /// <summary>
    /// Download callback for the head image; a result with no object leaves the default head in
    /// place.
    /// </summary>
    void GetHeadCallback(DownLoadData data)
    {
        if (data.obj == null)
        {
            return;
        }
        if (null != m_texUserHead)
        {
            m_texUserHead.mainTexture = data.obj as Texture;
        }
    }

    /// <summary>
    /// Reapplies the UI label font to all six text labels after the base refresh.
    /// </summary>
    public override void FreshLanguage()
    {
        base.FreshLanguage();
        GameTool.SetUILabelFont(m_lblFamily,
            m_lblName,
            m_lblPlate,
            m_lblLv,
            m_lblCare,
            m_lblPopular);
    }

    #region 功能函数
    /// <summary>
    /// 添加好友响应
    /// </summary>
    public void OnClickAdd()
    {
        // DoAddFrd runs only if the player confirms the dialog.
        TipMgr.i.ConfirmWithNoTitle(LocalLang.IF_ADD_FRD, DoAddFrd);
    }

    /// <summary>
    /// The dialog's parameter is ignored; the request always targets the user currently held in
    /// m_data.
    /// </summary>
    public void DoAddFrd(object param)
    {
        FrdMgr.i.SendAdd(m_data.m_userdata.userId);
    }

    /// <summary>
    /// 访问
    /// </summary>
    void DoVisit()
    {
        DebugTool.Log("Do Visit");
        UserDto dtoVisit = GameTool.GetDto<UserDto>();
        // A plate equal to the player's own plate means the player's own house, so no request is
        // sent: inside the house the player goes to the floor 1 lobby, otherwise the house scene
        // opens.
        if (m_data.m_userdata.nPlate == UserMgr.i.MyUserData.nPlate)
        {
            if (House.i != null && House.i.IsInHouse)
            {
                House.i.EnterFloor1Lobby();
            }
            else
            {
                House.OpenScene();
            }
        }
        else
        {
            // For anyone else the DTO carries the numeric user id, is marked as a visit by user
            // id, and gets House.FreshUI as its UI callback before UserLogic sends it.
            dtoVisit.visitId = m_data.m_userdata.userId;
            dtoVisit.isVisitByUserId = true;
            dtoVisit.uiCallback = House.FreshUI;
            GameBridge.logicMgr.GetLogic<UserLogic>().Visit(dtoVisit);
        }
    }

    /// <summary>
    /// 涂鸦墙
    /// </summary>
    void DoPaint()
    {
        // Opens the bag on its paint-house page with argument 0, and closes the friend list.
        BagUI.OpenUI(BagUITypeDef.PAINT_HOUSE, 0);
        FrdListUI.i.DoOpenFrdList(false);
    }

    /// <summary>
    /// 更改头像
    /// </summary>
    void DoChangeHead()
    {
        DebugTool.Log("Do Change Head");
    }

    #endregion
}

/// <summary>
/// 房子左上角用户数据
/// </summary>
public class HomeInfoData
{
    /// <summary>
    /// Shared with the panel: SetData writes the head image string back into this object.
    /// </summary>
    public UserData m_userdata;
    public string m_strUserName;    // 用户名
    public string m_strUserId;      // 用户id
    public string m_strFamName;    // 家族名
    public int m_nPlate;            // 门牌
    public int m_nLv;               // 等级
    public int m_nCare;             // 关心度
    public int m_nPopular;          // 人气
    public bool m_bGender;          // 性别
    public string m_strUserHead;    // 用户头像
    public string m_strPetHead;     // pet头像

    /// <summary>
    /// The parameterless form leaves every other field at its default, with a fresh empty UserData.
    /// </summary>
    public HomeInfoData()
    {
        m_userdata = new UserData();
    }
    /// <summary>
    /// Copies display fields out of a UserData so that the panel reads from one flat object.
    /// </summary>
    public HomeInfoData(UserData ud)
    {
        DebugTool.LogWarning("[HomeInfoData.HomeInfoData] ud : " + ud.Log());
        m_userdata = ud;
        m_strUserName = ud.m_NickName;
        m_strUserId = ud.strUserId;
        m_strFamName = ud.m_strFamilyName;
        m_nPlate = ud.nPlate;
        m_nLv = ud.m_nLv;
        m_nCare = ud.m_nCare;
        m_nPopular = ud.m_nPopu;
        m_bGender = ud.m_IsBoy;
        m_strUserHead = ud.m_strHeadImg;
        PetTypeData pData = null;
        // A main pet type missing from the pet config falls back to the config's default type, so
        // m_strPetHead is taken from one of those two entries.
        if (PetTypeCfgMgr.i.HasId(ud.m_nMainPetType))
        {
            pData = PetTypeCfgMgr.i.GetDataById(ud.m_nMainPetType);
        }
        else
        {
            pData = PetTypeCfgMgr.i.GetDataById(PetTypeCfgMgr.DftTypeId);
        }
        m_strPetHead = pData.m_strHeadTex;
    }

    /// <summary>
    /// True only when both the plate and the string user id match the local player's; a matching
    /// plate with a different id gives false.
    /// </summary>
    public bool IsMyHome
    {
        get
        {
            return m_nPlate == UserMgr.i.MyUserData.nPlate &&
                m_strUserId == UserMgr.i.MyUserData.strUserId;
        }
    }

    /// <summary>
    /// Builds one text of name and value pairs for logging, ending with the IsMyHome result.
    /// </summary>
    public string Log()
    {
        return CommonUtils.BuildText(
            "name", m_strUserName,
            "id", m_strUserId,
            "fam", m_strFamName,
            "plate", m_nPlate,
            "lv", m_nLv,
            "care", m_nCare,
            "popu", m_nPopular,
            "gender", m_bGender,
            "pet", m_strPetHead,
            "bMy", IsMyHome
            );
    }
}
