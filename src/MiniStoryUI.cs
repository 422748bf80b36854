/*
 * Runs a branching text story mini game. Start asks MiniGameMgr for a story id, and StartMiniStory
 * opens that story's first process. SetProcess shows the process text and fills one option slot
 * per choice. DoOption records the ticked slot in optId, and the OK button passes that option to
 * HandleOption, which sends any cost and then either opens the next process or, at an ending,
 * picks an award. DoConsume shows the result text and reports it through SendConsumeMsg. Each
 * process shown is appended to MiniGameMgr.i.currentProcessList, which is joined into the final
 * message.
 */
using UnityEngine;
using System.Collections.Generic;
using Com.Zalsafen.Game.Dto;
using Com.Zalsafen.Game.Tool;
using Com.Zalsafen.Game.Logic;
using Com.Zalsafen.Game.Manager;
using Com.Zalsafen.Common.Tool;
using Com.Zalsafen.Common.Manager;
using System;

public class MiniStoryUI :YxBaseUI {

	/// <summary>
	/// Static handle to the open panel, set in Awake, cleared in CloseUI and read through the i
	/// property.
	/// </summary>
	private static MiniStoryUI _i;

    /// <summary>
    /// 按钮OK
    /// </summary>
    public GameObject btnOk;
    public GameObject btnTipsOk;

    public GameObject[] options;
    public UILabel labelProcess, labelConsume,labelTopic, labelBtnOK;
    public UILabel[] labelOptions;

    MiniStoryItem storyItem;
    MiniStoryProcessItem currentProcess;
    /// <summary>
    /// Holds the option items of the current process in the same order as the options and
    /// labelOptions slots, so optId indexes all three.
    /// </summary>
    List<MiniStoryOptionItem> optLst = new List<MiniStoryOptionItem>();
    /// <summary>
    /// Index of the ticked option slot; -1 means nothing is ticked and the OK button does nothing.
    /// </summary>
    int optId = -1;
    /// <summary>
    /// Set by DoConsume once an ending is reached; from then on the OK button closes the panel.
    /// </summary>
    bool isEnd;

    public Transform tipsPanel;
    public UILabel labelTips;

	public static MiniStoryUI i
	{
		get {return _i;}
	}
    public override void FreshLanguage()
    {
        base.FreshLanguage();
        GameTool.SetUILabelFont(labelProcess, labelConsume,labelTopic,labelBtnOK);
        for (int i = 0; i < labelOptions.Length; i++)
        {
            GameTool.SetUILabelFont(labelOptions[i]);
        }
    }

    public static void OpenUI()
    {
        UIParent.AddUIToLayer<MiniStoryUI>(UILayerDef.MiddleLayer, false);
    }


    public void CloseUI()
    {
        // Restores the music for the current location, replacing the minigame_bg track started in
        // Start.
        GlobalParameters.Instance.ActCamera.GetComponent<BaseCam>().SwitchMusic(GlobalParameters.CurLocation);
        _i = null;
        UIParent.RemoveUI<MiniStoryUI>();
    }

    void Awake()
    {
		_i = this;

        // When Global.i is null, the four story tables are loaded from the cn resource folder into
        // MiniGameMgr before InitMiniStory is called.
        if (Global.i == null)
        {
            MiniGameMgr.storyXml = UnityTools.GetResources<string>("xml/lan/cn/miniStory",true);
            MiniGameMgr.processXml = UnityTools.GetResources<string>("xml/lan/cn/miniStoryProcess", true);
            MiniGameMgr.optionXml = UnityTools.GetResources<string>("xml/lan/cn/miniStoryOption", true);
            MiniGameMgr.consumeXml = UnityTools.GetResources<string>("xml/lan/cn/miniStoryConsume", true);
        }
        FreshLanguage();
        MiniGameMgr.i.InitMiniStory();
    }

    // Use this for initialization
    void Start ()
    {
        labelTopic.text = LocalLang.MiniGames.WZYX_TOPIC; 
        labelBtnOK.text = LocalLang.MiniGames.WZYX_GOON; 
        AudioFactory.i.PlayMusic("Audio/Sound/minigame_bg");

        // The id is kept in currentGameId because SendConsumeMsg sends it as storyId when the
        // story ends.
        int gameId = MiniGameMgr.i.GetMiniStoryId();
        MiniGameMgr.i.currentGameId = gameId;
        StartMiniStory(gameId);
    }

