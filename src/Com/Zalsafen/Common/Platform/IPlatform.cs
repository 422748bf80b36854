using Com.Zalsafen.Common.JSON;

namespace Com.Zalsafen.Common.Platform
{
    /// <summary>
    /// A sales channel's platform: its sign-in, pay and the fields it adds to requests.
    /// </summary>
    public interface IPlatform
    {
        void DoNativeCallback(JSONObject json);

        void DoNativeCallback(BaseDto dto);

        void DoPay(NativePayParam param);

        void DoProcessServer(BaseDto dto);

        bool PlatLogin();

        bool PlatExit();

        bool PlatAutoLogin();

        bool WebPlat();

        void Login();

        void Logout();

        void Exit();

        void SwitchAccount();

        void AddPayParam(JSONObject json);

        void AddServerPayParam(JSONObject json);

        void AddPlatParam(JSONObject json);
    }
}
