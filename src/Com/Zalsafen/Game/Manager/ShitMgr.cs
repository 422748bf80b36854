/*
 * Caches ShitData records for each user, keyed first by user id and then by record id, and fills
 * them from server hashtables or one record at a time. ParseShit merges entries into a user's map:
 * it overwrites by id and keeps ids that the payload does not contain. For unknown users or ids,
 * the getters return null and RemoveShit does nothing, instead of throwing.
 */
using Com.Zalsafen.Common.Factory;
using Com.Zalsafen.Common.Tool;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Com.Zalsafen.Game.Manager
{
    public class ShitMgr
    {
        private static ShitMgr _i;
        private Dictionary<int, Dictionary<int, ShitData>> dict = new Dictionary<int, Dictionary<int, ShitData>>();

        public static ShitMgr i
        {
            get
            {
                if (_i == null)
                {
                    _i = new ShitMgr();
                }
                return _i;
            }
        }

        /// <summary>
        /// Reads only the "id" and "pos" keys of one entry.
        /// </summary>
        public ShitData ParseOne(Hashtable table)
        {
            return new ShitData
            {
                shitId = CommonUtils.GetVal<int>(table, "id"),
                pos = CommonUtils.GetVal<Vector3>(table, "pos"),
            };
        }

        public void ParseShit(int userId, Hashtable table)
        {
            // The user's map is created before the payload check, so after any ParseShit call
            // GetShitDict returns an empty map instead of null, even when "shit_data_json" is
            // absent.
            if (!dict.ContainsKey(userId)) { dict[userId] = new Dictionary<int, ShitData>(); }
            var shitJson = CommonUtils.GetVal<Hashtable>(table, "shit_data_json");
            if (shitJson == null) return;
            foreach (var key in shitJson.Keys)
            {
                var shitHash = CommonUtils.GetVal<Hashtable>(shitJson, key as string);
                var shit = ParseOne(shitHash);
                dict[userId][shit.shitId] = shit;
            }
        }

        public void AddShitData(int userId, ShitData data)
        {
            if (!dict.ContainsKey(userId)) { dict[userId] = new Dictionary<int, ShitData>(); }
            dict[userId][data.shitId] = data;
        }

        public ShitData GetShitData(int userId, int id)
        {
            if (!dict.ContainsKey(userId) || !dict[userId].ContainsKey(id))
            {
                return null;
            }
            return dict[userId][id];
        }

        /// <summary>
        /// Returns the live inner dictionary, so changes the caller makes alter the cache.
        /// </summary>
        public Dictionary<int, ShitData> GetShitDict(int userId)
        {
            if (!dict.ContainsKey(userId)) { return null; };
            return dict[userId];
        }

        public void RemoveShit(int userId, int id)
        {
            if (!dict.ContainsKey(userId) || !dict[userId].ContainsKey(id))
            {
                return;
            }
            dict[userId].Remove(id);
        }
    }
}
