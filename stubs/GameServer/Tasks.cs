// Stand-in for the game's server: tasks and achievements (msgs "task", "achieve"), by the game's own tables (cfg_task, cfg_achieve).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.Json.Nodes;
using System.Xml;

namespace GameServer
{
    public partial class Account
    {
        /// <summary>
        /// Tasks under way (id: progress), the main and branch tasks done, today's daily tasks
        /// done, whether today's gift bag was taken, and the day those daily values are for.
        /// </summary>
        public Dictionary<int, int> taskProgress = new Dictionary<int, int>();
        public HashSet<int> tasksDone = new HashSet<int>();
        public HashSet<int> dailyDone = new HashSet<int>();
        public HashSet<int> repeatDone = new HashSet<int>();
        public bool dailyRewarded;
        public DateTime taskDay = DateTime.MinValue;
        public int skipGuide;

        /// <summary>
        /// Achievements: id: [progress, state], state 1 once its reward is taken.
        /// </summary>
        public Dictionary<int, int[]> achieve = new Dictionary<int, int[]>();
    }

    public partial class GameData
    {
        // TaskRecord.isDoneAllDailyTask: the gift bag needs five daily tasks done.
        public const int DailyTasksForGift = 5;
        // The daily gift bag: gold and bound bones.
        public const int DailyGiftGold = 200;
        public const int DailyGiftBone = 2;

        /// <summary>
        /// Rows of cfg_task (id: type, level, val, reward) and cfg_achieve (id: val, reward).
        /// </summary>
        private Dictionary<int, XmlNode> taskRows;
        private Dictionary<int, XmlNode> achieveRows;

        private static Dictionary<int, XmlNode> ReadRows(string file)
        {
            Dictionary<int, XmlNode> rows = new Dictionary<int, XmlNode>();
            string path = Path.Combine(AppContext.BaseDirectory, "tables", file);
            if (!File.Exists(path))
            {
                return rows;
            }
            XmlDocument doc = new XmlDocument();
            doc.Load(path);
            foreach (XmlNode node in doc.DocumentElement.ChildNodes)
            {
                if (node.Attributes != null && node.Attributes["id"] != null)
                {
                    rows[AttrInt(node, "id")] = node;
                }
            }
            return rows;
        }

        private static string Attr(XmlNode node, string name)
        {
            return node.Attributes[name] != null ? node.Attributes[name].Value : string.Empty;
        }

        /// <summary>
        /// A reward "2_100,3_10,1_itemId_num": gold (2) and experience (3) are added, goods (1) go
        /// to the bag. The bag rows changed are returned.
        /// </summary>
        private JsonObject GiveReward(Account me, string reward)
        {
            JsonObject bag = new JsonObject();
            foreach (string part in reward.Split(',', StringSplitOptions.RemoveEmptyEntries))
            {
                string[] f = part.Split('_');
                int n;
                if (f.Length >= 2 && f[0] == "2" && int.TryParse(f[1], out n))
                {
                    me.gameMoney += n;
                }
                else if (f.Length >= 2 && f[0] == "3" && int.TryParse(f[1], out n))
                {
                    me.userExp += n;
                }
                else if (f.Length >= 3 && f[0] == "1" && int.TryParse(f[2], out n))
                {
                    JsonObject item = me.bag.Values.FirstOrDefault(i => Str(i, "item_id") == f[1]);
                    if (item == null)
                    {
                        item = new JsonObject();
                        item["item_id"] = f[1];
                        item["idx"] = nextIdx++;
                        item["user_id"] = me.userId.ToString(CultureInfo.InvariantCulture);
                        item["num"] = 0;
                        item["pets_id"] = 0;
                        item["bind"] = 1;
                        item["gmt_create"] = Now();
                        me.bag[f[1] + "_" + Str(item, "idx")] = item;
                    }
                    item["num"] = Int(item, "num") + n;
                    bag[f[1] + "_" + Str(item, "idx")] = item.DeepClone();
                }
            }
            return bag;
        }

        #region tasks

