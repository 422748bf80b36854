/*
 * Turns family actions into requests on a FamilyDto: each public method stamps the dto with msg
 * "family" and a command code, then takes one of three paths. The five list getters hand the dto
 * to FamilyMgr.i.RequestListCacheData, which decides how the data is served. RequestJoin and
 * DonateMoney always go to SendHTTPRequest. The rest check the static FamilyMgr.isTest flag; when
 * it is set, they mark the dto successful and fire its UI callback at once with no network call.
 * The caller owns the dto and its callback, and any reply reaches the UI through that callback.
 */
#region using

using Com.Zalsafen.Common.Logic;
using Com.Zalsafen.Common.Tool;
using Com.Zalsafen.Game.Dto;
using Com.Zalsafen.Game.Manager;
using Com.Zalsafen.Game.Tool;

#endregion

namespace Com.Zalsafen.Game.Logic
{
    /// <summary>
    /// Declares no fields of its own; the only state it reads is FamilyMgr.i, the static
    /// FamilyMgr.isTest flag and the dto it is handed.
    /// </summary>
    public class FamilyLogic : ABaseLogic
    {
        public void RequestJoin(FamilyDto dto)
        {
            // A repeat request is rejected locally with an alert and never reaches the server; msg
            // and cmd are left untouched in that case.
            if (FamilyMgr.i.HasSendRequest(dto))
            {
                TipMgr.i.Alert(LocalLang.REPEAT_REQUEST_JOIN_FAMILY);
                return;
            }
            // Stamped only after the duplicate check passes; there is no isTest branch here, so a
            // new request is always sent.
            dto.msg = "family";
            dto.cmd = "4";
            SendHTTPRequest(dto);
        }

        public void Search(FamilyDto dto)
        {
            dto.msg = "family";
            dto.cmd = "2";
            // msg and cmd are set before this check, so a test-mode callback sees the same routing
            // fields as a real reply would.
            if (FamilyMgr.isTest)
            {
                // IsSuccess is set first so it is already true when ExecuteUICallback is called;
                // no server data is filled in, so the callback gets only what the caller put on
                // the dto.
                dto.IsSuccess = true;
                dto.ExecuteUICallback();
            }
            else
            {
                SendHTTPRequest(dto);
            }
        }

        /// <summary>
        /// In test mode the UI callback fires with whatever list data the dto already carries.
        /// </summary>
        public void GetFamilyList(FamilyDto dto)
        {
            dto.msg = "family";
            dto.cmd = "1";
            if (FamilyMgr.isTest)
            {
                dto.IsSuccess = true;
                dto.ExecuteUICallback();
            }
            else
            {
                SendHTTPRequest(dto);
            }
        }

        /// <summary>
        /// No isTest branch: a donation is sent to the server even in test mode.
        /// </summary>
        public void DonateMoney(FamilyDto dto)
        {
            dto.msg = "family";
            dto.cmd = "6";
            SendHTTPRequest(dto);
        }

        /// <summary>
        /// Goes through FamilyMgr.i.RequestListCacheData instead of SendHTTPRequest, so any network
        /// step is left to FamilyMgr; msg and cmd must be set first because that call receives the
        /// dto.
        /// </summary>
        public void GetFamilyNotice(FamilyDto familyDto)
        {
            familyDto.msg = "family";
            familyDto.cmd = "8";
            FamilyMgr.i.RequestListCacheData(familyDto);
        }

        /// <summary>
        /// Same cache-backed path as GetFamilyNotice, with command "12".
        /// </summary>
        public void GetDynamic(FamilyDto familyDto)
        {
            familyDto.msg = "family";
            familyDto.cmd = "12";
            FamilyMgr.i.RequestListCacheData(familyDto);
        }

        /// <summary>
        /// Same cache-backed path, command "11"; isTest is not consulted on this path.
        /// </summary>
        public void GetMsgBorad(FamilyDto familyDto)
        {
            familyDto.msg = "family";
            familyDto.cmd = "11";
            FamilyMgr.i.RequestListCacheData(familyDto);
        }

        /// <summary>
        /// Cache-backed like the other list getters, command "13".
        /// </summary>
        public void GetMsgMem(FamilyDto familyDto)
        {
            familyDto.msg = "family";
            familyDto.cmd = "13";
            FamilyMgr.i.RequestListCacheData(familyDto);
        }

