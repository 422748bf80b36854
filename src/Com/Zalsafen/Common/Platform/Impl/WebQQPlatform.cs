namespace Com.Zalsafen.Common.Platform.Impl
{
    /// <summary>
    /// The web channel: the page that hosts the game gives the sign-in token ("getToken").
    /// </summary>
    public class WebQQPlatform : AbsClientPlatform
    {
        public override bool WebPlat()
        {
            return true;
        }
    }
}
