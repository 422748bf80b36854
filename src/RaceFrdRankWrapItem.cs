/*
 * Fills one row of a recycled race friend ranking list. Awake sets the font and the default label
 * color. SetData then writes the name, rank, plate or user id, a record cut to three decimals with
 * an "m" suffix, a gender sprite and the head image. The image download is matched against the
 * row's current data, so a slow download cannot overwrite a row that has since been reused.
 */
using System;
using UnityEngine;
using Com.Zalsafen.Common.Tool;
using Com.Zalsafen.Game.Tool;
using Com.Zalsafen.Common.UI;
using Com.Zalsafen.Common.Data;

public class RaceFrdRankWrapItem : YxWrapItemAttr
{
    public UITexture texUserHead;
    public UILabel lblUserName;
    public UILabel lblRank;
    public UILabel lblRecord;
    public UILabel lblUserId;
    public UISprite sprSexFlag;
    private RaceWrapItemData item;
    private Color labelColor;

    public override void FreshLanguage()
    {
        base.FreshLanguage();
        GameTool.SetUILabelFont(new UILabel[]{ 
            this.lblUserName,
            this.lblRank,
            this.lblRecord,
            this.lblUserId
        });
    }

    void Awake()
    {
        // RGB 112, 60, 2 scaled to 0-1. Ranks below the top three get this color back.
        labelColor = new Color(((float)112 /  255), ((float)60 / 255), ((float)2 / 255));
        FreshLanguage();
        if (lblUserName != null)
        {
            this.lblUserName.color = labelColor;
        }
        if (lblRank != null)
        {
            this.lblRank.color = labelColor;
        }
        if (lblRecord != null)
        {
            this.lblRecord.color = labelColor;
        }
        if (lblUserId != null)
        {
            this.lblUserId.color = labelColor;
        }
    }

    public override void SetData(YxWrapItemData data, int realIdx, int nIndex = 0)
    {
        // Fonts are refreshed on each bind, since a recycled row may outlive a language change.
        FreshLanguage();
        item = (RaceWrapItemData)data;
        lblUserName.text = item.userData.m_NickName;
        lblRank.text = item.rank.ToString();
        if (lblUserId != null)
        {
            lblUserId.text = item.userData.userId.ToString();
            // A nonzero nPlate replaces the numeric user id in the same label.
            if (item.userData.nPlate != 0)
            {
                lblUserId.text = item.userData.nPlate.ToString();
            }
        }

        // Ranks 1 to 3 show in red. Because rows are reused, the else branch must restore the
        // default color.
        if (item.rank <= 3)
        {
            lblRank.color = Color.red;
        }
        else
        {
            lblRank.color = labelColor;
        }

        // The record is cut off, not rounded, after three decimals. For example, 123.456789
        // becomes "123.456m", while 12.5 stays "12.5m".
        string str = item.record.ToString();
        int index = str.IndexOf('.');
        if(index >= 0 && str.Length > index + 1 + 3)
        {
            str = str.Substring(0, index + 1 + 3);
        }

        lblRecord.text = str + "m";       
        if (sprSexFlag != null)
        {
            // Gender 0 or 1 shows sex01 and 2 shows sex02. Any other value keeps whatever sprite
            // the reused row had.
            if (item.userData.m_nGender == 1 || item.userData.m_nGender == 0)
                sprSexFlag.spriteName = "sex01";
            else if (item.userData.m_nGender == 2)
                sprSexFlag.spriteName = "sex02";
        }
        if (this.texUserHead != null)
        {
            // The default head shows until the download finishes.
            GameTool.InitDefaultUserHeadImg(item.userData, this.texUserHead);
            RaceWrapItemData reqItem = item;
            // The callback runs only if the row still holds the same data object it asked for.
            GameTool.GetHeadImg(item.userData, new DownLoadCallBack(d => { if (object.ReferenceEquals(item, reqItem)) GetHeadCallback(d); }), null);
        }
    }

    void GetHeadCallback(DownLoadData data)
    {
        // A failed download leaves the default head in place.
        if (data.obj == null)
        {
            return;
        }
        this.texUserHead.mainTexture = data.obj as Texture;
    }    
}
