// Stand-in for the game's server: families (msg "family"), by the game's own family tables (cfg_family_level, cfg_family_power).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.Json.Nodes;
using System.Xml;

namespace GameServer
{
    public partial class Account
    {
        /// <summary>
        /// The family this player is in (0 none), the position in it (FamilyPositionEnum: 1 member
        /// up to 6 leader), the money given to it and today's liveness.
        /// </summary>
        public int familyId;
        public int familyPosition;
        public int familyDonate;
        public int familyLiveness;
        /// <summary>
        /// Until when this member's rent of the family storage runs (none: MinValue).
        /// </summary>
        public DateTime familyStorageDue = DateTime.MinValue;
    }

    /// <summary>
    /// One family and its lists, as FamilyInfoData and the family list items read them.
    /// </summary>
    public class Family
    {
        public int id;
        public string name = string.Empty;
        public string declaration = string.Empty;
        public int leaderId;
        public int level = 1;
        public int storageLevel = 1;
        public int shopLevel = 1;
        public int donateMoney;
        public int liveness;
        public int contributionLimit;
        public string positionNames = string.Empty;
        public string created = string.Empty;
        public List<int> members = new List<int>();
        public List<JsonObject> requests = new List<JsonObject>();
        public List<JsonObject> notices = new List<JsonObject>();
        public List<JsonObject> board = new List<JsonObject>();
        public List<JsonObject> dynamics = new List<JsonObject>();
        public string headImg = string.Empty;
        public int headImgVer;
    }

    public partial class GameData
    {
        // CreateFamilyUI: the gold and bones (unbound) that a family costs; its level limit (35) is
        // checked by the client.
        public const int FamilyCreateGold = 5000;
        public const int FamilyCreateBone = 100;
        public const int FamilyLeader = 6;
        public const int FamilyMember = 1;
        // A page of the family list.
        public const int FamilyPage = 20;
        // The storage's rent (FamilyStorageUI: 20 bones, bound first, for 20 days) and its power;
        // the power to change the badge; a pet in the family storage (PetConst.STORE_FAMILY_STORE).
        public const int FamilyStorageBones = 20;
        public const int FamilyStorageDays = 20;
        public const int FamilyStoragePower = 23;
        public const int FamilyBadgePower = 25;
        public const int FamilyStore = 200;
        // FamilyMgrUI: a new name costs the family 100. A daily task done raises the member's
        // liveness of the day by 10, up to 50 (FamilyProfileUI), and the family's with it.
        public const int FamilyRenameCost = 100;
        public const int FamilyTaskLiveness = 10;
        public const int FamilyDayLiveness = 50;

        private readonly Dictionary<int, Family> families = new Dictionary<int, Family>();
        private int nextFamilyId = 1;
        private int nextFamilyRowId = 1;
        private Dictionary<int, XmlNode> familyPowers;
        private Dictionary<int, XmlNode> familyLevels;
        private Dictionary<int, XmlNode> familyStorageLevels;

