/*
 * Fills one chat bubble for a given user, with either a text message or a playable voice clip.
 * Both public setters route through Init. Init applies the user's head image, the bubble sprite,
 * its size and offsets, and attaches the bubble to that user's pet. The head image starts as the
 * default and is replaced when the download callback delivers a texture. Clicking plays the stored
 * clip, and the bubble destroys itself when its alpha tween finishes.
 */
using UnityEngine;
using Com.Zalsafen.Common.Tool;
using Com.Zalsafen.Game.Manager;
using Com.Zalsafen.Common.Data;
using Com.Zalsafen.Game.Tool;

public class ChatContentCtrl : YxBaseUI
{
    private AudioClip mClip;
    public UITexture userImg;
    public UILabel chatText;
    public UILabel lbTime;
    private UserData userData;
    public GameObject objContent;
    public GameObject objRecord;
    public GameObject objChild;

    public UISprite sprBg;
    public GameObject goFollow;
    public UILabel lbName;

    public void SetChatContent(UserData userData ,string content)
    {
        Init(userData);
        chatText.text = content;
        GameTool.SetActive(objContent, true);
        GameTool.SetActive(objRecord, false);
    }

    public void SetData(UserData userData , AudioClip clip, int dual)
    {
        this.mClip = clip;
        Init(userData);
        // The label shows the duration followed by a quote mark, so a duration of 5 reads 5 ".
        lbTime.text = dual + " \"";
        GameTool.SetActive(objContent, false);
        GameTool.SetActive(objRecord, true);
    }

    private void Init(UserData userData)
    {
        this.userData = userData;
        GameTool.InitDefaultUserHeadImg(userData, userImg);
        GameTool.GetHeadImg(userData, GetHeadImg);
        // The bubble look comes from the config keyed by the user's bubble type. Sizes are rounded
        // up, so a width of 120.2 becomes 121 pixels.
        CfgBubbleItem item = BubbleMgr.i.bubbleCfg2Id[userData.mChatBubbleType];
        sprBg.spriteName = item.iconName;
        objChild.transform.localPosition = item.chatOff;
        sprBg.width = Mathf.CeilToInt(item.size.x);
        sprBg.height = Mathf.CeilToInt(item.size.y);
        lbName.text = userData.m_NickName;

        UIFollowTarget.AddToPetHead(Park.ins.GetUserDogAi(userData.userId.ToString()), goFollow, item.followOff.x, item.followOff.y);
        FreshLanguage();
    }

    public override void FreshLanguage()
    {
        base.FreshLanguage();
        GameTool.SetUILabelFont(new UILabel[]{ 
			chatText,
            lbName
		});
    }

    public void GetHeadImg(DownLoadData data)
    {
        // Downloads that produced no texture are ignored, which keeps the default head image set
        // in Init.
        if (data.obj != null && data.obj is Texture2D) {
            userImg.mainTexture = data.obj as Texture2D;
        }
    }

    public void OnTweenAlphaFinished()
    {
        Destroy(gameObject);
    }

    public void OnClick()
    {
        AudioFactory.i.StartPlayVoice(mClip , false);
    }
}
