/*
 * Three request builders convert the incoming dto to a CharmDto, set msg to "charm" and a command
 * code (1, 3 or 2), and send it over HTTP. Jumping to a rank does not touch the network and goes
 * directly to PetPrimpMgr.
 */
using System.Net.Sockets;

using Com.Zalsafen.Common.Logic;
using Com.Zalsafen.Game.Dto;
using Com.Zalsafen.Game.Tool;


namespace Com.Zalsafen.Game.Logic
{
    public class CharmLogic : ABaseLogic
    {

        /// <summary>
        /// 获取刷新魅力值条件消息
        /// </summary>
        /// <param name="dto"></param>
        public void GetRefrashData(BaseDto dto)
        {
            // ParseDto returns a CharmDto, and it is that converted object, not the original, that
            // is tagged and sent.
            CharmDto m_dto = dto.ParseDto<CharmDto>();
            m_dto.msg = "charm";
            m_dto.cmd = "1";
            SendHTTPRequest(m_dto);
        }

        /// <summary>
        /// 获取魅力值排行榜
        /// </summary>
        /// <param name="dto"></param>
        public void GetRankData(BaseDto dto)
        {
            CharmDto m_dto = dto.ParseDto<CharmDto>();
            m_dto.msg = "charm";
            m_dto.cmd = "3";
            SendHTTPRequest(m_dto);
        }

        /// <summary>
        /// 获取魅力值积分数据
        /// </summary>
        /// <param name="dto"></param>
        public void SendGetScoreData(BaseDto dto)
        {
            CharmDto m_dto = dto.ParseDto<CharmDto>();
            m_dto.msg = "charm";
            m_dto.cmd = "2";
            SendHTTPRequest(m_dto);
        }

        /// <summary>
        /// 跳转到指定魅力排行
        /// </summary>
        public void JumpToRank(int rank)
        {
            PetPrimpMgr.i.JumpToRank(rank);
        }


    }
}