        /// <summary>
        /// Last of the five cache-backed getters; command "17".
        /// </summary>
        public void GetMemRequest(FamilyDto familyDto)
        {
            familyDto.msg = "family";
            familyDto.cmd = "17";
            FamilyMgr.i.RequestListCacheData(familyDto);
        }

        /// <summary>
        /// In test mode success is reported without anything being created on the server.
        /// </summary>
        public void CreateFamily(FamilyDto familyDto)
        {
            familyDto.msg = "family";
            familyDto.cmd = "3";
            if (FamilyMgr.isTest)
            {
                familyDto.IsSuccess = true;
                familyDto.ExecuteUICallback();
            }
            else
            {
                SendHTTPRequest(familyDto);
            }
        }

        /// <summary>
        /// In test mode the callback fires with no family info loaded.
        /// </summary>
        public void GetFamilyInfo(FamilyDto familyDto)
        {
            familyDto.msg = "family";
            familyDto.cmd = "5";
            if (FamilyMgr.isTest)
            {
                familyDto.IsSuccess = true;
                familyDto.ExecuteUICallback();
            }
            else
            {
                SendHTTPRequest(familyDto);
            }
        }

        /// <summary>
        /// PublicDeclaration, PublicNotice and PublicMsg differ only in command code ("7", "9",
        /// "10"); any text to publish must already be on the dto, as nothing is added here.
        /// </summary>
        public void PublicDeclaration(FamilyDto familyDto)
        {
            familyDto.msg = "family";
            familyDto.cmd = "7";
            if (FamilyMgr.isTest)
            {
                familyDto.IsSuccess = true;
                familyDto.ExecuteUICallback();
            }
            else
            {
                SendHTTPRequest(familyDto);
            }
        }

        public void PublicNotice(FamilyDto familyDto)
        {
            familyDto.msg = "family";
            familyDto.cmd = "9";
            if (FamilyMgr.isTest)
            {
                familyDto.IsSuccess = true;
                familyDto.ExecuteUICallback();
            }
            else
            {
                SendHTTPRequest(familyDto);
            }
        }

        /// <summary>
        /// Like the other publish methods, only the routing fields are set here.
        /// </summary>
        public void PublicMsg(FamilyDto familyDto)
        {
            familyDto.msg = "family";
            familyDto.cmd = "10";
            if (FamilyMgr.isTest)
            {
                familyDto.IsSuccess = true;
                familyDto.ExecuteUICallback();
            }
            else
            {
                SendHTTPRequest(familyDto);
            }
        }

        /// <summary>
        /// Dismiss ("18") and Exit ("19") share the test-mode path, so in test mode the UI sees
        /// success with no change on the server.
        /// </summary>
        public void DismissFamily(FamilyDto familyDto)
        {
            familyDto.msg = "family";
            familyDto.cmd = "18";
            if (FamilyMgr.isTest)
            {
                familyDto.IsSuccess = true;
                familyDto.ExecuteUICallback();
            }
            else
            {
                SendHTTPRequest(familyDto);
            }
        }

        public void ExitFamily(FamilyDto familyDto)
        {
            familyDto.msg = "family";
            familyDto.cmd = "19";
            if (FamilyMgr.isTest)
            {
                familyDto.IsSuccess = true;
                familyDto.ExecuteUICallback();
            }
            else
            {
                SendHTTPRequest(familyDto);
            }
        }

        /// <summary>
        /// FireMem, RaisePosition and DemotionPosition ("14", "15", "16") read no member fields;
        /// the caller must put the target on the dto.
        /// </summary>
        public void FireMem(FamilyDto familyDto)
        {
            familyDto.msg = "family";
            familyDto.cmd = "14";
            if (FamilyMgr.isTest)
            {
                familyDto.IsSuccess = true;
                familyDto.ExecuteUICallback();
            }
            else
            {
                SendHTTPRequest(familyDto);
            }
        }

        public void RaisePosition(FamilyDto familyDto)
        {
            familyDto.msg = "family";
            familyDto.cmd = "15";
            if (FamilyMgr.isTest)
            {
                familyDto.IsSuccess = true;
                familyDto.ExecuteUICallback();
            }
            else
            {
                SendHTTPRequest(familyDto);
            }
        }

        public void DemotionPosition(FamilyDto familyDto)
        {
            familyDto.msg = "family";
            familyDto.cmd = "16";
            if (FamilyMgr.isTest)
            {
                familyDto.IsSuccess = true;
                familyDto.ExecuteUICallback();
            }
            else
            {
                SendHTTPRequest(familyDto);
            }
        }

