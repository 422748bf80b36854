/*
 * Routes travel replies by dto.cmd. Commands "1" and "5" add the returned bag items to your bag,
 * then parse user data. Command "3" only adds bag items, and "6" only parses user data. Command
 * "7" parses user data, then pet data. Commands "2" and "9" hand the reply to TravelMgr, and "4"
 * does nothing. DoFail runs the base handler, but no command adds handling of its own there.
 */
using System.Collections;
using Com.Zalsafen.Common.Action;
using Com.Zalsafen.Common.JSON;
using Com.Zalsafen.Game.Dto;
using Com.Zalsafen.Game.Manager;

public class TravelAction : AbstractBaseAction
{
    public override void DoSuccess(BaseDto dto)
    {
        base.DoSuccess(dto);
        JSONObject resp = dto.resposeJSON;
        switch (dto.cmd)
        {
            case "1":
                Hashtable bagData = resp.GetRecd<Hashtable>("bag_data");
                // Bag items are added before the user data is parsed, in the same order as command
                // "5".
                BagMgr.i.ParseDataAndAddItem(bagData, UserMgr.i.strMyUserId, false);

                UserMgr.i.ParseUserData(resp);
                break;
            case "2":
                TravelMgr.i.ParseData(resp);
                break;
            case "4": break;
            case "5":
                Hashtable bagData2 = resp.GetRecd<Hashtable>("bag_data");
                BagMgr.i.ParseDataAndAddItem(bagData2, UserMgr.i.strMyUserId, false);

                UserMgr.i.ParseUserData(resp);
                break;
            case "3":
                Hashtable bagData3 = resp.GetRecd<Hashtable>("bag_data");
                BagMgr.i.ParseDataAndAddItem(bagData3, UserMgr.i.strMyUserId, false);
                break;
            case "6":
                UserMgr.i.ParseUserData(resp);
                break;
            case "7":
                UserMgr.i.ParseUserData(resp);

                Hashtable petData = resp.GetRecd<Hashtable>("pets_data");
                // This is the one travel call that parses pet data, and it passes true where the
                // street handler passes false.
                PetDataMgr.i.ParsePetData(petData, true);
                break;
            case "9":
                TravelMgr.i.ParseData(resp);
                break;
        }
    }

    public override void DoFail(BaseDto dto)
    {
        base.DoFail(dto);
        JSONObject resp = dto.resposeJSON;
        switch (dto.cmd)
        {
            case "1": break;
        }
    }
}