        private void Task(JsonObject req, string cmd, Account me, JsonObject ret)
        {
            if (me == null)
            {
                Fail(ret, "2");
                return;
            }
            if (taskRows == null)
            {
                taskRows = ReadRows("cfg_task.xml");
            }
            NewTaskDay(me);
            switch (cmd)
            {
                case "2":
                    // "id_progress,id_progress": the progress of tasks under way.
                    foreach (string part in Str(req, "val").Split(',', StringSplitOptions.RemoveEmptyEntries))
                    {
                        string[] f = part.Split('_');
                        int id, val;
                        if (f.Length == 2 && int.TryParse(f[0], out id) && int.TryParse(f[1], out val) && taskRows.ContainsKey(id) && !TaskDone(me, id))
                        {
                            me.taskProgress[id] = val;
                        }
                    }
                    break;
                case "3":
                {
                    // "id_id": tasks done; each known one not done before gives its reward.
                    JsonObject bag = new JsonObject();
                    foreach (string part in Str(req, "val").Split('_', StringSplitOptions.RemoveEmptyEntries))
                    {
                        int id;
                        XmlNode row;
                        if (!int.TryParse(part, out id) || !taskRows.TryGetValue(id, out row) || TaskDone(me, id) || AttrInt(row, "level") > UserLevel(me))
                        {
                            continue;
                        }
                        int type = AttrInt(row, "type");
                        (type == 3 ? me.dailyDone : type == 4 ? me.repeatDone : me.tasksDone).Add(id);
                        if (type == 3)
                        {
                            FamilyTaskDone(me);
                        }
                        me.taskProgress.Remove(id);
                        foreach (KeyValuePair<string, JsonNode> kv in GiveReward(me, Attr(row, "reward")))
                        {
                            bag[kv.Key] = kv.Value.DeepClone();
                        }
                    }
                    ret["bag_data"] = bag;
                    ret["user_data"] = UserTable(me);
                    ret["money_data"] = MoneyTable(me);
                    break;
                }
                case "4":
                    // The daily gift bag, once a day after the daily tasks.
                    if (me.dailyRewarded || me.dailyDone.Count < DailyTasksForGift)
                    {
                        Fail(ret, "1");
                        return;
                    }
                    me.dailyRewarded = true;
                    me.gameMoney += DailyGiftGold;
                    me.bindMoney += DailyGiftBone;
                    ret["task_gold"] = DailyGiftGold;
                    ret["task_bone"] = DailyGiftBone;
                    ret["task_exp"] = 0;
                    ret["task_goods_item"] = string.Empty;
                    ret["bag_data"] = new JsonObject();
                    ret["user_data"] = UserTable(me);
                    ret["money_data"] = MoneyTable(me);
                    break;
                case "5":
                    me.skipGuide = 1;
                    break;
            }
            ret["task_data"] = TaskTable(me);
        }

        /// <summary>
        /// The level in the account's user table.
        /// </summary>
        private int UserLevel(Account me)
        {
            return Int(UserTable(me), "user_level");
        }

        private bool TaskDone(Account me, int id)
        {
            return me.tasksDone.Contains(id) || me.dailyDone.Contains(id) || me.repeatDone.Contains(id);
        }

        /// <summary>
        /// Daily tasks start again each day.
        /// </summary>
        private void NewTaskDay(Account me)
        {
            if (me.taskDay == DateTime.Today)
            {
                return;
            }
            me.taskDay = DateTime.Today;
            foreach (int id in me.dailyDone)
            {
                me.taskProgress.Remove(id);
            }
            foreach (int id in me.taskProgress.Keys.Where(id => taskRows != null && taskRows.ContainsKey(id) && AttrInt(taskRows[id], "type") == 3).ToList())
            {
                me.taskProgress.Remove(id);
            }
            me.dailyDone.Clear();
            me.dailyRewarded = false;
            me.familyLiveness = 0;
        }

