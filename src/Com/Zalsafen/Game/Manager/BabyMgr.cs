/*
 * Collects baby data from server responses into babyDict, keyed by baby id, and parses each baby's
 * pets through PetDataMgr. Check then hands one pending baby at a time to SelectPetUI, removing it
 * from the dictionary as it does so.
 */
using System.Collections.Generic;
using System;
using System.Collections;
using Com.Zalsafen.Game.Tool;
using Com.Zalsafen.Game.Data;
using Com.Zalsafen.Common.JSON;
using Com.Zalsafen.Common.Tool;

namespace Com.Zalsafen.Game.Manager
{
    public class BabyMgr
    {
        #region 初始化和单件
        private static BabyMgr _i;

        //key =babyid
        public Dictionary<int, BabyData> babyDict = new Dictionary<int, BabyData>();
        public BabyMgr()
        {

        }

        public static BabyMgr i
        {
            get
            {
                if (_i == null)
                {
                    _i = new BabyMgr();
                }
                return _i;
            }
        }
        #endregion

        /// <summary>
        /// Reads baby_data.baby_data_json, whose keys are baby ids. Entries without pets_data and
        /// keys that parse to 0 are skipped, and a baby with an existing id replaces the old one.
        /// Nothing is cleared first, so babies from earlier responses remain.
        /// </summary>
        public void Parse(BaseDto dto)
        {

            JSONObject json = dto.resposeJSON;
            Hashtable table = json.GetRecd<Hashtable>("baby_data");
            if (table == null)
            {
                return;
            }

            Hashtable datasTable = CommonUtils.GetVal<Hashtable>(table, "baby_data_json");
            if (datasTable != null)
            {
                if (datasTable.Count > 0)
                {
                    IDictionaryEnumerator e = datasTable.GetEnumerator();
                    while (e.MoveNext())
                    {
                        string key = e.Key as string;
                        Hashtable dataTable = CommonUtils.GetVal<Hashtable>(datasTable, key);
                        BabyData baby = ParseBabyData(dataTable);
                        if (baby == null)
                        {
                            continue;
                        }
                        baby.babyId = CommonUtils.ParseInt(key);
                        if (baby.babyId == 0)
                        {
                            continue;
                        }
                        babyDict[baby.babyId] = baby;
                    }
                }
            }

        }

        /// <summary>
        /// Returns null when the table has no pets_data, which Parse uses to skip the entry. Each
        /// pet goes into petsDict under its pet id and is also passed to AddPetData.
        /// </summary>
        public BabyData ParseBabyData(Hashtable table)
        {
            BabyData baby = new BabyData();
            baby.userId = CommonUtils.GetVal<int>(table, "user_id");
            baby.tUserId = CommonUtils.GetVal<int>(table, "t_user_id");
            baby.baby = CommonUtils.GetVal<int>(table, "baby");
            baby.adoptUserId = CommonUtils.GetVal<int>(table, "adopt_user_id");
            baby.adoptPetsId = CommonUtils.GetVal<int>(table, "adopt_pets_id");
            baby.birthTime = CommonUtils.GetVal<DateTime>(table, "birth_time");
            Hashtable petTable = CommonUtils.GetVal<Hashtable>(table, "pets_data");
            if (petTable != null)
            {
                IDictionaryEnumerator e = petTable.GetEnumerator();
                while (e.MoveNext())
                {
                    string key = e.Key as string;
                    Hashtable dataTable = CommonUtils.GetVal<Hashtable>(petTable, key);
                    PetData pet = PetDataMgr.i.ParsePetData(dataTable, false);
                    baby.petsDict[pet.m_PetId] = pet;
                    baby.AddPetData(pet);
                }
            }
            else
            {
                return null;
            }
            return baby;
        }

        /// <summary>
        /// Runs only when babies are pending and no SelectPetUI is open. It picks the first baby
        /// marked IsMyFirst, or else the last one enumerated: with three unmarked babies, last
        /// reaches 2 on the third and that baby is chosen. The chosen baby is removed before the UI
        /// opens, and the loop breaks at once, so the removal does not disturb enumeration.
        /// </summary>
        public void Check()
        {
            if (i.babyDict.Count > 0 && SelectPetUI.i == null)
            {
                int total = i.babyDict.Count;
                int last = 0;
                Dictionary<int, BabyData>.Enumerator enumerator = i.babyDict.GetEnumerator();
                while (enumerator.MoveNext())
                {
                    BabyData baby = enumerator.Current.Value;
                    if (baby.IsMyFirst || last == total - 1)
                    {
                        i.babyDict.Remove(baby.babyId);
                        SelectPetUI.OpenUI(baby);
                        break;
                    }
                    last++;
                }
            }
        }
    }
}
