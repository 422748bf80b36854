/*
 * Handles pet server responses. Commands 100 to 103 are first forwarded to the registered practice
 * action and go no further. Every other cmd is parsed into a PetDto and routed to the manager or
 * logic that owns that data. Adoption start and end change UserMgr's user and pet records
 * directly, while name and gender edits are applied on the main thread from the PetDto fields.
 * Failures pass through the same forwarding step, then show a dirty-word alert for two commands
 * only.
 */
namespace Com.Zalsafen.Game.Action
{
    using Com.Zalsafen.Common.Action;
    using Com.Zalsafen.Game.Dto;
    using Com.Zalsafen.Game.Logic;
    using Com.Zalsafen.Game.Manager;
    using Com.Zalsafen.Game.Tool;
    using System;
    using System.Collections;

    public class PetAction : AbstractBaseAction
    {
        /// <summary>
        /// base.DoSuccess runs before the practice check, so it also sees commands 100 to 103.
        /// Commands with no case, as well as 11 and 21, do nothing after the PetDto parse.
        /// </summary>
        public override void DoSuccess(BaseDto dto)
        {
            base.DoSuccess(dto);
            if (this.PreDealAction(dto))
            {
                return;
            }
            PetDto petDto = dto.ParseDto<PetDto>();
            string cmd = dto.cmd;
            switch (cmd)
            {
                case "1":
                {
                    // t_user_id is read from the sent request rather than the response, to pick
                    // whose pets PetLogic parses.
                    int num = dto.resposeJSON.GetSend<int>("t_user_id");
                    UserData user = UserMgr.i.GetUserData(num);
                    base.client.logicMgr.GetLogic<PetLogic>().ParsePetsData(dto.resposeJSON, user);
                    break;
                }
                case "4":
                {
                    // The checks run in this order, so a non-null petName replaces a nickname just
                    // taken from nickyNamePair; the gender change is independent of both.
                    GameBridge.yxClient.DispatchToMainThread(delegate (object param) {
                        if ((petDto.nickyNamePair != null) && petDto.nickyNamePair.HasModify())
                        {
                            petDto.petData.m_NickName = petDto.nickyNamePair.GetInputValue();
                        }
                        if ((petDto.sexChange != null) && petDto.sexChange.HasModify())
                        {
                            petDto.petData.m_Gender = petDto.sexChange.GetNewSex();
                        }
                        if (petDto.petName != null)
                        {
                            petDto.petData.m_NickName = petDto.petName;
                        }
                    }, null);
                    break;
                }
                case "6":
                {
                    GameBridge.yxClient.DispatchToMainThread(delegate (object param) {
                        TipMgr.i.Alert(LocalLang.ADOPT_SUCESS);
                    }, null);
                    // The pet is looked up under its owner tUserId. If found, it is added to the
                    // local user's pets, with the local user as adopter and an end time 12 hours
                    // after local DateTime.Now. The success alert is queued even when the pet is
                    // not found.
                    PetData data2 = UserMgr.i.GetUserData(petDto.tUserId).GetPetData(petDto.tPetId);
                    if (data2 != null)
                    {
                        UserMgr.i.MyUserData.AddPetData(data2);
                        data2.m_AdoptUserId = UserMgr.i.MyUserId;
                        data2.m_AdoptEndTime = DateTime.Now.AddHours(12.0);
                    }
                    break;
                }
                case "7":
                {
                    // Ends an adoption: the pet is found in the local user's pets, its adopter is
                    // reset to 0 and its end time to now, and it is removed from user tUserId's
                    // data. An unknown pet id changes nothing.
                    PetData data = UserMgr.i.MyUserData.GetPetData(petDto.tPetId);
                    if (data != null)
                    {
                        data.m_AdoptUserId = 0;
                        data.m_AdoptEndTime = DateTime.Now;
                        UserData data4 = UserMgr.i.GetUserData(petDto.tUserId);
                        data4.RemovePetData(data);
                    }
                    break;
                }
                case "3":
                case "18":
                    PetCareMgr.i.ParseCareData(petDto.resposeJSON);
                    break;

                case "17":
                    PetCareMgr.i.ParseBatheData(petDto.resposeJSON);
                    break;

                case "11":
                    break;

                case "12":
                    PetDataMgr.i.ParsePetData(dto.resposeJSON);
                    break;

                case "15":
                    ParkMgr.i.ParseParkPetsData(dto.resposeJSON);
                    break;

                case "16":
                    // RaceMgr.i.isNeedParse decides which manager receives this data; when it is
                    // false, the data goes to GiftMgr.
                    if (RaceMgr.i.isNeedParse)
                    {
                        RaceMgr.i.ParseFrdPetsData(dto.resposeJSON);
                    }
                    else
                    {
                        GiftMgr.i.ParseGiftPetsData(dto.resposeJSON);
                    }
                    break;

                case "2":
                    PetDataMgr.i.ParsePetData(dto.resposeJSON.GetRecd<Hashtable>("pets_data"), true);
                    break;

                case "19":
                    PetDataMgr.i.ParsePetData(dto.resposeJSON.GetRecd<Hashtable>("pets_data"), true);
                    break;

                case "20":
                    PetCareMgr.i.ParseBatheData(petDto.resposeJSON);
                    break;

                case "21":
                    break;

                case "22":
                    UserMgr.i.ParseUserData(petDto.resposeJSON);
                    break;

                case "23":
                    PetDonateMgr.i.ParsePetDonateMsg(petDto.resposeJSON);
                    break;
            }
        }

        public override void DoFail(BaseDto dto)
        {
            base.DoFail(dto);
            if (this.PreDealAction(dto))
            {
                return;
            }
            // Compares on the string form of retType. Only cmd 2 and 4 raise LocalLang.DIRTY_WORD
            // for 10007; all other failures stay silent here.
            if (((dto.cmd == "2") || (dto.cmd == "4")) && (dto.retType.ToString() == "10007"))
            {
                TipMgr.i.Alert(LocalLang.DIRTY_WORD);
            }
        }

        /// <summary>
        /// Returns true for cmd 100 to 103, telling DoSuccess and DoFail to stop. The dto goes to
        /// the action registered as "practice", to its DoSuccess or DoFail by the IsSuccess and
        /// IsFail flags. If there is no such action, or neither flag is set, the command is still
        /// consumed without effect.
        /// </summary>
        private bool PreDealAction(BaseDto dto)
        {
            string cmd = dto.cmd;
            switch (cmd)
            {
                case "100":
                case "101":
                case "102":
                case "103":
                {
                    BaseAction action = base.actionMgr.GetAction("practice");
                    if (action != null)
                    {
                        PracticeAction action2 = action as PracticeAction;
                        if (dto.IsSuccess)
                        {
                            action2.DoSuccess(dto);
                        }
                        else if (dto.IsFail)
                        {
                            action2.DoFail(dto);
                        }
                    }
                    return true;
                }
            }
            return false;
        }
    }
}
