/*
 * Runs the task list window with tabs for main, branch, daily and special tasks. On start it
 * labels the tabs and asks TaskLogic for task data, with FreshUI as the callback that redraws the
 * list for the selected type. Tab clicks go through FreshItemList into SelectType. SelectType also
 * updates the new-task markers from TaskMgr.i.bIsHaveNewTaskDict, switches between the daily and
 * normal panels and fills the daily reward text. Claiming the daily reward bag calls
 * RewardGiftBag, and RewardsCallBack turns the returned amounts into an id_amount list shown
 * through TaskNoticeUI as a type 2 notice.
 */
using System.Collections;
using System.Collections.Generic;
using Com.Zalsafen.Common;
using Com.Zalsafen.Common.Manager;
using UnityEngine;
using Com.Zalsafen.Game.UI;
using Com.Zalsafen.Game.Manager;
using Com.Zalsafen.Common.Tool;
using Com.Zalsafen.Common.UI;
using Com.Zalsafen.Game.Logic;
using Com.Zalsafen.Game.Tool;

/// <summary>
/// Per-row data for the task lists: task config in item, progress in data and, when the reward
/// includes goods, their item entry in goodsStdItem.
/// </summary>
public class TaskUIItemWrapData : YxWrapItemData
{
    public int nTaskId;
    public TaskItem item;
    public Com.Zalsafen.Game.Data.TaskData data;
    public StdItem goodsStdItem;
}

public class TaskUI : YxBaseUI
{

    [SerializeField]
    private YxUIWrapContent itemWrap;            //任务列表容器
    [SerializeField]
    private YxUIWrapContent dailyItemWrap;       //每日任务列表容器

    public UISprite taskMainNotice;          //主线任务通知标记
    public UISprite taskBranchNotice;        //支线任务通知标记
    public UISprite taskDailyNotice;         //每日任务通知标记
    public UISprite taskSpecialNotice;       //特殊任务通知标记

    public Transform rewardNode;

    public UILabel label_reward;     //每日任务的奖励文字
    public UILabel label_rewardBtn;  //领奖按钮文字
    public UISprite sprite_rewardBtn;//领奖按钮
    public UIButton rewardBtn;
    public UILabel label_rewardIntroduce;  //领奖说明文字
    public UILabel label_progressName;  //进度文字


    public GameObject dailyTaskPanel;        //每日任务面板
    public GameObject normalTaskPanel;       //其他任务面板
    public GameObject[] tabs;                 //按钮组


    private string curType;
    /// <summary>
    /// Counts FreshItemList calls; the first call leaves the new-task flags alone, and later calls
    /// clear the flag of the chosen tab.
    /// </summary>
    private int nIndex;              //标记打开任务列表UI

    //所有需要记录的数据：
    //1.当前选择的任务类型：1.主线，2.支线,3.每日，4.特殊
    private int gCurSelectTypeIndex = 1;

    public static void OpenUI()
    {
        UIParent.AddUIToLayer<TaskUI>(UILayerDef.MiddleLayer);
    }

    void Awake()
    {
		// When Global.i is null, the language text and the task config are loaded here, with
		// TaskMgr.i.OnXmlLoaded receiving the config.
		if(Global.i == null){
	        //1.加载本地任务XMl配置文件
	        LangMgr.xml = UnityTools.GetResources<string>("xml/lan/cn/txt");
	        UnityTools.GetRes<string>("xml/lan/cn/cfg_task", "cfg_task", TaskMgr.i.OnXmlLoaded, null);
		}

        // The first tab's tabValue, parsed as an int, is the starting type; FreshUI draws that
        // type once data arrives.
        curType = tabs[0].GetComponent<YxTabButton>().tabValue;
        gCurSelectTypeIndex = CommonUtils.ParseInt(curType);
        nIndex = 0;

        SetAwake(true);
    }

    void Start()
    {
        InitUI();
    }

    void OnDestroy()
    {
    }

    private void InitUI()
    {
        FreshLanguage();
        if (null != itemWrap)
            itemWrap.ItemList = new List<YxWrapItemData>();

        // Tab captions are matched by index, so tabs must not have more than four entries and are
        // captioned in the order main, branch, daily, special.
        string[] str = { LocalLang.TASK_MAIN, LocalLang.TASK_BRANCH, LocalLang.TASK_DAILY, LocalLang.TASK_SPECIAL };

        for (int i = 0; i < tabs.Length; i++)
        {
            GameTool.SetBtnText(tabs[i], str[i]);
        }

        RequestDatas();
    }

