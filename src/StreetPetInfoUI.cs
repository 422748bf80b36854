/*
 * Shows a small card above another player's pet in the street, with that user's head image, VIP
 * badge and distance from the local player. OpenUI creates the card from a resource, parents it,
 * hands it the pet and the pet's transform, and registers it with the pet's NNPetAI as a follow
 * item. Start fills the card from that data, so OpenUI must set the fields before Start runs.
 * OnDestroy removes the card from the AI's follow list again. Clicking the card forwards to the
 * pet's own click handler.
 */
using UnityEngine;
using Com.Zalsafen.Game.Tool;
using Com.Zalsafen.Game.Const;
using Com.Zalsafen.Common.Data;
using Com.Zalsafen.Common.Tool;
using Com.Zalsafen.Game.Manager;

/// <summary>
/// 街道宠物个人信息UI
/// </summary>
public class StreetPetInfoUI : YxBaseUI
{
    /// <summary>
    /// vip标志
    /// </summary>
    public UISprite sprVip;
    /// <summary>
    /// 头像
    /// </summary>
    public UITexture icon;
    /// <summary>
    /// 距离信息
    /// </summary>
    public GameObject objLocation;
    /// <summary>
    /// Shows the distance text, either whole kilometres or metres.
    /// </summary>
    public UILabel lbLocation;

    /// <summary>
    /// The pet and transform are set only by OpenUI; Start reads streetPet without a null check.
    /// </summary>
    StreetPet streetPet;
    Transform tfParent;
    /// <summary>
    /// 跟随的物体
    /// </summary>
    public GameObject goFollow;
    /// <summary>
    /// Taken from the pet's transform; used to register, position and later unregister the card.
    /// </summary>
    NNPetAI petAI;
    /// <summary>
    /// Returns without creating anything when the pet or transform is missing or the pet belongs to
    /// the local player.
    /// </summary>
    public static void OpenUI(StreetPet pet, Transform tfDog)
    {
        if (null == pet || null == tfDog || pet.m_user.userId == UserMgr.i.MyUserId)
        {
            return;
        }

        // The loaded object is the one that is parented, named and wired below.
        GameObject goPrefabInfo = UnityTools.GetResources<GameObject>(UIConst.GetUIPath("StreetPetInfoUI"), true);

        // Parented under the shared follow object and not under the pet; its placement over the
        // pet is handled through the pet AI follow list and UIFollowTarget.
        goPrefabInfo.transform.parent = GlobalParameters.Instance.itemToFollow;
        goPrefabInfo.transform.localPosition = Vector3.zero;
        DebugTool.LogError("===============================打开StreetPetInfoUI"+pet.m_pet.ToString());
        // The pet key in the name tells cards for different pets apart in the hierarchy.
        goPrefabInfo.name = "StreetPetInfoUI" + pet.m_pet.PetKey;
        StreetPetInfoUI petInfoUI = goPrefabInfo.GetComponent<StreetPetInfoUI>();
        if (petInfoUI != null)
        {
            petInfoUI.tfParent = tfDog;
            petInfoUI.streetPet = pet;
            // AddFollowItem is called on the component found here, with no null check.
            petInfoUI.petAI = tfDog.GetComponent<NNPetAI>();
            petInfoUI.petAI.AddFollowItem(goPrefabInfo);
        }   
    }
    /// <summary>
    /// Only the distance label gets the font refresh.
    /// </summary>
    public override void FreshLanguage()
    {
        base.FreshLanguage();
        GameTool.SetUILabelFont(lbLocation);
    }

    // Use this for initialization
    void Start()
    {
        // A default head is set first and replaced when the download returns a texture.
        FreshLanguage();
        GameTool.InitDefaultUserHeadImg(streetPet.m_user, icon);
        GameTool.GetHeadImg(streetPet.m_user, GetHeadImg);
        // Badge sprite "vip" plus the level, for example "vip2"; it is hidden when the level is 0
        // or below.
        sprVip.spriteName = "vip" + streetPet.m_user.VipLevel;
        if (streetPet.m_user.VipLevel > 0)
        {
            GameTool.SetActive(true, sprVip.gameObject);
        }
        else
        {
            GameTool.SetActive(false, sprVip.gameObject);
        }

        // If the player's stored X or Y is 0, both are overwritten with the current location, X
        // taking latitude and Y taking longitude.
        if (UserMgr.i.MyUserData.m_nPosX == 0 || UserMgr.i.MyUserData.m_nPosY == 0)
        {
            UserMgr.i.MyUserData.m_nPosX = Global.i.locationInfo.latitude;
            UserMgr.i.MyUserData.m_nPosY = Global.i.locationInfo.longitude;
        }

        // Distance is hidden when either side's position is exactly (0,0).
        if ((streetPet.m_user.m_nPosX == 0 && streetPet.m_user.m_nPosY == 0)
            || (UserMgr.i.MyUserData.m_nPosX == 0 && UserMgr.i.MyUserData.m_nPosY == 0))
        {
            GameTool.SetActive(objLocation, false);
        }
        else
        {
            // The distance is truncated to a whole number before formatting.
            int nDistance = (int)CommonUtils.GetDistance(
                streetPet.m_user.m_nPosX, streetPet.m_user.m_nPosY,
                UserMgr.i.MyUserData.m_nPosX, UserMgr.i.MyUserData.m_nPosY
                );
            GameTool.SetActive(objLocation, true);
            string strDis = string.Empty;
            // Above 1000 the value becomes whole kilometres by integer division, so 2500 shows
            // "2km"; exactly 1000 still shows "1000m".
            if (nDistance > 1000)
            {
                int km = nDistance / 1000;
                strDis = strDis +km  + "km";
            }
            else
            {
                strDis = nDistance + "m";
            }
            lbLocation.text = strDis;
        }

        // With the distance row shown, the card is raised to y 10 with offset 100; without it, 0
        // and 60.
        float y = 0;
        float fOffset = 60;
        if (GameTool.IsActive(objLocation))
        {
            y = 10f;
            fOffset = 100;
        }

        // Attaches the card to the pet's head through UIFollowTarget with the values chosen above.
        UIFollowTarget.AddToPetHead(petAI, goFollow, y, fOffset);
    }

    /// <summary>
    /// 获得头像回调
    /// </summary>
    /// <param name="data"></param>
    public void GetHeadImg(DownLoadData data)
    {
        // Only a result that is a Texture replaces the head image.
        if (data.obj != null
            && data.obj is Texture)
        {
            icon.mainTexture = data.obj as Texture;
        }
    }

    /// <summary>
    /// 当前ui点击
    /// </summary>
    public void OnClickUI()
    {
        // Forwards a click on the card to the pet it belongs to.
        if(null!=streetPet)
        {
            streetPet.OnClickPet();
        }
    }

    /// <summary>
    /// Removes this card from the pet AI's follow list so the AI keeps no destroyed object.
    /// </summary>
    void OnDestroy()
    {
        if (petAI != null)
        {
            petAI.RemoveFollowItem(gameObject);
        }
    }
    // Update is called once per frame
    void Update()
    {

    }
}
