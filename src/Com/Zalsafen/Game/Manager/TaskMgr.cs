/*
 * Keeps the client's task catalogue and the player's task progress, and reports progress and
 * completions to the server. The catalogue comes from XML text assigned to the xml property, for
 * example through OnXmlLoaded, and is indexed by id, by type, and in repeatList for type 4. Server
 * replies enter through ParseTaskData or ParseData, which merge into taskRecord through
 * ParseDataToRecord and then ask TaskLogic to refresh its list. Game actions call
 * UpdateTaskProgress, or AddTriggerTaskToCurrent to activate tasks; both look tasks up by action
 * id and send "id_progress" and completed-id strings to TaskLogic through the main-thread
 * dispatcher. CommitCallBack then waits until the game is entered and pops a done notice for each
 * committed id.
 */
using System.Collections;
using System.Collections.Generic;
using Com.Zalsafen.Common.UI;
using System;
using System.Xml;
using Com.Zalsafen.Common.Tool;
using Com.Zalsafen.Common.JSON;
using Com.Zalsafen.Common.Factory;
using Com.Zalsafen.Game.Tool;
using Com.Zalsafen.Game.Data;
using Com.Zalsafen.Game.Logic;
using UnityEngine;
namespace Com.Zalsafen.Game.Manager
{
	/// <summary>
	/// Singleton reached through i; the constructor is private, so i is the only way to obtain an
	/// instance.
	/// </summary>
	public class TaskMgr
	{
		public const int TASK_ID_PARK_PLAY_ANY_FIRE = 100021;

		/// <summary>
		/// Catalogue items of type 4, filled by the xml setter in XML order.
		/// </summary>
		public List<TaskItem> repeatList = new List<TaskItem>();

		/// <summary>
		/// Catalogue by task id; a later XML node with the same id overwrites the earlier one here.
		/// </summary>
		public Dictionary<int, TaskItem> taskIdDict;
		/// <summary>
		/// Catalogue grouped by nType in XML order; AddTriggerTaskToCurrent scans one group.
		/// </summary>
		Dictionary<int, List<TaskItem>> taskListTypeDict;
		/// <summary>
		/// Every parsed catalogue item in XML order, including duplicate ids.
		/// </summary>
		public List<TaskItem> m_ltTaskItemData;
		public TaskRecord taskRecord;//保存在client中用于匹配服务器保存的任务记录

		public Dictionary<int, List<YxWrapItemData>> taskTypeListCurrentLevelDict;
		/// <summary>
		/// IsHaveTask checks only whether a key is present here.
		/// </summary>
		public Dictionary<int, YxWrapItemData> taskIDListCurrentLevelDict;
		/// <summary>
		/// UpdateTaskProgress iterates each list as TaskUIItemWrapData, so every entry must be of
		/// that type or the foreach cast throws.
		/// </summary>
		public Dictionary<int, List<YxWrapItemData>> taskCurrentActionIdDict;//<int:action_id,List<YxWrapItemData>:taskItems>

		/// <summary>
		/// When true, ParseData skips pet parsing for cmd "3" replies.
		/// </summary>
		public bool bIsInBath = false;

		private TaskMgr ()
		{
			m_ltTaskItemData = new List<TaskItem> ();
			taskIdDict = new Dictionary<int, TaskItem> ();
			taskListTypeDict = new Dictionary<int, List<TaskItem>> ();
			taskRecord = new TaskRecord ();

			taskTypeListCurrentLevelDict = new Dictionary<int, List<YxWrapItemData>> ();
			taskIDListCurrentLevelDict = new Dictionary<int, YxWrapItemData> ();
			taskCurrentActionIdDict = new Dictionary<int, List<YxWrapItemData>> ();
		}


		/// <summary>
		/// Returns the stored list itself, not a copy, so callers that change it change the
		/// catalogue; unknown types give null.
		/// </summary>
		public List<TaskItem> GetTaskItemListByType (int type)
		{
			if (taskListTypeDict.ContainsKey (type)) {
				return taskListTypeDict [type];
			}
			return null;
		}