    public void StartMiniStory(int id)
    {
        // Resets the panel state so a story can be restarted on the same panel.
        tipsPanel.gameObject.SetActive(false);
        isEnd = false;
        optLst.Clear();
        optId = -1;

        storyItem = MiniGameMgr.i.GetStoryItem(id);
        // The story always starts from the first entry of its processList, so that list must not
        // be empty.
        currentProcess = MiniGameMgr.i.GetStoryProcessItem(storyItem.processList[0]);
        SetProcess(currentProcess);
    }

    public void SetProcess(MiniStoryProcessItem process)
    {
        // The id is recorded before the ending check, so the final message also lists the ending
        // process itself.
        MiniGameMgr.i.currentProcessList.Add(process.id);
        labelProcess.text = process.content;
        bool isend = process.isEnd;
        if (isend)
        {
            // An ending process uses only the first id in its awardList and sends it as a final
            // consume, with end set to true.
            MiniStoryConsumeItem consume = MiniGameMgr.i.GetStoryConsumeItem(process.awardList[0]);
            DoConsume(process.awardList[0],consume,true);
        }
        else
        {
            // All slots are hidden, then the first optionList.Count are filled and shown. This
            // requires that count to be no larger than labelOptions and options.
            optLst.Clear();
            for (int i = 0; i < options.Length; i++)
            {
                options[i].SetActive(false);
            }
            int count = process.optionList.Count;
            for (int i = 0; i < count; i++)
            {
                optLst.Add(MiniGameMgr.i.GetStoryOptionItem(process.optionList[i]));
                labelOptions[i].text = optLst[i].content;
                options[i].SetActive(true);
            }
        }
    }

    public void OnBtnClick(GameObject obj)
    {
        AudioFactory.i.PlayBtnClickOk();
        if (obj == btnOk)
        {
            if (isEnd)
            {
                CloseUI();
            }
            else
            {
                // With no option ticked (optId of -1), pressing OK is ignored.
                if (optId != -1)
                {
                    HandleOption(optLst[optId]);
                }
            }
        }else if (obj == btnTipsOk)
        {
            
        }
    }

    /// <summary>
    /// Works like radio buttons: the clicked slot shows its "gou" child and every other slot hides
    /// it. If obj matches no slot, optId stays -1.
    /// </summary>
    public void DoOption(GameObject obj)
    {
        AudioFactory.i.PlayBtnClickOk();
        optId = -1;
        for (int i = 0; i < options.Length; i++)
        {
            if (options[i] == obj)
            {
                optId = i;
                options[i].transform.FindChild("gou").gameObject.SetActive(true);
            }
            else
            {
                options[i].transform.FindChild("gou").gameObject.SetActive(false);
            }
        }
    }