        private void FamilyAnswer(JsonObject req, string cmd, Account me, JsonObject ret)
        {
            if (me == null)
            {
                Fail(ret, "2");
                return;
            }
            if (familyPowers == null)
            {
                familyPowers = ReadRows("cfg_family_power.xml");
                familyLevels = ReadRows("cfg_family_level.xml");
                familyStorageLevels = ReadRows("cfg_family_storage_level.xml");
            }
            Family mine = me.familyId != 0 && families.ContainsKey(me.familyId) ? families[me.familyId] : null;
            Account t = Get(Int(req, "t_user_id"));
            switch (cmd)
            {
                case "1":
                {
                    // A page after the count already shown, by level, money and liveness.
                    JsonObject list = new JsonObject();
                    foreach (Family f in families.Values.OrderByDescending(f => f.level).ThenByDescending(f => f.donateMoney).ThenByDescending(f => f.liveness).Skip(Int(req, "count")).Take(FamilyPage))
                    {
                        list[f.id.ToString(CultureInfo.InvariantCulture)] = FamilyTable(f, false);
                    }
                    ret["family_data"] = list;
                    return;
                }
                case "2":
                {
                    Family f;
                    if (!families.TryGetValue(Int(req, "id"), out f))
                    {
                        Fail(ret, "101");
                        return;
                    }
                    ret["family_data"] = FamilyTable(f, false);
                    return;
                }
                case "3":
                {
                    if (mine != null)
                    {
                        Fail(ret, "102");
                        return;
                    }
                    if (me.gameMoney < FamilyCreateGold || me.rmbMoney < FamilyCreateBone)
                    {
                        Fail(ret, "107");
                        return;
                    }
                    me.gameMoney -= FamilyCreateGold;
                    me.rmbMoney -= FamilyCreateBone;
                    mine = new Family();
                    mine.id = nextFamilyId++;
                    mine.name = Str(req, "family_name");
                    mine.declaration = Str(req, "declaration");
                    mine.leaderId = me.userId;
                    mine.created = Now();
                    families[mine.id] = mine;
                    JoinFamily(mine, me, FamilyLeader);
                    ret["money_data"] = MoneyTable(me);
                    break;
                }
                case "4":
                {
                    Family f;
                    if (!families.TryGetValue(Int(req, "id"), out f))
                    {
                        Fail(ret, "101");
                        return;
                    }
                    if (mine != null)
                    {
                        Fail(ret, "102");
                        return;
                    }
                    f.requests.RemoveAll(r => Int(r, "user_id") == me.userId);
                    JsonObject r = PosterRow(me);
                    r["id"] = nextFamilyRowId++;
                    r["plate"] = me.plate;
                    r["content"] = Str(req, "content");
                    r["gmt_create"] = Now();
                    f.requests.Add(r);
                    return;
                }
                case "5":
                {
                    Family f;
                    if (!families.TryGetValue(Int(req, "id") != 0 ? Int(req, "id") : me.familyId, out f))
                    {
                        Fail(ret, "101");
                        return;
                    }
                    ret["family_data"] = FamilyTable(f, true);
                    return;
                }
                case "6":
                {
                    // DonateMoneyUI gives the player's paid bones.
                    int money = Int(req, "donate_money");
                    if (mine == null || money <= 0 || !Spend(me, 2, money))
                    {
                        Fail(ret, mine == null ? "101" : "10003");
                        return;
                    }
                    me.familyDonate += money;
                    mine.donateMoney += money;
                    AddDynamic(mine, me, 1, 0, Nick(me), money.ToString(CultureInfo.InvariantCulture));
                    ret["money_data"] = MoneyTable(me);
                    break;
                }
                case "7":
                case "9":
                case "10":
                case "23":
                case "26":
                case "28":
                {
                    // Declaration 21, notice 12, board 13, name 0, position names 16, storage limit 24.
                    int power = cmd == "7" ? 21 : cmd == "9" ? 12 : cmd == "10" ? 13 : cmd == "23" ? 0 : cmd == "26" ? 16 : 24;
                    if (!FamilyPower(ret, mine, me, power))
                    {
                        return;
                    }
                    if (cmd == "23" && mine.donateMoney < FamilyRenameCost)
                    {
                        Fail(ret, "107");
                        return;
                    }
                    switch (cmd)
                    {
                        case "7": mine.declaration = Str(req, "declaration"); break;
                        case "23": mine.name = Str(req, "family_name"); mine.donateMoney -= FamilyRenameCost; break;
                        case "26": mine.positionNames = Str(req, "position"); break;
                        case "28": mine.contributionLimit = Int(req, "contribution_limit"); break;
                        default:
                        {
                            JsonObject row = PosterRow(me);
                            row["id"] = nextFamilyRowId++;
                            row["content"] = Str(req, "content");
                            row["gmt_create"] = Now();
                            (cmd == "9" ? mine.notices : mine.board).Add(row);
                            break;
                        }
                    }
                    break;
                }
                case "8":
                case "11":
                case "12":
                case "13":
                case "17":
                    if (mine == null)
                    {
                        Fail(ret, "101");
                        return;
                    }
                    break;
                case "14":
                case "15":
                case "16":
                case "24":
                {
                    // Fire 1, positions 11, hand over 14: on another member below one's own position.
                    int power = cmd == "14" ? 1 : cmd == "24" ? 14 : 11;
                    if (!FamilyPower(ret, mine, me, power))
                    {
                        return;
                    }
                    if (t == null || t == me || t.familyId != mine.id || (cmd != "24" && t.familyPosition >= me.familyPosition))
                    {
                        Fail(ret, "104");
                        return;
                    }
                    if (cmd == "14")
                    {
                        LeaveFamily(mine, t);
                        AddDynamic(mine, t, 7, 0, Nick(me), Nick(t));
                    }
                    else if (cmd == "24")
                    {
                        t.familyPosition = FamilyLeader;
                        me.familyPosition = FamilyMember;
                        mine.leaderId = t.userId;
                        AddDynamic(mine, t, 11, FamilyLeader, Nick(me), Nick(t));
                    }
                    else
                    {
                        int position = Int(req, "position");
                        if (position <= 0 || position >= me.familyPosition)
                        {
                            Fail(ret, "103");
                            return;
                        }
                        t.familyPosition = position;
                        AddDynamic(mine, t, cmd == "15" ? 5 : 6, position, Nick(me), Nick(t));
                    }
                    break;
                }
                case "18":
                    if (!FamilyPower(ret, mine, me, 8))
                    {
                        return;
                    }
                    foreach (int id in mine.members.ToList())
                    {
                        LeaveFamily(mine, Get(id));
                    }
                    families.Remove(mine.id);
                    ret["user_data"] = UserTable(me);
                    return;
                case "19":
                    if (mine == null)
                    {
                        Fail(ret, "101");
                        return;
                    }
                    if (me.userId == mine.leaderId && mine.members.Count > 1)
                    {
                        // The leader hands the family over before leaving it.
                        Fail(ret, "103");
                        return;
                    }
                    LeaveFamily(mine, me);
                    AddDynamic(mine, me, 4, 0, Nick(me));
                    if (mine.members.Count == 0)
                    {
                        families.Remove(mine.id);
                    }
                    ret["user_data"] = UserTable(me);
                    return;
                case "20":
                case "21":
                {
                    if (!FamilyPower(ret, mine, me, 6))
                    {
                        return;
                    }
                    JsonObject r = t == null ? null : mine.requests.FirstOrDefault(x => Int(x, "user_id") == t.userId);
                    if (r == null)
                    {
                        Fail(ret, "104");
                        return;
                    }
                    mine.requests.Remove(r);
                    if (cmd == "20")
                    {
                        XmlNode lv;
                        if (t.familyId != 0)
                        {
                            Fail(ret, "102");
                            return;
                        }
                        if (familyLevels.TryGetValue(mine.level, out lv) && mine.members.Count >= AttrInt(lv, "total_num"))
                        {
                            Fail(ret, "106");
                            return;
                        }
                        JoinFamily(mine, t, FamilyMember);
                        AddDynamic(mine, t, 3, FamilyMember, Nick(me), Nick(t));
                    }
                    break;
                }
                case "22":
                case "27":
                {
                    // From the level sent, the family's or its storage's own, to the next; a level up
                    // is paid from the family's money (the family's also from its liveness), as
                    // FamilyUpgradeItem and FamilyUpgradeStorageItem take them; the storage's level asks
                    // for the family's level of its row (family_lv).
                    if (!FamilyPower(ret, mine, me, 22))
                    {
                        return;
                    }
                    int to = (cmd == "22" ? Int(req, "level") : Int(req, "storage_level")) + 1;
                    XmlNode lv;
                    if (to != (cmd == "22" ? mine.level : mine.storageLevel) + 1
                        || !(cmd == "22" ? familyLevels : familyStorageLevels).TryGetValue(to, out lv) || AttrInt(lv, "family_lv") > mine.level || mine.donateMoney < AttrInt(lv, "money") || mine.liveness < AttrInt(lv, "liveness"))
                    {
                        Fail(ret, "106");
                        return;
                    }
                    mine.donateMoney -= AttrInt(lv, "money");
                    mine.liveness -= AttrInt(lv, "liveness");
                    if (cmd == "22")
                    {
                        mine.level = to;
                        AddDynamic(mine, me, 2, 0, Nick(me), to.ToString(CultureInfo.InvariantCulture));
                    }
                    else
                    {
                        mine.storageLevel = to;
                        AddDynamic(mine, me, 8, 0, Nick(me), to.ToString(CultureInfo.InvariantCulture));
                    }
                    break;
                }
                case "29":
                    // The rent, by a member who gave the family's storage limit (109), for
                    // FamilyStorageDays more from now or from the rent's end.
                    if (!FamilyPower(ret, mine, me, FamilyStoragePower))
                    {
                        return;
                    }
                    if (me.familyDonate < mine.contributionLimit)
                    {
                        Fail(ret, "109");
                        return;
                    }
                    if (!Spend(me, 1, FamilyStorageBones))
                    {
                        Fail(ret, "10003");
                        return;
                    }
                    me.familyStorageDue = (me.familyStorageDue > Clock ? me.familyStorageDue : Clock).AddDays(FamilyStorageDays);
                    ret["money_data"] = MoneyTable(me);
                    break;
                case "30":
                {
                    // "id_store" pairs: the player's pets put into the family storage (while the
                    // rent runs) or taken out to a floor.
                    if (mine == null)
                    {
                        Fail(ret, "101");
                        return;
                    }
                    Dictionary<JsonObject, int> moves = new Dictionary<JsonObject, int>();
                    foreach (string pair in Str(req, "pets_id").Split(',', StringSplitOptions.RemoveEmptyEntries))
                    {
                        string[] f = pair.Split('_');
                        int petId;
                        int store;
                        JsonObject pet;
                        if (f.Length != 2 || !int.TryParse(f[0], out petId) || !int.TryParse(f[1], out store) || !me.pets.TryGetValue(petId, out pet)
                            || (store == FamilyStore && me.familyStorageDue <= Clock))
                        {
                            Fail(ret, "1");
                            return;
                        }
                        moves[pet] = store;
                    }
                    foreach (KeyValuePair<JsonObject, int> move in moves)
                    {
                        move.Key["store"] = move.Value;
                    }
                    break;
                }
                default:
                    return;
            }
            if (me.familyId != 0 && families.ContainsKey(me.familyId))
            {
                ret["family_data"] = FamilyTable(families[me.familyId], true);
            }
            ret["user_data"] = UserTable(me);
        }

