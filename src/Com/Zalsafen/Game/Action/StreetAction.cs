/*
 * Handles street replies. Command "1" success parses the street record into StreetMgr and saves it
 * to file. Command "2" builds the list of other users on the street from two tables. First come
 * entries from "near" changed within the last three days, each added to the front. Then come
 * entries from "user_data" whose key is not in "near", each added to the back. Every entry skips
 * the current user. Each entry with pet data gets that pet as its main pet, with health set to
 * 100. DoNative hides the wait UI and reports a failed search to StreetMgr.
 */
using System;
using Com.Zalsafen.Common.Action;
using Com.Zalsafen.Common.Tool;
using Com.Zalsafen.Game.Dto;
using Com.Zalsafen.Game.Manager;
using Com.Zalsafen.Game.Tool;

namespace Com.Zalsafen.Game.Action
{
    using System.Collections;

    public class StreetAction : AbstractBaseAction
    {
        public StreetAction() { }


        public override void DoSuccess(BaseDto dto)
        {
            // The base handler runs before logging and dispatch. Commands other than "1" and "2"
            // stop after it.
            base.DoSuccess(dto);
            DebugTool.Log("[StreetAction.DoSuccess]");
            switch (dto.cmd)
            {
                case "1": { GetRecordSuccess(dto); break; }
                case "2": OnGetOnline(dto); break;
            }
        }

        void OnGetOnline(BaseDto dto)
        {
            // Each value in "near" is a table holding "gmt_modified", "user_data" and "pets_data"
            // for one user.
            Hashtable near = dto.resposeJSON.GetRecd<Hashtable>("near");
            Hashtable allUserData = dto.resposeJSON.GetRecd<Hashtable>("user_data");
            if (near != null)
            {
                foreach (var item in near.Keys)
                {
                    Hashtable userJson = CommonUtils.GetVal<Hashtable>(near, (string)item);
                    string dateStr = CommonUtils.GetVal<string>(userJson, "gmt_modified");
                    // The age is measured against local DateTime.Now. For example, an entry
                    // modified four days ago gives TotalDays of about 4, which is more than 3, so
                    // it is skipped. An entry from 2.5 days ago is kept.
                    DateTime date = CommonUtils.DateParse(dateStr);
                    DateTime dateNow = DateTime.Now;
                    var spanTime = dateNow.Subtract(date);
                    if (spanTime.TotalDays > 3)
                    {
                        continue;
                    }
                    var userDataFrame = CommonUtils.GetVal<Hashtable>(userJson, "user_data");
                    var petsDataFrame = CommonUtils.GetVal<Hashtable>(userJson, "pets_data");
                    UserData userData = UserMgr.i.ParseUserData(userDataFrame, false);
                    // Your own user is never added to the street list, even when the server
                    // includes it.
                    if (userData.userId == UserMgr.i.MyUserId)
                    {
                        continue;
                    }

                    if (petsDataFrame != null)
                    {
                        var mainPet = PetDataMgr.i.ParsePetData(petsDataFrame, false);
                        // Health is forced to 100 for every pet shown on the street, whatever
                        // value was parsed.
                        mainPet.m_health.mValue = 100;
                        userData.AddPetData(mainPet);
                        // The parsed pet becomes the user's main pet. Its id and type are copied
                        // so the main-pet fields match the added pet.
                        userData.m_nMainPetID = mainPet.m_PetId;
                        userData.m_nMainPetType = mainPet.m_PetType;
                    }
                    
                    // Near users go to the front, so they come before the users added from
                    // "user_data" below.
                    StreetMgr.i.AddStreetUserFirst(userData);
                }
            }

            if (allUserData != null)
            {
                foreach (var item in allUserData.Keys)
                {
                    if (near != null)
                    {
                        // The check is against near's keys, not against what was added. So a near
                        // entry dropped as too old is also left out here.
                        if (near.ContainsKey(item))
                            continue;
                    }

                    // Entries in "user_data" use the same nesting as "near": an outer table per
                    // user holding "user_data" and "pets_data".
                    var userDataframe = CommonUtils.GetVal<Hashtable>(allUserData, (string)item);
                    var userJson = CommonUtils.GetVal<Hashtable>(userDataframe, "user_data");
                    var petsDataFrame = CommonUtils.GetVal<Hashtable>(userDataframe, "pets_data");
                    UserData userData = UserMgr.i.ParseUserData(userJson, false);
                    if (userData.userId == UserMgr.i.MyUserId)
                    {
                        continue;
                    }

                    if (petsDataFrame != null)
                    {
                        var mainPet = PetDataMgr.i.ParsePetData(petsDataFrame, false);
                        mainPet.m_health.mValue = 100;
                        userData.AddPetData(mainPet);
                        userData.m_nMainPetID = mainPet.m_PetId;
                        userData.m_nMainPetType = mainPet.m_PetType;
                    }
                
                    StreetMgr.i.AddStreetUserLast(userData);
                }
            }

        }

        public override void DoFail(BaseDto dto)
        {
            base.DoFail(dto);
            DebugTool.Log("[StreetAction.DoFail]");
            switch (dto.cmd)
            {
                case "1": { GetRecordFail(dto); break; }
            }
        }

        public override void DoNative(BaseDto dto)
        {
            base.DoNative(dto);
            DebugTool.Log("[StreetAction.DoNative]");
            // Hiding the wait indicator comes before FindFail, so the UI does not stay blocked
            // after the search ends.
            UIParent.GetUI<WaitUI>().SetShow(false);
            StreetMgr.i.FindFail();
        }

        private void GetRecordSuccess(BaseDto dto)
        {
            StreetMgr.i.ParseStreetDto(dto);
            // Saving follows parsing, so the file gets the record just parsed from this reply.
            StreetMgr.i.SaveStreetToFile(false);
        }

        private void GetRecordFail(BaseDto dto) { }
    }
}