		//ui相关
		public Dictionary<int,bool> bIsHaveNewTaskDict = new Dictionary<int, bool> ();
		/// <summary>
		/// True if any task type is flagged; AddTriggerTaskToCurrent sets a type's flag when it
		/// activates new tasks. An empty dictionary gives false.
		/// </summary>
		public bool IsHaveNewTask {
			get {
				foreach (bool value in this.bIsHaveNewTaskDict.Values) {
					if (value) {
						return true;
					}
				}

				return false;
			}
		}

		static TaskMgr _i;

		/// <summary>
		/// Created lazily on first access; after GC() the next access builds a fresh manager with
		/// an empty catalogue and record.
		/// </summary>
		public static TaskMgr i {
			get {
				if (_i == null) {
					_i = new TaskMgr ();
				}
				return _i;
			}
		}

		//========================任务触发信息=========================================================================
		public bool IsComplete (int taskId)
		{
			if (!taskIdDict.ContainsKey (taskId)) {
				return false;
			}
			TaskItem tmpTaskItem = taskIdDict [taskId];
			if (tmpTaskItem == null) {
				return false;
			}
			// Types 1 and 2 share completeDict, 3 uses the daily set and 4 the repeat set; any
			// other type, and any id missing from the catalogue, reads as not complete.
			switch (tmpTaskItem.nType) {
			case 1:
			case 2:
				return taskRecord.completeDict.ContainsKey (taskId);
			case 3:
				return taskRecord.dailyTaskCompleteDict.ContainsKey (taskId);
			case 4:
				return taskRecord.repeateTaskCompleteDict.ContainsKey (taskId);
			default:
				return false;
			}
		}

		// The record of completed tasks that IsComplete reads for the task type.
		private Dictionary<int, int> CompleteRecord (int nType)
		{
			return nType == 3 ? taskRecord.dailyTaskCompleteDict : nType == 4 ? taskRecord.repeateTaskCompleteDict : taskRecord.completeDict;
		}

		public bool IsHaveTask (int nTaskID)
		{
			// Only key presence matters; the stored value is not read.
			if (taskIDListCurrentLevelDict.ContainsKey (nTaskID)) {
				return true;
			}
			return false;
		}

		public TaskUIItemWrapData GetTaskWrapItemById (int nId)
		{
			// Pairs the catalogue item with its reward goods entry from ItemMgr; unknown ids give
			// null.
			if (taskIdDict.ContainsKey (nId)) {
				TaskUIItemWrapData tmpTaskWrapData = new TaskUIItemWrapData ();
				tmpTaskWrapData.item = taskIdDict [nId];
				tmpTaskWrapData.goodsStdItem = ItemMgr.i.GetStdItem (taskIdDict [nId].strRewardGoodsId);
				return tmpTaskWrapData;
			}
			return null;
		}

		public void ParseTaskData (Hashtable table)
		{
			if (null == table) {
				return;
			}
			// The record sits under a nested "task_data_json" key; the TaskLogic refresh below
			// runs even when that key is absent.
			Hashtable tmpHash = CommonUtils.GetVal<Hashtable> (table, "task_data_json");
			if (null != tmpHash) {
				ParseDataToRecord (tmpHash);
			}
			GameBridge.logicMgr.GetLogic<TaskLogic> ().FreshTaskList ();
		}