        /// <summary>
        /// Whether the player holds a power of cfg_family_power (its limit_position); else the
        /// answer fails with "no family" (101) or "no power" (103).
        /// </summary>
        private bool FamilyPower(JsonObject ret, Family mine, Account me, int power)
        {
            if (mine == null)
            {
                Fail(ret, "101");
                return false;
            }
            XmlNode row;
            int limit = familyPowers.TryGetValue(power, out row) ? AttrInt(row, "limit_position") : FamilyLeader;
            if (me.familyPosition < limit)
            {
                Fail(ret, "103");
                return false;
            }
            return true;
        }

        private void JoinFamily(Family f, Account a, int position)
        {
            f.members.Add(a.userId);
            a.familyId = f.id;
            a.familyPosition = position;
            a.familyDonate = 0;
            a.familyLiveness = 0;
            foreach (Family other in families.Values)
            {
                other.requests.RemoveAll(r => Int(r, "user_id") == a.userId);
            }
        }

        private static void LeaveFamily(Family f, Account a)
        {
            if (a == null)
            {
                return;
            }
            f.members.Remove(a.userId);
            a.familyId = 0;
            a.familyPosition = 0;
        }

        /// <summary>
        /// A news row: FamilyDynamicData decodes its param (Base64) and splits it on '|' into the
        /// arguments of FAMILY_DYNAMIC_type.
        /// </summary>
        private void AddDynamic(Family f, Account a, int type, int position, params string[] args)
        {
            JsonObject row = PosterRow(a);
            row["id"] = nextFamilyRowId++;
            row["type"] = type;
            row["param"] = Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(string.Join("|", args)));
            row["position"] = position;
            row["gmt_create"] = Now();
            f.dynamics.Add(row);
        }