        /// <summary>
        /// AgreeRequest ("20") and IgnoreRequest ("21") set nothing beyond msg and cmd, so the
        /// caller must fill in which request is answered.
        /// </summary>
        public void AgreeRequest(FamilyDto familyDto)
        {
            familyDto.msg = "family";
            familyDto.cmd = "20";
            if (FamilyMgr.isTest)
            {
                familyDto.IsSuccess = true;
                familyDto.ExecuteUICallback();
            }
            else
            {
                SendHTTPRequest(familyDto);
            }
        }

        public void IgnoreRequest(FamilyDto familyDto)
        {
            familyDto.msg = "family";
            familyDto.cmd = "21";
            if (FamilyMgr.isTest)
            {
                familyDto.IsSuccess = true;
                familyDto.ExecuteUICallback();
            }
            else
            {
                SendHTTPRequest(familyDto);
            }
        }

        /// <summary>
        /// UpgrateFamily ("22") and UpgrateFamilyStorage ("27") use codes that are not adjacent;
        /// each code is fixed here and must match what the server expects.
        /// </summary>
        public void UpgrateFamily(FamilyDto familyDto)
        {
            familyDto.msg = "family";
            familyDto.cmd = "22";
            if (FamilyMgr.isTest)
            {
                familyDto.IsSuccess = true;
                familyDto.ExecuteUICallback();
            }
            else
            {
                SendHTTPRequest(familyDto);
            }
        }

        public void UpgrateFamilyStorage(FamilyDto familyDto)
        {
            familyDto.msg = "family";
            familyDto.cmd = "27";
            if (FamilyMgr.isTest)
            {
                familyDto.IsSuccess = true;
                familyDto.ExecuteUICallback();
            }
            else
            {
                SendHTTPRequest(familyDto);
            }
        }

        /// <summary>
        /// Renames use "23" for the family name and "26" for position names in
        /// ModifyFamilyPositionName.
        /// </summary>
        public void ModifyFamilyName(FamilyDto familyDto)
        {
            familyDto.msg = "family";
            familyDto.cmd = "23";
            if (FamilyMgr.isTest)
            {
                familyDto.IsSuccess = true;
                familyDto.ExecuteUICallback();
            }
            else
            {
                SendHTTPRequest(familyDto);
            }
        }

        /// <summary>
        /// The transfer target is whatever the caller put on the dto.
        /// </summary>
        public void TransferFamily(FamilyDto familyDto)
        {
            familyDto.msg = "family";
            familyDto.cmd = "24";
            if (FamilyMgr.isTest)
            {
                familyDto.IsSuccess = true;
                familyDto.ExecuteUICallback();
            }
            else
            {
                SendHTTPRequest(familyDto);
            }
        }

        public void ModifyFamilyPositionName(FamilyDto familyDto)
        {
            familyDto.msg = "family";
            familyDto.cmd = "26";
            if (FamilyMgr.isTest)
            {
                familyDto.IsSuccess = true;
                familyDto.ExecuteUICallback();
            }
            else
            {
                SendHTTPRequest(familyDto);
            }
        }

        /// <summary>
        /// The storage actions use "28" to "30": setting the use limit, opening storage and saving
        /// pets.
        /// </summary>
        public void SetUseStorageLimit(FamilyDto familyDto)
        {
            familyDto.msg = "family";
            familyDto.cmd = "28";
            if (FamilyMgr.isTest)
            {
                familyDto.IsSuccess = true;
                familyDto.ExecuteUICallback();
            }
            else
            {
                SendHTTPRequest(familyDto);
            }
        }

        public void OpenStorage(FamilyDto familyDto)
        {
            familyDto.msg = "family";
            familyDto.cmd = "29";
            if (FamilyMgr.isTest)
            {
                familyDto.IsSuccess = true;
                familyDto.ExecuteUICallback();
            }
            else
            {
                SendHTTPRequest(familyDto);
            }
        }

        /// <summary>
        /// Highest command code in the class; in test mode the UI is told the save succeeded even
        /// though nothing is stored.
        /// </summary>
        public void SaveStoragePets(FamilyDto familyDto)
        {
            familyDto.msg = "family";
            familyDto.cmd = "30";
            if (FamilyMgr.isTest)
            {
                familyDto.IsSuccess = true;
                familyDto.ExecuteUICallback();
            }
            else
            {
                SendHTTPRequest(familyDto);
            }
        }
    }
}
