/// <summary>
/// 动画常量定义
/// </summary>
public static class AIAnimConst
{
    #region 动画后缀

    /// <summary>
    /// Suffixes include their leading underscore so they can be appended directly to a base name,
    /// e.g. a name plus SUFFIX_START gives name_start. SUFFIX_LEFT and SUFFIX_RIGHT match the _l/_r
    /// endings on action ID names.
    /// </summary>
    public const string SUFFIX_START = "_start";
    public const string SUFFIX_LOOP = "_loop";
    public const string SUFFIX_END = "_end";
    public const string SUFFIX_LEFT = "_l";
    public const string SUFFIX_RIGHT = "_r";
    /// <summary>
    /// The KEY_ forms are the same words without the underscore.
    /// </summary>
    public const string KEY_START = "start";
    public const string KEY_END = "end";
    public const string KEY_LOOP = "loop";
    /// <summary>
    /// 连续动作中间阶段
    /// <para>用于 start_loop_end 动作</para>
    /// </summary>
    public const string KEY_MID = "mid";
    /// <summary>
    /// 前进
    /// </summary>
    public const string KEY_FORWARD = "forward";
    /// <summary>
    /// 后退
    /// </summary>
    public const string KEY_BACK = "back";
    /// <summary>
    /// 左
    /// </summary>
    public const string KEY_LEFT = "l";
    /// <summary>
    /// 右
    /// </summary>
    public const string KEY_RIGHT = "r";

    #endregion

    #region 动画层次名称

    /// <summary>
    /// LAYER_FACE, LAYER_EAR and LAYER_TAIL hold the same strings as AIActionConst.KEY_Face,
    /// KEY_Ear and KEY_Tail.
    /// </summary>
    public const string LAYER_ROOT = "root";
    public const string LAYER_FACE = "face";
    public const string LAYER_EYE = "eye";
    public const string LAYER_EAR = "ear";
    public const string LAYER_MOUTH = "mouth";
    public const string LAYER_TAIL = "tail";

    #endregion
}
