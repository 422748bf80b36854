/*
 * Routes login, account switching, logout and exit to native code. Each call fetches a NativeDto
 * from PrisaLin.yxClient and passes it by name to PrisaLin.CallNativeJSON; Login and SwitchAccount
 * share the "login" call and differ only in loginType.
 */
using Com.Zalsafen.Common.Dto.Impl;
using Com.Zalsafen.Common.Plat;
using Com.Zalsafen.Common.Const;

namespace Com.Zalsafen.Common.Platform.Impl
{
    public abstract class AbsClientPlatformLogin : AbsClientPlatform
    {
        protected string platId;
        protected string platToken;
        //授权码
        protected string authorCode;

        protected AbsClientPlatformLogin() { }

        /// <summary>
        /// Reports success without doing any work.
        /// </summary>
        public override bool PlatLogin()
        {
            return true;
        }

        public override void Login()
        {
            NativeDto native = PrisaLin.yxClient.GetDto<NativeDto>();
            native.loginType = NativeConst.LOGIN_TYPE_LOGIN;
            PrisaLin.CallNativeJSON("login", native);
        }

        public override void SwitchAccount()
        {
            NativeDto native = PrisaLin.yxClient.GetDto<NativeDto>();
            native.loginType = NativeConst.LOGIN_TYPE_SWITCH_ACCOUNT;
            PrisaLin.CallNativeJSON("login", native);
        }

        public override void Logout()
        {
            // loginType is not set here, so it is sent as GetDto returns it.
            NativeDto native = PrisaLin.yxClient.GetDto<NativeDto>();
            PrisaLin.CallNativeJSON("logout", native);
        }

        public override void Exit()
        {

            NativeDto native = PrisaLin.yxClient.GetDto<NativeDto>();
            // Exit uses the "platExit" call rather than "logout".
            PrisaLin.CallNativeJSON("platExit", native);
        }
    }
}