    public override void FreshLanguage()
    {
        base.FreshLanguage();
        GameTool.SetBtnFont(tabs);
        GameTool.SetUILabelFont(label_reward);
        GameTool.SetUILabelFont(label_rewardBtn, label_rewardIntroduce, label_progressName);
    }


    public void RequestDatas()
    {
        //数据请求
        TaskDto dto = GameTool.GetDto<TaskDto>();
        // TaskLogic calls FreshUI with the response, which redraws the current type.
        dto.uiCallback = FreshUI;
        this.GetLogic<TaskLogic>().GetTaskData(dto);
    }
    /// <summary>
    /// 分页按钮组切换
    /// </summary>
    /// <param name="param"></param>
    public void FreshItemList(object param)
    {
        if (param == null)
            return;

        // param is expected to be a TabParam whose tabObj carries a YxTabButton; its tabValue
        // string is the task type number.
        TabParam tp = param as TabParam;

        curType = tp.tabObj.GetComponent<YxTabButton>().tabValue;
        int type = CommonUtils.ParseInt(curType);

        nIndex++;
        if (nIndex > 1)
        {
            if (!TaskMgr.i.bIsHaveNewTaskDict.ContainsKey(type))
            {
                TaskMgr.i.bIsHaveNewTaskDict[type] = false;
            }

            if (TaskMgr.i.bIsHaveNewTaskDict[type])
            {
                TaskMgr.i.bIsHaveNewTaskDict[type] = false;
            }
        }


        SelectType(type);
    }

    /// <summary>
    /// 请求数据成功配置UI
    /// </summary>
    /// <param name="dto">dto</param>
    public void FreshUI(BaseDto dto)
    {
        //按类型刷新任务列表
        SelectType(gCurSelectTypeIndex);
    }

    private void SetAwake(bool show)
    {
        NGUITools.SetActive(gameObject, show);
    }

    //关闭窗口
    void OnClickClose()
    {
        UIParent.RemoveUI<TaskUI>();

        AudioFactory.i.PlaySound("Audio/Sound/btn_xx", false);
    }

    public void SelectType(int type)
    {
        // Keys 1 to 3 are added as false before being read, so a type with no recorded news shows
        // no marker.
        if (!TaskMgr.i.bIsHaveNewTaskDict.ContainsKey(1))
        {
            TaskMgr.i.bIsHaveNewTaskDict[1] = false;
        }
        taskMainNotice.gameObject.SetActive(TaskMgr.i.bIsHaveNewTaskDict[1]);

        if (!TaskMgr.i.bIsHaveNewTaskDict.ContainsKey(2))
        {
            TaskMgr.i.bIsHaveNewTaskDict[2] = false;
        }
        taskBranchNotice.gameObject.SetActive(TaskMgr.i.bIsHaveNewTaskDict[2]);

        if (!TaskMgr.i.bIsHaveNewTaskDict.ContainsKey(3))
        {
            TaskMgr.i.bIsHaveNewTaskDict[3] = false;
        }

        // The daily marker also stays hidden once the daily reward bag has been claimed.
        taskDailyNotice.gameObject.SetActive(TaskMgr.i.bIsHaveNewTaskDict[3] && !TaskMgr.i.taskRecord.bIsRewarded);

        gCurSelectTypeIndex = type;

        // Type 3 uses the daily panel and its own list; the reward button turns gray after the bag
        // is claimed and stays yellow before that.
        if (type == 3)//每日任务
        {
            dailyTaskPanel.SetActive(true);
            normalTaskPanel.SetActive(false);

            if (TaskMgr.i.taskRecord.bIsRewarded)
            {
                sprite_rewardBtn.spriteName = "btngray";
                rewardBtn.hoverSprite = "btngray";
                rewardBtn.pressedSprite = "btngray";
                rewardBtn.normalSprite = "btngray";
            }
            else
            {
                sprite_rewardBtn.spriteName = "yellow";
                rewardBtn.hoverSprite = "yellow";
                rewardBtn.pressedSprite = "yellow";
                rewardBtn.normalSprite = "yellow";
            }

            dailyItemWrap.ItemList = this.GetLogic<TaskLogic>().GetTypeWrapItemList(type);
        }
        else
        {
            dailyTaskPanel.SetActive(false);
            normalTaskPanel.SetActive(true);
            itemWrap.ItemList = this.GetLogic<TaskLogic>().GetTypeWrapItemList(type);
        }

        itemWrap.ItemList = this.GetLogic<TaskLogic>().GetTypeWrapItemList(type);

        //设置每日任务奖励说明
        int iUpper = TaskMgr.i.taskTypeListCurrentLevelDict[3].Count;

        // The daily progress shows completed daily tasks over a fixed 5, for example 3/5.
        int iLower = TaskMgr.i.taskRecord.dailyTaskCompleteDict.Count;


        label_reward.text = CommonUtils.BuildString(iLower, "/", 5);
        label_rewardBtn.text = LocalLang.REWARD_PRIZE;
        label_rewardIntroduce.text = LocalLang.DONE_DAILY_GET_PACKAGE;
        label_progressName.text = LocalLang.PROGRESS;


    }