		public void ParseData (TaskDto taskDto)
		{
			if (null == taskDto) {
				return;
			}
			// Replies without "task_data" are ignored entirely, including their bag, pet and user
			// sections.
			Hashtable hashTaskData = taskDto.resposeJSON.GetRecd<Hashtable> ("task_data");
			if (null == hashTaskData) {
				return;
			}
			// Read now but applied after the cmd handling, so cmd "1" clears the in-progress
			// record first and the reply's record then replaces it instead of adding to it.
			Hashtable dataHash = CommonUtils.GetVal<Hashtable> (hashTaskData, "task_data_json");
			// cmd "3" merges bag, pet and user data from the same reply before the task record is
			// applied; cmd "4" does the same for a repeat task, while cmd "2" only applies the
			// record.
			if ("3" == taskDto.cmd) {
				BagMgr.i.ParseDataAndAddItem (taskDto.resposeJSON.GetRecd<Hashtable> ("bag_data"), UserMgr.i.strMyUserId, false, false, false);
				if (!bIsInBath) {
					Hashtable petsHash = taskDto.resposeJSON.GetRecd<Hashtable> ("pets_data");
					GameBridge.yxClient.logicMgr.GetLogic<PetLogic> ().ParsePetsData (taskDto.resposeJSON, UserMgr.i.MyUserData);
				}
				Hashtable userDataHash = taskDto.resposeJSON.GetRecd<Hashtable> ("user_data");
				UserMgr.i.ParseUserData (userDataHash, true);
			} else if ("1" == taskDto.cmd) {
				ClearDatas ();
			} else if ("2" == taskDto.cmd) {
			} else if ("4" == taskDto.cmd) {
				//完成重复任务
				BagMgr.i.ParseDataAndAddItem (taskDto.resposeJSON.GetRecd<Hashtable> ("bag_data"), UserMgr.i.strMyUserId, false, false, false);
				Hashtable userDataHash = taskDto.resposeJSON.GetRecd<Hashtable> ("user_data");
				UserMgr.i.ParseUserData (userDataHash, true);
				GameBridge.yxClient.logicMgr.GetLogic<PetLogic> ().ParsePetsData (taskDto.resposeJSON, UserMgr.i.MyUserData);
			}
			if (null != dataHash) {
				ParseDataToRecord (dataHash);
			} 
			GameBridge.logicMgr.GetLogic<TaskLogic> ().FreshTaskList ();
		}

		private void PopDoneNoticeThread (int taskId)
		{
			// Runs on the main thread; for a daily task whose id is not yet in the daily
			// completion set, one E_TASK_COMPLETE_DAILY action is counted toward other tasks.
			GameBridge.yxClient.DispatchToMainThread (delegate(object param) {
				//弹出框里面显示奖励内容只要把内容传过去，他自己会查找ui找到
				TaskNoticeUI.PopDoneNotice (taskId, string.Empty, 1);
				//完成目标任务后的处理
				if (taskIdDict.ContainsKey (taskId)) {
					TaskItem tmpItem = taskIdDict [taskId];
					if (tmpItem != null && tmpItem.nType == 3) {
						if (!taskRecord.dailyTaskCompleteDict.ContainsKey (taskId)) {
							UpdateTaskProgress (ETaskActionType.E_TASK_COMPLETE_DAILY, 1, true);
						}
					}
				}
			}
			, null);
		}

