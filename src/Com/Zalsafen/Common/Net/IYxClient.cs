namespace Com.Zalsafen.Common.Net
{
    /// <summary>
    /// The client that the net managers serve (YxClient).
    /// </summary>
    public interface IYxClient
    {
    }
}
