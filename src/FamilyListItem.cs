/*
 * Renders one family row in the family list and handles selecting it. SetData fills the labels and
 * starts an asynchronous icon download. A click unselects the previously chosen row through the
 * static current, highlights this one and hands its FamilyInfoData to FamilyListUI to show the
 * declaration. FamilyListUI clears current when it is destroyed.
 */
using Com.Zalsafen.Common;
using Com.Zalsafen.Common.Data;
using Com.Zalsafen.Common.Tool;
using Com.Zalsafen.Common.UI;
using Com.Zalsafen.Game.Tool;
using UnityEngine;

public class FamilyListItem : YxWrapItemAttr
{
    /// <summary>
    /// 正常背景颜色
    /// </summary>
    private const string BG_SPR_NAME_NORMAL = "select_bg5";

    /// <summary>
    /// 选中背景颜色
    /// </summary>
    private const string BG_SPR_NAME_SELECT = "select_bg1";

    public UILabel lbLv;
    
    public UILabel lbFamilyName;
    
    public UILabel lbLeaderName;
    
    public UILabel lbMemNum;
    
    public UILabel lbDonateMoney;

    public UITexture icon;

    public UISprite sprBg;

    private FamilyInfoData infoData;

    /// <summary>
    /// Shared by all rows: the row chosen last, or null when nothing is chosen.
    /// </summary>
    public static FamilyListItem current;

    public override void SetData(YxWrapItemData data, int realIdx, int nIndex = 0)
    {
        if (data is FamilyInfoData)
        {
            this.infoData = (FamilyInfoData)data;
            this.lbLv.text = this.infoData.familyLv.ToString();
            this.lbFamilyName.text = this.infoData.name;
            this.lbLeaderName.text = this.infoData.leaderUserName;
            // Shows members against capacity, e.g. 12 members in a family allowing 30 shows
            // "12/30".
            this.lbMemNum.text = this.infoData.memNub + "/" + this.infoData.familyCfg.total_num;
            this.lbDonateMoney.text = this.infoData.donateMoney.ToString();
            this.sprBg.spriteName = BG_SPR_NAME_NORMAL;
            // The default image shows until the download finishes; GetHeadImg swaps it in only if
            // a Texture2D arrives.
            GameTool.InitDefaultFamilyImg(this.icon);
            UnityTools.GetWWW<Texture>(GameBridge.yxClient.imgFamilyFolder + this.infoData.headUrl, this.infoData.headVer, GetHeadImg);
        }
    }

    public void GetHeadImg(DownLoadData data)
    {
        if (data.obj != null && data.obj is Texture2D)
        {
            this.icon.mainTexture = data.obj as Texture2D;
        }
    }

    public override void FreshLanguage()
    {
        base.FreshLanguage();
        GameTool.SetUILabelFont(this.lbLv, this.lbFamilyName, this.lbLeaderName, this.lbMemNum, this.lbDonateMoney);
    }

    private void Awake()
    {
        FreshLanguage();
    }

    /// <summary>
    /// 不被选中时刷新为背景为灰色，标签按钮不显示状态
    /// </summary>
    public void UnChoose()
    {
        sprBg.spriteName = BG_SPR_NAME_NORMAL;
    }

    /// <summary>
    /// 被选中时刷新为背景为黄色，显示家族的宣言
    /// </summary>
    public void Choose()
    {
        sprBg.spriteName = BG_SPR_NAME_SELECT;
        current = this;
        FamilyListUI.i.OnSelectItem(this.infoData);
    }

    /// <summary>
    /// 点击家族item时响应，刷新界面
    /// </summary>
    public void OnClickItem()
    {
        // Clicking the row that is already chosen skips UnChoose but still calls Choose, which
        // notifies FamilyListUI again.
        if (current != null && current != this)
        {
            current.UnChoose();
        }

        Choose();
    }
}
