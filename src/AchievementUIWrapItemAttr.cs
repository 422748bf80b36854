/*
 * Draws one achievement row in the wrapped list and lets the viewer claim its reward. SetData
 * takes an AchieveUIItemWrapData and writes the name and description. It then picks one of three
 * looks from the progress data: claimed, finished but unclaimed, or in progress. After that it
 * loads the reward icon and count. Clicking a finished, unclaimed row sends the reward request,
 * marks the row claimed locally and asks AchievementLogic to rebuild the current tab's list.
 */
using UnityEngine;
using Com.Zalsafen.Common.UI;
using Com.Zalsafen.Common.Tool;
using Com.Zalsafen.Game.Manager;
using Com.Zalsafen.Game.Logic;
using Com.Zalsafen.Common;
using Com.Zalsafen.Game.Tool;

public class AchievementUIWrapItemAttr : YxWrapItemAttr
{
    [SerializeField]
    private UISprite bg;
    [SerializeField]
    private UILabel Lable_AchievementName;
    [SerializeField]
    private UILabel Lable_AchievementDesc;
    [SerializeField]
    private UILabel Lable_AchievementProgress;
	[SerializeField]
	private UILabel Label_reward;
    public UISprite exclamatoryMask;
    public Transform progressBarTrans;
    public UITexture rewardIcon;
    public UISprite progressSprite;
    public UISprite maskSprite;
    public UISlider progressSlider;

    public AchieveUIItemWrapData mData;

    private System.Text.StringBuilder tmpStringBuilder;

    void Awake()
    {
        tmpStringBuilder = new System.Text.StringBuilder();
    }

    public override void FreshLanguage()
    {
        GameTool.SetUILabelFont(new UILabel[] { Lable_AchievementName });
        GameTool.SetUILabelFont(new UILabel[] { Lable_AchievementDesc });
        GameTool.SetUILabelFont(new UILabel[] { Lable_AchievementProgress });
        GameTool.SetUILabelFont(new UILabel[] { Label_reward });
    }

    public override void SetData(YxWrapItemData data, int realIdx, int nIndex = 0)
    {
        // The background tint is reset on every call, before the type check.
        if (bg != null)
        {
            bg.color = Color.white;
        }

        // Data of any other type leaves the row as it was, apart from the background.
        if (data is AchieveUIItemWrapData)
        {
            mData = data as AchieveUIItemWrapData;
            FreshLanguage();

            if (Lable_AchievementName.text != null)
            {
                Lable_AchievementName.text = mData.item.strName;
            }

            if (Lable_AchievementDesc.text != null)
            {
                Lable_AchievementDesc.text = mData.item.strDesc;
            }
            if (mData.data != null)
            {
                // Float division, so progress 3 of target 4 gives 0.75 rather than 0.
                float process = (float)mData.data.nProgress / mData.item.nTargetNum;
                if (Lable_AchievementProgress.text != null)
                {
                    // A claimed status wins over progress: status 1 shows the claimed text and
                    // mask whatever the progress is.
                    if (mData.data.nStatus == 1)
                    {
                        progressBarTrans.gameObject.SetActive(false);
                        Lable_AchievementProgress.text = LocalLang.ACHIEVEMENT_HAVE_REWARD;
                        maskSprite.gameObject.SetActive(true);
                        exclamatoryMask.gameObject.SetActive(false);
                    }
                    else if (mData.data.nProgress >= mData.item.nTargetNum)
                    {
                        maskSprite.gameObject.SetActive(false);
                        progressBarTrans.gameObject.SetActive(true);
                        exclamatoryMask.gameObject.SetActive(true);
                        progressSlider.value = process;

                        Lable_AchievementProgress.text = LocalLang.ACHIEVEMENT_HAVE_DONE;
                    }
                    else
                    {
                        exclamatoryMask.gameObject.SetActive(false);
                        maskSprite.gameObject.SetActive(true);
                        progressBarTrans.gameObject.SetActive(true);
                        Lable_AchievementProgress.text = mData.data.nProgress.ToString() + "/" + mData.item.nTargetNum;
                        progressSlider.value = process;
                    }
                }
                // The reward id is used both in the icon path and as the asset name.
                UnityTools.GetRes<Texture>("icon/" + mData.item.strRewardId, mData.item.strRewardId, UnityTools.TextureCallBack, rewardIcon);

				// A count that parses to 0 or less shows no text; a count of 5 shows x5.
				if(0 >= CommonUtils.ParseInt(mData.item.strRewardNum))
				{
					Label_reward.text = string.Empty;
				}
				else
				{
					Label_reward.text = CommonUtils.BuildString("x" + mData.item.strRewardNum);
				}
            }
        }
    }
    
    void OnClickItem()
    {
        // Only rows that have reached their target and are not yet claimed react to a click.
        if (mData.data != null && mData.data.nProgress >= mData.item.nTargetNum && mData.data.nStatus != 1)
        {
            RewardAchieve(mData.nID);
        }
    }

    void RewardAchieve(int nID)
    {
        // Only the viewer's own achievements can be claimed; while visiting another user the click
        // does nothing.
        if (UserMgr.i.curVisitUserId != UserMgr.i.MyUserId)
        {
            return;
        }

        AchievementDto dto = GameTool.GetDto<AchievementDto>();
        dto.id = nID;

        AchievementLogic logic = GameBridge.logicMgr.GetLogic<AchievementLogic>();

        logic.RewardAchieve(dto);

        // Marked claimed right after sending, without waiting for a reply, so the rebuilt list
        // already shows it as claimed.
        mData.data.nStatus = 1;

        // Needs an open AchievementUI, because the current tab is read from its singleton.
        GameBridge.logicMgr.GetLogic<AchievementLogic>().FreshItemList(AchievementUI.i.curTypeIndex, null);
    }
}
