/*
 * Routes trade replies by dto.cmd: commands "1" to "6" each hand the response JSON to a matching
 * TradeMgr parser, and other commands are ignored. On failure it logs the sent and received JSON
 * and maps "ret_type" to a localized note. The note is shown through NoticeUI.INote only when the
 * code is known. Neither override calls the base implementation.
 */
using System;
using Com.Zalsafen.Common.Action;
using Com.Zalsafen.Common.JSON;
using Com.Zalsafen.Game.Dto;
using Com.Zalsafen.Game.Manager;
using UnityEngine;

namespace Com.Zalsafen.Game.Action
{
    public class TradeAction : AbstractBaseAction
    {
        public override void DoSuccess(BaseDto dto)
        {
            Debug.Log("[TradeAction].DoSuccess");
            JSONObject resp = dto.resposeJSON;
            switch(dto.cmd)
            {
                case "1":
                    TradeMgr.i.ParseGetNewMsg(resp);
                    break;
                case "2":
                    TradeMgr.i.ParseGetPastMsg(resp);
                    break;
                case "3":
                    TradeMgr.i.ParseAddItemMsg(resp);
                    break;
                case "4":
                    TradeMgr.i.ParseBuyItemMsg(resp);
                    break;
                case "5":
                    TradeMgr.i.ParseRemoveItemMsg(resp);
                    break;
                case "6":
                    TradeMgr.i.ParseGetMyDataMsg(resp);
                    break;
            }
        }

        public override void DoFail(BaseDto dto)
        {
            Debug.Log("[TradeAction].DoFail");
            JSONObject resp = dto.resposeJSON;
            Debug.LogError("发送数据： " + resp.SendDataJosn);
            Debug.LogError("接收数据： " + resp.RecdDataJosn);
            // "ret_type" is compared as text. Numeric-looking codes such as "10003" and "1" are
            // distinct string cases.
            string retType = resp.GetRecd<string>("ret_type");
            Debug.Log("收到错误码: " + retType);
            // The note starts empty, and an unlisted code leaves it empty. For example, "10004"
            // sets the gold message and shows it, while "9" shows nothing.
            string note = String.Empty;
            switch (retType)
            {
                case "10003":
                    note = LocalLang.TRADE.TRADE_NO_ENOUGH_BONE_BUY;
                    break;
                case "10004":
                    note = LocalLang.TRADE.TRADE_NO_ENOUGH_GOLD_BUY;
                    break;
                case "1":
                    note = LocalLang.TRADE.TRADE_ALREADY_OFF; 
                    break;
                case "2":
                    note = LocalLang.TRADE.TRADE_ALREADY_SALLED;
                    break;
                case "3":
                    note = LocalLang.TRADE.TRADE_CANT_TRADE;
                    break;
                case "4":
                    note = LocalLang.TRADE.MAX_TRADE_CNT;
                    break;
                case "5":
                    note = LocalLang.TRADE.NO_GAME_MONEY_TIMES;
                    break;
            }
            // This empty-string test is how an unmatched code is told apart from a matched one, so
            // every listed code must map to a non-empty text.
            if (note != String.Empty)
            {
                NoticeUI.INote(note);
            }
        }
    }
}
