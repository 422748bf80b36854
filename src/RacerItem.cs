/*
 * Shows one challenger slot in the race UI. It starts empty with a plus marker. It fills with a
 * user's name, level, gender icon, avatar and pet icon when given a random racer or the local
 * player's own pet. The avatar shows a default image first and is swapped when the head-image
 * download calls back. Clicks are routed by the race mode selected in RaceUI: in bet races the
 * slot is passed to RaceUI.ChoosePlayer, and in challenge races a slot holding another player is
 * emptied.
 */
using UnityEngine;
using Com.Zalsafen.Common.Data;
using Com.Zalsafen.Game.Manager;
using Com.Zalsafen.Game.Tool;

/// <summary>
/// 随机竞赛的挑战者数据
/// </summary>
public class RacerItem : YxBaseUI
{
    /// <summary>
    /// 信息
    /// </summary>
    public GameObject info;
    /// <summary>
    /// 右上角加号
    /// </summary>
    public GameObject addFlag;
    /// <summary>
    /// 性别图标
    /// </summary>
    public UISprite sprSexFlag;
    /// <summary>
    /// 选中标志
    /// </summary>
    public UISprite sprSelectFlag;
    /// <summary>
    /// 宠物名
    /// </summary>
    public UILabel lblPetName;
    /// <summary>
    /// 玩家名
    /// </summary>
    public UILabel lblUserName;
    /// <summary>
    /// 玩家级别
    /// </summary>
    public UILabel lblUserLevel;
    /// <summary>
    /// 宠物头像
    /// </summary>
    public UISprite texPetHead;
    /// <summary>
    /// 玩家头像
    /// </summary>
    public UITexture texUserHead;
    /// <summary>
    /// 玩家对象
    /// </summary>
    private UserData userData;
    public UserData mUserData { get { return userData; } }
    /// <summary>
    /// 宠物
    /// </summary>
    private PetData petData;
    public PetData mPetData { get { return petData; } }

    /// <summary>
    /// 添加本地化文件
    /// </summary>
    public override void FreshLanguage()
    {
        base.FreshLanguage();
        GameTool.SetUILabelFont(lblPetName, lblUserName, lblUserLevel);
    }
    /// <summary>
    /// Starts each slot empty, with the plus marker showing and no selection, before any data
    /// arrives.
    /// </summary>
    void Awake()
    {
        info.SetActive(false);
        addFlag.SetActive(true);
        SetSelectFlag(false);
        FreshLanguage();
    }
    /// <summary>
    /// 增加数据
    /// </summary>
    /// <param name="data"></param>
    public void SetRaceData(RandomRacerData data)
    {
        userData = data.userData;
        petData = data.petData;
        SetPlayerUI();
    }
    /// <summary>
    /// 设置自己的数据
    /// </summary>
    /// <param name="data"></param>
    public void SetMyData(PetData data)
    {
        // The slot keeps the same UserData object that UserMgr holds. This lets OnBtnClick
        // recognise the player's own slot by reference and keep it from being cleared.
        userData = UserMgr.i.MyUserData;
        petData = data;
        SetPlayerUI();
    }
    //设置玩家数据信息
    private void SetPlayerUI()
    {
        // Without both a user and a pet, the call returns and the slot keeps whatever it showed
        // before.
        if (petData == null || userData == null)
        {
            return;
        }
        lblPetName.text = petData.m_NickName;
        lblUserName.text = userData.m_NickName;
        lblUserLevel.text = "LV " + userData.m_nLv.ToString();

        string sprName = string.Empty;
        Vector2 vecSize = Vector2.zero;
        // A boy uses "nan02" at 24x26 and a girl uses "nv02" at 16x24. Any other gender value
        // leaves an empty sprite name with size 0x0.
        if (userData.m_nGender == (int)ItemSex.SEX_BOY)
        {
            sprName = "nan02";
            vecSize = new Vector2(24, 26);
        }
        else if (userData.m_nGender == (int)ItemSex.SEX_GIRL)
        {
            sprName = "nv02";
            vecSize = new Vector2(16, 24);
        }
        sprSexFlag.spriteName = sprName;
        sprSexFlag.SetDimensions((int)vecSize.x, (int)vecSize.y);
        // The default head is set first so the texture has an image while GetHeadImg loads.
        // GetHeadCallback replaces it only when a downloaded object arrives.
        GameTool.InitDefaultUserHeadImg(userData, texUserHead);
        GameTool.GetHeadImg(userData, GetHeadCallback, null);
        texPetHead.spriteName = GameTool.GetPetIconSpriteName(petData);
        info.SetActive(true);
        addFlag.SetActive(false);
    }
    //获取头部图片回掉
    private void GetHeadCallback(DownLoadData data)
    {
        if (data.obj == null)
        {
            return;
        }
        texUserHead.mainTexture = data.obj as Texture;
    }
    //清除数据
    public void ClearData()
    {
        // An already empty slot returns at once. The sprites and head texture are not reset; they
        // are hidden along with info.
        if (userData == null)
        {
            return;
        }
        userData = null;
        petData = null;

        lblPetName.text = string.Empty;
        lblUserName.text = string.Empty;
        lblUserLevel.text = string.Empty;
        info.SetActive(false);
        addFlag.SetActive(true);
    }
    //点击选择或清除挑战者
    public void OnBtnClick(GameObject obj)
    {
        AudioFactory.i.PlayBtnClickOk();
        // Only clicks on this slot's own object act. In challenge races, only a filled slot
        // holding another player is emptied. Other race modes do nothing.
        if (obj == this.gameObject)
        {
            if (RaceUI.i.SelectedType == RaceType.BETRACE)
            {
                RaceUI.i.ChoosePlayer(obj);
            }
            else if (RaceUI.i.SelectedType == RaceType.CHALLENGERACE)
            {
                if (userData != null && userData != UserMgr.i.MyUserData)
                {
                    ClearData();
                }
            }
        }
    }
    public void SetSelectFlag(bool isShow)
    {
        sprSelectFlag.gameObject.SetActive(isShow);
    }
}
