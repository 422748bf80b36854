/*
 * Voice message cell: shows a default head image and swaps in the downloaded texture when
 * GetHeadImg receives it. It also shows the duration label and plays the clip on click.
 */
using Com.Zalsafen.Common.Data;
using Com.Zalsafen.Game.Tool;
using UnityEngine;

public class RecordContentCtrl : YxBaseUI
{
    AudioClip mClip;

    public UITexture icon;
    public UILabel lbTime;
    UserData userData;

    public void SetData(UserData userData, AudioClip clip, int dual)
    {
        this.userData = userData;

        GameTool.InitDefaultUserHeadImg(userData,icon);
        GameTool.GetHeadImg(userData, GetHeadImg);

        this.mClip = clip;

        FreshLanguage();

        // For example, dual 3 is shown as 3 followed by a space and a double quote.
        lbTime.text = dual + " \"";
    }

    public override void FreshLanguage()
    {
        base.FreshLanguage();
        GameTool.SetUILabelFont(new UILabel[] { lbTime });
    }

    public void GetHeadImg(DownLoadData data)
    {
        // Results that are not a Texture2D leave the default head image in place.
        if (data.obj != null && data.obj is Texture2D)
        {
            icon.mainTexture = data.obj as Texture2D;
        }
    }

    public void OnClick()
    {
        AudioFactory.i.StartPlayVoice(mClip);
    }

}