		private void ParseDataToRecord (Hashtable datas)
		{
			// Each recognised key is merged into taskRecord; unknown keys are ignored, and nothing
			// here removes existing entries.
			foreach (string key in datas.Keys) {
				switch (key) {
				case "skip_guide":
					taskRecord.skipGuide = CommonUtils.GetVal<int> (datas, key);
					break;
				case "task_complete":
					Hashtable completeHash = CommonUtils.GetVal<Hashtable> (datas, key);
					if (null == completeHash) {
						break;
					}
					foreach (string completeId in completeHash.Keys) {
						if (null == completeId) {
							continue;
						}
						int taskId = CommonUtils.ParseInt (completeId);
						// Completion sets use the id as both key and value, so a repeated id
						// collapses to one entry.
						taskRecord.completeDict [taskId] = taskId;
					}		
					break;
				case "task_main":
				case "task_daily":
					// Main and daily progress share the same handling and the same commit string.
					Hashtable datasHash = CommonUtils.GetVal<Hashtable> (datas, key);	
					if (null == datasHash) {
						break;
					}
					string strCommitTask = string.Empty;
					foreach (string dataId in datasHash.Keys) {
						if (null == dataId) {
							continue;
						}
						TaskData data = new TaskData ();
						data.Parse (datasHash [dataId] as Hashtable);
						data.id = CommonUtils.ParseInt (dataId);
			
						taskRecord.dataDict [data.id] = data;
						taskRecord.dataList.Add (data);
			
						// Tasks already complete are kept in the record but not committed again.
						if (IsComplete (data.id)) {
							continue;
						}
			
						//提交用户缓存在服务器的任务记录
						if (taskIdDict.ContainsKey (data.id)) {
							TaskItem taskItem = taskIdDict [data.id];
							if (taskItem != null) {
								// Server-side progress already at or above the target is committed
								// as complete; ids are joined with "_", so tasks 101 and 102 give
								// "101_102".
								if (data.nTaskProgress >= taskItem.nTargetNum) {
									if (CommonUtils.IsEmpty (strCommitTask)) {
										strCommitTask = CommonUtils.BuildString (strCommitTask, data.id);
									} else {
										strCommitTask = CommonUtils.BuildString (strCommitTask, "_", data.id);
									}
								}
							}
						}
					}
					// Called once per key even when no id qualified; an empty string is dropped by
					// CommitTaskProgressThread.
					CommitTaskProgress (strCommitTask);
					break;
				case "task_daily_complete":
					Hashtable dailyHash = CommonUtils.GetVal<Hashtable> (datas, key);
					if (null == dailyHash) {
						break;
					}
					foreach (string completeId in dailyHash.Keys) {
						if (null == completeId) {
							continue;
						}
						int taskId = CommonUtils.ParseInt (completeId);
						taskRecord.dailyTaskCompleteDict [taskId] = taskId;
					}	
					// When every daily task is done and the daily reward flag is false, the task
					// notice on MainUI is switched on from the main thread.
					if (taskRecord.isDoneAllDailyTask () && !taskRecord.bIsRewarded) {
						GameBridge.yxClient.DispatchToMainThread (delegate(object param) {
							if (null != MainUI.i) {
								MainUI.i.SetTaskNotice (true);		
							}
						}
						, null);
					}
	
					break;
				case "task_repeat_complete":
					Hashtable repeatHash = CommonUtils.GetVal<Hashtable> (datas, key);
					if (null == repeatHash) {
						break;
					}
					foreach (string completeId in repeatHash.Keys) {
						if (null == completeId) {
							continue;
						}
						int taskId = CommonUtils.ParseInt (completeId);
						taskRecord.repeateTaskCompleteDict [taskId] = taskId;
					}	
					break;
				case "task_daily_is_rewarded":
					// Values other than 0 and 1 leave bIsRewarded unchanged.
					int taskVal = CommonUtils.GetVal<int> (datas, key);
					if (taskVal == 0) {
						taskRecord.bIsRewarded = false;
					} else if (taskVal == 1) {
						taskRecord.bIsRewarded = true;
					}
					break;
				default:
					break;
				}
			}
		}

		public void GC ()
		{
			// Drops the singleton so the next access to i creates a new, empty instance.
			_i = null;
		}


