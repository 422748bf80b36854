// Stand-in for the game's server: pets that leave their owner, recycled or donated to a job (msg "pets", cmds 21, 23).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.Json.Nodes;
using System.Xml;

namespace GameServer
{
    public partial class GameData
    {
        // PetConst.PET_DONATE_LEVEL: the level a pet needs to be donated.
        private const int DonateLevel = 15;

        /// <summary>
        /// A pet's level, as a test sets it by its own call.
        /// </summary>
        public void SetPetLevel(int petId, int level)
        {
            lock (sync)
            {
                int ownerId;
                if (petOwner.TryGetValue(petId, out ownerId))
                {
                    Get(ownerId).pets[petId]["level"] = level;
                }
            }
        }

        /// <summary>
        /// cmd 21: the player gives up the pets of pets_id ("7_9"); one of the player's pets
        /// stays, and the main pet, if given up, passes to it.
        /// </summary>
        private void Recycle(JsonObject req, Account me, JsonObject ret)
        {
            List<int> ids = new List<int>();
            foreach (string s in Str(req, "pets_id").Split('_', StringSplitOptions.RemoveEmptyEntries))
            {
                int id;
                ids.Add(int.TryParse(s, out id) ? id : 0);
            }
            if (me == null || ids.Count == 0 || ids.Any(id => !me.pets.ContainsKey(id)) || ids.Distinct().Count() >= me.pets.Count)
            {
                Fail(ret, "2");
                return;
            }
            GiveUp(me, ids);
            Console.WriteLine("[GameData.Recycle] user " + me.userId + " gives up pets " + Str(req, "pets_id"));
        }

        /// <summary>
        /// cmd 23: the player donates a pet of the donate level, not the last one, to one of the
        /// jobs that donate_job.xml names for its type, and gets one of the blessings
        /// that donate_job_blessing.xml names for the job (bag_data).
        /// </summary>
        private void Donate(JsonObject req, Account me, JsonObject ret)
        {
            JsonObject pet;
            int petId = Int(req, "pets_id");
            string job = Str(req, "donate_job");
            if (me == null || !me.pets.TryGetValue(petId, out pet) || me.pets.Count < 2 || Int(pet, "level") < DonateLevel)
            {
                Fail(ret, "2");
                return;
            }
            string jobs = TableAttr("donate_job.xml", Str(pet, "type"), "donate_job");
            string blessing = TableAttr("donate_job_blessing.xml", job, "blessing");
            if (!jobs.Split(',').Contains(job) || blessing.Length == 0)
            {
                Fail(ret, "3");
                return;
            }
            // "item_weight" entries: one item, by weight.
            string[][] entries = blessing.Split(',').Select(e => e.Split('_')).ToArray();
            int roll = random.Next(entries.Sum(e => int.Parse(e[1], CultureInfo.InvariantCulture)));
            string itemId = entries[0][0];
            foreach (string[] e in entries)
            {
                roll -= int.Parse(e[1], CultureInfo.InvariantCulture);
                if (roll < 0)
                {
                    itemId = e[0];
                    break;
                }
            }
            GiveUp(me, new int[] { petId });
            JsonObject item = GiveItem(me, itemId, 1);
            JsonObject bag = new JsonObject();
            bag[itemId + "_" + Str(item, "idx")] = item.DeepClone();
            ret["bag_data"] = bag;
            Console.WriteLine("[GameData.Donate] user " + me.userId + " donates pet " + petId + " to job " + job + ": " + itemId);
        }

        /// <summary>
        /// The pets leave the account; the main pet, if one of them, passes to a pet that stays.
        /// </summary>
        private void GiveUp(Account me, IEnumerable<int> ids)
        {
            foreach (int id in ids)
            {
                me.pets.Remove(id);
                petOwner.Remove(id);
            }
            if (!me.pets.ContainsKey(me.mainPetId))
            {
                me.mainPetId = me.pets.Keys.First();
            }
        }

        /// <summary>
        /// An attribute of the row with the id in one of the game's tables copied beside the
        /// build (tables/), or "".
        /// </summary>
        private static string TableAttr(string file, string id, string attr)
        {
            string path = Path.Combine(AppContext.BaseDirectory, "tables", file);
            if (!File.Exists(path))
            {
                return string.Empty;
            }
            XmlDocument doc = new XmlDocument();
            doc.Load(path);
            foreach (XmlNode node in doc.DocumentElement.ChildNodes)
            {
                if (node.Attributes != null && node.Attributes["id"] != null && node.Attributes["id"].Value == id && node.Attributes[attr] != null)
                {
                    return node.Attributes[attr].Value;
                }
            }
            return string.Empty;
        }
    }
}
