/*
 * Binds a FamilyMsgBoradData to one row of the message board wrap list. SetData fills in the text,
 * time and name, alternates the background by row index and sets a gender placeholder avatar. It
 * then requests the poster's head image through GameTool, and GetHeadImg swaps the image in when
 * it arrives.
 */
using Com.Zalsafen.Common.Data;
using Com.Zalsafen.Common.Tool;
using UnityEngine;
using Com.Zalsafen.Common.UI;
using Com.Zalsafen.Game.Tool;

public class FamilyMsgBoradItem : YxWrapItemAttr{

    private const string BG_SPR_NAME_NORMAL = "select_bg1";
    private const string BG_SPR_NAME_SELECT = "select_bg5";

    public UILabel lbContent;
    public UILabel lbName;
    public UITexture icon;
    public UILabel lbTime;
    public UISprite sprBg;

    private FamilyMsgBoradData msgBoradData;


    public override void SetData(YxWrapItemData data, int realIdx, int nIndex = 0)
    {
        // Data of any other type is ignored, and the row keeps whatever it showed before.
        if (data is FamilyMsgBoradData)
        {
            this.msgBoradData = (FamilyMsgBoradData)data;
            GameTool.SetUILabelText(lbContent, this.msgBoradData.content);
            lbTime.text = this.msgBoradData.DisplayTime;
            lbName.text = this.msgBoradData.userName;
            // Rows alternate backgrounds by realIdx parity: realIdx 4 gets select_bg1 and realIdx
            // 5 gets select_bg5.
            this.sprBg.spriteName = realIdx % 2 == 0 ? BG_SPR_NAME_NORMAL : BG_SPR_NAME_SELECT;
            // The placeholder is the girl photo unless the poster counts as a boy, and it shows
            // until the head image arrives.
            this.icon.mainTexture = UnityTools.GetResources<Texture>("Texture/" + ((msgBoradData == null || !msgBoradData.m_IsBoy) ? "npc_photo_g" : "npc_photo_b"), true);
            GameTool.GetHeadImg(this.msgBoradData.headUrl, this.msgBoradData.headVer, GetHeadImg, null);
        }
    }

    public void GetHeadImg(Com.Zalsafen.Common.Data.DownLoadData data)
    {
        // Only a Texture2D result replaces the icon; any other result leaves the placeholder.
        if (data.obj != null && data.obj is Texture2D)
        {
            this.icon.mainTexture = (data.obj as Texture2D);
        }
    }

    public override void FreshLanguage()
    {
        base.FreshLanguage();

    }

    void Start()
    {
        FreshLanguage();
        // Fonts are applied to the labels after the base FreshLanguage call.
        GameTool.SetUILabelFont(lbContent, lbName, lbTime);
    }
}
