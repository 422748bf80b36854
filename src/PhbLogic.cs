using Com.Zalsafen.Common.Dto;
using Com.Zalsafen.Common.Logic;
using Com.Zalsafen.Game.Dto;
using Com.Zalsafen.Game.Manager;
using Com.Zalsafen.Game.Tool;
using UnityEngine;namespace Com.Zalsafen.Game.Logic
{
    public class PhbLogic : ABaseLogic
    {
        public PhbLogic()
        {
            
        }
        
        public void GetDatas(PhbDto dto)
        {
            // A cached record for this rank type is reused unless the caller forces a refresh with
            // isMust or the record reports it is stale.
            PhbRecord record = PhbMgr.i.GetRecord(dto.type);
            if(dto.isMust || record.NeedUpdate)
            {
                dto.msg = "phb";
                dto.cmd = "1";
                // A forced request asks for the page after the rows already held, which
                // PhbMgr appends; any other starts from the first rank.
                dto.rank = dto.isMust ? record.Count : 0;
                SendHTTPRequest(dto);
            }
            else
            {
                // The cache path answers through the same callback, so uiCallback must not be null
                // when no request is sent.
                dto.IsSuccess = true;
                dto.uiCallback(dto);
            }
        }
    }
}
