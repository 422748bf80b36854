/*
 * Shows a queue of reward notices on the top layer, one at a time. PopDoneNotice packs each
 * request into a TaskNoticeParam and enqueues it. When no notice popup is open it also adds one,
 * whose Start dequeues and draws the first entry. Type 1 draws a completed task's rewards from
 * TaskMgr data; any other type parses an id_amount list from strId. CloseUI draws the next queued
 * entry in the same popup and removes the popup only when the queue is empty. OnDestroy empties
 * the static queue, so entries left when the popup is destroyed are dropped.
 */
using System.Collections.Generic;
using Com.Zalsafen.Common.Manager;
using UnityEngine;
using System.Collections;
using Com.Zalsafen.Common.Tool;
using Com.Zalsafen.Game.Manager;
using Com.Zalsafen.Game.Tool;

/// <summary>
/// Request for one notice: nId identifies a task for type 1, while strId carries the
/// comma-separated id_amount list for other types.
/// </summary>
public class TaskNoticeParam
{
    public int nId;
    public string strId;
    public int nType;//1为成长任务，2为奖励

    public TaskNoticeParam()
    { }

    public TaskNoticeParam(int id, string str, int type)
    {
        nId = id;
        strId = str;
        nType = type;
    }
}

public class TaskNoticeUI : YxBaseUI
{
    public UILabel label_Title;     //完成标题
    public UILabel label_Content;
    public UILabel label_Des;
    public Transform[] arrReward;   //奖励列表(部分)
    public UITexture[] arrRewardIcon; // 奖励图片列表
    public UILabel[] arrLabel;

    public UISprite effectSprite;
    private TaskUIItemWrapData taskItem;

    /// <summary>
    /// Rotation rate of effectSprite, applied in FixedUpdate.
    /// </summary>
    public int speed = 20;

    [HideInInspector]
    public static TaskNoticeParam m_currentParam = null;
    /// <summary>
    /// 格式:(string.Join(",", arrayString))：id_num
    /// </summary>
    private static Queue<TaskNoticeParam> noticeIdQueue = new Queue<TaskNoticeParam>();
    public static void PopDoneNotice(int nId, string strId = "" ,int type = 1)
    {
        TaskNoticeParam param = new TaskNoticeParam(nId, strId,type);

        TaskNoticeUI ui = UIParent.GetUI<TaskNoticeUI>();

        if (null != ui)//已有弹出层，此时应添加队列
        {
            if (noticeIdQueue.Contains(param))
                return;

            // An open popup picks this up in CloseUI once its current entry is dismissed.
            noticeIdQueue.Enqueue(param);
        }
        else//否则，直接显示
        {
            if (noticeIdQueue.Contains(param))
                return;

            noticeIdQueue.Enqueue(param);

            // Enqueue comes before GenerateUI so the new popup's Start finds the entry.
            GenerateUI();
        }

    }

    void OnDestroy()
    {
        noticeIdQueue.Clear();
    }

    public static void GenerateUI()
    {
        UIParent.AddUIToLayer<TaskNoticeUI>(UILayerDef.TopLayer);
    }

    public override void FreshLanguage()
    {
        base.FreshLanguage();
        GameTool.SetUILabelFont(label_Content, label_Des);
        GameTool.SetUILabelFont(label_Title);
        GameTool.SetUILabelFont(arrLabel);
    }

    void Awake()
    {
    }

    void Start()
    {
        FreshLanguage();
        // With an empty queue, Start leaves the labels and slots as they were.
        if (noticeIdQueue.Count > 0)
        {
            m_currentParam = noticeIdQueue.Dequeue();

            if (m_currentParam.nType == 1)
            {
                //成长任务完成奖励提示
                InitTaskUI(m_currentParam);
            }
            else
            {
                //签到，每日任务奖励提示
                InitAwardsUI(m_currentParam);
            }
        }
    }

    public void InitTaskUI(TaskNoticeParam param)
    {

        if (param == null)
            return;

        // Stops without drawing when the task id is unknown or has no config, leaving the previous
        // content in place.
        taskItem = TaskMgr.i.GetTaskWrapItemById(param.nId);

        if (taskItem == null || taskItem.item == null)
            return;

        label_Title.text = LocalLang.TASK_GOT_AWARDS;

        label_Content.text = CommonUtils.BuildString(LocalLang.COMPLETED, ":", taskItem.item.strTaskName);
        label_Des.text = taskItem.item.strTaskDesc;


        bool isHaveGold = true;
        bool isHaveExp = true;
        bool isHaveGoods = true;

        // Same slot filling as the task detail popup: gold, experience, goods in that order, each
        // once, with unused slots hidden.
        for (int i = 0; i < arrReward.Length; i++)
        {

            if (null == arrReward[i])
                continue;

            //1.是否有金币
            if (!string.IsNullOrEmpty(taskItem.item.strRewardGoldNum) && isHaveGold)
            {
                arrReward[i].gameObject.SetActive(true);
                UnityTools.GetRes<Texture>("icon/" + taskItem.item.strRewardGoldId, taskItem.item.strRewardGoldId, UnityTools.TextureCallBack, arrRewardIcon[i]);
                arrLabel[i].text = CommonUtils.BuildString("x", " ", taskItem.item.strRewardGoldNum);
                isHaveGold = false;

            }
            else if (!string.IsNullOrEmpty(taskItem.item.strRewardExpNum) && isHaveExp)
            {
                arrReward[i].gameObject.SetActive(true);
                UnityTools.GetRes<Texture>("icon/" + taskItem.item.strRewardExpId, taskItem.item.strRewardExpId, UnityTools.TextureCallBack, arrRewardIcon[i]);
                arrLabel[i].text = CommonUtils.BuildString("x", " ", taskItem.item.strRewardExpNum);
                isHaveExp = false;
            }
            else if (taskItem.goodsStdItem != null && isHaveGoods)
            {
                arrReward[i].gameObject.SetActive(true);
                UnityTools.GetRes<Texture>("icon/" + taskItem.goodsStdItem.iconId, taskItem.goodsStdItem.iconId, UnityTools.TextureCallBack, arrRewardIcon[i]);
                arrLabel[i].text = CommonUtils.BuildString("x", " ", taskItem.item.strRewardGoodsNum);
                isHaveGoods = false;
            }
            else
            {
                arrReward[i].gameObject.SetActive(false);
            }
        }

        AudioFactory.i.PlaySound("Audio/Sound/task", false);

    }

