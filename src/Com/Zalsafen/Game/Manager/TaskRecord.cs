/*
 * Keeps a user's remote task record. It holds the task data both as a list and as a dictionary by
 * id, plus completion maps for tasks whose prerequisite is finished, for daily tasks and for
 * repeatable tasks.
 */
using System.Collections.Generic;
using Com.Zalsafen.Game.Data;

namespace Com.Zalsafen.Game.Manager
{


    /// <summary>
    /// 远程记录
    /// </summary>
    public class TaskRecord
    {
        public bool init = false;
        public bool isNull = false;

        public int skipGuide;
        /// <summary>
        /// True only when skipGuide is exactly 1.
        /// </summary>
        public bool isSkipGuide
        {
            get { return skipGuide == 1; }
        }

        public List<TaskData> dataList;
        public Dictionary<int, TaskData> dataDict;
        //前置完成的，未领取完的任务
        public Dictionary<int, int> completeDict;

        //every day dictionary
        public Dictionary<int, int> dailyTaskCompleteDict;
        //repeatable dictionary
        public Dictionary<int, int> repeateTaskCompleteDict;

        public bool bIsRewarded;

        public TaskRecord()
        {        
            init = false;
            isNull = false;
            dataList = new List<TaskData>();
            dataDict = new Dictionary<int, TaskData>();
            completeDict = new Dictionary<int, int>();
            dailyTaskCompleteDict = new Dictionary<int, int>();
            repeateTaskCompleteDict = new Dictionary<int, int>();
        }

        public TaskData GetTaskData(int taskId)
        {
            if (dataDict.ContainsKey(taskId))
            {
                return dataDict[taskId];
            }
            return null;
        }
        
        
        /// <summary>
        /// Counts the daily completions held by TaskMgr.i.taskRecord, not by this instance, and
        /// treats 5 or more as all done.
        /// </summary>
        public bool isDoneAllDailyTask()
        {
            int dailyTask = 5;
            int finishedDaily = TaskMgr.i.taskRecord.dailyTaskCompleteDict.Count;
            if(finishedDaily >= dailyTask)
            {
                return true; 
            }
            return false;
        }
    }
}
