/*
 * Fetches, publishes and deletes public notices on the server, always with msg "gg" and cmd 1, 2
 * or 3. Each request carries curMaxId, the highest id PublicNoticeMgr.i holds for the dto's type.
 * A fetch can first pass the dto to uiLocalDataCallback, then skip the network call when the
 * manager reports no update is due.
 */
using Com.Zalsafen.Common.Dto;
using Com.Zalsafen.Common.Logic;
using Com.Zalsafen.Game.Manager;
using Com.Zalsafen.Game.Dto;
using Com.Zalsafen.Common.Tool;
namespace Com.Zalsafen.Game.Logic
{
    public class PublicNoticeLogic : ABaseLogic
    {
        public PublicNoticeLogic()
        {
            
        }
        /// <summary>
        /// 获取系统的和服务器的广播消息.
        /// </summary>
        /// <param name="dto"></param>
        public void GetPublicNoticeData(PublicNoticeDto dto)
        {
            dto.msg = "gg";
            dto.cmd = "1";
            // The local callback runs synchronously, before the code decides whether to send
            // anything.
            if (dto.uiLocalDataCallback != null)
            {
                DebugTool.LogError("uiLocalDataCallback: not null ");
                dto.uiLocalDataCallback(dto);    
            }
            DebugTool.LogError ("NeedUpdateUI--------------------------------needToLimitTime:"+dto.needToLimitTime+"NeedUpdateUI:" + PublicNoticeMgr.i.NeedUpdateUI(dto.type));
            
            // This is the same as !needToLimitTime || NeedUpdateUI(type). Fetches without a time
            // limit always go out; limited ones go out only when an update is due.
            if (!dto.needToLimitTime || (dto.needToLimitTime && PublicNoticeMgr.i.NeedUpdateUI(dto.type)))
            {
                dto.curMaxId = PublicNoticeMgr.i.GetMaxId(dto.type);
                SendHTTPRequest(dto);  
            }                                           
        }
        
        /// <summary>
        /// 发起添加,缩放等某种广播消息之前,先向服务器发送请求.
        /// </summary>
        /// <param name="dto"></param>
        public void PublishPublicNotice(PublicNoticeDto dto)
        {
            dto.msg = "gg";
            dto.cmd = "2";
            dto.curMaxId = PublicNoticeMgr.i.GetMaxId(dto.type);
            SendHTTPRequest(dto);    
        }
        
        /// <summary>
        /// 在服务端删除某条广播消息.
        /// </summary>
        /// <param name="dto"></param>
        public void DelMessage(PublicNoticeDto dto)
        {
            dto.msg = "gg";
            dto.cmd = "3";
            dto.curMaxId = PublicNoticeMgr.i.GetMaxId(dto.type);
            SendHTTPRequest(dto);       
        }
        
    }
}
