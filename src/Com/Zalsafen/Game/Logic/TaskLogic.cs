/*
 * Builds and caches the player's visible task lists and sends task requests to the server. The
 * send methods stamp the DTO with the "task" message and a command code, then pass it to
 * SendHTTPRequest. FreshTaskList clears three TaskMgr caches, rebuilds them through
 * GetTypeWrapItemList and then queues FreshUI on the main thread. GetTypeWrapItemList filters
 * TaskMgr's configured tasks by player level, prerequisite and completion. It groups the survivors
 * by category, by task id and by action id, and all of that state lives in TaskMgr.i.
 */
using System.Collections.Generic;
using UnityEngine;
using Com.Zalsafen.Game.Manager;
using Com.Zalsafen.Game.Data;
using Com.Zalsafen.Common.UI;
using Com.Zalsafen.Common.Tool;
using Com.Zalsafen.Game.Tool;
using Com.Zalsafen.Common.Logic;

namespace Com.Zalsafen.Game.Logic{
    /// <summary>
    /// 任务逻辑类
    /// </summary>
    public class TaskLogic : ABaseLogic{
        public  TaskLogic()
        {

        }
        #region SendMsg
        /// <summary>
        /// 任务数据
        /// </summary>
        public void GetTaskData(TaskDto dto)
        {
            // If any task records are already held, no request is sent and the DTO's UI callback
            // runs at once. Only an empty record dictionary triggers a fetch with command 1.
            if (TaskMgr.i.taskRecord.dataDict.Count > 0)
            {
                dto.ExecuteUICallback();
                return;
            }
            // The same "task" message is used for every request here; only the command code (1 to
            // 5) selects the server operation.
            dto.msg = "task";
            dto.cmd = "1";
            SendHTTPRequest(dto);
        }
        /// <summary>
        /// 提交满足条件的任务
        /// </summary>
        /// <param name="dto"></param>
        public void CommitTaskData(TaskDto dto)
        {
            dto.msg = "task";
            dto.cmd = "3";
            SendHTTPRequest(dto);
        }
        public void SkipGuide()
        {
            // SkipGuide takes no input, so it obtains its own DTO from GameTool.
            TaskDto dto = GameTool.GetDto<TaskDto>();
            dto.msg = "task";
            dto.cmd = "5";
            SendHTTPRequest(dto);
        }
        /// <summary>
        /// 更新任务进度
        /// </summary>
        /// <param name="dto"></param>
        public void UpdateTaskData(TaskDto dto)
        {
            dto.msg = "task";
            dto.cmd = "2";
            SendHTTPRequest(dto);
        }
        /// <summary>
        /// 领取礼包
        /// </summary>
        /// <param name="dto"></param>
        public void RewardGiftBag(TaskDto dto)
        {
            dto.msg = "task";
            dto.cmd = "4";
            SendHTTPRequest(dto);
        }
        #endregion
        //ui线程刷新
        public void FreshTaskListMainThread(object param)
        {
            FreshTaskList();
        }
        public void FreshTaskList()
        {
            // All three caches must be cleared before rebuilding. GetTypeWrapItemList returns the
            // cached list whenever the type key exists, so without clearing it would return stale
            // lists, and action-id lists would gain duplicates.
            TaskMgr.i.taskTypeListCurrentLevelDict.Clear();
            TaskMgr.i.taskIDListCurrentLevelDict.Clear();
            TaskMgr.i.taskCurrentActionIdDict.Clear();
            // Asking for the main type rebuilds the main, branch and daily lists in one pass; the
            // returned list itself is discarded.
            GetTypeWrapItemList((int)ETaskType.TASK_MAIN);
            GameBridge.yxClient.DispatchToMainThread(FreshUI, null);
        }
        /// <summary>
        /// 刷新UI
        /// </summary>
        /// <param name="dto"></param>
        private void FreshUI(BaseDto dto)
        {
            // If the task window is open it is refreshed. Otherwise the main UI's task notice is
            // raised only when TaskMgr reports a new task and the main UI exists.
            TaskUI mTaskUI = UIParent.GetUI<TaskUI>();
            if (mTaskUI != null)
            {            
                mTaskUI.FreshUI(dto);
            }
            else
            {
                if (TaskMgr.i.IsHaveNewTask && null != UIParent.GetUI<MainUI>())
                {
                    MainUI.i.SetTaskNotice(true);
                }
            }
        }

