/*
 * Each method takes the caller's BeautyDto, sets msg to "bty" and its own command code from 1 to
 * 5, and sends it over HTTP. Any msg and cmd values already on the dto are overwritten.
 */
using Com.Zalsafen.Common.Logic;
using Com.Zalsafen.Game.Dto;

public class BeautyLogic :ABaseLogic
{
    public BeautyLogic()
    {

    }


    public void SendBeautyApplyMsg(BeautyDto dto)
    {
        dto.msg = ("bty");
        dto.cmd = ("2");

        SendHTTPRequest(dto);
    }

    public void SendBeautyGetMsg(BeautyDto dto)
    {
        dto.msg = ("bty");
        dto.cmd = ("1");
        
        SendHTTPRequest(dto);
    }
    public void SendBeautyVoteMsg(BeautyDto dto)
    {
        dto.msg = ("bty");
        dto.cmd = ("3");

        SendHTTPRequest(dto);
    }

    public void SendGetRankInfoMsg(BeautyDto dto)
    {
        dto.msg = ("bty");
        dto.cmd = ("4");

        SendHTTPRequest(dto);
    }

    public void SendGetVoteInfoMsg(BeautyDto dto)
    {
        dto.msg = ("bty");
        dto.cmd = ("5");

        SendHTTPRequest(dto);
    }
}
