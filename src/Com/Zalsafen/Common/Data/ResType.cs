namespace Com.Zalsafen.Common.Data
{
    /// <summary>
    /// The "type" of a resource list entry: what a loaded file becomes.
    /// </summary>
    public enum ResType
    {
        //文本，如xml
        TEXT = 0,

        //图片
        TEXTURE = 1,

        //二进制
        BYTES = 2,
    }
}
