/*
 * Shows the detail popup for one task. OpenUI adds the popup to the middle layer and stores the
 * task's wrap data in a static field. InitUI reads that field from Start to fill the name,
 * description, progress and reward slots. OnDestroy clears the field and the static instance, so
 * each opening needs fresh data from OpenUI.
 */
using System.Text;
using Com.Zalsafen.Common.Manager;
using UnityEngine;
using Com.Zalsafen.Common.Tool;
using Com.Zalsafen.Common;
using Com.Zalsafen.Game.Manager;
using Com.Zalsafen.Game.Tool;

public class TaskItemUI : YxBaseUI
{
    public UILabel label_TaskName;            //任务名称标签
    public UILabel label_TaskDesc;            //任务具体描述标签
    public UILabel label_TaskDesc2;           //任务具体描述标签2
    public UILabel label_TaskDescTitle;       //任务描述头标签
    public UILabel label_TaskProgress;        //任务进度标签

    public UILabel label_RewardTitle;         //任务奖励头标签
    public UITexture icon;
    public UILabel needItemName;
    public GameObject rewardNode;

    public Transform[] arrReward;             //任务奖励items
    //标签
    public UILabel[] arrLabel;
    // 奖励图片
    public UITexture[] arrRewardIcon;

    /// <summary>
    /// Shared between OpenUI and the instance; InitUI does nothing while it is null.
    /// </summary>
    static TaskUIItemWrapData mData;

    private StringBuilder tmpStringBuilder;
    static TaskItemUI ins;
    public static TaskItemUI i { get { return ins; } }

    public static void OpenUI(TaskUIItemWrapData data)
    {
        UIParent.AddUIToLayer<TaskItemUI>(UILayerDef.MiddleLayer);

        // Assigned after the popup is added; InitUI still sees it because it runs from Start,
        // which Unity calls after the add.
        mData = data;
    }

    void Awake()
    {
        ins = this;
    }

    // Use this for initialization
    void Start()
    {
        FreshLanguage();
        InitUI();
    }

    public override void FreshLanguage()
    {
        GameTool.SetUILabelFont(label_TaskName);
        GameTool.SetUILabelFont(label_TaskDesc);
        GameTool.SetUILabelFont(label_TaskDescTitle);
        GameTool.SetUILabelFont(label_TaskProgress);
        GameTool.SetUILabelFont(label_RewardTitle, label_TaskDesc2, needItemName);
        GameTool.SetUILabelFont(arrLabel);
    }

    public void InitUI()
    {
        if (mData == null)
            return;

        label_TaskName.text = mData.item.strTaskName;

        label_TaskDescTitle.text = LocalLang.TASK_CONTENT;
      
        // Reads as the target text followed by progress over target, for example 3/5 when 3 of 5
        // actions are done.
        label_TaskProgress.text = CommonUtils.BuildString(LocalLang.TASK_TARGET, mData.data.nTaskProgress, "/", mData.item.nTargetNum);

        label_RewardTitle.text = LocalLang.TASK_REWARD;

        bool isHaveGold = true;
        bool isHaveExp = true;
        bool isHaveGoods = true;

        string targetId = mData.item.strActionTarget;
        // When the action target names a known item, its name and icon are shown with the second
        // description label; otherwise only the first description label is visible.
        StdItem item = ItemMgr.i.GetStdItem(targetId);
        if (item != null)
        {
            needItemName.text = item.name;
            UnityTools.GetRes<Texture>("icon/" + item.iconId, item.iconId, UnityTools.TextureCallBack, icon);

            needItemName.gameObject.SetActive(true);
            icon.gameObject.SetActive(true);
            label_TaskDesc2.text = mData.item.strTaskDesc;

            label_TaskDesc.gameObject.SetActive(false);
            label_TaskDesc2.gameObject.SetActive(true);
        }
        else
        {
            label_TaskDesc.gameObject.SetActive(true);
            label_TaskDesc.text = mData.item.strTaskDesc;

            label_TaskDesc2.gameObject.SetActive(false);
            needItemName.gameObject.SetActive(false);
            icon.gameObject.SetActive(false);
        }



        // Fills reward slots in the fixed order gold, experience, goods, each kind at most once,
        // and hides leftover slots. arrRewardIcon and arrLabel are indexed in step with arrReward,
        // so they need at least as many entries. With gold and goods but no experience and three
        // slots, slot 0 gets gold, slot 1 goods and slot 2 is hidden.
        for (int i = 0; i < arrReward.Length; i++)
        {
            // Null slots are skipped and take no reward kind.
            if (null == arrReward[i])
                continue;

            //1.是否有金币
            if (!string.IsNullOrEmpty(mData.item.strRewardGoldNum) && isHaveGold)
            {
                arrReward[i].gameObject.SetActive(true);
                UnityTools.GetRes<Texture>("icon/" + mData.item.strRewardGoldId, mData.item.strRewardGoldId, UnityTools.TextureCallBack, arrRewardIcon[i]);
                arrLabel[i].text = CommonUtils.BuildString("x", " ", mData.item.strRewardGoldNum);

                isHaveGold = false;

            }
            else if (!string.IsNullOrEmpty(mData.item.strRewardExpNum) && isHaveExp)
            {
                arrReward[i].gameObject.SetActive(true);
                UnityTools.GetRes<Texture>("icon/" + mData.item.strRewardExpId, mData.item.strRewardExpId, UnityTools.TextureCallBack, arrRewardIcon[i]);
                arrLabel[i].text = CommonUtils.BuildString("x", " ", mData.item.strRewardExpNum);
                isHaveExp = false;
            }
            else if (mData.goodsStdItem != null && isHaveGoods)
            {
                arrReward[i].gameObject.SetActive(true);
                UnityTools.GetRes<Texture>("icon/" + mData.goodsStdItem.iconId, mData.goodsStdItem.iconId, UnityTools.TextureCallBack, arrRewardIcon[i]);
                arrLabel[i].text = CommonUtils.BuildString("x", " ", mData.item.strRewardGoodsNum);
                isHaveGoods = false;
            }
            else
            {
                arrReward[i].gameObject.SetActive(false);
            }
        }

        // Works out to showing the reward node when at least one of the gold, goods or experience
        // amounts is non-empty.
        rewardNode.SetActive(
            (!string.IsNullOrEmpty(mData.item.strRewardGoldNum)
            && !string.IsNullOrEmpty(mData.item.strRewardGoodsNum)
            && !string.IsNullOrEmpty(mData.item.strRewardExpNum))
            || ((!string.IsNullOrEmpty(mData.item.strRewardGoldNum)
            || !string.IsNullOrEmpty(mData.item.strRewardGoodsNum)
            || !string.IsNullOrEmpty(mData.item.strRewardExpNum))));

    }

    void OnDestroy()
    {
        // Cleared so a later popup does not show this task's data.
        mData = null;
        ins = null;
    }

    public void CloseUI()
    {
        UIParent.RemoveUI<TaskItemUI>();
    }
}
