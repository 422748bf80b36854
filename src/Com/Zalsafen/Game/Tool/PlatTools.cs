/*
 * Platform-related UI helpers. One shows a payment-success alert whose OK button calls
 * PayLogic.PayOK. The other picks the platform login button's sprite from the current platform
 * code.
 */
using Com.Zalsafen.Common.Logic;
using Com.Zalsafen.Common.Manager;
using Com.Zalsafen.Common.Plat;
using Com.Zalsafen.Common.Tool;
using Com.Zalsafen.Common.JSON;
using Com.Zalsafen.Game.Data;
using Com.Zalsafen.Game.Dto;
using Com.Zalsafen.Game.Logic;
using Com.Zalsafen.Game.Manager;
using UnityEngine;
using Com.Zalsafen.Common.Data;
using Com.Zalsafen.Common.Action.Impl;
using Com.Zalsafen.Common.Enum;

namespace Com.Zalsafen.Game.Tool
{
    public class PlatTools
    {
        public static void AlertPaySuccess(BaseDto dto, string hindWord = null)
        {
            // A null or empty hint falls back to the standard payment-success text.
            if (CommonUtils.IsEmpty(hindWord))
            {
                hindWord = LocalLang.PAY_SUCCESS;
            }

            TipMgr.i.Alert(LocalLang.HINT, hindWord, LocalLang.OKBTN, new CallFunc
            (
                    PrisaLin.yxClient.logicMgr.GetLogic<PayLogic>().PayOK
            ));
        }

        public static void InitPlatLoginSpr(UIButton btnPlatLogin)
        {
            if (btnPlatLogin == null)
            {
                DebugTool.LogError(new object[]{"===========================平台登陆"});
                return;
            }

            string normalName = null;
            // The sprite name depends on the platform code. Any code other than "700", "800" or
            // "900" leaves normalName null, and that null is still passed to InitBtnSprName.
            switch (PrisaLin.GetPlat())
            {
                case "700":
                    normalName = "Login_360";
                    break;
                case "800":
                    normalName = "Login_minu";
                    break;
                case "900":
                    normalName = "Login_huawei";
                    break;
            }

            GameTool.InitBtnSprName(btnPlatLogin.gameObject, normalName);
        }
    }
}