		//连续任务触发时，激活下一个连续任务到正在做的里面
		//当请求一个任务的时候也会有一个任务相关的触发
		//激活提交后的连续任务
		public void AddTriggerTaskToCurrent (ETaskActionType eActionType, int nTriggerTaskType, bool bIsFromQuestion = false)
		{
			// Activates catalogue items of the trigger type whose action id matches, skipping
			// those already in progress, already complete, above the player's level, or whose
			// prerequisite is not complete.
			int nActionType = (int)eActionType;
			if (!taskListTypeDict.ContainsKey (nTriggerTaskType)) {
				return;
			}
			List<TaskItem> list = taskListTypeDict [nTriggerTaskType];
			string strCommitTask = string.Empty;
			for (int i = 0; i < list.Count; i++) {
				TaskItem item = list [i];
				if (item == null) {
					continue;
				}

				if (nActionType != item.nActionID) {
					continue;
				}
				UserData myUserData = UserMgr.i.MyUserData;
				if (myUserData == null) {
					// Ends the whole method, not just this item, so the notice and report below
					// are not reached.
					return;
				}

				//判断任务是否已经存在、比较任务等级条件、任务前置条件
				if (taskRecord.dataDict.ContainsKey (item.nTaskId)) {
					continue;
				}

				if (TaskMgr.i.IsComplete (item.nTaskId)) {
					continue;
				}
                

				if (item.nNeedLevel > myUserData.m_nLv) {
					continue;
				}

				if (item.preTaskId != 0 && !TaskMgr.i.IsComplete (item.preTaskId)) {
					continue;
				}

				TaskData tmpTaskData = new TaskData ();
				tmpTaskData.id = item.nTaskId;
				tmpTaskData.nTaskProgress = 0;
				// New tasks start at progress 0 and go into dataDict and under their action id,
				// which is where UpdateTaskProgress finds them.
				taskRecord.dataDict [item.nTaskId] = tmpTaskData;
				TaskUIItemWrapData tmpTaskItemData = new TaskUIItemWrapData ();
				tmpTaskItemData.nTaskId = item.nTaskId;
				tmpTaskItemData.data = tmpTaskData;
				tmpTaskItemData.item = item;

				//如果上游返回的数据还没有这个actionID，则新生成
				if (!taskCurrentActionIdDict.ContainsKey (item.nActionID)) {
					taskCurrentActionIdDict [item.nActionID] = new List<YxWrapItemData> ();
					taskCurrentActionIdDict [item.nActionID].Add (tmpTaskItemData);
				} else {
					taskCurrentActionIdDict [item.nActionID].Add (tmpTaskItemData);
				}
				if (CommonUtils.IsEmpty (strCommitTask)) {
					// Entries are "id_progress" joined with ",", so tasks 101 and 102 give
					// "101_0,102_0".
					strCommitTask = CommonUtils.BuildString (strCommitTask, item.nTaskId, "_", tmpTaskData.nTaskProgress);
				} else {
					strCommitTask = CommonUtils.BuildString (strCommitTask, ",", item.nTaskId, "_", tmpTaskData.nTaskProgress);
				}
			}

			// The new-task flag and notice appear only when at least one task was activated; a
			// question-driven trigger that activated none shows a different notice.
			if (!CommonUtils.IsEmpty (strCommitTask)) {
				bIsHaveNewTaskDict [nTriggerTaskType] = true;
				NoticeUI.INote (LocalLang.GET_NEW_TASK);
			} else if (bIsFromQuestion) {
				NoticeUI.INote (LocalLang.NOTHING_IN_QUESTION);
			}
			UpdateTaskProgress (strCommitTask);
		}

		public void WaitUpdateTaskProgress (ETaskActionType eActionType, int nActionCount, bool bIsNeedAdd = true,
			string strTarget = "")
		{
			// Same as UpdateTaskProgress, but run one second later from a coroutine on yxClient.
			GameBridge.yxClient.StartCoroutine (WaitUpdateTaskProgress (1, eActionType, nActionCount, bIsNeedAdd, strTarget));
		}

		private IEnumerator WaitUpdateTaskProgress (int seconds, ETaskActionType eActionType, int nActionCount,
			bool bIsNeedAdd = true, string strTarget = "")
		{
			yield return new WaitForSeconds (seconds);
			UpdateTaskProgress (eActionType, nActionCount, bIsNeedAdd, strTarget);
		}

