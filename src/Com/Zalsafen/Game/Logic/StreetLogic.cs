/*
 * Sends street requests that carry the device location and the current pet. GetRecord uses cmd 1
 * and sends record, cnt and plate, plus the selected pet's id, type and clothes string. GetOnline
 * uses cmd 2 and sends the stored location for the selected pet. Both convert coordinates to
 * integers in units of 1/100000 degree.
 */
using Com.Zalsafen.Game.Manager;
using Com.Zalsafen.Common.Dto;
using Com.Zalsafen.Common.Logic;
using Com.Zalsafen.Game.Dto;
using Com.Zalsafen.Game.Tool;
using Com.Zalsafen.Common.JSON;
using UnityEngine;

namespace Com.Zalsafen.Game.Logic
{
    public class StreetLogic : ABaseLogic
    {
        public StreetLogic()
        {
            
        }

        public void GetRecord(int record, int plate = -1, ParamDtoDelegate callback = null, bool isFirst = false)
        {
            // This short overload fixes cnt at -1 and passes the other arguments on unchanged.
            GetRecord(record, -1, plate, callback, isFirst);
        }
        /// <summary>
        /// get street record 
        /// <param name="record"></param>
        /// </summary>
        public void GetRecord(int record, int cnt, int plate, ParamDtoDelegate callback = null, bool isFirst = false)
        {
            StreetDto streetDto = GameTool.GetDto<StreetDto>();
            streetDto.msg = "street";
            streetDto.cmd = "1";
            streetDto.m_nRecord = record;
            streetDto.m_nCnt = cnt;
            streetDto.m_nPlate = plate;
            streetDto.isFirst = isFirst;
            streetDto.uiCallback = callback;
            // Degrees are multiplied by 100000 and floored, keeping five decimals. Example:
            // latitude 31.2304567 becomes 3123045, and -0.000015 becomes -2, because FloorToInt
            // rounds toward negative infinity.
            streetDto.latitude = Mathf.FloorToInt(Global.i.locationInfo.latitude * 100000);
			streetDto.longitude = Mathf.FloorToInt(Global.i.locationInfo.longitude * 100000);

			// Pet fields are attached only when a pet is selected; otherwise the request goes out
			// without them.
			PetData curPetData = UserMgr.i.MyUserData.CurSelPetData;
			if (curPetData != null)
			{
				streetDto.petsId = curPetData.m_PetId;
				streetDto.mainPetsType = curPetData.m_PetType;
				streetDto.petsClothes = BagMgr.i.GetPetClothesStringUnderline(curPetData);
			}

            SendHTTPRequest(streetDto);
        }

        public void GetOnline()
        {
            // Reports the location currently stored in Global.i.locationInfo.
            GetLastLocationCall(Global.i.locationInfo, null);
        }

		/// <summary>
		/// 获取最近的坐标
		/// </summary>
		/// <param name="info">Info.</param>
		/// <param name="param">Parameter.</param>
		private void GetLastLocationCall(LocationInfo info, object param)
		{
			StreetDto streetDto = GameTool.GetDto<StreetDto>();
			streetDto.msg = "street";
			streetDto.cmd = "2";
			// If there is no user data or no selected pet, nothing is sent and the dto fetched
			// above goes unused.
			if (UserMgr.i.MyUserData == null || UserMgr.i.MyUserData.CurSelPetData == null)
				return;
			streetDto.petsId = UserMgr.i.MyUserData.CurSelPetData.m_PetId;
			streetDto.latitude = Mathf.FloorToInt(info.latitude * 100000);
			streetDto.longitude = Mathf.FloorToInt(info.longitude * 100000);
			SendHTTPRequest(streetDto);
		}

        public void SetEffectParent(Transform tf)
        {
            StreetMgr.i.SetEffectParent(tf);
        }
    }
}
