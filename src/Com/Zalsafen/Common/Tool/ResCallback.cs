namespace Com.Zalsafen.Common.Tool
{
    /// <summary>
    /// Called with a loaded resource: its path, its name, the resource and the caller's param.
    /// </summary>
    public delegate void ResCallback(string path, string name, object obj, object param);
}