		/// <summary>
		/// Adds nActionCount to every current task of this action type, or with bIsNeedAdd false
		/// raises progress to nActionCount only when larger: progress 3 with count 5 becomes 5,
		/// with count 2 it stays 3 and nothing is marked changed.
		/// </summary>
		public void UpdateTaskProgress (ETaskActionType eActionType, int nActionCount = 1, bool bIsNeedAdd = true,
			string strTarget = "", bool bIsTrain = false)
		{
			int nActionType = (int)eActionType;
			if (!taskCurrentActionIdDict.ContainsKey (nActionType)) {
				return;
			}
			string strCommitTask = string.Empty;
			string strCommitComplete = string.Empty;
			bool bIsDirty = false;
			foreach (TaskUIItemWrapData data in taskCurrentActionIdDict[nActionType]) {
				if (data == null) {
					continue;
				}

				if (!taskIdDict.ContainsKey (data.nTaskId)) {
					continue;
				}

				if (taskIdDict [data.nTaskId] == null) {
					continue;
				}
				// Tasks above the player's level and tasks already complete are left untouched.
				if (data.item.nNeedLevel > UserMgr.i.MyUserData.m_nLv) {
					continue;
				} 

				if (IsComplete (data.item.nTaskId)) {
					continue;
				}
                
				// For training-clear actions, calls flagged bIsTrain, and warmup events, strTarget
				// must equal the task's action_target exactly, so one action advances only tasks
				// aimed at that target.
				if ((nActionType == (int)ETaskActionType.E_TASK_TRAIN_CLEAR ||
				     bIsTrain) &&
				    strTarget != taskIdDict [data.nTaskId].strActionTarget) {
					continue;
				}

				if (nActionType == (int)ETaskActionType.E_TASK_EVENT_WARMUP &&
				    strTarget != taskIdDict [data.nTaskId].strActionTarget) {
					continue;
				}

				if (taskRecord.dataDict.ContainsKey (data.nTaskId)) {
					if (bIsNeedAdd) {
						taskRecord.dataDict [data.nTaskId].nTaskProgress += nActionCount;
						bIsDirty = true;
					} else if (nActionCount > taskRecord.dataDict [data.nTaskId].nTaskProgress) {
						taskRecord.dataDict [data.nTaskId].nTaskProgress = nActionCount;
						bIsDirty = true;
					}
	
					// A task that reaches its target is marked complete locally, in the record that
					// IsComplete reads for its type, before the server replies, so IsComplete skips
					// it on later calls. Its progress entry is then dropped through DelData.
					if (taskRecord.dataDict [data.nTaskId].nTaskProgress >= data.item.nTargetNum) {
						if (string.IsNullOrEmpty (strCommitComplete)) {
							strCommitComplete = CommonUtils.BuildString (strCommitComplete, data.nTaskId);
						} else {
							strCommitComplete = CommonUtils.BuildString (strCommitComplete, "_", data.nTaskId);
						}
						CompleteRecord (data.item.nType) [data.nTaskId] = data.nTaskId;
						DelData (data.nTaskId);
					} else {
						if (string.IsNullOrEmpty (strCommitTask)) {
							strCommitTask = CommonUtils.BuildString (strCommitTask, data.nTaskId, "_",
								taskRecord.dataDict [data.nTaskId].nTaskProgress);
						} else {
							strCommitTask = CommonUtils.BuildString (strCommitTask, ",", data.nTaskId, "_",
								taskRecord.dataDict [data.nTaskId].nTaskProgress);
						}
					}
				} else {
					//如果新的数值大于目标值，直接存储为完成
					if (data.item.nTargetNum <= nActionCount) {
						CompleteRecord (data.item.nType) [data.nTaskId] = data.nTaskId;
						if (CommonUtils.IsEmpty (strCommitComplete)) {
							strCommitComplete = CommonUtils.BuildString (strCommitComplete, data.nTaskId);
						} else {
							strCommitComplete = CommonUtils.BuildString (strCommitComplete, "_", data.nTaskId);
						}
						bIsDirty = true;
					} else {
						TaskData tmpTaskData = new TaskData ();
						tmpTaskData.id = data.nTaskId;
						tmpTaskData.nTaskProgress = nActionCount;
						taskRecord.dataDict [data.nTaskId] = tmpTaskData;
						if (CommonUtils.IsEmpty (strCommitTask)) {
							strCommitTask = CommonUtils.BuildString (strCommitTask, data.nTaskId, "_", nActionCount);
						} else {
							strCommitTask = CommonUtils.BuildString (strCommitTask, ",", data.nTaskId, "_", nActionCount);
						}
						bIsDirty = true;
					}
				}
			}
			// Both strings are dispatched only when something changed; an empty one is dropped on
			// the main thread.
			if (bIsDirty) {
				UpdateTaskProgress (strCommitTask);
				//客户端向服务器报告是哪个任务完成了
				CommitTaskProgress (strCommitComplete);
			}
		}

		private void ClearDatas ()
		{
			// Clears only in-progress data; the completion sets are kept.
			if (this.taskRecord == null)
				return;
			if (null == taskRecord.dataDict || null == taskRecord.dataList) {
				return;
			}
			taskRecord.dataDict.Clear ();
			taskRecord.dataList.Clear ();
		}

		private void DelData (int id)
		{
			if (this.taskRecord == null)
				return;
			// Removes the entry from both dataDict and dataList so the two stay in step; missing
			// or empty collections and unknown ids are ignored.
			if (null == taskRecord.dataList || taskRecord.dataList.Count <= 0) {
				return;
			}
			if (null == taskRecord.dataDict || taskRecord.dataDict.Count <= 0) {
				return;
			}
			if (!taskRecord.dataDict.ContainsKey (id)) {
				return;
			}

			TaskData data = taskRecord.dataDict [id];
			taskRecord.dataDict.Remove (id);
			taskRecord.dataList.Remove (data);
		}

