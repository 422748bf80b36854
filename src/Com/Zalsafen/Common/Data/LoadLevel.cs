namespace Com.Zalsafen.Common.Data
{
    /// <summary>
    /// The "load_lvl" of a resource list entry.
    /// </summary>
    public enum LoadLevel
    {
        //登陆时加载
        BASIC = 0,

        //更新资源列表
        DOWN_AND_UPD_RES = 1,

        //按需下载列表
        DOWN_DYNAMIC = 2,
    }

    /// <summary>
    /// The short name of the load levels.
    /// </summary>
    public static class LoadLvl
    {
        public const LoadLevel BASIC = LoadLevel.BASIC;
    }
}