    private void InitAwardsUI(TaskNoticeParam param)
    {
        if (param == null)
            return;

        label_Title.text = LocalLang.CONRATULATE_GOT;

        label_Content.text = string.Empty;
        label_Des.text = string.Empty;

        bool isHaveGold = true;
        bool isHaveExp = true;
        bool isHaveGoods = true;

        // strId looks like a_10,b_20: entries are split on commas, then each is split into id and
        // amount on '_'. Only the first three entries are read.
        string[] ids = param.strId.Split(new char[] { ',' });
        int idsCount = ids != null ? ids.Length : 0;

        // Slot order follows entry order: the first filled slot shows entry 0, the next entry 1,
        // then entry 2. For a_10,b_20 with three slots, slot 0 shows a with x 10, slot 1 shows b
        // with x 20 and slot 2 is hidden.
        for (int i = 0; i < arrReward.Length; i++)
        {
            if (null == arrReward[i])
                continue;
            //1.是否有金币
            if (idsCount >= 1 && isHaveGold)
            {
                string[] attr = ids[0].Split(new char[] { '_' });
                // An entry without an amount leaves this slot untouched, and the same entry is
                // tried again on the next slot.
                if (attr.Length < 2)
                {
                    continue;
                }

                arrReward[i].gameObject.SetActive(true);
                UnityTools.GetRes<Texture>("icon/" + attr[0], attr[0], UnityTools.TextureCallBack, arrRewardIcon[i]);
                arrLabel[i].text = CommonUtils.BuildString("x", " ", attr[1]);
                isHaveGold = false;

            }
            else if (idsCount >= 2 && isHaveExp)
            {
                string[] attr = ids[1].Split(new char[] { '_' });
                if (attr.Length < 2)
                {
                    continue;
                }

                arrReward[i].gameObject.SetActive(true);
                UnityTools.GetRes<Texture>("icon/" + attr[0], attr[0], UnityTools.TextureCallBack, arrRewardIcon[i]);
                arrLabel[i].text = CommonUtils.BuildString("x", " ", attr[1]);
                isHaveExp = false;
            }
            else if (idsCount >= 3 && isHaveGoods)
            {
                string[] attr = ids[2].Split(new char[] { '_' });
                if (attr.Length < 2)
                {
                    continue;
                }
                arrReward[i].gameObject.SetActive(true);
                UnityTools.GetRes<Texture>("icon/" + attr[0], attr[0], UnityTools.TextureCallBack, arrRewardIcon[i]);
                arrLabel[i].text = CommonUtils.BuildString("x", " ", attr[1]);
                isHaveGoods = false;
            }
            else
            {
                arrReward[i].gameObject.SetActive(false);
            }
        }

        AudioFactory.i.PlaySound("Audio/Sound/task", false);

    }

    /// <summary>
    /// 关闭当前标志
    /// </summary>
    public void CloseUI()
    {
        // Reuses this popup for the next queued notice instead of closing, so only the last
        // dismissal removes it.
        if (noticeIdQueue.Count > 0)
        {
            //A.1.成长任务完成奖励
            m_currentParam = noticeIdQueue.Dequeue();

            if (m_currentParam.nType == 1)
            {
                InitTaskUI(m_currentParam);
            }
            else
            {
                InitAwardsUI(m_currentParam);
            }

            AudioFactory.i.PlaySound("Audio/Sound/btn_xx", false);
        }
        else
        {
            HideUI();
        }
    }

    /// <summary>
    /// 关闭标志窗口
    /// </summary>
    private void HideUI()
    {
        m_currentParam = null;

        UIParent.RemoveUI<TaskNoticeUI>();
        AudioFactory.i.PlaySound("Audio/Sound/btn_xx", false);
    }

    void FixedUpdate()
    {
        // Time.fixedDeltaTime * speed gives the degrees for one fixed step; at speed 20 the sprite
        // turns 20 degrees per second.
        effectSprite.transform.transform.Rotate(Vector3.forward, Time.fixedDeltaTime * speed);
    }
}