		private void CommitTaskProgress (string strCommitTask)
		{
			// The commit is sent from the main thread; the completed-id string is also the payload
			// CommitCallBack splits later.
			GameBridge.yxClient.DispatchToMainThread (CommitTaskProgressThread, strCommitTask);
		}

		private void CommitTaskProgressThread (object param)
		{
			string strGCommit = param as string;
			if (CommonUtils.IsEmpty (strGCommit)) {
				return;
			}
			// A fresh TaskDto carries the "_"-joined completed ids, and CommitCallBack receives
			// the reply.
			TaskDto dto = GameTool.GetDto<TaskDto> ();
			dto.strCommitTask = strGCommit;
			dto.uiCallback = this.CommitCallBack;
			TaskLogic logic = GameBridge.logicMgr.GetLogic<TaskLogic> ();
			logic.CommitTaskData (dto);
			strGCommit = string.Empty;
		}

		private void CommitCallBack (BaseDto dto)
		{
			TaskDto taskDto = dto as TaskDto;
			// Splits on "_", the separator used when building completion strings, and pops one
			// done notice per non-empty id.
			string[] ids = taskDto.strCommitTask.Split (new char[] {
				'_'
			}
			);

			//等进入游戏后，显示提示
			GameBridge.yxClient.StartCoroutine (WaitEnterGamePop (ids));
			if ("3" == taskDto.cmd) {
				// On cmd "3" the user guide advances, unless the bath guide is running at a step
				// other than 0.
				if (!UserGuideMgr.i.IsDoingBath () || (UserGuideMgr.i.IsDoingBath () && (UserGuideMgr.i.guideRecord.nCurrentGuideStep == 0))) {
					GameBridge.yxClient.DispatchToMainThread ((BaseDto dt) => {
						UserGuideMgr.i.DoNextStep (); 
					}, null);
				}
			}
		}

		private IEnumerator WaitEnterGamePop (string[] strId)
		{
			// Polls once per second until the game is entered, so notices are not shown before
			// that.
			while (!GameBridge.yxClient.IsEnterGame) {
				yield return new WaitForSeconds (1f);
			}
			for (var i = 0; i < strId.Length; i++) {
				if (CommonUtils.IsEmpty (strId [i])) {
					continue;
				}
				PopDoneNoticeThread (CommonUtils.ParseInt (strId [i]));
			}
		}

		private void UpdateTaskProgress (string strUpdateTask)
		{
			// Progress strings are "id_progress" pairs joined by ","; empty strings are dropped in
			// the thread method.
			GameBridge.yxClient.DispatchToMainThread (UpdateTaskProgressThread, strUpdateTask);
		}

		private void UpdateTaskProgressThread (object param)
		{
			string strGUpdate = param as string;
			if (CommonUtils.IsEmpty (strGUpdate)) {
				return;
			}
			// Sent without a UI callback, unlike completion commits.
			TaskDto dto = GameTool.GetDto<TaskDto> ();
			dto.strUpdateTask = strGUpdate;
			TaskLogic logic = GameBridge.logicMgr.GetLogic<TaskLogic> ();
			logic.UpdateTaskData (dto);
			strGUpdate = string.Empty;
		}