        private static string Nick(Account a)
        {
            return Decode(a.nickName);
        }

        /// <summary>
        /// A daily task done: the member's liveness of the day and the family's rise.
        /// </summary>
        private void FamilyTaskDone(Account a)
        {
            Family f;
            if (families.TryGetValue(a.familyId, out f))
            {
                int add = Math.Max(0, Math.Min(FamilyTaskLiveness, FamilyDayLiveness - a.familyLiveness));
                a.familyLiveness += add;
                f.liveness += add;
            }
        }

        /// <summary>
        /// The family fields that a user table's user_data_json carries.
        /// </summary>
        private void FamilyUserFields(Account a, JsonObject j)
        {
            Family f;
            families.TryGetValue(a.familyId, out f);
            j["family_id"] = f == null ? 0 : f.id;
            j["family_name"] = f == null ? string.Empty : f.name;
            j["family_position"] = f == null ? 0 : a.familyPosition;
            j["donate_money"] = a.familyDonate;
            j["liveness"] = a.familyLiveness;
        }

        /// <summary>
        /// A family as FamilyInfoData.Parse reads it; full, with its members, notices, board,
        /// news and join requests in family_data_json.
        /// </summary>
        private JsonObject FamilyTable(Family f, bool full)
        {
            Account leader = Get(f.leaderId);
            JsonObject o = new JsonObject();
            o["id"] = f.id;
            o["family_name"] = f.name;
            o["donate_money"] = f.donateMoney;
            o["liveness"] = f.liveness;
            o["level"] = f.level;
            o["gmt_create"] = f.created;
            o["user_id"] = f.leaderId;
            JsonObject j = new JsonObject();
            j["head_img_ver"] = f.headImgVer;
            j["head_img"] = f.headImg;
            j["mem_data_cnt"] = f.members.Count;
            j["nick_name"] = leader == null ? string.Empty : leader.nickName;
            j["declaration"] = f.declaration;
            j["shop_level"] = f.shopLevel;
            j["storage_level"] = f.storageLevel;
            j["contribution_limit"] = f.contributionLimit;
            j["position"] = f.positionNames;
            if (full)
            {
                JsonObject mems = new JsonObject();
                foreach (int id in f.members)
                {
                    Account a = Get(id);
                    if (a == null)
                    {
                        continue;
                    }
                    JsonObject m = PosterRow(a);
                    m["plate"] = a.plate;
                    m["donate_money"] = a.familyDonate;
                    m["liveness"] = a.familyLiveness;
                    m["position"] = a.familyPosition;
                    m["storage_due_time"] = a.familyStorageDue == DateTime.MinValue ? string.Empty : Time(a.familyStorageDue);
                    mems[id.ToString(CultureInfo.InvariantCulture)] = m;
                }
                j["mem_data"] = mems;
                j["notice_data"] = Rows(f.notices);
                j["msg_board_data"] = Rows(f.board);
                j["dynamic_data"] = Rows(f.dynamics);
                j["request_data"] = Rows(f.requests);
            }
            o["family_data_json"] = j;
            return o;
        }

        private static JsonObject Rows(List<JsonObject> rows)
        {
            JsonObject o = new JsonObject();
            foreach (JsonObject r in rows)
            {
                o[Str(r, "id")] = r.DeepClone();
            }
            return o;
        }
    }
}