        /// <summary>
        /// 得到当前任务类型的 任务列表
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        public List<YxWrapItemData> GetTypeWrapItemList(int type)
        {
            // A cache hit returns the very list instance held by TaskMgr, so callers share and can
            // see one list.
            if (TaskMgr.i.taskTypeListCurrentLevelDict.ContainsKey(type))
            {
                return TaskMgr.i.taskTypeListCurrentLevelDict[type];
            }
            // Empty task config or missing user data returns a fresh, uncached empty list, so a
            // later call tries the build again.
            if (TaskMgr.i.taskIdDict.Count <= 0)
            {
                return new List<YxWrapItemData>();
            }
            UserData _data = UserMgr.i.MyUserData;
            if (null == _data)
            {
                return new List<YxWrapItemData>();
            }
            // The three lists are created together and filled in a single pass over every
            // configured task; the final lookup reads the requested type from these keys.
            TaskMgr.i.taskTypeListCurrentLevelDict[(int)ETaskType.TASK_MAIN] = new List<YxWrapItemData>();
            TaskMgr.i.taskTypeListCurrentLevelDict[(int)ETaskType.TASK_BRANCH] = new List<YxWrapItemData>();
            TaskMgr.i.taskTypeListCurrentLevelDict[(int)ETaskType.TASK_DAILY] = new List<YxWrapItemData>();
            foreach (KeyValuePair<int, TaskItem> item in TaskMgr.i.taskIdDict)
            {

                TaskItem _item = item.Value;
                if (null == _item)
                {
                    continue;
                }          
                // The level gate applies only to non-main tasks. A main task needing level 10 is
                // still listed for a level 5 player, while a daily task needing level 10 is
                // skipped.
                if (_item.nNeedLevel > _data.m_nLv && _item.nType != (int)ETaskType.TASK_MAIN)
                {
                    continue;
                }
                // A task with a prerequisite appears only once that prerequisite is complete, and
                // tasks that are themselves complete are dropped.
                if (_item.preTaskId != 0 && !TaskMgr.i.IsComplete(_item.preTaskId))
                {
                    continue;
                }

                if (TaskMgr.i.IsComplete(_item.nTaskId))
                {
                    continue;
                }
                // A task with no server record gets a fresh TaskData, except for two specific ids,
                // which are skipped entirely while unrecorded.
                TaskData _data2 = TaskMgr.i.taskRecord.GetTaskData(_item.nTaskId);
                if (null == _data2)
                {
                    _data2 = new TaskData();
                    if (_item.nTaskId == 200001)
                    {
                        continue;
                    }
                    if (_item.nTaskId == 200020)
                    {
                        continue;//新游客等级奖励
                    }
                }
                // Each surviving task is wrapped with its config item, its record and, when a
                // reward goods id is set, the reward goods template for the UI list.
                TaskUIItemWrapData _unCompleteMainTask = new TaskUIItemWrapData();                
                _unCompleteMainTask.nTaskId = _item.nTaskId;
                _unCompleteMainTask.data = _data2;
                _unCompleteMainTask.item = _item;
                if (!CommonUtils.IsEmpty(_item.strRewardGoodsId))
                {
                    _unCompleteMainTask.goodsStdItem = ItemMgr.i.GetStdItem(_item.strRewardGoodsId);
                }                
                //把当前所有的任务按 主线，支线，礼包分类
                //把当前普通任务所有相关的id保持起来
                switch (_item.nType)
                {
                    case (int)ETaskType.TASK_MAIN:
                        // Main tasks carrying a guide number register it with UserGuideMgr before
                        // being listed.
                        if (_item.nGuideNum != 0)
                        {
                            UserGuideMgr.i.RegisteGuideID(_item.nGuideNum);
                        }
                        TaskMgr.i.taskTypeListCurrentLevelDict[(int)ETaskType.TASK_MAIN].Add(_unCompleteMainTask);
                            AddCurrentActionID(_item.nActionID, _unCompleteMainTask);
                        // Each category that gains an entry sets its new-task flag; this method
                        // only ever sets these flags to true.
                        TaskMgr.i.bIsHaveNewTaskDict[(int)ETaskType.TASK_MAIN] = true;
                        break;
                    case (int)ETaskType.TASK_BRANCH:
                        // Branch tasks are listed only when their record has a nonzero id.
                        if (_data2.id != 0)
                        {
                            TaskMgr.i.taskTypeListCurrentLevelDict[(int)ETaskType.TASK_BRANCH].Add(_unCompleteMainTask);
                            AddCurrentActionID(_item.nActionID, _unCompleteMainTask);
                            TaskMgr.i.bIsHaveNewTaskDict[(int)ETaskType.TASK_BRANCH] = true;
                        }
                        break;
                    case (int)ETaskType.TASK_DAILY:
                        TaskMgr.i.taskTypeListCurrentLevelDict[(int)ETaskType.TASK_DAILY].Add(_unCompleteMainTask);
                        AddCurrentActionID(_item.nActionID, _unCompleteMainTask);
                        TaskMgr.i.bIsHaveNewTaskDict[(int)ETaskType.TASK_DAILY] = true;

                        break;
                    // Gift-bag tasks go into the daily list rather than a list of their own. When
                    // the record id is nonzero, they also queue a main-thread task notice on the
                    // main UI if the task window is closed.
                    case (int)ETaskType.TASK_GIFTBAG:
                        {
                            if (_data2.id != 0)
                            {
                                TaskMgr.i.taskTypeListCurrentLevelDict[(int)ETaskType.TASK_DAILY].Add(_unCompleteMainTask);
                                AddCurrentActionID(_item.nActionID, _unCompleteMainTask);
                                TaskMgr.i.bIsHaveNewTaskDict[(int)ETaskType.TASK_DAILY] = true;
                                GameBridge.yxClient.DispatchToMainThread(delegate(BaseDto a) {
                                    if (null == UIParent.GetUI<TaskUI>())
                                    {
                                        if (null != UIParent.GetUI<MainUI>())
                                        {
                                            MainUI.i.SetTaskNotice(true);
                                        }
                                    }
                                    return;
                                }, null);
                            }
                            else
                            {
                                // With a zero record id, a gift-bag task that has a prerequisite
                                // is passed to TaskMgr.AddTriggerTaskToCurrent as its action type,
                                // together with the value 4.
                                if (_item.preTaskId != 0)
                                {
                                    TaskMgr.i.AddTriggerTaskToCurrent((ETaskActionType)_item.nActionID, 4);

                                }
                            }
                        }                       
                        break;
                }  
                
                // Every task that reaches this point is indexed by id, including branch and
                // gift-bag tasks that were not added to any list.
                TaskMgr.i.taskIDListCurrentLevelDict[_item.nTaskId] = _unCompleteMainTask;                
            }
            
            return TaskMgr.i.taskTypeListCurrentLevelDict[type];
        }
        /// <summary>
        /// 把相关的任务id列表加到字典中（为了触发触发任务）
        /// </summary>
        /// <param name="nActionID"></param>
        /// <param name="taskItemWrapData"></param>
        void AddCurrentActionID(int nActionID,TaskUIItemWrapData taskItemWrapData)
        {
            // Groups wrapped tasks by action id and creates the list on first use. One action id
            // can collect tasks of several categories.
            if (TaskMgr.i.taskCurrentActionIdDict.ContainsKey(nActionID))
            {
                TaskMgr.i.taskCurrentActionIdDict[nActionID].Add(taskItemWrapData);
            }
            else
            {
                TaskMgr.i.taskCurrentActionIdDict[nActionID] = new List<YxWrapItemData>();
                TaskMgr.i.taskCurrentActionIdDict[nActionID].Add(taskItemWrapData);
            }
        }
    }
}