		/// <summary>
		/// 加载任务
		/// </summary>
		public string xml {
			set {
				// Each child node becomes one TaskItem; unknown attributes are ignored and missing
				// ones keep their defaults. Assigning again appends to the lists rather than
				// replacing them.
				foreach (XmlNode node in XMLFactory.GetChildNodes(value)) {
					TaskItem tmpItem = new TaskItem();
					foreach (XmlAttribute att in node.Attributes) {
						switch (att.Name) {
							case "type":
								tmpItem.nType = CommonUtils.ParseInt(att.Value);
								break;
							case "des":
								tmpItem.strTaskDesc = att.Value;
								break;
							case "name":
								tmpItem.strTaskName = att.Value;
								break;
							case "id":
								tmpItem.nTaskId = CommonUtils.ParseInt(att.Value);
								break;
							case "val":
								tmpItem.nTargetNum = CommonUtils.ParseInt(att.Value);
								break;
							case "action":
								tmpItem.nActionID = CommonUtils.ParseInt(att.Value);
								break;
							case "level":
								tmpItem.nNeedLevel = CommonUtils.ParseInt(att.Value);
								break;
							case "pre_task_id":
								tmpItem.preTaskId = CommonUtils.ParseInt(att.Value);
								break;
							case "action_target":
								tmpItem.strActionTarget = att.Value;
								break;
							case "reward":
								tmpItem.strReward = att.Value;
								break;
							case "guide_step":
								tmpItem.nGuideNum = CommonUtils.ParseInt(att.Value);
								break;
							default:
								break;
						}
					}

					m_ltTaskItemData.Add(tmpItem);

					if (taskListTypeDict.ContainsKey(tmpItem.nType)) {
						List<TaskItem> lst = taskListTypeDict[tmpItem.nType];
						lst.Add(tmpItem);
						taskListTypeDict[tmpItem.nType] = lst;
					}
					else {
						List<TaskItem> lst = new List<TaskItem>();
						lst.Add(tmpItem);
						taskListTypeDict[tmpItem.nType] = lst;
					}

					if (tmpItem != null) {
						taskIdDict[tmpItem.nTaskId] = tmpItem;
					}

					if (tmpItem.nType == 4) {
						repeatList.Add(tmpItem);
					}
				}
			}
		}

		public void ParseMoneyData(JSONObject json,UserData userData)
		{  
			// Only the local player's money is processed; replies without "money_data" change
			// nothing.
			if (userData.userId != UserMgr.i.MyUserId){
				return;
			}
			 
			Hashtable hashMoney = json.GetRecd<Hashtable>("money_data");
			if(null == hashMoney) {
				return;
			}
			MoneyData tmpMoneyData = new MoneyData();
			tmpMoneyData.Bone = CommonUtils.GetVal<int>(hashMoney,"rmb_money");
			tmpMoneyData.Gold = CommonUtils.GetVal<int>(hashMoney,"game_money");
			tmpMoneyData.BindBone = CommonUtils.GetVal<int>(hashMoney,"bind_money");

			{
				int nPreGold = userData.moneyData.Gold;
				int nPreBone = userData.moneyData.Bone;
				int nPreBindBone = userData.moneyData.BindBone;

				// Each currency whose new total exceeds the old one opens the prize UI with the
				// difference, for example gold 100 to 150 shows 50; decreases show nothing.
				if (0 < tmpMoneyData.Gold - nPreGold)
				{
					BaseItem item = new BaseItem();
					item.sId = "60a00101";

					GameBridge.yxClient.DispatchToMainThread((BaseDto dt) => {
						UserUpgradeUI.OpenUI(E_UPGRADE_UI_TYPE.E_GOT_PRIZE, item, string.Empty, tmpMoneyData.Gold - nPreGold);
					}, null);
				}

				if (0 < tmpMoneyData.Bone - nPreBone)
				{
					BaseItem item = new BaseItem();
					item.sId = "60b00101";

					GameBridge.yxClient.DispatchToMainThread((BaseDto dt) => {
						UserUpgradeUI.OpenUI(E_UPGRADE_UI_TYPE.E_GOT_PRIZE, item, string.Empty, tmpMoneyData.Bone - nPreBone);
					}, null);
				}

				if (0 < tmpMoneyData.BindBone - nPreBindBone)
				{
					BaseItem item = new BaseItem();
					item.sId = "60c00101";

					GameBridge.yxClient.DispatchToMainThread((BaseDto dt) => {
						UserUpgradeUI.OpenUI(E_UPGRADE_UI_TYPE.E_GOT_PRIZE, item, string.Empty, tmpMoneyData.BindBone - nPreBindBone);
					}, null);
				}
			}

			// The whole money record is replaced after the comparisons, which read the previous
			// totals.
			userData.moneyData = tmpMoneyData;
        }

		public void OnXmlLoaded(string path, string name, object obj, object param)
		{
			// A loader callback; the loaded object is used as the XML text for the catalogue
			// setter.
			this.xml = obj as string;
		}
	}
}