    public void HandleOption(MiniStoryOptionItem option)
    {
        for (int i = 0; i < options.Length; i++)
        {
            options[i].transform.FindChild("gou").gameObject.SetActive(false);
        }

        // Only the first consume id is charged, with end false, so the tips panel stays closed.
        // DoConsume hides the option slots, but SetProcess below shows them again for the next
        // process.
        int consumeCount = option.consumeList.Count;
        if (consumeCount > 0)
        {
            List<int> consumelst = option.consumeList;
            DoConsume(consumelst[0],MiniGameMgr.i.GetStoryConsumeItem(consumelst[0]),false);
        }

        // next stays 0 and end stays true unless a next process is actually opened.
        int next = 0;
        bool end = true;
        int nextCount = option.next.Count;

        if (nextCount > 0)
        {

            if (nextCount == 1)
            {
                // A single next entry is read as a plain process id.
                next = int.Parse(option.next[0]);
            }
            else if (nextCount > 1)
            {
                // With several next entries, each is split into "key_value" at '_'. For example
                // "101_30" and "102_70" give {101:30, 102:70}. Only the first entry with a given
                // key is kept, and the key returned by MiniGameMgr.RandomResult becomes the next
                // process id.
                Dictionary<int, int> dic = new Dictionary<int,int>();
                for (int i = 0; i < nextCount; i++)
                {
                    string[] spt = option.next[i].Split('_');
                    if (!dic.ContainsKey(int.Parse(spt[0])))
                    {
                        dic.Add(int.Parse(spt[0]),int.Parse(spt[1]));
                    }
                }

                next = MiniGameMgr.RandomResult(dic);
            }

            // A result of 0 opens no process, so the option can still fall through to the ending
            // branch below.
            if (next != 0)
            {
                end = false;
                MiniStoryProcessItem process = MiniGameMgr.i.GetStoryProcessItem(next);
                SetProcess(process);
            }
        }

        // The award is given only when the option is an ending and no next process was opened
        // above.
        if (option.isEnd)
        {
            if (end)
            {
                int awardId = 0;
                int awardLength = option.awardList.Count;
                // Several award entries are parsed as "key_value" pairs, like the next list. A
                // single entry is parsed as the award id, so awardList needs at least one entry
                // here.
                if (awardLength > 1)
                {
                    Dictionary<int, int> dicAward = new Dictionary<int, int>();
                    for (int i = 0; i < awardLength; i++)
                    {
                        string[] spt = option.awardList[i].Split('_');
                        if (!dicAward.ContainsKey(int.Parse(spt[0])))
                        {
                            dicAward.Add(int.Parse(spt[0]), int.Parse(spt[1]));
                        }
                    }

                    awardId = MiniGameMgr.RandomResult(dicAward);
                }
                else
                {
                    awardId = int.Parse(option.awardList[0]);
                }

                MiniStoryConsumeItem consume = MiniGameMgr.i.GetStoryConsumeItem(awardId);
                DoConsume(awardId,consume, true);
            }
        }

        // Clears the selection so the next OK press needs a fresh choice.
        optId = -1;
    }

    /// <summary>
    /// 处理奖品
    /// </summary>
    /// <param name="consume"></param>
    public void DoConsume(int consumeId,MiniStoryConsumeItem consume,bool end)
    {
        for (int i = 0; i < options.Length; i++)
        {
            options[i].SetActive(false);
        }
        labelTips.text = consume.content;
        DebugTool.Log("consume.content : ", consume.content);
        DebugTool.Log("consumeId : ", consumeId);
        SendConsumeMsg(consumeId, end);
        if (end)
        {
            tipsPanel.gameObject.SetActive(true);
            isEnd = true;
            labelBtnOK.text = LocalLang.MiniGames.BTN_OK;
        }
    }
     
    /// <summary>
    /// 发送处理奖励消息
    /// </summary>
    /// <param name="consumeId"></param>
    public void SendConsumeMsg(int consumeId,bool end)
    {
        MiniGameDto dto = GameTool.GetDto<MiniGameDto>();
        dto.gameId = 6;
        dto.userId = UserMgr.i.MyUserId;
        dto.petId = GlobalParameters.CurSelectedMyPetData.m_PetId;
        dto.consumeId = consumeId;
        if (end)
        {
            dto.storyId = MiniGameMgr.i.currentGameId.ToString();
            string str = string.Empty;
            for (int i = 0; i < MiniGameMgr.i.currentProcessList.Count; i++)
            {
                str += "_" + MiniGameMgr.i.currentProcessList[i];
            }
            dto.processList = str.Substring(1,str.Length - 1);
        }
        else
        {
            dto.storyId = string.Empty;
            dto.processList = string.Empty;
        }
        GetLogic<MiniGameLogic>().SendWZYXConsumrMsg(dto);
    }

    /// <summary>
    /// Static reply handler that opens the panel when the reply cmd is "62"; any other cmd is
    /// ignored.
    /// </summary>
    public static void MiniStoryUICallBack(BaseDto dto)
    {
        MiniGameDto Dto = dto.ParseDto<MiniGameDto>();
        string cmd = Dto.cmd;
        switch (cmd)
        {
            case "62":
                OpenUI();
                break;
        }
    }
}