    //领取任务奖励
    public void OnClickReward()
    {
        // Gets the dto and logic through GameBridge rather than this window's helpers;
        // RewardsCallBack receives the result.
        TaskDto dto = GameBridge.dtoMgr.GetDto<TaskDto>();
        dto.uiCallback = RewardsCallBack;
        GameBridge.logicMgr.GetLogic<TaskLogic>().RewardGiftBag(dto);
    }    

    void RewardsCallBack(BaseDto dto)
    {
        if (dto == null)
            return;

        Hashtable bag_data = dto.resposeJSON.GetRecd<Hashtable>("bag_data");
        // Built as comma-separated id_amount entries in the order exp, coin, diamond, goods item;
        // the IsEmpty checks keep a comma off the front. With only exp 50 and coin 100 it holds
        // the exp entry then the coin entry, as <id>_50,<id>_100.
        string showCaseKeysString = string.Empty;

        string itemId = dto.GetRecd<string>("task_goods_item");
        StdItem stdItem = ItemMgr.i.GetStdItem(itemId);
        int coin = dto.GetRecd<int>("task_gold");
        int diamond = dto.GetRecd<int>("task_bone");
        int exp = dto.GetRecd<int>("task_exp");

        if (exp > 0)
        {
            if (CommonUtils.IsEmpty(showCaseKeysString))
            {
                showCaseKeysString = CommonUtils.BuildString(showCaseKeysString, "60f00101", "_", exp);
            }
            else
            {
                showCaseKeysString = CommonUtils.BuildString(showCaseKeysString, ",", "60f00101", "_", exp);
            }
        }

        if (coin > 0)
        {
            if (CommonUtils.IsEmpty(showCaseKeysString))
            {
                showCaseKeysString = CommonUtils.BuildString(showCaseKeysString, "60a00101", "_", coin);
            }
            else
            {
                showCaseKeysString = CommonUtils.BuildString(showCaseKeysString, ",", "60a00101", "_", coin);
            }

        }

        if (diamond > 0)
        {
            if (CommonUtils.IsEmpty(showCaseKeysString))
            {
                showCaseKeysString = CommonUtils.BuildString(showCaseKeysString, "60c00101", "_", diamond);
            }
            else
            {
                showCaseKeysString = CommonUtils.BuildString(showCaseKeysString, ",", "60c00101", "_", diamond);
            }
        }

        // A known goods item adds its own id with amount 1.
        if (stdItem != null)
        {
            if (CommonUtils.IsEmpty(showCaseKeysString))
            {
                showCaseKeysString = CommonUtils.BuildString(showCaseKeysString, itemId, "_", 1);
            }
            else
            {
                showCaseKeysString = CommonUtils.BuildString(showCaseKeysString, ",", itemId, "_", 1);
            }
        }

        // Id 0 and type 2 send the notice down TaskNoticeUI's award-list path, which reads at most
        // the first three entries.
        TaskNoticeUI.PopDoneNotice(0,showCaseKeysString,2);
    }
}
