// Stand-in for the game's server: the user guide's record (the task record's skip_guide) and its skip (msg "task", cmd 5).
using System.Text.Json.Nodes;

namespace GameServer
{
    public partial class Account
    {
        /// <summary>
        /// 1 once the player skipped the user guide.
        /// </summary>
        public int skipGuide;
    }

    public partial class GameData
    {
        /// <summary>
        /// The task record that the user data carries (TaskMgr.ParseTaskData): whether the guide
        /// was skipped.
        /// </summary>
        private static JsonObject GuideTaskData(Account acc)
        {
            JsonObject json = new JsonObject();
            json["skip_guide"] = acc.skipGuide;
            JsonObject data = new JsonObject();
            data["task_data_json"] = json;
            return data;
        }

        private void GuideTask(string cmd, Account me, JsonObject ret)
        {
            if (cmd != "5")
            {
                return;
            }
            if (me == null)
            {
                Fail(ret, "2");
                return;
            }
            me.skipGuide = 1;
            ret["task_data"] = GuideTaskData(me);
        }
    }
}
