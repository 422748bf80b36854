/*
 * Routes race responses to RaceMgr by cmd, passing the raw response JSON: 1 to init, 2 to result,
 * 3 to rank, 4 to bet and 5 to hurdle. Other commands are ignored.
 */
namespace Com.Zalsafen.Game.Action
{
    using Com.Zalsafen.Common.Action;
    using Com.Zalsafen.Common.JSON;
    using Com.Zalsafen.Game.Manager;
    using System;
    using UnityEngine;

    public class RaceAction : AbstractBaseAction
    {
        /// <summary>
        /// Failures are only logged, with the received record written as an error log; race state
        /// is left unchanged.
        /// </summary>
        public override void DoFail(BaseDto dto)
        {
            Debug.Log("[RaceAction].DoFail");
            base.DoFail(dto);
            JSONObject resposeJSON = dto.resposeJSON;
            Debug.LogError("Recd:" + resposeJSON.RecdDataJosn);
        }

        public override void DoSuccess(BaseDto dto)
        {
            Debug.Log("[RaceAction].DoSuccess");
            JSONObject resposeJSON = dto.resposeJSON;
            string cmd = dto.cmd;
            switch (cmd)
            {
                case "1":
                    RaceMgr.i.ParseRaceInitMsg(resposeJSON);
                    break;

                case "2":
                    RaceMgr.i.ParseRaceResultMsg(resposeJSON);
                    break;

                case "3":
                    RaceMgr.i.ParseRaceRankMsg(resposeJSON);
                    break;

                case "4":
                    RaceMgr.i.ParseRaceBetMsg(resposeJSON);
                    break;

                case "5":
                    RaceMgr.i.ParseRaceHurdleMsg(resposeJSON);
                    break;
            }
        }
    }
}
