/*
 * Sends requests for the travel feature with the "travel" message and command codes 1 to 9. Most
 * senders also overwrite nPetId with the currently selected pet's id from MyUserData, so the user
 * data and its selected pet must be present before they are called. SendGet and SendSkipIntroduce
 * send the DTO without setting a pet id.
 */
using UnityEngine;
using Com.Zalsafen.Game.Manager;
using Com.Zalsafen.Game.Data;
using Com.Zalsafen.Common.UI;
using Com.Zalsafen.Common.Tool;
using Com.Zalsafen.Game.Tool;
using Com.Zalsafen.Common.Logic;

public class TravelLogic : ABaseLogic 
{
    public TravelLogic()
    {

    }
    public void SendTriggerEvent(TravelDto dto)
    {
        dto.msg = "travel";
        dto.cmd = "1";
        // The pet id is taken fresh on every call, replacing whatever the caller set.
        dto.nPetId = UserMgr.i.MyUserData.CurSelPetData.m_PetId;
        SendHTTPRequest(dto);

    }
    /// <summary>
    /// 获取出行场景信息，用于刷新用户数值
    /// </summary>
    /// <param name="dto"></param>
    public void SendGet(TravelDto dto)
    {
        // Command 9 is sent without a pet id, unlike most travel requests.
        dto.msg = "travel";
        dto.cmd = "9";
        SendHTTPRequest(dto);
    }
 
    public void SendEnterScene(TravelDto dto)
    {
        dto.msg = "travel";
        dto.cmd = "2";
        dto.nPetId = UserMgr.i.MyUserData.CurSelPetData.m_PetId;
        SendHTTPRequest(dto);
    }

    public void SendCombineItem(TravelDto dto)
    {
        dto.msg = "travel";
        dto.cmd = "3";
        dto.nPetId = UserMgr.i.MyUserData.CurSelPetData.m_PetId;
        SendHTTPRequest(dto);
    }

    /// <summary>
    /// 发送获取游玩得的积分请求
    /// </summary>
    /// <param name="dto"></param>
    public void SendGetScoreMsg(TravelDto dto)
    {
        dto.msg = "travel";
        dto.cmd = "4";
        dto.nPetId = UserMgr.i.MyUserData.CurSelPetData.m_PetId;
        SendHTTPRequest(dto);
    }

    public void SendBuyShopItem(TravelDto dto)
    {
        dto.msg = "travel";
        dto.cmd = "5";
        dto.nPetId = UserMgr.i.MyUserData.CurSelPetData.m_PetId;
        SendHTTPRequest(dto);
    }

    public void SendRecoveryEnergy(TravelDto dto)
    {
        dto.msg = "travel";
        dto.cmd = "6";
        dto.nPetId = UserMgr.i.MyUserData.CurSelPetData.m_PetId;
        SendHTTPRequest(dto);
    }
    /// <summary>
    /// 退出出行请求
    /// </summary>
    /// <param name="dto"></param>
    public void SendExitMsg(TravelDto dto)
    {
        dto.msg = "travel";
        dto.cmd = "7";
        dto.nPetId = UserMgr.i.MyUserData.CurSelPetData.m_PetId;
        SendHTTPRequest(dto);
    }

    public void SendSkipIntroduce(TravelDto dto)
    {
        // Command 8 is also sent without touching nPetId.
        dto.msg = "travel";
        dto.cmd = "8";
        SendHTTPRequest(dto);
    }
}
