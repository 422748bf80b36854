/*
 * Sends practice requests for recording and erasing sounds and for adding sound and gesture
 * counts. Each goes out as a PracticeDto with msg "pets" and its own command code from 100 to 103.
 * Recording and both counters first check the local player's Power. When it is zero or below, they
 * show the energy-shortage alert and send nothing.
 */
using Com.Zalsafen.Common.Dto;
using Com.Zalsafen.Common.Logic;
using Com.Zalsafen.Game.Dto;
using Com.Zalsafen.Game.Manager;

namespace Com.Zalsafen.Game.Logic
{
    public class PracticeLogic : ABaseLogic
    {
        public PracticeLogic()
        {
            
        }

        public void RecordSoundKey(BaseDto dto)
        {
            // Power of 0 or below blocks the request. The check reads UserMgr.i.MyUserData, so
            // that object must already be set.
            if (UserMgr.i.MyUserData.Power <= 0)
            {
                TipMgr.i.Alert(LocalLang.ENERGY_SHORTAGE);
                return;
            }
            PracticeDto petDto = dto.ParseDto<PracticeDto>();
            petDto.msg = "pets";
            petDto.cmd = "100";
            SendHTTPRequest(petDto);
        }

        public void EraserSound(BaseDto dto)
        {
            // Erasing has no Power check, so this request is sent even when Power is 0.
            PracticeDto petDto = dto.ParseDto<PracticeDto>();
            petDto.msg = "pets";
            petDto.cmd = "103";
            SendHTTPRequest(petDto);
        }

        public void AddSoundNum(BaseDto dto)
        {
            if (UserMgr.i.MyUserData.Power <= 0)
            {
                TipMgr.i.Alert(LocalLang.ENERGY_SHORTAGE);
                return;
            }
            PracticeDto petDto = dto.ParseDto<PracticeDto>();
            petDto.msg = "pets";
            petDto.cmd = "101";
            SendHTTPRequest(petDto);
        }

        public void AddGestureNum(BaseDto dto)
        {
            if (UserMgr.i.MyUserData.Power <= 0)
            {
                TipMgr.i.Alert(LocalLang.ENERGY_SHORTAGE);
                return;
            }

            PracticeDto petDto = dto.ParseDto<PracticeDto>();
            petDto.msg = "pets";
            petDto.cmd = "102";
            SendHTTPRequest(petDto);
        }
    }
}