        /// <summary>
        /// task_data.task_data_json as TaskMgr reads it: tasks under way in task_main and
        /// task_daily ({id, val}), those done in task_complete, task_daily_complete and
        /// task_repeat_complete, and the gift bag and guide flags.
        /// </summary>
        public JsonObject TaskTable(Account me)
        {
            if (taskRows == null)
            {
                taskRows = ReadRows("cfg_task.xml");
            }
            NewTaskDay(me);
            JsonObject main = new JsonObject();
            JsonObject daily = new JsonObject();
            foreach (KeyValuePair<int, int> kv in me.taskProgress)
            {
                XmlNode row;
                bool isDaily = taskRows.TryGetValue(kv.Key, out row) && AttrInt(row, "type") == 3;
                (isDaily ? daily : main)[kv.Key.ToString(CultureInfo.InvariantCulture)] = new JsonObject { ["id"] = kv.Key, ["val"] = kv.Value };
            }
            JsonObject j = new JsonObject();
            j["task_main"] = main;
            j["task_daily"] = daily;
            j["task_complete"] = IdTable(me.tasksDone);
            j["task_daily_complete"] = IdTable(me.dailyDone);
            j["task_repeat_complete"] = IdTable(me.repeatDone);
            j["task_daily_is_rewarded"] = me.dailyRewarded ? 1 : 0;
            j["skip_guide"] = me.skipGuide;
            JsonObject data = new JsonObject();
            data["user_id"] = me.userId;
            data["task_data_json"] = j;
            return data;
        }

        private static JsonObject IdTable(IEnumerable<int> ids)
        {
            JsonObject o = new JsonObject();
            foreach (int id in ids)
            {
                o[id.ToString(CultureInfo.InvariantCulture)] = id;
            }
            return o;
        }

        #endregion

        #region achievements

        /// <summary>
        /// achieve cmd 1: t_user_id's achievements; 2: "id_progress,..." progress; 3: the reward of
        /// one reached and not yet taken.
        /// </summary>
        private void Achieve(JsonObject req, string cmd, Account me, JsonObject ret)
        {
            if (me == null)
            {
                Fail(ret, "2");
                return;
            }
            if (achieveRows == null)
            {
                achieveRows = ReadRows("cfg_achieve.xml");
            }
            Account t = me;
            switch (cmd)
            {
                case "1":
                    t = Get(Int(req, "t_user_id")) ?? me;
                    break;
                case "2":
                    foreach (string part in Str(req, "val").Split(',', StringSplitOptions.RemoveEmptyEntries))
                    {
                        string[] f = part.Split('_');
                        int id, val;
                        if (f.Length == 2 && int.TryParse(f[0], out id) && int.TryParse(f[1], out val) && achieveRows.ContainsKey(id))
                        {
                            int[] a;
                            if (!me.achieve.TryGetValue(id, out a))
                            {
                                a = new int[2];
                                me.achieve[id] = a;
                            }
                            a[0] = Math.Max(a[0], val);
                        }
                    }
                    break;
                case "3":
                {
                    int id = Int(req, "id");
                    int[] a;
                    XmlNode row;
                    if (!achieveRows.TryGetValue(id, out row) || !me.achieve.TryGetValue(id, out a) || a[1] == 1 || a[0] < AttrInt(row, "val"))
                    {
                        Fail(ret, "1");
                        return;
                    }
                    a[1] = 1;
                    ret["bag_data"] = GiveReward(me, Attr(row, "reward"));
                    ret["user_data"] = UserTable(me);
                    ret["money_data"] = MoneyTable(me);
                    break;
                }
            }
            JsonObject rows = new JsonObject();
            foreach (KeyValuePair<int, int[]> kv in t.achieve)
            {
                rows[kv.Key.ToString(CultureInfo.InvariantCulture)] = new JsonObject { ["id"] = kv.Key, ["val"] = kv.Value[0], ["state"] = kv.Value[1] };
            }
            JsonObject data = new JsonObject();
            data["user_id"] = t.userId;
            data["achieve_data_json"] = rows;
            ret["achieve_data"] = data;
        }

        #endregion
    }
}
